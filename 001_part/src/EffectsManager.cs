using UnityEngine;

public class EffectsManager : MonoBehaviour
{
    /// <summary>
    /// Found by their object's name.
    /// </summary>
    public ParticleSystem[] effects;
    /// <summary>
    /// Tutorial cues are placed in front of this camera.
    /// </summary>
    public Transform cameraTransform;

    private static EffectsManager _instance = null;
    public static EffectsManager Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    public void PlayEffect(string effectName, Vector3 position)
    {
        ParticleSystem effect = System.Array.Find(effects, e => e.name == effectName);
        if (effect == null)
        {
            Debug.LogWarning("EffectsManager: no effect named " + effectName);
            return;
        }

        effect.transform.position = position;
        effect.Play();
    }

    /// <summary>
    /// The offset is taken in the camera's own axes.
    /// </summary>
    public void PlayTutorialEffect(string effectName, Vector3 offset)
    {
        PlayEffect(effectName, cameraTransform.position + cameraTransform.rotation * offset);
    }
}
