/*
 * Awake stores this instance in a static field, so callers reach its Cut source through it.
 */
using UnityEngine;

public class AudioManger : MonoBehaviour
{
    public static AudioManger _AudioInstance;
    public AudioSource Cut;

    void Awake()
    {
        _AudioInstance = this;
    }
}
