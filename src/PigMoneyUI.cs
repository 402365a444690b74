/*
 * Panel for the stored daily amounts. Each Show refreshes it from PigMoneyData, showing
 * yesterday's amount with the claim button when that is positive, otherwise today's amount without
 * it.
 */
using ValdaRa;
using UnityEngine;
using UnityEngine.UI;

public class PigMoneyUI : UIBase
{
    public Button btnClose;
    public Button btnGet;
    public Text txtIcon;

    void Start()
    {
        btnClose.onClick.AddListener(()=>{Hide();});
        btnGet.onClick.AddListener(OnGet);
    }

    public override void Show()
    {
        base.Show();
        UpdateUI();
    }

    void UpdateUI()
    {
        // The button is hidden first so only the positive-yesterday branch turns it on.
        btnGet.gameObject.SetActive(false);
        if (PigMoneyData.instance.LastDayPigMoney > 0)
        {
            btnGet.gameObject.SetActive(true);
            // "f2" rounds to two decimals, e.g. 3.456 shows as 3.46, followed by a smaller-size
            // suffix.
            txtIcon.text = string.Format("{0}<size=30>%进度值</size>",PigMoneyData.instance.LastDayPigMoney.ToString("f2"));
        }
        else
        {
            txtIcon.text = string.Format("{0}<size=30>%进度值</size>",PigMoneyData.instance.TodayDayPigMoney.ToString("f2"));
        }
    }

    /// <summary>
    /// Returns true under the same condition that shows the claim button.
    /// </summary>
    public bool GetRed()
    {
        bool isShow = false;
        if (PigMoneyData.instance.LastDayPigMoney > 0)
        {
            isShow = true;
        }
        return isShow;
    }

    void OnGet()
    {
        // Claiming only writes a log line; no stored value is changed.
        Debug.Log("增加红包币逻辑。");
    }
}
