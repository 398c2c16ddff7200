/*
 * Two wheels, left and right, must each be spun up to maxAngularVelocity by dragging on them. A
 * press within radius of a wheel not yet done selects it and restores its starting angular drag.
 * Each drag step then pushes it, and a release below full speed sets its angular drag to
 * decreaseAngularDrag. FixedUpdate fills each cover image with the wheel's share of full speed.
 * When a wheel first reaches full speed, its drag drops to zero so it keeps spinning, and check
 * loads the next level once both are done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Level8 : MonoBehaviour
{
	float forceFactor = 20f;
	float maxAngularVelocity = 3000f;
	float decreaseAngularDrag = 1.5f;

	public GameObject left;
	public GameObject right;
	public Image cover_left;
	public Image cover_right;

	float radius;
	bool drag;
	GameObject dragItem;
	Vector3 lastPointer;
	bool leftChecked;
	bool rightChecked;
	bool leftFinish;
	bool rightFinish;
	float leftAngularDrag;
	float rightAngularDrag;
	bool finished;

	void Start ()
	{
		// The press area is 1.5 times the sprite's half height around each wheel centre.
		radius = left.GetComponent<SpriteRenderer> ().bounds.extents.y * 1.5f;

		leftAngularDrag = left.GetComponent<Rigidbody2D> ().angularDrag;
		rightAngularDrag = right.GetComponent<Rigidbody2D> ().angularDrag;

		//left = 1 / 4
		Vector3 leftPos = Camera.main.ScreenToWorldPoint (new Vector2 (0, 0));
		Vector3 temp = left.transform.position;
		// Halving the world x of the screen's left edge puts the wheel midway between that edge
		// and world x 0; the right wheel mirrors this.
		temp.x = leftPos.x / 2;
		left.transform.position = temp;

		Vector3 rightPos = Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, 0));
		Vector3 temp2 = right.transform.position;
		temp2.x = rightPos.x / 2;
		right.transform.position = temp2;
	}

	void Update ()
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		if (Input.GetMouseButtonDown (0)) {
			lastPointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if (!leftFinish && Vector2.Distance (lastPointer, left.transform.position) <= radius) {
				drag = true;
				dragItem = left;
				dragItem.GetComponent<Rigidbody2D> ().angularDrag = leftAngularDrag;
			} else if (!rightFinish && Vector2.Distance (lastPointer, right.transform.position) <= radius) {
				drag = true;
				dragItem = right;
				dragItem.GetComponent<Rigidbody2D> ().angularDrag = rightAngularDrag;
			}
		} else if (Input.GetMouseButtonUp (0)) {
			drag = false;
			if (dragItem != null) {
				float angularVelocity = Mathf.Abs (dragItem.GetComponent<Rigidbody2D> ().angularVelocity);
				if (angularVelocity < maxAngularVelocity) {
					dragItem.GetComponent<Rigidbody2D> ().angularDrag = decreaseAngularDrag;
				}
			}
		}

		if (drag) {
			Vector3 pointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Moves under one world unit add no force and keep lastPointer, so short moves build
			// up into one push.
			if (Vector3.Distance (pointer, lastPointer) < 1)
				return;
			dragItem.GetComponent<Rigidbody2D> ().AddForceAtPosition ((pointer - lastPointer) * forceFactor, lastPointer);
			lastPointer = pointer;
		}
	}

	void FixedUpdate ()
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		float leftAngularVelocity = Mathf.Abs (left.GetComponent<Rigidbody2D> ().angularVelocity);
		if (leftAngularVelocity >= maxAngularVelocity && !leftChecked) {
			leftChecked = true;
			leftFinish = true;
			left.GetComponent<Rigidbody2D> ().angularDrag = 0;
			check ();
		}
		// A wheel at 1500 against 3000 fills half its cover.
		cover_left.fillAmount = leftAngularVelocity / maxAngularVelocity;



		float rightAngularVelocity = Mathf.Abs (right.GetComponent<Rigidbody2D> ().angularVelocity);
		if (rightAngularVelocity >= maxAngularVelocity && !rightChecked) {
			rightChecked = true;
			rightFinish = true;
			right.GetComponent<Rigidbody2D> ().angularDrag = 0;
			check ();
		}
		cover_right.fillAmount = rightAngularVelocity / maxAngularVelocity;
	}

	public void check ()
	{
		if (leftFinish && rightFinish) {
			finish ();
		}
	}

	void finish ()
	{
		finished = true;
		LevelLoadManager.nextLevel ();
	}
}
