using UnityEngine.UI;

/// <summary>
/// Pop-up after a paid withdrawal, showing the amount in yuan.
/// </summary>
public class WithdrawSucceedUI : UIBase
{
    public Text monTF;
    public Button closeBtn;

    void Awake()
    {
        closeBtn.onClick.AddListener(Hide);
    }

    public void OnShow(string money)
    {
        monTF.text = money + "元";
    }
}
