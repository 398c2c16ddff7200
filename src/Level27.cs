/*
 * Fills an Image while the device's acceleration y is at least 0.8, drains it otherwise, and moves
 * to the next level once it is full; nothing happens while a dialog is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level27 : MonoBehaviour {
	private bool isRevert;
	private Image image;
	private bool finished;

	/// <summary>
	/// Applied once per frame, so speed depends on frame rate: climbing from the 0.1 floor to 1
	/// takes 180 frames.
	/// </summary>
	private float fillAmountDiff = 0.005f;
	private float fillAmountMin = 0.1f;

	// Use this for initialization
	void Awake () {
		image = GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Dialog.showed) {
			return;
		}

		// Stops all further updates after finishing, so nextLevel is called only once from here.
		if (finished) {
			return;
		}

		if (Input.acceleration.y >= 0.8f) {
			isRevert = true;
		} else {
			isRevert = false;
		}

		if (isRevert) {
			image.fillAmount += fillAmountDiff;
			if (image.fillAmount >= 1f) {
				image.fillAmount = 1f;
				finish ();
			}
		} else {
			image.fillAmount -= fillAmountDiff;
			if (image.fillAmount < fillAmountMin) {
				image.fillAmount = fillAmountMin;
			}
		}
	}

	void finish() {
		finished = true;
		LevelLoadManager.nextLevel ();
	}
}
