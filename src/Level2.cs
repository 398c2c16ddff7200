/*
 * Runs a mirrored drag: while the button is held, the movable text moves opposite to the pointer
 * from its start. Bringing it within 0.3 world units of the fixed text hides both texts and ends
 * the level. Releasing before that puts the text back at its start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level2 : MonoBehaviour {
    public Text unmove;
    public Text move;
    Vector3 moveInitPos;
    Vector3 downPos;
    bool canDrag;
    bool win;
    bool finished;
	// Use this for initialization
	void Start () {
        moveInitPos = move.gameObject.transform.position;
	}
    
    // Update is called once per frame
    void Update () {
        if (Dialog.showed) {
            return;
        }
        
        if (finished) {
            return;
        }
        if (Input.GetMouseButtonDown (0)) {
            canDrag = true;
            downPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        } else if (Input.GetMouseButtonUp (0)) {
            canDrag = false;
            if (win == false) {
                move.gameObject.transform.position = moveInitPos;
            }
        }
        if (!win && canDrag) {
            Vector3 screenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // For example, if the pointer moves one unit right of the press point, the text sits
            // one unit left of its start.
            move.gameObject.transform.position = moveInitPos + downPos - screenPoint;
            if (Vector2.Distance (move.gameObject.transform.position, unmove.gameObject.transform.position) < 0.3f) {
                finish ();
            }
        }
    }

    void finish()
    {
        unmove.gameObject.SetActive (false);
        move.gameObject.SetActive (false);
        win = true;
        canDrag = false;
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
