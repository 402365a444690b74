/*
 * Shows the withdrawal list by reusing row objects: OnOpen creates a row from the prefab only when
 * the records outnumber the rows already made, writes each record in reverse list order, and hides
 * rows left over from a longer earlier list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The withdrawal history: one row per record (prefab Prefabs/UI/WithdrawRecordItem, a Text), newest
/// first, and the player's id.
/// </summary>
public class WithdrawRecordUI : UIBase
{
    public Text txtID;
    public Transform content;
    public GameObject emptyTip;
    public Button closeBtn;

    List<Text> rows = new List<Text>();

    void Awake()
    {
        closeBtn.onClick.AddListener(Hide);
    }

    public void OnOpen(List<WithdrawRecord> records)
    {
        for (int i = 0; i < records.Count; i++)
        {
            if (i == rows.Count)
            {
                rows.Add(Instantiate(Resources.Load<Text>("Prefabs/UI/WithdrawRecordItem"), content));
            }
            // The index counts from the end of the list, so with 3 records row 0 shows records[2]
            // and row 2 shows records[0].
            WithdrawRecord r = records[records.Count - 1 - i];
            rows[i].text = Helper.GetDateTimeByTimestamp(r.time).ToString("yyyy-MM-dd HH:mm") + "  提现" + r.money + "元";
            rows[i].gameObject.SetActive(true);
        }
        for (int i = records.Count; i < rows.Count; i++)
        {
            rows[i].gameObject.SetActive(false);
        }
        emptyTip.SetActive(records.Count == 0);
    }
}
