/*
 * Turns vertical drags into a speed that scrolls the move images and wraps them around the canvas
 * edges through their moveBak twins. Speed decays toward zero each frame and is shown as a whole
 * number in speedTxt. Once its size reaches 15, the first image is stretched to the canvas height
 * and centred, and the next level loads a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level5 : MonoBehaviour
{
	public Image[] move;
	public Image[] moveBak;
	public Text speedTxt;

	float moveWidth;
	Vector2 imageSize = Vector2.zero;
	Vector3 lastPos;
	bool drag;
	float speed;
	float imageInitHeight;
	float canvasHeight;
	bool finished;

	void Start ()
	{
		imageSize = move [0].rectTransform.sizeDelta;
		imageInitHeight = imageSize.y;
		canvasHeight = GameObject.Find ("Canvas").transform.GetComponent<RectTransform> ().rect.height;
	}

	void Update ()
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;

		if (Input.GetMouseButtonDown (0)) {
			lastPos = Input.mousePosition;
			drag = true;
		} else if (Input.GetMouseButtonUp (0)) {
			drag = false;
		}

		if (drag) {
			Vector3 nowPos = Input.mousePosition;

			// Uses the full pointer travel, signed only by its vertical direction. A 40-pixel move
			// upward in a 0.02 s frame adds 40 / (0.02 × 8000) = 0.25.
			float offsetY = Vector3.Distance (lastPos, nowPos) * ((nowPos.y >= lastPos.y) ? 1f : -1f);

			speed += offsetY / (Time.deltaTime * 8000);

			lastPos = nowPos;
		}

		if (speed > 0f) {
			speed -= 0.01f;
			if (speed <= 0f) {
				speed = 0f;
			}
		} else if (speed < 0f) {
			speed += 0.01f;
			if (speed >= 0f) {
				speed = 0f;
			}
		}

		speedTxt.text = (int)Mathf.Abs (speed) + "";

		if (Mathf.Abs (speed) >= 15f) {
			imageSize.y = canvasHeight;
			move [0].rectTransform.sizeDelta = imageSize;
			move [0].gameObject.transform.localPosition = Vector3.zero;
			finished = true;
			Invoke ("finish", 1f);
			return;
		}

		for (int i = 0; i < move.Length; i++) {
			Vector3 anchor = move [i].gameObject.transform.localPosition;
			anchor.y += speed * 20;
			move [i].gameObject.transform.localPosition = anchor;

			// While an image straddles a canvas edge, its twin is shown one canvas height away on
			// the other side. With canvas 1000 and image 200, y = 450 puts the twin at -550. Once
			// the image has fully left, it jumps to the twin's last position.
			if (Mathf.Abs (move [i].gameObject.transform.localPosition.y) + imageSize.y / 2 > canvasHeight / 2) {
				if (Mathf.Abs (move [i].gameObject.transform.localPosition.y) - imageSize.y / 2 < canvasHeight / 2) {
					moveBak [i].gameObject.SetActive (true);
					moveBak [i].rectTransform.sizeDelta = imageSize;
					anchor.y += canvasHeight * ((move [i].gameObject.transform.localPosition.y < 0) ? 1f : -1f);
					moveBak [i].transform.localPosition = anchor;
					continue;
				}
			}
			if (Mathf.Abs (move [i].gameObject.transform.localPosition.y) + imageSize.y / 2 < canvasHeight / 2) {
				moveBak [i].gameObject.SetActive (false);
			} else {
				moveBak [i].gameObject.SetActive (false);
				move [i].transform.localPosition = moveBak [i].transform.localPosition;
			}
		}
	}

	void finish ()
	{
		finished = true;
		LevelLoadManager.nextLevel ();
	}
}
