using UnityEngine;

/// <summary>
/// The game's start: loads the cached live tuning on Awake and downloads new values on Start.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static SaveData SaveData = new SaveData();

    void Awake()
    {
        LiveTuning.LoadCachedData();
    }

    void Start()
    {
        StartCoroutine(LiveTuning.DownloadAndUpdateFromServer());
    }
}
