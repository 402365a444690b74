using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Runs a tap-to-fill bar of maxPro (8) taps. Every tap restarts an idle cycle that, after 3,
/// briefly shows clickBt2 and then triggers the "start" animation. When the bar fills, clicks are
/// blocked until the fill tween ends. The round then either pays a random amount or, once
/// rangGetTimes reaches the CLICK_NUM setting, offers a rewarded video that opens the red page.
/// </summary>
public class RanClickCtro : MonoBehaviour
{
    public static RanClickCtro mThis;

    public Text addTF;
    public Image proImg;
    public GameObject proBox;
    public Button clickBt, clickBt2;

    private int curPro;
    public Animator ani;
    public List<ParticleSystem> par;

    public GameObject addBox;

    private void Awake()
    {
        mThis = this;

    }

    private void Start() {
        clickBt.onClick.AddListener(() => {ClickDeal(); });
        clickBt2.onClick.AddListener(() => {ClickDeal(); });

        DealAdd();
    }

    /// <summary>
    /// Cancels any pending idle timer before scheduling a new one, so only the latest tap's cycle
    /// runs.
    /// </summary>
    public void DealAdd() {
        if(addIndex != -1) {
            MonoSingleton<TimerSystem>.Instance.DeleteTimeTask(addIndex);
        }
        addIndex = MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            clickBt2.gameObject.SetActive(true);
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                clickBt2.gameObject.SetActive(false);

                ani.SetTrigger("start");

            }, 3);
        }, 3);
    }

    public void ParShow() {
        for (int i = 0; i < par.Count; i++) {
            par[i].Play();
        }
    }

    /// <summary>
    /// Only one full round can be in flight: canClick goes false on the maxPro-th tap and back to
    /// true in the fill tween's completion.
    /// </summary>
    public void ClickDeal() {
        if (!canClick) {
            return;
        }
        if (addIndex != -1) {
            MonoSingleton<TimerSystem>.Instance.DeleteTimeTask(addIndex);
        }
        if (boxIndex != -1)
        {
            MonoSingleton<TimerSystem>.Instance.DeleteTimeTask(boxIndex);
        }
        clickBt2.gameObject.SetActive(false);
        DealAdd();
        proBox.SetActive(true);
        curPro++;
        // Captured because curPro is reset inside the completion callback and may change with
        // further taps during the tween. The third tap, for example, fills to 3/8 = 0.375.
        int endCurPro = curPro;
        if (curPro == maxPro)
        {
            canClick = false;
        }
        ani.SetTrigger("start");
        Util.Singleton<AdControl>.Instance.UMTimesSave("lhb_click", "");
        proImg.DOFillAmount((float)endCurPro / (float)maxPro, 0.3f).SetEase(Ease.Linear).OnComplete(() => {
            if (endCurPro == maxPro)
            {
                curPro = 0;
                canClick = true;
                proImg.fillAmount = 0;

                // With CLICK_NUM[0] = 3, the first three full rounds pay money as the counter goes
                // 0→3, and the fourth shows the video. The counter is reset only when the video's
                // callback runs.
                if (CSingleton<StaticData>.Instance.GetGlobal("CLICK_NUM")[0] <= MainPlayManager.playData.rangGetTimes) {
                    Util.Singleton<AdControl>.Instance.ShowRwAd("lhb_video", () => {
                        MainPlayManager.playData.rangGetTimes = 0;
                        MainPlayManager.SavePlayData();
                        UIManager.Instance.GetBase<RedPage>().OrderOpenRed(RedIn.Order);
                    });
                }
                else
                {
                    MainPlayManager.playData.rangGetTimes++;
                    MainPlayManager.SavePlayData();
                    GiveMoney();
                }
            }

            // These checks read the live curPro rather than endCurPro. It is 0 right after a full
            // round resets.
            if (!GuideCtro.guideData.isGuided) {
                if (curPro == 1) {
                    MonoSingleton<UIGuidePanel>.Instance.TipClickDeal(GuideType.Tip);
                }
                if (curPro == 4)
                {
                    MonoSingleton<UIGuidePanel>.Instance.TipClickDeal(GuideType.Tip);
                }
                if (curPro == 0)
                {
                    MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
                    MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => { MonoSingleton<UIGuidePanel>.Instance.TopBtDeal(); }, 1);
                }
            }
        });

        // The progress box hides 1.5 after the latest tap, because each tap cancels the previous
        // hide.
        boxIndex = MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => {
            proBox.SetActive(false);
           
        }, 1.5f);
    }

    public void GiveMoney() {
        float[] rang = CSingleton<StaticData>.Instance.GetGlobal("CLICK_RANGE");
        // The float range is truncated to an int, so for example a roll of 37.8 in CLICK_RANGE
        // pays 37.
        int randomMonNum = (int)Random.Range(rang[0], rang[1]);
        FlowScript.mThis.GloadGold(clickBt.transform, new RewData(RewType.Pig, randomMonNum));
        addTF.text = "+" + randomMonNum;
        addBox.SetActive(true);
        RectTransform tempAdd = addBox.transform.GetRectTransform();
        tempAdd.anchoredPosition = new Vector2(2,-12);
        tempAdd.DOAnchorPos(new Vector2(2, 30), 1).OnComplete(() => {
            addBox.SetActive(false);
        });
    }

    /// <summary>
    /// -1 in addIndex and boxIndex means no timer is pending.
    /// </summary>
    private int maxPro = 8;

    private bool canClick = true;
    private int addIndex = -1;
    private int boxIndex = -1;
}
