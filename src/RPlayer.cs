using UnityEngine;

/// <summary>
/// The sound player: clip 1 is the click, 2 the crash, 3 the level complete and 4 the fail sound.
/// </summary>
public class RPlayer : MonoBehaviour
{
    public static RPlayer Instance;
    public AudioClip click;
    public AudioClip crash;
    public AudioClip levelcomplete;
    public AudioClip fail;
    AudioSource source;

    void Awake()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlayClip1()
    {
        source.PlayOneShot(click);
    }

    public void PlayClip2()
    {
        source.PlayOneShot(crash);
    }

    public void PlayClip3()
    {
        source.PlayOneShot(levelcomplete);
    }

    public void PlayClip4()
    {
        source.PlayOneShot(fail);
    }
}
