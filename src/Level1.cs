/*
 * Level 1 puzzle: the player drags a handle downward, which extends a line's fill and fills a
 * cover image twice as fast; once the cover is full the level ends and the next one loads.
 * Releasing early starts the rest coroutine, which slides the handle back up 0.1 world units per
 * frame to its start. Input is ignored while a dialog is shown or after finishing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// level1
/// </summary>
public class Level1 : MonoBehaviour {

    public Image handle;

    public Image line;

    public Image cover;

    //handle init position
    float initY = 0;

    //last mouse down position
    float downY = 0;

    float lineInitAmount = 0;

    bool canDrag = false;

    bool win = false;

    //screen-height
    float canvasHeight;

    bool finished = false;

	// Use this for initialization
	void Start () {

        lineInitAmount = line.fillAmount;

        initY = handle.gameObject.transform.position.y;

        canvasHeight = Util.getScreenSizeInWorld().y;

	}
	
	// Update is called once per frame
    void Update()
    {

        if (Dialog.showed)
            return;

        if (finished)
            return;

        if (Input.GetMouseButtonDown(0))
        {

            // A drag only starts with a press inside the handle. That press also stops a running
            // return slide, so it doesn't pull against the drag.
            if (RectTransformUtility.RectangleContainsScreenPoint(handle.rectTransform, Input.mousePosition, Camera.main))
            {
                canDrag = true;

                StopAllCoroutines();

                downY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            canDrag = false;

            if (win)
                return;

            StartCoroutine(rest());

        }

        if (canDrag)
        {
            // The handle follows the pointer relative to the press point, e.g. initY 2, pressed at
            // 2.1, pointer now at 1.6 gives y = 1.5.
            float y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - downY + initY;


            // Movement above the start is ignored; the handle only travels below initY.
            if (y >= initY)
                return;

            Vector3 anchorPos = handle.transform.position;

            anchorPos.y = y;


            updateStatus(anchorPos);

            // Image.fillAmount is clamped to 0..1, so once the handle is half a canvas height
            // below start the cover reads exactly 1.
            if (cover.fillAmount == 1)
            {
                finish();
            }

        }
    }

    IEnumerator rest()
    {

        while (true)
        {
            Vector3 anchorPos = handle.transform.position;

            anchorPos.y = anchorPos.y + 0.1f;

            // Clamping to exactly initY is what lets the equality test below end the loop.
            if (anchorPos.y >= initY)
                anchorPos.y = initY;

            updateStatus(anchorPos);



            yield return 0;

            if (anchorPos.y == initY)
                break;

        }


    }

    /// <summary>
    /// update--handle line cover
    /// </summary>
    /// <param name="anchorPos"></param>
    void updateStatus(Vector3 anchorPos)
    {
        handle.transform.position = anchorPos;

        // Worked example: canvasHeight 10 and the handle 2.5 below start add 0.25 to the line and
        // set the cover to 0.5.
        line.fillAmount = lineInitAmount + (initY - anchorPos.y) / canvasHeight;

        cover.fillAmount = (initY - anchorPos.y) / canvasHeight * 2f;
    }

    void finish()
    {

        win = true;

        canDrag = false;

        finished = true;
        LevelLoadManager.nextLevel();
    }



}
