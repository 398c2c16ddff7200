/*
 * Runs a path-tracing puzzle on a 4×5 grid of twenty image cells. The pointer must pass through
 * every cell except cell 6, one adjacent step at a time and without revisiting a cell, while the
 * shine phase is on. Awake attaches a Level14_cell to each cell and routes its pointer-enter
 * events to OnItemEnter, which either extends the path held in result or resets it. The shine
 * coroutine toggles the phase flag and shineGO on a timer until the level finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level14 : MonoBehaviour
{
    bool finished = false;        //是否结束该关
    bool isShine = false;
    float distanceX;
    float distanceY;
    public GameObject shineGO;
    /// <summary>
    /// Cell indexes visited in order. The last entry is the cell the next step must be adjacent to.
    /// </summary>
    List<int> result = new List<int>();
    GridLayoutGroup grid;
    List<Image> items;

    Color yellow = new Color(1, 1, 0);
    // Use this for initialization
    void Awake () {
        grid = GetComponent<GridLayoutGroup>();
        items = new List<Image>();
        for (int i = 0; i < 20; i++)
        {
            items.Add(grid.transform.Find("cell" + i).GetComponent<Image>());
            var cell = items[i].gameObject.AddComponent<Level14_cell>();
            cell.setIndex(i);
            cell.onEnter += (index) =>
            {
                OnItemEnter(index);
            };
        }

        shineGO.SetActive(false);
    }

    private void Start()
    {
        float width = ((RectTransform)transform).rect.width;
        float height = ((RectTransform)transform).rect.height;

        // Four columns by five rows, matching the twenty cells looked up in Awake.
        float cellWidth = width / 4;
        float cellHeight = height / 5;

        grid.cellSize = new Vector2(cellWidth, cellHeight);

        StartCoroutine(shine());
    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnItemEnter(int index)
    {
        if (Dialog.showed || Tips.isPointerOn())
        {
            return;
        }
        if (finished)
        {
            return;
        }
        // Entering a cell outside the shine phase, re-entering a visited cell, or touching cell 6
        // discards the whole path and blackens every cell.
        if (!isShine || result.Contains(index) || index == 6)
        {
            reset();
            return;
        }
        if (result.Count != 0)
        {
            ///根据方块实际位置来计算方块距离
            distanceX = Vector2.Distance(items[0].gameObject.transform.position, items[1].gameObject.transform.position);
            distanceY = Vector2.Distance(items[0].gameObject.transform.position, items[4].gameObject.transform.position);
            var dis = Vector2.Distance(items[index].gameObject.transform.position, items[result[result.Count - 1]].gameObject.transform.position);
            // Cells 0 and 1 are horizontal neighbours and cells 0 and 4 are vertical ones, so the
            // 1.1 margin over the larger spacing admits one straight step. With equal spacings, a
            // diagonal step is about 1.41 times as far and resets the path.
            if (dis > Mathf.Max(distanceY, distanceX) * 1.1f)
            {
                reset();
                return;
            }
        }
        items[index].color = Color.white;
        result.Add(index);
        // Nineteen is every cell except cell 6, which is coloured yellow to mark the end.
        if (result.Count == 19)
        {
            items[6].color = yellow;
            finish();
        }
    }


    void reset()
    {
        foreach (Image one in items)
        {
            one.color = Color.black;
        }
        result.Clear();
    }

    IEnumerator shine()
    {
        // After a one-second delay, the phase stays on for three seconds and off for one, and
        // finished is checked after each wait.
        yield return new WaitForSeconds(1);
        while (true)
        {
            isShine = true;
            shineGO.SetActive(true);
            yield return new WaitForSeconds(3);
            if (finished)
            {
                break;
            }
            isShine = false;
            shineGO.SetActive(false);
            yield return new WaitForSeconds(1);
            if (finished)
            {
                break;
            }
        }
    }

    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
