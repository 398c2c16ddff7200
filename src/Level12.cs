/*
 * Level 12 uses a 3x3 grid of child cells named cell0 to cell8. shineNum keeps flashing the
 * one-based number of a random unlit cell for 1.5 s, and clicking that cell while it is shown
 * (onClick takes the zero-based index) turns it yellow and removes it from the remaining list. A
 * wrong click, including one during the 0.2 s gap when num is -1, blacks out every cell and
 * restores all nine. Lighting all nine finishes the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// level12
/// </summary>
public class Level12 : MonoBehaviour {

    GridLayoutGroup grid;
    public Text shine;
    bool finished = false;

    List<Image> items = new List<Image>();

    List<int> itemsCopy = new List<int>();

    int num = -1;

    Color yellow = new Color(1, 1, 0);

    void Awake()
    {
        grid = GetComponent<GridLayoutGroup>();

        for (int i = 0; i < 9; i++)
        {
            items.Add(grid.transform.Find("cell" + i).GetComponent<Image>());
        }

        reset();
        shine.gameObject.SetActive(false);
    }
	// Use this for initialization
	void Start () {

        float width = (transform as RectTransform).rect.width;
        float height = (transform as RectTransform).rect.height;


        // E.g. a width of 310 gives cells 100 wide.
        float cellWidth = (width - 10) / 3;
        float cellHeight = (height - 10) / 3;

        grid.cellSize = new Vector2(cellWidth, cellHeight);

        StartCoroutine(shineNum()); 
	}

    public void onClick(int index)
    {
        // Clicks are ignored while a dialog shows or while Tips.isPointerOn() is true.
        if (Dialog.showed || Tips.isPointerOn())
            return;

        if (finished)
            return;

        if (index != num)
        {
            reset();
            return;
        }
        items[index].color = yellow;

        // Removes by value, since itemsCopy holds cell indexes.
        itemsCopy.Remove(index);

        if (itemsCopy.Count == 0)
        {
            finish();
        }

    }


    IEnumerator shineNum()
    {

        yield return new WaitForSeconds(0.2f);

        while (true)
        {
            // Drawing only from unlit cells means every shown number is a valid target; finish
            // ends the loop before the list could be drawn from empty.
            num = itemsCopy[Random.Range(0, itemsCopy.Count)];

            shine.text = (num + 1) + string.Empty;
            shine.gameObject.SetActive(true);

            yield return new WaitForSeconds(1.5f);

            if (finished)
                break;

            // Between flashes num is -1, so no click can match then.
            num = -1;

            shine.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.2f);

            if (finished)
                break;
        }

    }

    void reset()
    {
        itemsCopy.Clear();

        for (int i = 0; i < 9; i++)
        {
            items[i].color = Color.black;

            itemsCopy.Add(i);
        }
    }

    void finish()
    {
        finished = true;

        

        LevelLoadManager.nextLevel();
    }

}
