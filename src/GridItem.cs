using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the restaurant grid, built by GridManager from a GridMapConfig row. A path is named
/// by the id of the cell it leads to; GetNextItem gives the neighbour one step closer to that cell.
/// </summary>
public class GridItem : MonoBehaviour
{
    public int index;//配置Id
    public GridType type;
    public DeskDir deskDir;

    public GridItem northItem;
    public GridItem southItem;
    public GridItem eastItem;
    public GridItem westItem;

    /// <summary>
    /// Paths (target cell ids) this cell may carry; empty lets every path through.
    /// </summary>
    public int[] targets;

    // Next cell per path, filled by GridManager.BuildPath; a null value means no way on.
    public Dictionary<int, GridItem> nextDic = new Dictionary<int, GridItem>();

    public bool OnPath(int path)
    {
        if (targets == null || targets.Length == 0 || index == path)
        {
            return true;
        }
        return System.Array.IndexOf(targets, path) >= 0;
    }

    /// <summary>
    /// Null at the path's end, or when the path does not reach this cell.
    /// </summary>
    public GridItem GetNextItem(int path)
    {
        if (!nextDic.ContainsKey(path))
        {
            GridManager.Instance.BuildPath(path);
        }
        GridItem next;
        nextDic.TryGetValue(path, out next);
        return next;
    }

    public GridItemDirection GetDirection(int path)
    {
        GridItem next = GetNextItem(path);
        if (next == null) return GridItemDirection.None;
        if (next == northItem) return GridItemDirection.North;
        if (next == southItem) return GridItemDirection.South;
        if (next == eastItem) return GridItemDirection.East;
        return GridItemDirection.West;
    }

    public IEnumerable<GridItem> Neighbours()
    {
        if (northItem != null) yield return northItem;
        if (southItem != null) yield return southItem;
        if (eastItem != null) yield return eastItem;
        if (westItem != null) yield return westItem;
    }
}
