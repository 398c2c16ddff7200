/*
 * Runs a draw-the-figure puzzle driven by pointer-enter events from Level30_dot components.
 * Starting from any dot, each dot entered must be linked from the previous one by a DotInfo entry,
 * whose lines are lit and whose sub dots are marked. Retracing a lit line, entering an unlinked
 * dot, or touching an error object out of turn resets the figure. When every line is lit, the
 * finish coroutine marks the error objects in turn and then loads the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level30 : MonoBehaviour {

    public Sprite successSp;

    private Sprite normalSp;

    private List<Level30_dot> dots = new List<Level30_dot>();
    private List<GameObject> lines = new List<GameObject>();
    private List<GameObject> errors = new List<GameObject>();

    private int lastClickIndex = -1;
    private bool validTouch = false;
    private int errorCount = 0;
    private bool finished = false;

    void Awake() {
        // Children are looked up by name, line1 to lineN and dot1 to dotN, so list order follows
        // these numbers rather than hierarchy order.
        GameObject lineParent = GameObject.Find("line");
        for (int i = 0; i < lineParent.transform.childCount; ++i) {
            lines.Add(lineParent.transform.Find("line" + (i + 1)).gameObject);
        }

        GameObject dotParent = GameObject.Find("dot");
        for (int i = 0; i < dotParent.transform.childCount; ++i) {
            dots.Add(dotParent.transform.Find("dot" + (i + 1)).GetComponent<Level30_dot>());
            dots[i].setIndex(i);
            dots[i].onEnter += (index) => {
                onDotEnter(index);
            };
        }

        GameObject errorParent = GameObject.Find("error");
        // Error objects get a Level30_dot at runtime, with their own index range starting at 0,
        // separate from the dots.
        for (int i = 0; i < errorParent.transform.childCount; ++i) {
            errors.Add(errorParent.transform.GetChild(i).gameObject);
            Level30_dot error = errors[i].AddComponent<Level30_dot>();
            error.setIndex(i);
            error.onEnter += (index) => {
                onErrorEnter(index);
            };
        }

        // The first dot's child sprite is used by reset as the normal look for both dots and error
        // objects.
        normalSp = dots[0].transform.GetChild(0).GetComponent<Image>().sprite;
    }

    void Start() {
        reset();
    }

    void Update() {
        if (Dialog.showed) {
            return;
        }
        if (finished) {
            return;
        }
        if (Input.GetMouseButtonDown(0)) {
            validTouch = isOnDot() || isOnError();
        } else if (Input.GetMouseButtonUp(0)) {
            validTouch = false;
        }
    }

    bool isOnDot() {
        for (int i = 0; i < dots.Count; ++i) {
            if (RectTransformUtility.RectangleContainsScreenPoint(dots[i].transform as RectTransform, Input.mousePosition, Camera.main)) {
                return true;
            }
        }
        return false;
    }

    bool isOnError() {
        for (int i = 0; i < errors.Count; ++i) {
            if (RectTransformUtility.RectangleContainsScreenPoint(errors[i].transform as RectTransform, Input.mousePosition, Camera.main)) {
                return true;
            }
        }
        return false;
    }

    void onDotEnter(int index) {
        if (Dialog.showed) {
            return;
        }
        if (finished) {
            return;
        }
        // Once an error object has been entered, any dot entry resets.
        if (errorCount != 0) {
            reset();
            return;
        }

        if (lastClickIndex == -1) {
            dots[index].transform.GetChild(0).GetComponent<Image>().overrideSprite = successSp;
            lastClickIndex = index;
            return;
        }

        // Re-entering the current dot does nothing.
        if (lastClickIndex == index) {
            return;
        }

        bool valid = false;
        // Only links listed on the previous dot count, so a connection works in one direction
        // unless both dots list each other.
        List<Level30_dot.DotInfo> infos = dots[lastClickIndex].dotInfos;
        for (int i = 0; i < infos.Count; ++i) {
            if (dots[index] == infos[i].dot) {
                for (int j = 0; j < infos[i].lines.Count; ++j) {
                    // A line that is already lit means this link was drawn before. Lines lit
                    // earlier in this loop are cleared again by the reset.
                    if (infos[i].lines[j].activeSelf) {
                        reset();
                        return;
                    }
                    infos[i].lines[j].SetActive(true);
                }
                // Sub dots of the link get the success sprite but do not become the current dot.
                if (infos[i].sub != null && infos[i].sub.Count > 0) {
                    for (int x = 0; x < infos[i].sub.Count; ++x) {
                        infos[i].sub[x].transform.GetChild(0).GetComponent<Image>().overrideSprite = successSp;
                    }
                }
                valid = true;
            }
        }
        if (!valid) {
            reset();
            return;
        }
        dots[index].transform.GetChild(0).GetComponent<Image>().overrideSprite = successSp;
        lastClickIndex = index;

        checkResult();
    }

    void onErrorEnter(int index) {
        if (Dialog.showed) {
            return;
        }
        if (finished) {
            return;
        }
        // An error object is accepted only as the very first touch after a reset. Any later entry
        // onto one resets.
        if (lastClickIndex == -1 && errorCount == 0) {
            errors[index].transform.GetChild(0).GetComponent<Image>().overrideSprite = successSp;
            ++errorCount;
        } else {
            reset();
        }
    }

    void reset() {
        foreach (var item in lines) {
            item.SetActive(false);
        }

        foreach (var item in dots) {
            item.transform.GetChild(0).GetComponent<Image>().overrideSprite = normalSp;
        }

        foreach (var item in errors) {
            item.transform.GetChild(0).GetComponent<Image>().overrideSprite = normalSp;
        }

        lastClickIndex = -1;
        errorCount = 0;
    }

    /// <summary>
    /// Completion depends only on every line being lit, not on which dot the path ends at.
    /// </summary>
    void checkResult() {
        foreach (var item in lines) {
            if (!item.activeSelf) {
                return;
            }
        }
        StartCoroutine(finish());
    }

    IEnumerator finish() {
        // finished is set before the delays so pointer events during the closing animation are
        // ignored.
        finished = true;
        foreach (var item in errors) {
            item.transform.GetChild(0).GetComponent<Image>().overrideSprite = successSp;
            yield return new WaitForSeconds(0.1f);
        }
        LevelLoadManager.nextLevel();
    }
}
