/*
 * Moves a two-page plot view by tweening ScrollRect's local X over one second, so the target
 * group's anchored x ends at the origin. Both turn buttons are hidden at the start of each turn,
 * and ShowTurnBtn sets them again on InitPage or on the refresh event. The event is unregistered
 * in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VegPlot : MonoBehaviour
{
    public Button turnRight;
    public Button turnLeft;
    public RectTransform group1;
    public RectTransform group2;
    public Transform ScrollRect;

    private void Start()
    {
        turnRight.onClick.AddListener(TurnRight);
        turnLeft.onClick.AddListener(TurnLeft);
        // Event 120 refreshes the turn buttons, until the view is destroyed.
        EventSystem.Register(EVENT_TYPE.ON_REFRESH_VEGPAGE, ShowTurnBtn);
    }

    private void OnDestroy()
    {
        // Must match the Register in Start, so the destroyed view stops receiving refreshes.
        EventSystem.Cancel(EVENT_TYPE.ON_REFRESH_VEGPAGE, ShowTurnBtn);
    }

    public void InitPage()
    {
        ShowTurnBtn();
    }

    private void TurnRight()
    {
        turnLeft.gameObject.SetActive(false);
        turnRight.gameObject.SetActive(false);
        // Negating the group's anchored x lines it up with the origin; for example, group2 at x
        // 800 moves ScrollRect to -800.
        ScrollRect.DOLocalMoveX(-group2.anchoredPosition.x, 1f);
        //引导相关
        if (GuideCtro.guideData.isGuided)
        {
            // Turning right advances the current guide hint only when that hint is GetVeg or
            // PlantVeg.
            if (UIGuidePanel.Instance.curWeak == WeakType.GetVeg || UIGuidePanel.Instance.curWeak == WeakType.PlantVeg)
            {
                UIGuidePanel.Instance.RunWeakCall(UIGuidePanel.Instance.curWeak);
            }
        }
    }

    private void TurnLeft()
    {
        turnLeft.gameObject.SetActive(false);
        turnRight.gameObject.SetActive(false);
        ScrollRect.DOLocalMoveX(-group1.anchoredPosition.x, 1f);
    }

    public void ShowTurnBtn(object o = null)
    {
        // Both branches leave both buttons inactive; above index 9 the method returns early.
        if (MainPlayManager.playData.lockPlotIndex > 9)
        {
            turnRight.gameObject.SetActive(false);
            turnLeft.gameObject.SetActive(false);
            return;
        }
        turnRight.gameObject.SetActive(false);
        turnLeft.gameObject.SetActive(false);
    }
}
