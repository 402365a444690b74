using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's WeChat profile: name, avatar and id. MainPage keeps the fields up to date from
/// WeChatContral; Show fills them from the stored login as well.
/// </summary>
public class PlayerInfoPage : UIBase
{
    public Text nameTF;
    public Image touImg;
    public Text idTF;
    public Button closeBtn;

    void Awake()
    {
        closeBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.BtClick();
            Hide();
        });
    }

    public override void Show()
    {
        base.Show();
        nameTF.text = WeChatContral.Instance.name.Value ?? LoadCtro.loadData.name;
        idTF.text = WeChatContral.Instance.useId.Value ?? LoadCtro.loadData.userId;
        if (WeChatContral.Instance.icon.Value != null)
        {
            touImg.sprite = WeChatContral.Instance.icon.Value;
        }
    }
}
