/*
 * Fills a bar while the pointer is held on the handle, drains it otherwise, and finishes when the
 * bar is full.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level3 : MonoBehaviour {

    public Image deal;
    public Image handle;

    private bool rise = false;
    private bool finished = false;
	
	void Update () {
        if (Dialog.showed) {
            return;
        }
        if (finished) {
            return;
        }
        if (Input.GetMouseButton(0) &&
            RectTransformUtility.RectangleContainsScreenPoint(handle.rectTransform, Input.mousePosition, Camera.main)) {
            rise = true;
        } else {
            rise = false;
        }

        if (rise) {
            // At 0.005 per frame, a full bar takes 200 frames of continuous holding. Image clamps
            // fillAmount to 1, which lets the equality test succeed.
            deal.fillAmount += 0.005f;
            if (deal.fillAmount == 1) {
                finish();
            }
        } else {
            deal.fillAmount -= 0.005f;
            if (deal.fillAmount <= 0) {
                deal.fillAmount = 0;
            }
        }
    }

    void finish() {
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
