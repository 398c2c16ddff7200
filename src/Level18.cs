/*
 * Runs a drag puzzle. A press picks the first movable text under the pointer, or else the target
 * text, and the picked object then follows the pointer by world-space deltas each frame. On
 * release, the level ends only if the target is dropped with its pivot inside a rectangle taken
 * from the first movable text's world corners. Any other drop snaps the object back to where the
 * drag began. Input is ignored while a dialog is shown or after finishing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level18 : MonoBehaviour {
    public Text target;//目标文本
    public Text[] movable;//可移动文本
    GameObject moveItem;
    Vector3 lastPos;
    Vector3 posBeforeDrag;
    bool finished;
    Rect dest;

    // Use this for initialization
    void Start () {
        // GetWorldCorners fills the corners in the order bottom-left, top-left, top-right,
        // bottom-right, so corners 0 and 2 span the text. The rectangle's origin is shifted one
        // unit up and right, but its width and height stay the full size of the text.
        Vector3[] points = new Vector3[4];
        movable[0].rectTransform.GetWorldCorners(points);
        dest = new Rect();
        dest.x = points [0].x + 1;
        dest.y = points [0].y + 1;
        dest.width = points [2].x - points [0].x;
        dest.height = points [2].y - points [0].y;
    }

    // Update is called once per frame
    void Update () {
        if (Dialog.showed) {
            return;
        }
        
        if (finished) {
            return;
        }
        if (Input.GetMouseButtonDown(0)){
            moveItem = getDragItem ();
            if (moveItem != null) {
                posBeforeDrag = moveItem.transform.position;
                lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        } else if (Input.GetMouseButtonUp(0)) {
            if(moveItem != null) {
                if (moveItem == target.gameObject && dest.Contains (moveItem.transform.position)) {
                    finish ();
                    return;
                } else {
                    moveItem.transform.position = posBeforeDrag;
                    moveItem = null;
                }
            }
        }
        if (moveItem != null) {
            Vector3 screenWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            moveItem.transform.position += screenWorld - lastPos;
            lastPos = screenWorld;
        }
    }

    GameObject getDragItem()
    {
        foreach (var item in movable) {
            if (RectTransformUtility.RectangleContainsScreenPoint (item.rectTransform, Input.mousePosition, Camera.main)) {
                return item.gameObject;
            }
        }
        if (RectTransformUtility.RectangleContainsScreenPoint (target.rectTransform, Input.mousePosition, Camera.main)) {
            return target.gameObject;
        }
        return null;
    }

    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel ();
    }
}
