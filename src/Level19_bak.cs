/*
 * Two dot buttons step a cover up or down the screen or, when pressed together, toggle the image
 * the cover selects. A single press schedules a move 0.2 seconds later. If the other button is
 * pressed while that move is pending, the move is cancelled and the image at index toggles between
 * black and yellow. Once all ten images are yellow, the cover is hidden and the level ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Level19_bak : MonoBehaviour {
    public List<Image> items;
    public DotButton left;
    public DotButton right;
    public Image cover;
    int downCount;
    bool finished;
    DotButton clickItem;
    float moveDiffY;
    float top;
    float bottom;
    int coloredCount;
    int index = 3;
    Color dest = new Color (1, 1, 0);
    Color start = new Color (0, 0, 0);
	// Use this for initialization
	void Awake () {
        left.onDown += (PointerEventData eventData) => {                
            onPointerDownLeft(eventData);
        };
        right.onDown += (PointerEventData eventData) => {                
            onPointerDownRight(eventData);
        };
        top = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y;
        bottom = Camera.main.ScreenToWorldPoint(Vector2.zero).y;
        // One step is a tenth of the visible world height, so ten steps cover the screen.
        moveDiffY = (top - bottom) / 10;
	}

    void onPointerDownLeft(PointerEventData eventData)
    {
        if (Dialog.showed) {
            return;
        }
        
        if (finished) {
            return;
        }
        downCount++;
        // downCount counts presses whose delayed move has not yet run, so a count of two with the
        // other side pending means both buttons were pressed together.
        if (clickItem == right && downCount == 2) {
            CancelInvoke ("clickRight");
            downCount = 0;
            clickItem = null;
            colorItem ();
        } else {
            clickItem = left;
            Invoke ("clickLeft", 0.2f);
        }
    }

    void onPointerDownRight(PointerEventData eventData)
    {
        if (Dialog.showed) {
            return;
        }
        
        if (finished) {
            return;
        }
        downCount++;
        if (clickItem == left && downCount == 2) {
            CancelInvoke ("clickLeft");
            downCount = 0;
            clickItem = null;
            colorItem ();
        } else {
            clickItem = right;
            Invoke ("clickRight", 0.2f);
        }
    }

    void clickLeft()
    {
        downCount--;
        Vector3 pos = cover.gameObject.transform.position;
        pos.y += moveDiffY;
        if (pos.y > top) {
            // Past the top, the cover wraps back by ten steps, which keeps it on screen and in
            // step with index.
            pos.y -= 10 * moveDiffY;
        }
        cover.gameObject.transform.position = pos;
        index--;
        index = index % 10;
        // The C# remainder keeps the sign, so index 0 gives -1 % 10 = -1, which this step turns
        // into 9.
        if (index < 0) {
            index += 10;
        }
    }

    void clickRight()
    {
        downCount--;
        
        Vector3 pos = cover.gameObject.transform.position;
        pos.y -= moveDiffY;
        if (pos.y < bottom) {
            pos.y += 10 * moveDiffY;
        }
        cover.gameObject.transform.position = pos;
        index++;
        index = index % 10;
    }

    void colorItem()
    {
        if (items [index].color == start) {
            items [index].color = dest;
            coloredCount++;
        } else {
            items [index].color = start;
            coloredCount--;
        }
        if (coloredCount == 10) {
            cover.gameObject.SetActive (false);
            finish ();
        }
    }

    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
