/*
 * Shows a short text tip that rises, fades and hides itself. ShowTip only forwards to ShowTipTwo,
 * which sets the box's child Text and activates the box. On a later frame it sizes the box to the
 * text, lifts it, then fades box and text out and resets the box. The isShow flag drops any new
 * tip while one is showing unless isOverlay forces a restart, and moveTwe lets that restart stop
 * the running lift.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ui提示界面
/// </summary>
public class TipScript : MonoBehaviour
{
    public static TipScript mThis;//单例
    private void Awake()
    {
        // The last instance to wake replaces mThis.
        mThis = this;
    }
    public List<Image> tipsList;//错误提示框  正确提示框

    //弹框提示
    public void ShowTip(string t,Image tiBox=null, bool isOverlay = false)
    {
        ShowTipTwo(t,tiBox,isOverlay);
    }
    private bool isShow;//正在展示错误提示
    private Tween moveTwe;//移动的动画
    public void ShowTipTwo(string t, Image tiBox = null, bool isOverlay = false)
    {
        if (!isShow | isOverlay)
        {
            isShow= true;
            // With no box given it uses tipsList[1], so the list needs at least two entries.
            if (tiBox == null) tiBox = tipsList[1];
            Text tipTF = tiBox.transform.GetComponentInChildren<Text>(true);

            // An overlay kills the running rise and fades and resets position and both colours to
            // opaque, since the old tweens may have stopped midway.
            if (isOverlay)
            {
                moveTwe.Kill();
                tiBox.DOKill();
                tipTF.DOKill();
                tiBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 240);
                tiBox.color = new Color(1,1,1,1);
                tipTF.color = new Color(1, 1, 1, 1);

            }
            tipTF.text = t;
            tiBox.gameObject.SetActive(true);
            // The text height is read inside a frame task, after the new text was set. Width is
            // fixed at 709 and height is text height plus 30, so text 60 high gives 90.
            MonoSingleton<TimerSystem>.Instance.AddFrameTask((() =>
            {
                tiBox.transform.GetRectTransform().sizeDelta =
                new Vector2(709, tipTF.transform.GetRectTransform().sizeDelta.y + 30);
                // The box rises to local y 291 over 1.5 seconds, then box and text fade out over
                // 0.5 seconds. Only when the box fade ends is it moved back to 240, deactivated,
                // given full alpha again and isShow cleared, so a non-overlay tip stays blocked
                // for about two seconds.
                moveTwe = tiBox.transform.DOLocalMoveY(291, 1.5f).OnComplete(() =>
                {//动画执行完成再关闭界面
                    tiBox.DOFade(0, .5f).OnComplete(() =>
                    {
                        tiBox.transform.DOLocalMoveY(240f, .1f);
                        tiBox.gameObject.SetActive(false);
                        tiBox.DOFade(1f, .5f);
                        isShow = false;
                    });
                    tipTF.DOFade(0, .5f).OnComplete(() =>
                    { tipTF.DOFade(1f, .5f); });
                });
            }));
        } 
    }
}
