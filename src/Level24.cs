/*
 * Runs a puzzle in which a rectangle image must first be spun and then stopped near a right angle.
 * Once it stops there, four corner handles appear and must be dragged until the rectangle fills
 * the screen. Update ignores input while a dialog is open, toggles spinning on each release and,
 * once the corners are shown, passes pointer motion to dragCorner every frame. dragCorner moves
 * the grabbed handle, snaps handles near their screen corners, realigns the two neighbouring
 * handles, then resizes and recentres the image from handles 0 and 2. The level completes when all
 * four handles are within one world unit of their own screen corners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Level24 : MonoBehaviour {

    public Image rect;
    public GameObject[] dots;
    const float rotateSpeed = 2.5f;

    /// <summary>
    /// World-space screen corners in the same order as dots: 0 top-left, 1 top-right, 2
    /// bottom-right, 3 bottom-left. The clamps and neighbour updates in dragCorner rely on this
    /// order.
    /// </summary>
    private Vector3[] screenCorners = new Vector3[4];
    private bool finished = false;
    /// <summary>
    /// Flipped on every button release. While it is true and the corners are not yet shown, the
    /// image spins rotateSpeed degrees per frame.
    /// </summary>
    private bool rotate = false;
    /// <summary>
    /// Set once the spin stops near a right angle. It enables dragging and turns off the spin logic
    /// for the rest of the level.
    /// </summary>
    private bool cornerShowed = false;

    /// <summary>
    /// Pointer world position from the previous drag frame, so each frame applies only the movement
    /// since then.
    /// </summary>
    private Vector3 lastPos;
    private GameObject dragItem;
    private int dragIndex;

    void Start() {
        screenCorners[0] = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height));
        screenCorners[1] = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        screenCorners[2] = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0));
        screenCorners[3] = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
    }

    void Update() {
        if (Dialog.showed) {
            return;
        }
        if (finished) {
            return;
        }
        if (Input.GetMouseButtonDown(0) && !Tips.isPointerOn()) {
            if (cornerShowed) {
                lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                dragItem = getDragItem();
            }
        } else if (Input.GetMouseButtonUp(0) && !Tips.isPointerOn()) {
            dragItem = null;
            // Every release toggles spinning, so one tap starts the spin and the next stops it.
            // After the corners appear the flag has no further effect.
            rotate = !rotate;
        }

        // The snap test accepts angles from 0 to 7 degrees past a multiple of 90, or up to 4
        // degrees before one. For example, z = 95 gives 5 and snaps, z = 88 gives (88 + 4) % 90 =
        // 2 and snaps, and z = 50 gives 50 and 54, so it keeps waiting.
        if (!cornerShowed) {
            if (rotate) {
                rect.transform.Rotate(0, 0, rotateSpeed);
            } else if (rect.transform.eulerAngles.z % 90 <= 7 ||
                (rect.transform.eulerAngles.z + 4) % 90 <= 7) {
                // Resetting to exactly zero leaves the rectangle axis-aligned, which the x-only
                // and y-only neighbour updates in dragCorner need.
                rect.transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
                foreach (var item in dots) {
                    item.gameObject.SetActive(true);
                }
                cornerShowed = true;
            }
        }

        if (dragItem != null) {
            dragCorner();
        }
    }

    /// <summary>
    /// Returns the first handle whose rect contains the pointer and records its index for
    /// dragCorner. A press that misses every handle returns null, so no drag happens.
    /// </summary>
    GameObject getDragItem() {
        for (int i = 0; i < 4; ++i) {
            if (RectTransformUtility.RectangleContainsScreenPoint(dots[i].transform as RectTransform, Input.mousePosition, Camera.main)) {
                dragIndex = i;
                return dots[i];
            }
        }
        return null;
    }

    void dragCorner() {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 dragT = pos - lastPos;
        Vector3 dragIv = Vector3.zero;
        // Each clamp keeps the grabbed handle at least 0.5 world units inside the opposite edges
        // so the rectangle cannot invert. For example, with dots[1].x = 3, dots[0].x = 2 and a
        // drag of 0.8, 2.8 exceeds 2.5, so dragT.x becomes 0.5 and handle 0 stops at 2.5.
        if (dragIndex == 0) {
            if (dragItem.transform.position.x + dragT.x > dots[1].transform.position.x - 0.5f) {
                dragT.x = dots[1].transform.position.x - 0.5f - dragItem.transform.position.x;
            }
            if (dragItem.transform.position.y + dragT.y < dots[3].transform.position.y + 0.5f) {
                dragT.y = dots[3].transform.position.y + 0.5f - dragItem.transform.position.y;
            }
        } else if (dragIndex == 1) {
            if (dragItem.transform.position.x + dragT.x < dots[0].transform.position.x + 0.5f) {
                dragT.x = dots[0].transform.position.x + 0.5f - dragItem.transform.position.x;
            }
            if (dragItem.transform.position.y + dragT.y < dots[2].transform.position.y + 0.5f) {
                dragT.y = dots[2].transform.position.y + 0.5f - dragItem.transform.position.y;
            }
        } else if (dragIndex == 2) {
            if (dragItem.transform.position.x + dragT.x < dots[3].transform.position.x + 0.5f) {
                dragT.x = dots[3].transform.position.x + 0.5f - dragItem.transform.position.x;
            }
            if (dragItem.transform.position.y + dragT.y > dots[1].transform.position.y - 0.5f) {
                dragT.y = dots[1].transform.position.y - 0.5f - dragItem.transform.position.y;
            }
        } else if (dragIndex == 3) {
            if (dragItem.transform.position.x + dragT.x > dots[2].transform.position.x - 0.5f) {
                dragT.x = dots[2].transform.position.x - 0.5f - dragItem.transform.position.x;
            }
            if (dragItem.transform.position.y + dragT.y > dots[0].transform.position.y - 0.5f) {
                dragT.y = dots[0].transform.position.y - 0.5f - dragItem.transform.position.y;
            }
        }
        dragItem.transform.position += dragT;

        // Any handle within one unit of its own screen corner is moved exactly onto it. z is
        // zeroed first because the Start conversion used a screen z of 0, which places the corner
        // at the camera's own depth.
        for (int i = 0; i < 4; ++i) {
            if (Vector2.Distance(dots[i].transform.position, screenCorners[i]) < 1) {
                screenCorners[i].z = 0;
                dots[i].transform.position = screenCorners[i];
            }
        }

        // The neighbours of the grabbed handle follow it: the one sharing its horizontal edge
        // copies its y and the one sharing its vertical edge copies its x, so the four handles
        // stay a rectangle. This runs after the snap, so a neighbour can be pulled off a corner
        // again.
        if (dragIndex == 0) {
            dragIv = dots[1].transform.position;
            dragIv.y = dots[0].transform.position.y;
            dots[1].transform.position = dragIv;
            dragIv = dots[3].transform.position;
            dragIv.x = dots[0].transform.position.x;
            dots[3].transform.position = dragIv;
        } else if (dragIndex == 1) {
            dragIv = dots[0].transform.position;
            dragIv.y = dots[1].transform.position.y;
            dots[0].transform.position = dragIv;
            dragIv = dots[2].transform.position;
            dragIv.x = dots[1].transform.position.x;
            dots[2].transform.position = dragIv;
        } else if (dragIndex == 2) {
            dragIv = dots[3].transform.position;
            dragIv.y = dots[2].transform.position.y;
            dots[3].transform.position = dragIv;
            dragIv = dots[1].transform.position;
            dragIv.x = dots[2].transform.position.x;
            dots[1].transform.position = dragIv;
        } else if (dragIndex == 3) {
            dragIv = dots[2].transform.position;
            dragIv.y = dots[3].transform.position.y;
            dots[2].transform.position = dragIv;
            dragIv = dots[0].transform.position;
            dragIv.x = dots[3].transform.position.x;
            dots[0].transform.position = dragIv;
        }

        // The image is centred between opposite handles 0 and 2. Its width comes from their local
        // x values and its height from top y minus bottom y.
        rect.transform.position = (dots[0].transform.position + dots[2].transform.position) / 2f;

        Vector3 leftup = (dots[0].transform as RectTransform).localPosition;
        Vector3 rightdown = (dots[2].transform as RectTransform).localPosition;

        Vector2 size = new Vector2(rightdown.x - leftup.x, leftup.y - rightdown.y);
        rect.rectTransform.sizeDelta = size;
        // Storing the raw pointer position rather than the clamped one means movement lost to a
        // clamp is not replayed on later frames.
        lastPos = pos;

        // Completion needs all four handles on their corners in the same frame, counted after the
        // neighbour realignment.
        int num = 0;
        for (int i = 0; i < 4; ++i) {
            if (Vector2.Distance(dots[i].transform.position, screenCorners[i]) < 1) {
                ++num;
            }
        }
        if (num == 4) {
            finish();
        }
    }

    void finish() {
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
