/*
 * Lets the player flick a physics object off the screen. A press on its sprite starts timing, and
 * on release a fast enough swipe pushes the rigidbody along the swipe. FixedUpdate finishes the
 * level once the object's position leaves the test area.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Level29 : MonoBehaviour {

    private Rigidbody2D rb;
    private Vector3 downPos = Vector3.zero;
    private float time = 0;
    private float forceFactor = 200;

    private Rect screenRect;

    private bool finished = false;

    void Awake() {
        rb = GetComponent<Rigidbody2D>();
        Vector2 screenSize = Util.getScreenSizeInWorld();
        // The test area is the world screen size grown by one unit on every side and centred on
        // the origin.
        screenSize += Vector2.one * 2;
        screenRect = new Rect();
        screenRect.size = screenSize;
        screenRect.center = Vector2.zero;
    }

    void Start() {
    }

    void Update() {
        if (Dialog.showed) {
            return;
        }
        if (finished) {
            return;
        }
        if (Input.GetMouseButtonDown(0) && isOnGameObject()) {
            time = 0;
            downPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        } else if (Input.GetMouseButtonUp(0) && downPos != Vector3.zero) {
            Vector3 up = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 t = up - downPos;
            // Speed is swipe length divided by time since the press. For example, a 2-unit swipe
            // over 0.04 s gives 50, which passes the 40 threshold.
            float speed = t.magnitude / time;
            if (speed >= 40f) {
                downPos.z = 0;
                // The same force is applied at the centre and at the press point. The second call
                // adds torque when the press was off-centre.
                rb.AddForce(t * forceFactor);
                rb.AddForceAtPosition(t * forceFactor, downPos);
            }
            downPos = Vector3.zero;
        }
        time += Time.deltaTime;
    }

    void FixedUpdate() {
        if (Dialog.showed) {
            return;
        }
        if (finished) {
            return;
        }
        if (!screenRect.Contains(transform.position)) {
            finish();
        }
    }

    bool isOnGameObject() {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        if (GetComponent<SpriteRenderer>().bounds.Contains(mousePos)) {
            return true;
        }
        return false;
    }

    void finish() {
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
