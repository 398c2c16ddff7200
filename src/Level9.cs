/*
 * Lights a random item yellow for one second, then pauses a second, over and over. While an item
 * is lit, a press on one DotButton and then the other within 0.2 seconds marks it done and removes
 * it from itemsCopy. Once every item is done, the next level loads. Any of three cases calls
 * reset, which restores all colours and puts every item back in play: a press while nothing is
 * lit, the same button pressed twice in a row, or a lone press with no second press within 0.2
 * seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Level9: MonoBehaviour
{
	public List<Image> items;
	public DotButton left;
	public DotButton right;

	List<Color> itemsColor = new List<Color> ();
	List<Image> itemsCopy = new List<Image> ();
	Color yellow = new Color (1, 1, 0);
	int index;
	bool canDown;
	int downCount;
	bool oneSuccess;
	DotButton clickItem;

	bool finished;

	void Awake ()
	{
		left.onDown += onPointerDownLeft;
		right.onDown += onPointerDownRight;

		foreach (var item in items) {
			itemsColor.Add (item.color);
			itemsCopy.Add (item);
		}
	}

	void Start ()
	{
		StartCoroutine (shine ());
	}

	void onPointerDownLeft (PointerEventData eventData)
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		if (clickItem == left) {
			reset ();
			return;
		}
		clickItem = left;
		onPointerDownReal ();
	}

	void onPointerDownRight (PointerEventData eventData)
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		if (clickItem == right) {
			reset ();
			return;
		}
		clickItem = right;
		onPointerDownReal ();
	}

	void onPointerDownReal ()
	{
		if (!canDown) {
			reset ();
			return;
		}
		downCount++;
		// The second press of a pair cancels the pending reset, and clearing clickItem lets the
		// next pair start from either button.
		if (downCount == 2) {
			CancelInvoke ("reset");
			oneSuccess = true;
			downCount = 0;
			clickItem = null;
		} else {
			Invoke ("reset", 0.2f);
		}
	}

	IEnumerator shine ()
	{
		while (true) {
			index = UnityEngine.Random.Range (0, itemsCopy.Count);
			itemsCopy [index].color = yellow;
			canDown = true;
			yield return new WaitForSeconds (1);
			if (oneSuccess) {
				oneSuccess = false;
				itemsCopy.RemoveAt (index);
				if (itemsCopy.Count == 0) {
					finish ();
					break;
				}
			} else {
				// The colour is looked up through items because itemsCopy shrinks and its indexes
				// drift from itemsColor.
				itemsCopy [index].color = itemsColor [items.IndexOf (itemsCopy [index])];
			}
			canDown = false;
			yield return new WaitForSeconds (1);
		}
	}

	void reset ()
	{
		itemsCopy.Clear ();
		for (int i = 0; i < items.Count; i++) {
			items [i].color = itemsColor [i];
			itemsCopy.Add (items [i]);
		}
		downCount = 0;
		clickItem = null;
		oneSuccess = false;
	}

	void finish ()
	{
		finished = true;
		LevelLoadManager.nextLevel ();
	}
}
