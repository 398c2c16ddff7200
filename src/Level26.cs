/*
 * Runs a nearest-neighbour path puzzle over twelve buttons. After a free first click, each next
 * click must be an unvisited button no farther from the previous one than the closest unvisited
 * button. Correct clicks swap in the success sprite and shrink the unvisited set held in copy. A
 * wrong click restores every sprite and starts over, and emptying copy completes the level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level26 : MonoBehaviour {

    public Sprite success;
    private Sprite org;

    private List<GameObject> btns = new List<GameObject>();
    private List<GameObject> copy = new List<GameObject>();

    private GameObject lastClick;
    private bool finished = false;

    void Awake() {
        for (int i = 0; i < 12; ++i) {
            btns.Add(GameObject.Find("" + (i + 1)));
            int tempI = i;
            btns[i].GetComponent<Button>().onClick.AddListener(()=> {
                onClick(tempI);
            });
        }
        org = btns[0].GetComponent<Image>().overrideSprite;
        reset();
    }

    void onClick(int index) {
        if (Dialog.showed) {
            return;
        }
        if (finished) {
            return;
        }
        if (lastClick == null) {
            setItemSuccess(index);
            return;
        }

        // Clicking any visited button, including the one just clicked, fails because
        // setItemSuccess removed it from copy.
        if (!copy.Contains(btns[index])) {
            reset();
            return;
        }

        // Ties pass: a button at exactly the minimum distance is accepted.
        if (Vector2.Distance(lastClick.transform.position, btns[index].transform.position) > getMinDistance()) {
            reset();
            return;
        }

        setItemSuccess(index);
    }

    void setItemSuccess(int index) {
        btns[index].GetComponent<Image>().overrideSprite = success;
        lastClick = btns[index];
        copy.Remove(lastClick);
        if (copy.Count == 0) {
            finish();
        }
    }

    void reset() {
        copy.Clear();
        foreach (var item in btns) {
            item.GetComponent<Image>().overrideSprite = org;
            copy.Add(item);
        }
        lastClick = null;
    }

    float getMinDistance() {
        // Starts at 100 world units, so if every remaining button is farther away the allowed
        // distance is 100.
        float min = 100;
        foreach (var item in copy) {
            float distance = Vector2.Distance(lastClick.transform.position, item.transform.position);
            if (distance < min) {
                min = distance;
            }
        }
        return min;
    }

    void finish() {
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
