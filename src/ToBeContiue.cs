/*
 * Plays an ending animation that reveals each object in animationObj in list order. Text objects
 * and their first child Text fade in at 0.02 alpha per frame, taking about fifty frames, and Image
 * objects fade in the same way. The first Image revealed is remembered, and the next Text after it
 * runs an extra step: red fades in, that Image fades out, the text and red rise together, and a
 * one-second pause follows. The coroutine is kept in animation1 so OnDestroy can stop it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class ToBeContiue : MonoBehaviour
{
	IEnumerator animation1;
	public List<GameObject> animationObj;

	public GameObject red;
	public Text fb;

	void Awake ()
	{
		foreach (var item in animationObj) {
			item.SetActive (false);
		}
		red.SetActive (false);
		string systemLanguage = Application.systemLanguage.ToString ();
		// Only a Simplified Chinese or generic Chinese system language replaces the fb text; other
		// languages keep what the scene set.
		if (systemLanguage == "ChineseSimplified" || systemLanguage == "Chinese") {
			fb.text = "http://weibo.example/u/0000000000";
		}
	}

	void Start ()
	{
		animation1 = showAnimation ();
		StartCoroutine (animation1);
	}

	void OnDestroy ()
	{
		StopCoroutine (animation1);
	}

	bool change;
	bool change2;
	GameObject changeObj;

	IEnumerator showAnimation ()
	{
		foreach (var item in animationObj) {
			item.SetActive (true);
			if (item.GetComponent<Text> () != null) {
				Text txt = item.GetComponent<Text> ();
				Text child = null;
				try {
					// GetChild throws when the object has no children, and the catch leaves child
					// null so only the object itself fades.
					child = item.transform.GetChild (0).GetComponent<Text> ();
				} catch (Exception) {
				}
				Color colorChild = Color.black;
				if (child != null) {
					colorChild = child.color;
					colorChild.a = 0;
					child.color = colorChild;
				}
				Color color = txt.color;
				color.a = 0;
				txt.color = color;
				bool showed = false;
				while (!showed) {
					color.a += 0.02f;
					txt.color = color;
					if (child != null) {
						colorChild.a += 0.02f;
						child.color = colorChild;
					}
					if (color.a >= 1) {
						showed = true;
					}
					yield return 0;
				}
				if (change2) {
					change2 = false;
					red.SetActive (true);
					Text redText = red.GetComponent<Text> ();
					Color colorRed = redText.color;
					colorRed.a = 0;
					redText.color = color;
					while (colorRed.a <= 1) {
						colorRed.a += 0.02f;
						redText.color = colorRed;
						yield return 0;
					}
					Image image = changeObj.GetComponent<Image> ();
					Color color1 = image.color;
					color1.a = 1;
					image.color = color;
					bool hide = false;
					while (!hide) {
						color1.a -= 0.02f;
						image.color = color1;
						if (color1.a <= 0) {
							hide = true;
						}
						yield return 0;
					}
					Vector3 pos = item.transform.position;
					Vector3 redPos = red.transform.position;
					float addCount = 0;
					// Ten frames of 0.5 move the text and red up five units in all.
					while (addCount < 5) {
						addCount += 0.5f;
						pos.y += 0.5f;
						redPos.y += 0.5f;
						item.transform.position = pos;
						red.transform.position = redPos;
						yield return 0;
					}
					yield return new WaitForSeconds (1);
				}
			} else if (item.GetComponent<Image> () != null) {
				if (!change) {
					change = true;
					change2 = true;
					changeObj = item;
				}
				Image image = item.GetComponent<Image> ();
				Color color = image.color;
				color.a = 0;
				image.color = color;
				bool showed = false;
				while (!showed) {
					color.a += 0.02f;
					image.color = color;
					if (color.a >= 1) {
						showed = true;
					}
					yield return 0;
				}
			}
		}
	}
}
