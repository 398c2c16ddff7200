/*
 * Runs a pairing puzzle over twelve top and twelve bottom buttons. The player must click matching
 * top and bottom indices one pair at a time, in either order, using each index once. Awake wires
 * each button to onClickTop or onClickBottom. reset hides everything, and the show coroutine then
 * reveals the buttons one by one, blocking clicks until it is done. Any click that breaks the
 * pairing rule calls reset, and checkResult finishes the level once all twelve pairs are complete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level25 : MonoBehaviour {

    private List<GameObject> top = new List<GameObject>();
    private List<GameObject> bottom = new List<GameObject>();
    /// <summary>
    /// Indices clicked so far in each row. Their counts never differ by more than one, because any
    /// click that would widen the gap resets.
    /// </summary>
    private List<int> clickTop = new List<int>();
    private List<int> clickBottom = new List<int>();
    private Color black = new Color(0, 0, 0);
    private Color white = new Color(1, 1, 1);
    private bool isShowing = false; 
    private bool finished = false;

    void Awake() {
        for (int i = 0; i < 12; ++i) {
            top.Add(GameObject.Find("top" + (i + 1)));
            bottom.Add(GameObject.Find("bottom" + (i + 1)));

            // A per-iteration copy is needed because lambdas in a for loop capture the single
            // shared loop variable, which would read 12 in every handler.
            int tempI = i;
            top[i].GetComponent<Button>().onClick.AddListener(()=> {
                onClickTop(tempI);
            });
            bottom[i].GetComponent<Button>().onClick.AddListener(()=> {
                onClickBottom(tempI);
            });
        }
    }

    void Start() {
        reset();
    }

    void hide() {
        clickTop.Clear();
        clickBottom.Clear();
        for (int i = 0; i < 12; ++i) {
            top[i].SetActive(false);
            bottom[i].SetActive(false);
        }
    }

    void reset() {
        hide();
        StartCoroutine(show());
    }

    /// <summary>
    /// Reveals the top buttons and then the bottom ones at 0.1 s each, about 2.4 s for all 24.
    /// isShowing stays set throughout, so clicks are ignored and cannot start another reset
    /// mid-reveal.
    /// </summary>
    IEnumerator show() {
        isShowing = true;
        foreach (var item in top) {
            item.GetComponent<Image>().color = black;
            item.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }

        foreach (var item in bottom) {
            item.GetComponent<Image>().color = black;
            item.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
        isShowing = false;
    }

    void onClickTop(int index) {
        if (Dialog.showed) {
            return;
        }
        if (finished || isShowing) {
            return;
        }
        if (clickTop.Count > clickBottom.Count) {
            reset();
            return;
        }

        if (clickTop.Contains(index)) {
            reset();
            return;
        }

        // Equal counts mean any unused index opens a new pair. If the bottom row is one ahead,
        // this click must close its pair with the same index. For example, after top [3] and
        // bottom [], a top click is refused as ahead, bottom 5 resets, and bottom 3 completes the
        // pair.
        if (clickTop.Count == clickBottom.Count) {
            clickTop.Add(index);
            top[index].GetComponent<Image>().color = white;
        } else if (clickTop.Count < clickBottom.Count) {
            if (index != clickBottom[clickBottom.Count - 1]) {
                reset();
                return;
            }
            clickTop.Add(index);
            top[index].GetComponent<Image>().color = white;
        }

        checkResult();
    }

    void onClickBottom(int index) {
        if (Dialog.showed) {
            return;
        }
        if (finished || isShowing) {
            return;
        }
        if (clickBottom.Count > clickTop.Count) {
            reset();
            return;
        }

        if (clickBottom.Contains(index)) {
            reset();
            return;
        }

        if (clickTop.Count == clickBottom.Count) {
            clickBottom.Add(index);
            bottom[index].GetComponent<Image>().color = white;
        }else if (clickBottom.Count < clickTop.Count) {
            if (index != clickTop[clickTop.Count - 1]) {
                reset();
                return;
            }
            clickBottom.Add(index);
            bottom[index].GetComponent<Image>().color = white;
        }

        checkResult();
    }

    void checkResult() {
        // Both rows full and equal in length means all twelve pairs are closed.
        if (clickBottom.Count == bottom.Count && 
            clickBottom.Count == clickTop.Count) {
            finish();
        }
    }

    void finish() {
        finished = true;
        LevelLoadManager.nextLevel();
    }

}
