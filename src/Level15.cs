/*
 * Runs a button puzzle in which button 6 starts a chain, and each later click must be the button
 * that steps names for the last accepted index; reaching button 9 ends the level. Accepted buttons
 * show successBg, and a wrong click reverts all of them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level15 : MonoBehaviour
{
    bool finished = false;        //是否结束该关
    public Button[] btns;
    private Sprite orgBg;
    public Sprite successBg;
    /// <summary>
    /// Read as a successor table: starting from 6, the chain runs 2, 0, 4, 8, 11, 3, 7, 5, 1, 13,
    /// 12, 15, 14, 10, 9, touching all sixteen buttons.
    /// </summary>
    int[] steps = new int[] { 4, 13, 0, 7, 8, 1, 2, 5, 11, 6, 9, 3, 15, 12, 10, 14 };
    int currentBtnIndex = -1;

    // Use this for initialization
    void Awake () {
        for (int i = 0; i < btns.Length; i++)
        {
            // A per-iteration copy, so each listener keeps its own index rather than the loop's
            // final value.
            int index = i;
            btns[i].onClick.AddListener(() =>
            {
                onClick(index);
            });
        }
        orgBg = btns[0].gameObject.GetComponent<Image>().sprite;
    }

    void onClick(int index)
    {
        if (Dialog.showed)
        {
            return;
        }
        if (finished)
        {
            return;
        }
        // Before the chain starts, any button other than 6 is ignored rather than causing a reset.
        if (currentBtnIndex == -1)
        {
            if (index == 6)
            {
                setItemSuccess(index);
            }
            return;
        }
        if (steps[currentBtnIndex] != index)
        {
            reset();
            return;
        }
        setItemSuccess(index);


        if (index == 9)
        {
            finish();
        }
    }


    void setItemSuccess(int index)
    {
        currentBtnIndex = index;
        btns[index].gameObject.GetComponent<Image>().overrideSprite = successBg;
    }

    void reset()
    {
        currentBtnIndex = -1;
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].gameObject.GetComponent<Image>().overrideSprite = orgBg;
        }
    }

    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel();
    }

}
