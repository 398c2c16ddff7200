/*
 * Checks clicks against a fixed sequence of indexes. Once all eight arrive in order, it fades the
 * attached Image toward yellow over about one second and then loads the next level. click advances
 * or clears the progress, and Update runs the fade only after click has set check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level13 : MonoBehaviour
{
    bool finished = false;        //是否结束该关
    bool check = false;
    /// <summary>
    /// Indexes accepted so far. Its count is also the position in result of the next expected
    /// index.
    /// </summary>
    List<int> clicked = new List<int>();
    Image image;
    private Color initColor;
    int[] result = new int[] { 2, 2, 8, 9, 10, 0, 6, 11 };
    float time;
    Color dest = new Color(1, 1, 0);

    // Use this for initialization
    void Awake () {
        image = GetComponent<Image>();
        initColor = image.color;
    }
	
	// Update is called once per frame
	void Update () {
        if (Dialog.showed)
        {
            return;
        }
        if (finished)
        {
            return;
        }

        if (check)
        {
            time += Time.deltaTime;
            // Lerp clamps time to 0..1, so the color reaches yellow just as time hits 1 and next
            // is called.
            image.color = Color.Lerp(initColor, dest, time);
            if (time >= 1)
            {
                next();
            }
        }
    }

    public void click(int index)
    {
        if (Dialog.showed)
        {
            return;
        }
        if (finished)
        {
            return;
        }
        if (check)
        {
            return;
        }
        // A mismatch empties the list without counting the clicked index, so the next click is
        // compared with result[0] again.
        if (result[clicked.Count] == index)
        {
            clicked.Add(index);
            if (clicked.Count == result.Length)
            {
                check = true;
            }
        }
        else
        {
            clicked.Clear();
        }
    }

    void next()
    {
        finished = true;
        LevelLoadManager.nextLevel();
    }


}
