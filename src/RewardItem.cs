using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day of the 7-day sign-in page; the mask covers a claimed day.
/// </summary>
public class RewardItem : MonoBehaviour
{
    public Text dayTF;
    public Text desTF;
    public GameObject mask;
    public SignInConfig con;

    public void SetData(SignInConfig c)
    {
        con = c;
        dayTF.text = c.dayStr;
        desTF.text = c.des;
    }

    public void SetMask(bool show)
    {
        mask.SetActive(show);
    }
}
