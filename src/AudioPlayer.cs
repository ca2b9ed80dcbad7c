/*
 * Plays clips from an inspector-filled array on the required AudioSource, either replacing the
 * source's clip or layering one-shots chosen by enum.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioPlayer : MonoBehaviour
{
    public bool isMute;

    public AudioClip[] clips;

    private AudioSource source;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void Play(int index = 0)
    {
        if (isMute)
        {
            // When muted, this overload also stops the sound already playing, while the enum
            // overload just returns.
            source.Stop();
            return;
        }

        if (index < clips.Length)
        {
            source.clip = clips[index];
            source.Play();
        }
    }

    public void Play(AudioClipEnum clip)
    {
        if (isMute)
            return;

        // The enum value is used directly as the array index, so clip order in the array must
        // follow the enum order.
        int index = (int)clip;
        if (index < clips.Length)
            source.PlayOneShot(clips[index]);
        else
            Debug.LogWarning("没有这段音乐 " + index);
    }
}
