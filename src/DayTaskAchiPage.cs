/*
 * Shows the daily-task and achievement lists on two tabs and keeps them current. Show always opens
 * the daily tab and calls Refresh; the prize and achievement events also lead to Refresh, but only
 * while the page is active in the hierarchy. Refresh fills one pooled row for each config entry,
 * then sets the two tab red dots and the main-screen red point.
 */
using System.Collections.Generic;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily tasks and achievements, two tabs of DayTaskAchiItem rows (prefab Prefabs/UI/DayTaskAchiItem).
/// Rows are rebuilt on every show and whenever a prize is taken or the achievements change.
/// </summary>
public class DayTaskAchiPage : UIBase
{
    public Button closeBtn;
    public Button dayTaskBtn;
    public Button achiBtn;
    public GameObject dayTaskView;
    public GameObject achiView;
    public Transform dayTaskContent;
    public Transform achiContent;
    public GameObject dayTaskRed;
    public GameObject achiRed;

    /// <summary>
    /// Row pools by position: entry i shows entry i of its config list, and the rows are kept and
    /// reused from one refresh to the next.
    /// </summary>
    List<DayTaskAchiItem> dayTaskItems = new List<DayTaskAchiItem>();
    List<DayTaskAchiItem> achiItems = new List<DayTaskAchiItem>();

    void Awake()
    {
        closeBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.BtClick();
            Hide();
        });
        dayTaskBtn.onClick.AddListener(() => ShowTab(true));
        achiBtn.onClick.AddListener(() => ShowTab(false));
        EventSystem.Register(EventMessage.GetDayTaskPrize, RefreshPage);
        EventSystem.Register(EventMessage.GetAchiPrize, RefreshPage);
        EventSystem.Register(Const.RefreshAchiPage, RefreshPage);
    }

    public override void Show()
    {
        base.Show();
        ShowTab(true);
        Refresh();
    }

    void ShowTab(bool dayTask)
    {
        dayTaskView.SetActive(dayTask);
        achiView.SetActive(!dayTask);
    }

    /// <summary>
    /// Events that come while the page is hidden are dropped; this loses nothing because Show calls
    /// Refresh before the page is seen.
    /// </summary>
    void RefreshPage(object o = null)
    {
        if (gameObject.activeInHierarchy)
        {
            Refresh();
        }
    }

    public override void Refresh()
    {
        // The two static counters on DayTaskAchiItem are set back to 0 before any row is
        // initialised, so each pass starts them afresh.
        DayTaskAchiItem.asFirstSibindexDayTask = 0;
        DayTaskAchiItem.asFirstSibIndexAchi = 0;
        List<DayTaskConfig> dayTasks = StaticData.Instance.GetInfoList<DayTaskConfig>();
        for (int i = 0; i < dayTasks.Count; i++)
        {
            GetItem(dayTaskItems, i, dayTaskContent).InitDayTaskItem(dayTasks[i]);
        }
        List<AchievementConfig> achis = StaticData.Instance.GetInfoList<AchievementConfig>();
        for (int i = 0; i < achis.Count; i++)
        {
            // An achievement with no record from DayTaskAchiCtro counts as not complete.
            Achievement achi = DayTaskAchiCtro.Instance.GetAchiByID(achis[i].Id);
            GetItem(achiItems, i, achiContent).InitAchiItem(achis[i], achi != null && achi.Progress >= achis[i].taskCount);
        }
        dayTaskRed.SetActive(DayTaskAchiCtro.Instance.DayTaskPageRedPoint());
        achiRed.SetActive(DayTaskAchiCtro.Instance.AchiPageRedPoint());
        MainRedPointManager.Instance.RefreshRedPoint(RedPointType.DayTaskAchiPage, DayTaskAchiCtro.Instance.MainRedPoint());
    }

    /// <summary>
    /// Returns items[i], or first appends a new row under content when i is one past the end.
    /// Refresh asks for 0, 1, 2 and so on in order, so i never goes further; with 5 tasks the first
    /// pass makes 5 rows and later passes reuse them.
    /// </summary>
    DayTaskAchiItem GetItem(List<DayTaskAchiItem> items, int i, Transform content)
    {
        if (i == items.Count)
        {
            items.Add(Instantiate(Resources.Load<DayTaskAchiItem>("Prefabs/UI/DayTaskAchiItem"), content));
        }
        return items[i];
    }
}
