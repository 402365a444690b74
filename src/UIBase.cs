/*
 * Base for every panel. Show adds the GameObject's name to UIManager.uiNameList once, advances the
 * guide, and shows the banner ad except on MainPage, WithdrawUI and OrderPage. Popups then play a
 * pop-in scale on bg and bg2, while MainPage and the two small-game pages just open at scale 1.
 * Hide removes the name, advances the guide and deactivates the panel. If the current panel is
 * then one of those three pages, Hide hides the banner, and hides it again 0.8 seconds later if
 * MainPage is still current.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Util;

/// <summary>
/// 所有动态或静态获取窗口组件的抽象类
/// </summary>
public abstract class GetOjbectBace : MonoBehaviour
{
}

public class UIBase : GetOjbectBace
{
    public UIType type;
    public RectTransform bg;
    public RectTransform bg2;
    // 面板打开时
    public virtual void Show()
    {
        Debug.Log("Show" + name);
        //添加进ui列表中
        if (!UIManager.uiNameList.Contains(this.name))
        {
            UIManager.uiNameList.Add(this.name);
        }
        if (GuideCtro.guideData.isGuided)
        {
            // The guide only advances once UIGuidePanel reports that it is set up.
            if(UIGuidePanel.isInit)
            {
                MonoSingleton<UIGuidePanel>.Instance.GoNextGuide();
            }
        }
        if(name!= "MainPage" && name != "WithdrawUI" && name != "OrderPage")
            Singleton<AdControl>.Instance.ShowBanner();
        if (name != "MainPage" && name != "UISmallGameOne" && name!="UISmallGameTwo")
        {
            this.gameObject.SetActive(true);
            // If bg is not set, a child named "bg" is looked up and cached for later calls.
            if(bg == null)
            {
                Transform tran = this.transform.Find("bg");
                if(tran != null)
                {
                    bg = tran.GetRectTransform();
                }
            }
            if(bg != null)
            {
                // Starts small, grows to an overshoot of (1, 1.1) over 0.2 s, then settles to 1
                // over 0.35 s with OutBack.
                bg.localScale = new Vector3(0.3f, 0.35f, 1);
                bg.DOScale(new Vector3(1, 1.1f, 1), 0.2f).SetEase(DG.Tweening.Ease.Linear).OnComplete(()=> {
                    bg.DOScale(new Vector3(1, 1, 1), 0.35f).SetEase(DG.Tweening.Ease.OutBack);
                });
            }
            if (bg2 != null)
            {
                bg2.localScale = new Vector3(0.3f, 0.35f, 1);
                bg2.DOScale(new Vector3(1, 1.1f, 1), 0.2f).SetEase(DG.Tweening.Ease.Linear).OnComplete(() => {
                    bg2.DOScale(new Vector3(1, 1, 1), 0.35f).SetEase(DG.Tweening.Ease.OutBack);
                });
            }

        }
        else
        {
            // Full-screen pages open at scale 1, with no animation.
            this.transform.localScale = Vector3.one;
            this.gameObject.SetActive(true);
        }
    }

    // 刷新面板
    public virtual void Refresh()
    {

    }

    // 面板关闭时
    public virtual void Hide()
    {
        // Clears any scale left over from the pop-in before the panel is hidden.
        this.transform.localScale = Vector3.one;
        //从ui链表中移除
        if (UIManager.uiNameList.Contains(this.name))
        {
            UIManager.uiNameList.Remove(this.name);
        }
        // 引导部分
        if (GuideCtro.guideData.isGuided)
        {
            MonoSingleton<UIGuidePanel>.Instance.GoNextGuide();
        }
        this.gameObject.SetActive(false);
        // The name was already removed above, so this checks the panel left as current.
        if (UIManager.GetCurUiName() == "MainPage" || UIManager.GetCurUiName() == "WithdrawUI" || UIManager.GetCurUiName() == "OrderPage")
        {
            Singleton<AdControl>.Instance.HideBanner();
            // A second HideBanner runs 0.8 seconds later if MainPage is still current.
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => {
                if (UIManager.GetCurUiName() == "MainPage")
                {
                    Singleton<AdControl>.Instance.HideBanner();
                }
            }, 0.8f, 1, false, PETimeUnity.Second
            );
        }
    }
}
