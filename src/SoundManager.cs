/*
 * Makes one SoundManager object the first time instance is read and keeps it across scenes. Its
 * Awake adds two AudioSources, a looping one for the background music and one for the click, which
 * is played as a one-shot. Music volume switches between a lowered 0.3 and the full 1.
 */
using UnityEngine;

/// <summary>
/// Plays the background music and the click; made on first use and kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
    static SoundManager soundManager;

    AudioSource music;
    AudioSource effect;
    AudioClip click;

    public static SoundManager instance
    {
        get
        {
            // Unity's overloaded == counts a destroyed manager as null, so a destroyed one is made
            // again here.
            if (soundManager == null)
            {
                GameObject go = new GameObject("SoundManager");
                DontDestroyOnLoad(go);
                // On an active object, AddComponent runs Awake at once, so both sources are ready
                // before instance returns.
                soundManager = go.AddComponent<SoundManager>();
            }
            return soundManager;
        }
    }

    void Awake()
    {
        music = gameObject.AddComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("Musics/bg");
        music.loop = true;

        effect = gameObject.AddComponent<AudioSource>();
        click = Resources.Load<AudioClip>("Musics/click");
    }

    public void playBgMusic(bool play)
    {
        if (play)
            music.Play();
        else
            music.Stop();
    }

    public void playClick()
    {
        effect.PlayOneShot(click);
    }

    public void volumeDown()
    {
        music.volume = 0.3f;
    }

    public void volumeReset()
    {
        music.volume = 1f;
    }
}
