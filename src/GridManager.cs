using System.Collections.Generic;
using EasyExcelGenerated;
using UnityEngine;

/// <summary>
/// The restaurant floor: the cell grid guests and assistants walk, the waits and talk counters the
/// guests read, litter and assistants on the floor, and the stream of guests after the guide.
/// Cells come from GridMapConfig: cell Id n sits at column (n-1) % columns, row (n-1) / columns;
/// GridType marks the Door, House, VegPoint and Target cells (other values are plain floor);
/// WallIndex lists neighbour ids this cell is walled off from; TargetIndex lists the paths (target
/// cell ids) the cell may carry, empty for all. Guests come in at the first Target cell and leave
/// by the last one.
/// </summary>
public class GridManager : MonoSingleton<GridManager>
{
    public int columns = 10;
    public float cellSize = 80f;

    public float passTalkWait = 1f;//路人说话延迟
    public float eatWait = 5f;//吃饭时间
    public float noEatWait = 2f;//没吃到饭等待
    public float noVegWait = 2f;//没买到菜等待
    public float vegWait = 3f;//买菜时间
    public float createWait = 10f;//引导后顾客出现间隔
    public List<float> talkHideTimeList = new List<float> { 3f, 3f, 3f };//按顾客类型的说话隐藏时间

    public Dictionary<CustomerType, GridItem> goInPoint = new Dictionary<CustomerType, GridItem>();
    public Dictionary<CustomerState, int> pathIndex = new Dictionary<CustomerState, int>();
    Dictionary<int, GridItem> cellDic = new Dictionary<int, GridItem>();

    public Dictionary<DuBaiMainType, int> duMainDic = new Dictionary<DuBaiMainType, int>();
    public Dictionary<DuBaiMainType, List<int>> duTypeDic = new Dictionary<DuBaiMainType, List<int>>();
    public Dictionary<DuBaiType, int> duDic = new Dictionary<DuBaiType, int>();

    public Dictionary<AssistType, Assistomer> assistDic = new Dictionary<AssistType, Assistomer>();
    bool started;

    /// <summary>
    /// Builds the cells, the path targets and the talk counters once, from the loaded tables.
    /// </summary>
    public void BuildGrid()
    {
        if (cellDic.Count > 0) return;
        List<GridMapConfig> rows = StaticData.Instance.GetInfoList<GridMapConfig>();
        if (rows == null) return;
        var walls = new Dictionary<GridItem, int[]>();
        var targetCells = new List<GridItem>();
        foreach (GridMapConfig row in rows)
        {
            GridItem item = new GameObject(row.Id.ToString()).AddComponent<GridItem>();
            item.transform.SetParent(transform);
            item.transform.localPosition = new Vector3((row.Id - 1) % columns * cellSize, -((row.Id - 1) / columns) * cellSize, 0);
            item.index = row.Id;
            item.type = (GridType)row.GridType;
            item.deskDir = row.Dir == 0 ? DeskDir.Left : DeskDir.Right;
            item.targets = row.TargetIndex;
            cellDic[row.Id] = item;
            walls[item] = row.WallIndex ?? new int[0];
            if (item.type == GridType.Target) targetCells.Add(item);
            else if (item.type == GridType.Door) SetPath(CustomerState.GoWait, CustomerState.OutWait, row.Id);
            else if (item.type == GridType.House) SetPath(CustomerState.House, CustomerState.House, row.Id);
            else if (item.type == GridType.VegPoint) SetPath(CustomerState.BuyVeg, CustomerState.BuyVeg, row.Id);
        }
        foreach (GridItem item in cellDic.Values)
        {
            int col = (item.index - 1) % columns;
            item.northItem = Neighbour(item, item.index - columns, walls);
            item.southItem = Neighbour(item, item.index + columns, walls);
            item.eastItem = col < columns - 1 ? Neighbour(item, item.index + 1, walls) : null;
            item.westItem = col > 0 ? Neighbour(item, item.index - 1, walls) : null;
        }
        if (targetCells.Count > 0)
        {
            foreach (CustomerType t in System.Enum.GetValues(typeof(CustomerType)))
            {
                goInPoint[t] = targetCells[0];
            }
            int exit = targetCells[targetCells.Count - 1].index;
            pathIndex[CustomerState.OverFood] = exit;
            pathIndex[CustomerState.OverVeg] = exit;
            pathIndex[CustomerState.OverRun] = exit;
        }
        InitTalk();
    }

    void SetPath(CustomerState a, CustomerState b, int id)
    {
        if (!pathIndex.ContainsKey(a)) pathIndex[a] = id;
        if (!pathIndex.ContainsKey(b)) pathIndex[b] = id;
    }

    GridItem Neighbour(GridItem item, int id, Dictionary<GridItem, int[]> walls)
    {
        GridItem other;
        if (!cellDic.TryGetValue(id, out other)) return null;
        if (System.Array.IndexOf(walls[item], id) >= 0 || System.Array.IndexOf(walls[other], item.index) >= 0) return null;
        return other;
    }

    /// <summary>
    /// Breadth-first from the target cell, so every cell on the path learns its next step there.
    /// </summary>
    public void BuildPath(int path)
    {
        foreach (GridItem item in cellDic.Values)
        {
            item.nextDic[path] = null;
        }
        GridItem target;
        if (!cellDic.TryGetValue(path, out target)) return;
        var queue = new Queue<GridItem>();
        var seen = new HashSet<GridItem> { target };
        queue.Enqueue(target);
        while (queue.Count > 0)
        {
            GridItem cur = queue.Dequeue();
            foreach (GridItem n in cur.Neighbours())
            {
                if (seen.Contains(n) || !n.OnPath(path)) continue;
                seen.Add(n);
                n.nextDic[path] = cur;
                queue.Enqueue(n);
            }
        }
    }

    // Talk counters start at the first line of every talk type the table holds.
    void InitTalk()
    {
        foreach (var main in StaticData.Instance.duDic)
        {
            duMainDic[main.Key] = 0;
            duTypeDic[main.Key] = new List<int>();
            foreach (var sub in main.Value)
            {
                duTypeDic[main.Key].Add((int)sub.Key);
                duDic[sub.Key] = 0;
            }
        }
    }

    /// <summary>
    /// Opens the restaurant once: hired assistants and saved litter come back, and after the guide
    /// a guest arrives every createWait seconds.
    /// </summary>
    public void StartFood()
    {
        BuildGrid();
        if (started) return;
        started = true;
        foreach (var kv in MainPlayManager.playData.assistDic)
        {
            // Assistant 1 is XiaoPi, shown by XiaoPiCtro.
            if (kv.Key != (int)AssistType.XiaoPi && !kv.Value.isLock)
            {
                CreateAssist((AssistType)kv.Key);
            }
        }
        foreach (RubbishData r in MainPlayManager.playData.rubbishList)
        {
            CreateRubbish(r);
        }
        InvokeRepeating("CreateGuest", createWait, createWait);
    }

    // CUSTOMER_CREATE [0] out of [1] is the chance of a diner; otherwise a passer-by walks past.
    void CreateGuest()
    {
        if (!GuideCtro.guideData.isGuided) return;
        // While the veg shelf is open a buyer comes to it as well, queued in buyList as the
        // shelf's buyers are.
        if (VegSellScript.mThis.isOpen)
        {
            CustomerManager.Instance.buyList.Add(CustomerManager.Instance.CreateCustomer(CustomerType.Veg));
        }
        GlobalConfig pro = StaticData.Instance.GetInfo<GlobalConfig>(Const.CUSTOMER_CREATE);
        bool diner = pro == null || pro.FloatVal[0] >= Random.Range(0f, pro.FloatVal[1]);
        CustomerManager.Instance.CreateCustomer(diner ? CustomerType.Normal : CustomerType.Food);
    }

    public void CreateRubbish(RubbishData data)
    {
        BuildGrid();
        GameObject go = ObjectPool.Instance.Spawn("RubbishItem", "UI/", par: transform);
        GridItem cell;
        if (cellDic.TryGetValue(data.rId, out cell))
        {
            go.transform.position = cell.transform.position;
        }
        go.GetComponent<RubbishItemScript>().Init(data);
    }

    /// <summary>
    /// Puts a hired assistant on the floor at the door, once per type.
    /// </summary>
    public void CreateAssist(AssistType type)
    {
        BuildGrid();
        if (assistDic.ContainsKey(type)) return;
        Assistomer assist = Instantiate(Resources.Load<Assistomer>("Prefabs/Assistomer"), transform);
        assist.type = type;
        assist.data = MainPlayManager.playData.assistDic[(int)type];
        assist.anim.assistomer = assist;
        assist.pao.assistomer = assist;
        GridItem door;
        if (pathIndex.ContainsKey(CustomerState.GoWait) && cellDic.TryGetValue(pathIndex[CustomerState.GoWait], out door))
        {
            assist.fromGrid = door;
            assist.toGrid = door;
            assist.transform.position = door.transform.position;
        }
        assist.anim.InitShow(StaticData.Instance.GetInfo<AssistantConfig>((int)type));
        assistDic[type] = assist;
    }
}
