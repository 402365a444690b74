using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's tip bubble: a text placed at a given anchored position (see TalkBox).
/// </summary>
public class TipBox : MonoBehaviour
{
    public Text desTF;
    public RectTransform t;

    public void ChangeText(string s, Vector2 pos)
    {
        desTF.text = s;
        t.anchoredPosition = pos;
    }

    public void ShowBox()
    {
        gameObject.SetActive(true);
    }

    public void HideBox()
    {
        gameObject.SetActive(false);
    }
}
