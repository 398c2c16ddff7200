/*
 * Runs a path puzzle on a 5 by 10 grid where the player starts on cell 12 and drags a marker one
 * cell at a time, colouring each cell it visits. Start sizes the layout cells to fill the grid and
 * sizes the marker to match. Update measures the world cell size on the first press, selects the
 * start cell, then turns drag distance into moveH or moveV steps. Moves wrap around the grid
 * edges, entering a coloured cell resets, and colouring all 50 cells finishes the level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level28 : MonoBehaviour {

    public Image mark;

    /// <summary>
    /// Cells in child order, indexed row by row: index = row * cellCountH + column.
    /// </summary>
    private List<Image> cells = new List<Image>();
    private List<int> colored = new List<int>();
    /// <summary>
    /// With five columns, index 12 is row 2, column 2, counting from zero.
    /// </summary>
    private int firstIndex = 12;
    private Color black = new Color(0, 0, 0);
    private Color white = new Color(1, 1, 1);

    private bool firstSelect = false;
    private GridLayoutGroup grid;
    private bool finished = false;

    private Vector2 cellSize = Vector2.zero;
    /// <summary>
    /// Column and row counts. Both the cell sizing and the wrap arithmetic in moveH and moveV
    /// depend on them.
    /// </summary>
    private int cellCountH = 5;
    private int cellCountV = 10;

    private Vector3 lastPos;
    private bool drag = false;

    void Awake() {
        grid = GetComponent<GridLayoutGroup>();
        for (int i = 0; i < grid.transform.childCount; ++i) {
            cells.Add(grid.transform.GetChild(i).GetComponent<Image>());
        }
    }

    void Start() {
        float gridWidth = (grid.gameObject.transform as RectTransform).rect.width;
        float gridHeight = (grid.gameObject.transform as RectTransform).rect.height;
        float cellWidth = gridWidth / cellCountH;
        float cellHeight = gridHeight / cellCountV;
        grid.cellSize = new Vector2(cellWidth, cellHeight);
        // The marker is four units larger than a cell in each dimension so it frames the current
        // cell.
        mark.rectTransform.sizeDelta = grid.cellSize + new Vector2(4, 4);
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
            // The world-space cell size is measured on the first press, after layout has placed
            // the cells. cells[cellCountH] sits directly below cells[0], one row of cells on.
            if (cellSize == Vector2.zero) {
                float cellWidth = cells[1].transform.position.x - cells[0].transform.position.x;
                float cellHeight = cells[0].transform.position.y - cells[cellCountH].transform.position.y;
                cellSize = new Vector2(cellWidth, cellHeight);
            }

            // The press that selects the start cell does not begin a drag. Dragging starts on a
            // later press anywhere.
            if (!firstSelect) {
                if (RectTransformUtility.RectangleContainsScreenPoint(cells[firstIndex].rectTransform, Input.mousePosition, Camera.main)) {
                    firstSelect = true;
                    cells[firstIndex].color = white;
                    colored.Add(firstIndex);
                    showMark();
                }
            } else {
                drag = true;
                lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        } else if (Input.GetMouseButtonUp(0)) {
            drag = false;
        }

        if (drag) {
            Vector3 mt = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 dragT = mt - lastPos;
            // Horizontal movement is tested first, and only once the pointer is more than a full
            // cell from lastPos. Resetting lastPos after each step allows at most one cell per
            // frame, and any extra travel must be covered again.
            if (Mathf.Abs(dragT.x) > cellSize.x) {
                moveH(dragT.x < 0);
                lastPos = mt;
            } else if (Mathf.Abs(dragT.y) > cellSize.y) {
                moveV(dragT.y > 0);
                lastPos = mt;
            }
        }
    }

    /// <summary>
    /// Steps left or right from the last coloured cell, wrapping within its row. For example, left
    /// from 10 (column 0) gives 10 + 5 - 1 = 14, and right from 14 (column 4) gives 14 - 5 + 1 =
    /// 10.
    /// </summary>
    void moveH(bool left) {
        int index = 0;
        int lastColored = colored[colored.Count - 1];
        if (left) {
            if (lastColored % cellCountH == 0) {
                index = lastColored + cellCountH - 1;
            } else {
                index = lastColored - 1;
            }
        } else {
            if (lastColored % cellCountH == cellCountH - 1) {
                index = lastColored - cellCountH + 1;
            } else {
                index = lastColored + 1;
            }
        }
        // Revisiting a coloured cell clears the whole grid, so the path must visit every cell
        // exactly once.
        if (colored.Contains(index)) {
            reset();
            return;
        }
        colored.Add(index);
        cells[index].color = white;
        showMark();
        checkResult();
    }

    /// <summary>
    /// Steps up or down a row, wrapping between the top and bottom rows. For example, up from 2
    /// gives 2 + 5 * 9 = 47, and down from 47 gives 47 - 45 = 2. Up lowers the index because row 0
    /// is the top row.
    /// </summary>
    void moveV(bool up) {
        int index = 0;
        int lastColored = colored[colored.Count - 1];
        if (up) {
            if (lastColored < cellCountH) {
                index = lastColored + cellCountH * (cellCountV - 1);
            } else {
                index = lastColored - cellCountH;
            }
        } else {
            if (lastColored >= cellCountH * (cellCountV - 1)) {
                index = lastColored - cellCountH * (cellCountV - 1);
            } else {
                index = lastColored + cellCountH;
            }
        }
        if (colored.Contains(index)) {
            reset();
            return;
        }
        colored.Add(index);
        cells[index].color = white;
        showMark();
        checkResult();
    }

    void showMark() {
        mark.gameObject.SetActive(true);
        mark.gameObject.transform.position = cells[colored[colored.Count - 1]].gameObject.transform.position;
    }

    void checkResult() {
        if (colored.Count == cellCountH * cellCountV) {
            finish();
        }
    }

    /// <summary>
    /// Also clears firstSelect, so after a reset the player must press cell 12 again.
    /// </summary>
    void reset() {
        foreach (var item in cells) {
            item.color = black;
        }
        firstSelect = false;
        drag = false;
        colored.Clear();
        mark.gameObject.SetActive(false);
    }

    void finish() {
        finished = true;
        LevelLoadManager.nextLevel();
    }
}
