/*
 * Runs a drag puzzle over every child image of the Canvas. A press picks the first child under the
 * pointer in hierarchy order, and the picked object follows the pointer by world-space deltas each
 * frame. Dropping either of two target images with its pivot inside a small area beside the first
 * child ends the level. Every other drop returns the object to where the drag began.
 */
using UnityEngine;
using UnityEngine.UI;

//干扰项
public class Level23 : MonoBehaviour {
    public Image target1;
    public Image target2;
    Image[] movable;
    GameObject moveItem;
    Vector3 lastPos;
    Vector3 posBeforeDrag;
    bool finished;
    Rect dest;
    void Awake()
    {
        GameObject can = GameObject.Find ("Canvas");
        // Assumes an object named Canvas exists. The children keep their hierarchy order, so
        // movable[0] is the first child.
        movable = new Image[can.transform.childCount];
        for (int i = 0; i < movable.Length; i++) {
            movable [i] = can.transform.GetChild (i).GetComponent<Image> ();
        }
    }
    // Use this for initialization
    void Start () {
        Vector3[] points = new Vector3[4];
        movable[0].rectTransform.GetWorldCorners(points);
        dest = new Rect();
        // Builds a 1 by 1 rectangle whose right edge passes through the first child's pivot and
        // which is centred on it vertically. For example, a pivot at (2, 3) gives x from 1 to 2
        // and y from 2.5 to 3.5.
        dest.x = movable [0].transform.position.x - 1;
        dest.y = movable [0].transform.position.y - 0.5f;
        dest.width = 1;
        dest.height = 1;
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
                if ((moveItem == target1.gameObject || moveItem == target2.gameObject) && dest.Contains (moveItem.transform.position)) {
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
        return null;
    }
    
    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel ();
    }
}
