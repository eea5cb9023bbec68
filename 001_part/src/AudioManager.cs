using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public enum SourceType
    {
        ENVIRONMENT_OBJECT,
        USERINTERFACETRANSITION,
        USERINTERFACEINGAME
    }

    /// <summary>
    /// One source for each SourceType, in its order.
    /// </summary>
    public AudioSource[] sources;
    public AudioClip[] clips;

    private static AudioManager _instance = null;
    public static AudioManager Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    public void PlayAudio(SourceType type, string clipName)
    {
        PlayAudio(type, clipName, false, sources[(int) type].priority);
    }

    /// <summary>
    /// Plays the named clip on the type's source, replacing what it played.
    /// </summary>
    public void PlayAudio(SourceType type, string clipName, bool loop, int priority)
    {
        AudioClip clip = System.Array.Find(clips, c => c.name == clipName);
        if (clip == null)
        {
            Debug.LogWarning("AudioManager: no clip named " + clipName);
            return;
        }

        AudioSource source = sources[(int) type];
        source.clip = clip;
        source.loop = loop;
        source.priority = priority;
        source.Play();
    }
}
