/*
 * Horizontal list that builds one cell per data item from the cellPrefab resource, placing cell i
 * at x = i * cellWidth under this object. Each cell's UITemplate gets its data item, and a click
 * on a cell is forwarded to onContentClick. datas is kept for gotoData, which scrolls by setting
 * the UIPanel's clipOffset to a cell's x. ClearCell destroys the cells, and clearDatas drops the
 * data and optionally the cells.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* 
 * 列表：每条数据一个 cellPrefab 做的格子，沿 x 排开；gotoData 把 panel.clipOffset 移到该格子
 */
public class UILoopDraggablePanel : MonoBehaviour
{
    public delegate void ContentClickDelegate(UILoopDraggablePanel panel, GameObject go, GameObject target);

    public string cellPrefab;
    public int cellWidth = 100;
    public UIPanel panel;
    public ContentClickDelegate onContentClick;

    private IList datas = new List<object>();
    private List<GameObject> cells = new List<GameObject>();

    void Awake()
    {
        panel = GetComponent<UIPanel>();
    }

    /// <summary>
    /// One cell a data item, after the cells already there; resetPosition scrolls back to the first.
    /// </summary>
    public void setData(IList list, bool resetPosition)
    {
        datas = list;
        foreach (object item in list)
        {
            // cellPrefab must name a prefab carrying a UITemplate, since the cell's data is set
            // through it below.
            GameObject cell = NGUITools.AddChild(gameObject, Assets.Load(cellPrefab) as GameObject);
            // Cells are appended after existing ones, so names and x positions continue from
            // cells.Count. With no cells and the default cellWidth, three items give Cell0, Cell1
            // and Cell2 at x 0, 100 and 200.
            cell.name = "Cell" + cells.Count;
            cell.transform.localPosition = new Vector3(cells.Count * cellWidth, 0, 0);
            // This assigns the handler, replacing any onClick the prefab already had.
            UIEventListener.Get(cell).onClick = OnCellClick;
            cells.Add(cell);
            cell.GetComponent<UITemplate>().data = item;
        }
        if (resetPosition)
            panel.clipOffset = Vector2.zero;
    }

    public void gotoData(object data)
    {
        int index = datas.IndexOf(data);
        // Example: with the default cellWidth, the third data item moves clipOffset to (200, 0);
        // data that is not found gives -1 and nothing moves.
        if (index >= 0 && index < cells.Count)
            panel.clipOffset = new Vector2(cells[index].transform.localPosition.x, 0);
    }

    public GameObject getItem(int index)
    {
        return index >= 0 && index < cells.Count ? cells[index] : null;
    }

    public void ClearCell()
    {
        foreach (GameObject cell in cells)
            Destroy(cell);
        // cells is emptied, so the next setData starts naming and placing from 0 again.
        cells.Clear();
    }

    /// <summary>
    /// Forgets the data; clearCells destroys the cells as well.
    /// </summary>
    public void clearDatas(bool clearCells)
    {
        datas = new List<object>();
        if (clearCells)
            ClearCell();
    }

    private void OnCellClick(GameObject go)
    {
        // The clicked cell is passed as both go and target.
        if (onContentClick != null)
            onContentClick(this, go, go);
    }
}
