/*
 * Plays a UI sound only while GameBean.isSoundOn is 1, picking the clip whose name equals the enum
 * member's name.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds while sound is on.
/// </summary>
public class MusicControl : MonoBehaviour
{
    public static MusicControl instance;

    public enum soundName { ui_click, ui_clickClose }

    public AudioSource audioSource;
    public AudioClip[] clips;

    void Awake()
    {
        instance = this;
    }

    public void playSound(soundName name)
    {
        if (GameBean.isSoundOn == 1)
        {
            // If no clip matches, Array.Find gives null, and that null is passed on to
            // PlayOneShot.
            audioSource.PlayOneShot(System.Array.Find(clips, clip => clip.name == name.ToString()));
        }
    }
}
