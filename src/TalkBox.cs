/*
 * Fills, shows and hides a UI text box, and snaps it vertically to one of two reference rects.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkBox : MonoBehaviour
{
    public Text desTF;
    public RectTransform t;
    public RectTransform diRec;
    public RectTransform midRec;

    public void ChangeText(string s)
    {
        desTF.text = s;
    }

    public void ShowBox()
    {
        gameObject.SetActive(true);
    }

    public void HideBox()
    {
        gameObject.SetActive(false);
    }

    public void ChangePos(bool mid)
    {
        // X is always reset to 0; only y is copied, from midRec when mid is true, otherwise from
        // diRec.
        t.anchoredPosition = new Vector2(0, mid ? midRec.anchoredPosition.y : diRec.anchoredPosition.y);
    }
}
