/*
 * Runs a tap puzzle on the twelve buttons in grid. A tap on a button whose 1-based number is in
 * results hides it and counts it once. A tap on any other button shows all twelve again and clears
 * the count. Once every number in results is counted, finish hides the rest one by one and loads
 * the next level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level4 : MonoBehaviour
{
	public GridLayoutGroup grid;

	List<Image> items;
	int[] results = new int[]{ 1,3,5,7,11 };
	int[] other = new int[]{ 2,4,6,8,9,10,12 };
	List<int> clickedItems = new List<int> ();
	bool finished;

	void Awake ()
	{
		items = new List<Image> ();
		for (int i = 1; i < 13; i++) {
			items.Add (grid.transform.Find (string.Empty + i).GetComponent<Image> ());
			int index = i - 1;
			items [index].gameObject.GetComponent<Button> ().onClick.AddListener (() => {
				onItemClick (index);
			});
		}
	}

	void Start ()
	{
		float width = (grid.gameObject.transform as RectTransform).rect.width;
		float height = (grid.gameObject.transform as RectTransform).rect.height;
		// Fits three columns and four rows after fixed spacing. For example, a 900 by 1025 grid
		// gives cells of (900 - 180) / 3 = 240 by (1025 - 225) / 4 = 200.
		float w = (width - 60f * 3f) / 3f;
		float h = (height - 225f) / 4f;
		grid.cellSize = new Vector2 (w, h);
	}

	public void onItemClick (int index)
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		foreach (int item in results) {
			if (index + 1 == item) {
				setItemVisibility (index, false);

				if (!clickedItems.Contains (index)) {
					clickedItems.Add (index);

					if (clickedItems.Count == results.Length) {
						StartCoroutine (finish ());
					}
				}
				return;
			}
		}
		for (int i = 0; i < items.Count; i++) {
			setItemVisibility (i, true);
		}
		clickedItems.Clear ();
	}

	void setItemVisibility (int index, bool visible)
	{
		items [index].enabled = visible;
		items [index].transform.Find ("Text").gameObject.SetActive (visible);
	}

	IEnumerator finish ()
	{
		finished = true;
		for (int i = 0; i < other.Length; i++) {
			setItemVisibility (other [i] - 1, false);
			yield return new WaitForSeconds (0.15f);
		}
		LevelLoadManager.nextLevel ();
	}
}
