using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Help pop-up: shows the given paragraphs one after another.
/// </summary>
public class ExplainUI : UIBase
{
    public Text contentTF;
    public Button closeBtn;

    void Awake()
    {
        closeBtn.onClick.AddListener(Hide);
    }

    public void EnterPanelUpdate(List<string> list)
    {
        contentTF.text = string.Join("\n", list);
    }
}
