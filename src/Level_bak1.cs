/*
 * Level_bak1_item swaps its Image to the down sprite for 0.15 seconds on each press and raises
 * onDown with the index given by setIndex. Level_bak1 plays one of eight clips at random and waits
 * for the handle with the same index to be pressed. Each right press lights the next bg image
 * yellow and starts a new round, and six in a row load the next level. A wrong press plays its own
 * clip, blacks out bg and starts over from zero.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level_bak1_item : MonoBehaviour, IPointerDownHandler
{
	public Sprite down;

	int index;
	Sprite init;

	void Awake ()
	{
		init = GetComponent<Image> ().sprite;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		GetComponent<Image> ().overrideSprite = down;
		Invoke ("rest", 0.15f);
		if (onDown != null) {
			onDown (index);
		}
	}

	void rest ()
	{
		GetComponent<Image> ().overrideSprite = init;
	}

	public delegate void OnPointerDownListener (int index);

	public event OnPointerDownListener onDown;

	public void setIndex (int index)
	{
		this.index = index;
	}
}

public class Level_bak1: MonoBehaviour
{
	public Image[] bg;
	public Image[] handle;
	public GameObject piano;

	AudioClip[] clips = new AudioClip[8];
	AudioSource oneShotAudio;
	Color yellow = new Color (1f, 1, 0);
	int currentIndex;
	int clickCount;
	bool canClick;
	bool finished;

	void Awake ()
	{
		oneShotAudio = gameObject.AddComponent<AudioSource> ();

		for (int i = 0; i < clips.Length; i++) {
			// Clips load from Musics/Level17/1 to Musics/Level17/8, and a press on handle i plays
			// clip i.
			clips [i] = Resources.Load ("Musics/Level17/" + (i + 1)) as AudioClip;
		}

		for (int i = 0; i < handle.Length; i++) {
			Level17_item item = handle [i].gameObject.GetComponent<Level17_item> ();
			item.setIndex (i);
			item.onDown += delegate(int index) {
				onclick (index);
			};
		}
	}

	void Start ()
	{
		reset ();
	}

	void reset ()
	{
		foreach (var item in bg) {
			item.color = Color.black;
		}
		canClick = false;
		clickCount = 0;
		StartCoroutine (playUnOrder ());
	}

	IEnumerator playUnOrder ()
	{
		yield return new WaitForSeconds (2);
		currentIndex = UnityEngine.Random.Range (0, clips.Length);
		oneShotAudio.PlayOneShot (clips [currentIndex]);
		yield return new WaitForSeconds (0.5f);
		canClick = true;
	}

	public void onclick (int index)
	{
		if (!canClick || finished)
			return;

		oneShotAudio.PlayOneShot (clips [index]);

		if (index != currentIndex) {
			reset ();
			return;
		}

		// bg needs at least six images, since clickCount runs from 0 to 5 here.
		bg [clickCount].color = yellow;
		clickCount++;
		if (clickCount == 6) {
			finish ();
		} else {
			canClick = false;
			StartCoroutine(playUnOrder());
		}
	}

	void finish ()
	{
		finished = true;
		LevelLoadManager.nextLevel ();
	}
}
