/*
 * Runs a linked-drag puzzle with four movable images, each paired by index with a black image.
 * Pressing on an image drags a fixed group along with it. Each member is held past its own
 * axis-aligned line one unit from the origin and kept inside the camera view. On release, pieces
 * near their black partners snap onto them. The level ends when a release after a drag leaves all
 * four pieces on their partners; otherwise the drag group is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Level20 : MonoBehaviour {
    public Image[] movable;
    public Image[] black;
    bool finished;
    Vector3 lastPos;
    /// <summary>
    /// dragItems and dragItemsIndex are parallel lists: entry i holds a moved object and its index
    /// in movable, and that index picks its clamp rule.
    /// </summary>
    List<GameObject> dragItems = new List<GameObject> ();
    List<int> dragItemsIndex = new List<int> ();
    Vector2 leftBottom;
    Vector2 rightTop;
    // Use this for initialization
    void Awake () {
        // These are the world-space corners of the view, used by verifyByScreen.
        rightTop = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        leftBottom = Camera.main.ScreenToWorldPoint(Vector2.zero);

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
           genDragItem ();
            lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        } else if (Input.GetMouseButtonUp(0)) {
            // Snapping first lets check, which demands distances within 0.2, count pieces that
            // were only near their partners.
            verify();
            // Requiring Count > 0 limits success to a release that ended an actual drag.
            if (dragItems.Count > 0 && check()) {
                finish ();
                return;
            } else {
                dragItems.Clear ();
                dragItemsIndex.Clear ();
            }
        }
        if (dragItems.Count > 0) {
            Vector3 screenWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            for (int i = 0; i < dragItems.Count; i++) {
                dragItems[i].transform.position += screenWorld - lastPos;
                Vector3 pos = Vector3.zero;
                // Piece 0 never goes below y = 1, so a drop to y = 0.4 is set back to 1. Piece 1
                // stays at x >= 1, piece 2 at y <= -1 and piece 3 at x <= -1.
                if (dragItemsIndex [i] == 0) {
                    if (dragItems [i].transform.position.y <= 1) {
                        pos = dragItems [i].transform.position;
                        pos.y = 1;
                        dragItems [i].transform.position = pos;
                    }
                }
                if (dragItemsIndex [i] == 1) {
                    if (dragItems [i].transform.position.x <= 1) {
                        pos = dragItems [i].transform.position;
                        pos.x = 1;
                        dragItems [i].transform.position = pos;
                    }
                }
                if (dragItemsIndex [i] == 2) {
                    if (dragItems [i].transform.position.y >= -1) {
                        pos = dragItems [i].transform.position;
                        pos.y = -1;
                        dragItems [i].transform.position = pos;
                    }
                }
                if (dragItemsIndex [i] == 3) {
                    if (dragItems [i].transform.position.x >= -1) {
                        pos = dragItems [i].transform.position;
                        pos.x = -1;
                        dragItems [i].transform.position = pos;
                    }
                }
                // Screen clamping runs after the line clamp, so the view edge wins when both
                // apply.
                verifyByScreen (dragItems[i]);
            }
            lastPos = screenWorld;
        }
    }
    /// <summary>
    /// Clamps the pivot, not the image edges, to the view rectangle, one axis bound at a time.
    /// </summary>
    void verifyByScreen(GameObject obj)
    {
        Vector3 pos = obj.transform.position;
        if (pos.x > rightTop.x) {
            pos.x = rightTop.x;
            obj.transform.position = pos;
        }
        if (pos.x < leftBottom.x) {
            pos.x = leftBottom.x;
            obj.transform.position = pos;
        }
        if (pos.y > rightTop.y) {
            pos.y = rightTop.y;
            obj.transform.position = pos;
        }
        if (pos.y < leftBottom.y) {
            pos.y = leftBottom.y;
            obj.transform.position = pos;
        }
    }

    void genDragItem()
    {
        // Tests pieces in order 0 to 3 and takes only the first hit, so a lower index wins where
        // pieces overlap. The group for each hit is: 0 alone; 1 moves all four; 2 moves 0 and 2; 3
        // moves 0, 2 and 3.
        for (int i = 0; i < 4; i++) {
            if (RectTransformUtility.RectangleContainsScreenPoint (movable [i].rectTransform, Input.mousePosition, Camera.main)) {
                if (i == 0) {
                    dragItems.Add (movable [0].gameObject);
                    dragItemsIndex.Add (0);
                } else if (i == 1) {
                    dragItems.Add (movable [0].gameObject);
                    dragItems.Add (movable [1].gameObject);
                    dragItems.Add (movable [2].gameObject);
                    dragItems.Add (movable [3].gameObject);
                    dragItemsIndex.Add (0);
                    dragItemsIndex.Add (1);
                    dragItemsIndex.Add (2);
                    dragItemsIndex.Add (3);
                } else if (i == 2) {
                    dragItems.Add (movable [0].gameObject);
                    dragItems.Add (movable [2].gameObject);
                    dragItemsIndex.Add (0);
                    dragItemsIndex.Add (2);
                } else if (i == 3) {
                    dragItems.Add (movable [0].gameObject);
                    dragItems.Add (movable [2].gameObject);
                    dragItems.Add (movable [3].gameObject);
                    dragItemsIndex.Add (0);
                    dragItemsIndex.Add (2);
                    dragItemsIndex.Add (3);
                }
                return;
            }
        }
    }

    bool check()
    {
        // Both arrays need at least four entries, and pieces are matched to black images by index.
        for (int i = 0; i < 4; i++) {
            if (Vector2.Distance (movable [i].gameObject.transform.position, black [i].gameObject.transform.position) > 0.2f) {
                return false;
            }
        }
        return true;
    }

    void verify()
    {
        for (int i = 0; i < 4; i++) {
            if (Vector2.Distance (movable [i].gameObject.transform.position, black [i].gameObject.transform.position) < 0.2f) {
                movable [i].gameObject.transform.position = black [i].gameObject.transform.position;
            }
        }
    }

    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel ();
    }
}
