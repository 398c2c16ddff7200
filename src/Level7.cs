/*
 * Swings a ball sideways with no gravity until a click that is not over tips lets it fall. If it
 * drops more than 0.4 below the box, the ball and handles return to their starting places and the
 * swing restarts. A 2D collision on this object instead shows shine and loads the next level a
 * second later.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level7 : MonoBehaviour
{
	public GameObject box;
	public GameObject ball;
	public GameObject handle1;
	public GameObject handle2;
	public GameObject shine;
	public GameObject ground;

	float time;
	Rigidbody2D rb;
	Vector2 velocity;
	bool fallen;
	float bottom;
	Vector3 ballPos;
	Vector3 handle1Pos;
	Vector3 handle2Pos;

	bool finished;

	void Awake ()
	{
		ballPos = ball.transform.position;
		// Top edge of the ground sprite; the box is then placed so its bottom rests there.
		bottom = ground.transform.position.y + ground.GetComponent<SpriteRenderer> ().bounds.extents.y;
		Vector3 pos = box.transform.position;
		pos.y = bottom + box.GetComponent<SpriteRenderer> ().bounds.extents.y;
		box.transform.position = pos;

		handle1Pos = handle1.transform.position;
		handle2Pos = handle2.transform.position;

		rb = ball.GetComponent<Rigidbody2D> ();
		velocity = rb.velocity;
	}

	void Update ()
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		if (!fallen && Input.GetMouseButtonDown (0) && !Tips.isPointerOn ()) {
			fallen = true;
			rb.gravityScale = 1;
		}
	}

	void FixedUpdate ()
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		if (!fallen) {
			time += Time.fixedDeltaTime;
			// Horizontal speed oscillates between -7 and 7, keeping the vertical part read in
			// Awake.
			velocity.x = Mathf.Cos (time * 1.6f) * 7;
			rb.velocity = velocity;
		}
		if (ball.transform.position.y < box.transform.position.y - 0.4f) {
			reset ();
		}
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		if (Dialog.showed)
			return;
		if (finished)
			return;
		finish ();
	}

	void reset ()
	{
		ball.transform.position = ballPos;
		handle1.transform.position = handle1Pos;
		handle2.transform.position = handle2Pos;

		time = 0;
		fallen = false;
		rb.gravityScale = 0;
	}

	void finish ()
	{
		finished = true;
		shine.SetActive (true);
		Invoke ("loadNext", 1f);
	}

	void loadNext ()
	{
		LevelLoadManager.nextLevel ();
	}
}
