/*
 * Each press on the right dot button colors one more image yellow, in list order, and the level
 * moves on once the tenth image is colored. Presses during a dialog or after finishing are
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Level19 : MonoBehaviour {
    public List<Image> items;
    public DotButton right;
    int index;
    bool finished;
    Color dest = new Color (1, 1, 0);
    // Use this for initialization
    void Awake () {
        right.onDown += (PointerEventData eventData) => {                
            onPointerDownRight(eventData);
        };
    }

    void onPointerDownRight(PointerEventData eventData)
    {
        if (Dialog.showed) {
            return;
        }
        
        if (finished) {
            return;
        }
        colorItem ();
    }

    void colorItem()
    {
        items[index].color = dest;
        index++;
        // The level finishes at exactly ten presses, so items must hold at least ten images.
        if (index == 10) {
            finish ();
        }
    }

    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
