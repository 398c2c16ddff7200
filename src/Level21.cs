/*
 * Runs a slingshot. A press not over the tips control starts aiming, and a line is drawn from the
 * ball to the pointer. Release pushes the ball's Rigidbody2D away from the pointer. An edge
 * collider on this object is reshaped into the screen border. The physics step stops a slow ball,
 * blocks aiming while the ball moves, and ends the level once the ball comes within 0.5 units of
 * the destination.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level21 : MonoBehaviour {
    public GameObject dest;
    public GameObject ball;
    EdgeCollider2D edge;
    public LineRenderer line;
    bool drag;
    bool finished;
    bool isMoving;
    Vector3[] positions = new Vector3[2];
    // Use this for initialization
    void Awake () {
        edge = GetComponent<EdgeCollider2D>();
    }

    void Start()
    {
        // Writes five points in place, the last repeating the first corner to close the rectangle,
        // so the collider must already have at least five points.
        Vector2[] vecs = edge.points;
        vecs[0] = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        vecs[1] = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height));
        vecs [2] = Camera.main.ScreenToWorldPoint (new Vector2 (0, 0));
        vecs [3] = Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, 0));
        vecs [4] = Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, Screen.height));
        edge.points = vecs;
    }
    // Update is called once per frame
    void Update () {
        if (Dialog.showed) {
            return;
        }
        
        if (finished || isMoving) {
            return;
        }
        if (Input.GetMouseButtonDown(0)){
            if (!Tips.isPointerOn ()) {
                drag = true;
            }
        } else if (Input.GetMouseButtonUp(0)) {
            if (!drag) {
                return;
            }
            drag = false;
            // The force points from the pointer to the ball and is scaled by 200. Releasing two
            // units left of the ball pushes it with 400 to the right.
            Vector3 shotPoint = ball.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            ball.GetComponent<Rigidbody2D> ().AddForce (shotPoint * 200);
        }
        line.gameObject.SetActive (drag);
        if (drag) {
            line.GetPositions(positions);
            positions[0] = ball.transform.position;
            positions[1] = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            line.SetPositions (positions);
        }
    }
    
    void FixedUpdate()
    {
        if (Dialog.showed) {
            return;
        }
        
        if (finished) {
            return;
        }
        if (Vector3.Distance(ball.transform.position, dest.transform.position) < 0.5f) {
            ball.transform.position = dest.transform.position;
            ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            finish ();
            return;
        }
        if (isMoving) {
            // Speeds at or under 1 are zeroed so the ball settles instead of creeping, which also
            // lets Update accept the next shot.
            if (ball.GetComponent<Rigidbody2D>().velocity.magnitude <= 1) {
                ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                isMoving = false;
                return;
            }
        }
        if (ball.GetComponent<Rigidbody2D>().velocity.magnitude > 1) {
            isMoving = true;
        } else {
            isMoving = false;
        }
    }

    void reset()
    {
        ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        isMoving = false;
    }

    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel ();
    }
}
