/*
 * Fades the sprite as its Rigidbody2D spins faster and loads the next level once the spin reaches
 * maxAngularVelocity. Dragging on the object pushes it with a force at the previous pointer point,
 * scaled by forceFactor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Level6: MonoBehaviour
{
	float forceFactor = 35f;

	Vector3 lastPointer;
	bool finished;
	SpriteRenderer sr;
	Rigidbody2D rb;
	float maxAngularVelocity = 2000;

	void Start ()
	{
		rb = GetComponent<Rigidbody2D> ();
		sr = GetComponent<SpriteRenderer> ();
	}

	void Update ()
	{
	}

	void FixedUpdate ()
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		float angularVelocity = Mathf.Abs (rb.angularVelocity);
		if (angularVelocity >= maxAngularVelocity) {
			finish ();
		} else {
			// Opacity falls linearly with spin, so 1500 degrees per second against 2000 leaves
			// alpha 0.25.
			float alpha = (1 - angularVelocity / maxAngularVelocity);
			if (alpha < 0) {
				alpha = 0;
			}
			Color c = sr.color;
			c.a = alpha;
			sr.color = c;
		}
	}

	void OnMouseDown ()
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		lastPointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
	}

	void OnMouseDrag ()
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		Vector3 pointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Ignores moves under one world unit, so lastPointer stays put until the pointer has
		// travelled far enough.
		if (Vector3.Distance (pointer, lastPointer) < 1)
			return;
		rb.AddForceAtPosition ((pointer - lastPointer) * forceFactor, lastPointer);
		lastPointer = pointer;
	}

	void finish ()
	{
		finished = true;
		LevelLoadManager.nextLevel ();
	}
}
