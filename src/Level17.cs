/*
 * Plays a seven-note tune and asks the player to repeat it on the piano handles. Each handle's
 * Level17_item reports presses to onclick. onclick plays that handle's clip and then either lights
 * the next bg image or restarts through reset, which replays the tune. Music volume is lowered in
 * Awake and restored in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level17 : MonoBehaviour
{
    bool finished = false;        //是否结束该关
    bool canClick = false;

    public Image[] bg;
    public Image[] handle;
    public GameObject piano;
    AudioSource oneShotAudio;
    AudioClip[] clips = new AudioClip[8];
    int[] order = new int[] { 0, 0, 4, 4, 5, 5, 4 };
    int clickCount = 0;

    Color yellow = new Color(1, 1, 0);

    // Use this for initialization
    void Awake () {
        oneShotAudio = gameObject.AddComponent<AudioSource>();
        for (int i = 0; i < clips.Length; i++)
        {
            // Clips come from Resources paths numbered 1 to 8, so handle index i plays the file
            // numbered i + 1.
            clips[i] = Resources.Load("Musics/Level17/" + (i + 1)) as AudioClip;
        }
        for (int i = 0; i < handle.Length; i++)
        {
            var item = handle[i].gameObject.GetComponent<Level17_item>();
            item.setIndex(i);
            item.onDown += (index) =>
            {
                onclick(index);
            };
        }
        SoundManager.instance.volumeDown();
    }

    private void OnDestroy()
    {
        SoundManager.instance.volumeReset();
    }

    private void Start()
    {
        reset();
    }

    void reset()
    {
        foreach (Image one in bg)
        {
            one.color = Color.black;
        }
        canClick = false;
        clickCount = 0;
        // Input stays off until playUnOrder finishes: a two-second pause, then seven notes half a
        // second apart.
        StartCoroutine(playUnOrder());
    }

    IEnumerator playUnOrder()
    {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < order.Length; i++)
        {
            oneShotAudio.PlayOneShot(clips[order[i]]);
            yield return new WaitForSeconds(0.5f);
        }
        canClick = true;
    }

    public void onclick(int index)
    {
        if (Dialog.showed)
        {
            return;
        }
        if (!canClick || finished)
        {
            return;
        }
        oneShotAudio.PlayOneShot(clips[index]);
        

        if (index != order[clickCount])
        {
            reset();
            return;
        }
        // bg entries light in order, one per correct note, so bg needs at least as many images as
        // order has notes.
        bg[clickCount].color = yellow;
        clickCount++;
        if (clickCount == order.Length)
        {
            finished = true;
            // finished is set at once, so presses during the 1.5-second delay are ignored.
            Invoke("finish", 1.5f);
        }
    }

    void finish()
    {
        LevelLoadManager.nextLevel();
    }

}
