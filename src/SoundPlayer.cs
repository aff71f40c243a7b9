using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    AudioSource au;

    void Awake()
    {
        Instance = this;
        au = GetComponent<AudioSource>();
    }

    public void Play(AudioClip clip)
    {
        au.PlayOneShot(clip);
    }
}
