/*
 * Reward popup: OnShow stores a callback and shows the amount, and closing runs that callback
 * before hiding the popup.
 */
using System;
using ValdaRa;
using ProjectData;
using UnityEngine;
using UnityEngine.UI;

public class MissWithdrawUI : UIBase
{
    public Text txtComfort;
    public Button btnClose;
    private Action sure;

    // Start is called before the first frame update
    protected void Start()
    {
        btnClose.onClick.AddListener(OnClose);
    }

    private void OnClose()
    {
        // The callback runs before the hide, and only when OnShow supplied one.
        sure?.Invoke();
        UIManager.Instance.Hide<MissWithdrawUI>();
    }

    public void OnShow(int reward , Action Onsure)
    {
        sure = Onsure;
        txtComfort.text = string.Format("+{0}", reward);
    }
}
