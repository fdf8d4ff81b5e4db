using UnityEngine;

/// <summary>
/// The game's sound effects, all played through one AudioSource on this object.
/// </summary>
public class Audios : MonoBehaviour
{
    public AudioClip[] Ice;
    public AudioClip Punch;
    public AudioClip Pass;
    public AudioClip TouchFloor;
    public AudioClip Score;

    private AudioSource source;

    public void Init()
    {
        source = GetComponent<AudioSource>();
    }

    public void PlaySfx(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }
}
