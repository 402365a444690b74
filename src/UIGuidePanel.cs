/*
 * Runs a UI overlay that takes the player through a fixed first-run tutorial and, once that is
 * finished, keeps offering timed hint pointers. The tutorial is a list of step kinds read at a
 * saved step index. Each step highlights a target rect, places a hand, and shows talk or tip text
 * chosen by how many steps of that family are already done. A full-screen overlay button advances
 * the tutorial; for some steps its click event is swapped for the highlighted button's own event,
 * so a tap on the overlay runs that button's handlers. After the tutorial, per-type timers make
 * hint kinds eligible, and a scan picks one to point at based on the open page and the state of
 * the plots. A hint ends through a completion action that restarts its timer and scans again. The
 * methods share one scratch rect and the hand, so positioning is split between an immediate copy
 * and a deferred frame task.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using EasyExcelGenerated;
using BayatGames.SaveGamePro;

/// <summary>
/// A singleton panel. Nearly every guide method reads and writes GuideCtro.guideData, which holds
/// the step index, the per-kind counts and the finished flag, so any change must keep those counts
/// in step with guideTypes.
/// </summary>
public class UIGuidePanel : MonoSingleton<UIGuidePanel>
{
    /// <summary>
    /// The highlight mask. Each step sets its target rect, usually inside the deferred task once
    /// the scratch rect has panel coordinates.
    /// </summary>
    public GuideView guideView;
    /// <summary>
    /// Used only by the StartFingerAnim family and CloseFingerAnim, separately from the hand used
    /// by tutorial and hint steps.
    /// </summary>
    public Image finger;
    /// <summary>
    /// The pointer. Weak hints sometimes parent it under the scratch rect, and WealGuideDeal
    /// parents it back under this panel at the start of each pass.
    /// </summary>
    public Transform hand;
    /// <summary>
    /// The finger's looping tween. It is kept so that a new animation or CloseFingerAnim can kill
    /// it before anything else moves the finger.
    /// </summary>
    public Tween tween;

    public TalkBox talk;
    public TipBox tip;

    public Button topBt;//遮挡按钮，点击后执行下一阶段显示
    /// <summary>
    /// The overlay's original click event, captured on the first ResetPar right after TopBtDeal is
    /// added to it. Steps that swap topBt.onClick for another button's event rely on ResetPar to
    /// put this object back.
    /// </summary>
    private Button.ButtonClickedEvent topEvent;

    /// <summary>
    /// The tutorial's step kinds in order, read at guideData.guideIndex. The tutorial ends when the
    /// index moves past the last entry, so the length of this list sets the number of steps.
    /// </summary>
    public List<GuideType> guideTypes;
    /// <summary>
    /// Targets for LockWeak-family steps, in order. The first such step points at thrown gold, the
    /// second at the first customer, then the food money box, then the rubbish. The index is the
    /// count of finished LockWeak-family steps, so the order here must match the order of those
    /// steps in guideTypes.
    /// </summary>
    public List<LWObj> lwList = new List<LWObj>() { new LWObj(LWType.Gold), new LWObj(LWType.Peo), new LWObj(LWType.FoodMon), new LWObj(LWType.Rubbish) };
    /// <summary>
    /// lrList and handList are read at the same index, the count of finished LockReal-family steps,
    /// so entry n of each list must describe the same target.
    /// </summary>
    public List<Transform> lrList; //引导——锁定实体List
    public List<Transform> handList; //引导——手List
    /// <summary>
    /// Read at the count of finished tip-showing steps plus any TipClickDeal bumps, alongside
    /// GuideTipConfig id count + 1.
    /// </summary>
    public List<RectTransform> TipPosList; //引导——Tip定位位置List

    public Transform gold;
    public Transform rub;
    /// <summary>
    /// Shared by every highlight. GetTranRect overwrites it, so a pending frame task reads whatever
    /// the most recent call left there.
    /// </summary>
    public RectTransform tempTran;//临时获取面板的局部坐标
    /// <summary>
    /// A scratch rect for the hand position in LockReal steps, filled by GetHandTranRect in the
    /// same way tempTran is filled.
    /// </summary>
    public RectTransform handTran;
    /// <summary>
    /// -1 means no reveal timer is pending. ClickDeal cancels any pending timer before it starts
    /// another.
    /// </summary>
    int clickTimerId = -1;//点击管理按钮用

    public Action callback;//引导完成出现红点回调

    /// <summary>
    /// Step indexes at which AddIndexDeal also writes progress and play data to disk, right after
    /// the index moves onto them.
    /// </summary>
    public List<int> saveList = new List<int>() { 1, 5, 8, 31 };
    /// <summary>
    /// Only entries 1 and 2 are read in this class: the speed target and the main-task target in
    /// NextWeakGuide.
    /// </summary>
    public List<Transform> weakList; //全部弱引导组件——遍历后删除
    /// <summary>
    /// Per-type hint data, copied into newWeakDic by InitWeak. Each type may appear only once,
    /// because the copy uses Dictionary.Add.
    /// </summary>
    public List<WeakData> newWeakList = new List<WeakData>();
    /// <summary>
    /// Keyed by WeakType. DealStep and several hint cases index it directly, so every type they
    /// reach must have an entry.
    /// </summary>
    public Dictionary<WeakType, WeakData> newWeakDic = new Dictionary<WeakType, WeakData>();
    /// <summary>
    /// The step within the current hint. It is 0 at the start, 1 or 2 on the follow-up screens of
    /// multi-page hints, and -1 after a hint ends or when no hint fitted.
    /// </summary>
    public int weakStep = 0;
    /// <summary>
    /// A scratch flag for GoNextGuide. It is set true before each WealGuideDeal call and cleared at
    /// the end of that call, so it stays true only when a case returned early after setting up a
    /// hint.
    /// </summary>
    public bool pass = false;
    /// <summary>
    /// Set when the type's timer in RunOneTime fires, and cleared when a restart for that type is
    /// requested.
    /// </summary>
    public Dictionary<WeakType, bool> weakBDic = new Dictionary<WeakType, bool>();//是否触发该弱类型引导
    /// <summary>
    /// Seconds before each of the first five WeakType values, by number, becomes eligible. Its
    /// length also bounds the GoNextGuide and NextWeakGuide scans and sets the size of weakBDic and
    /// runList.
    /// </summary>
    private List<int> weakDelayList = new List<int>() { 30, 50, 60, 60, 60 };
    /// <summary>
    /// True for a type while its eligibility timer is pending, so a second RunOneTime call does not
    /// start another timer.
    /// </summary>
    private List<bool> runList = new List<bool>();
    /// <summary>
    /// The hint kind in progress, or None when the panel is free to pick one.
    /// </summary>
    public WeakType curWeak = WeakType.None;

    /// <summary>
    /// The completion action for the current hint. SetWeakCall builds it, RunWeakCall runs it, and
    /// NextWeakGuide drops it when nothing fits.
    /// </summary>
    public Action guideCall;
    /// <summary>
    /// 0 while pointing at the steal target on the plot page, 1 while waiting for the overlay tap
    /// elsewhere on the main page, and 2 after that tap.
    /// </summary>
    public int stealIndex;
    public List<Transform> stealList;
    /// <summary>
    /// While true, Update moves the highlight onto the stealing customer every frame.
    /// </summary>
    private bool isUpd;
    public Customer steal;
    public bool isFistSteal = false;
    /// <summary>
    /// Set by InitWeak. It is static, so it is shared across instances and nothing in this class
    /// resets it.
    /// </summary>
    public static bool isInit = false;

    /// <summary>
    /// The last timer id for each hint type, used by RestartRun to cancel that timer. Each entry
    /// stays 0 until a timer is started for its type.
    /// </summary>
    private List<int> backIdList = new List<int>() { 0, 0, 0, 0, 0, 0 };

    private void Start()
    {
    }

    /// <summary>
    /// 显示引导界面
    /// </summary>
    public void ShowGuide()
    {
        // Shows the step at guideIndex. ResetPar hides everything and restores the overlay's
        // event, the step kind picks a handler, then the panel is shown and ClickDeal schedules
        // when the overlay appears. Once isGuided is set this returns at once, so the ShowGuide
        // call that TopBtDeal makes after the last step does nothing.
        if (GuideCtro.guideData.isGuided)
        {
            return;
        }

        // Must run before the handler. The handlers only turn parts on, and ResetPar is also what
        // puts back the overlay event that the previous step may have swapped out.
        ResetPar();
        switch (guideTypes[GuideCtro.guideData.guideIndex])
        {
            case GuideType.Talk:
                TalkDeal(GuideType.Talk);
                break;
            case GuideType.LockReal:
                LockRealDeal(GuideType.LockReal);
                break;
            case GuideType.LockWeak:
                LockWeakDeal(GuideType.LockWeak);
                break;
            case GuideType.Tip:
                TipDeal(GuideType.Tip);
                break;
            case GuideType.Wait:
                WaitDeal();
                break;
            case GuideType.LockReal_Tip:
                LockRealTipDeal(GuideType.LockReal_Tip);
                break;
            case GuideType.LockWeak_Tip:
                LockWeakTipDeal(GuideType.LockWeak_Tip);
                break;
            case GuideType.LockWeak_Talk:
                LockWeakTalkDeal(GuideType.LockWeak_Talk);
                break;
            case GuideType.LockReal_Talk:
                LockRealTalkDeal(GuideType.LockReal_Talk);
                break;
            case GuideType.LockReal_Talk_NoHand:
                LockRealTalkNoHandDeal(GuideType.LockReal_Talk);
                break;
            case GuideType.LockWeak_Talk_NoHand:
                LockWeakTalkNoHandDeal(GuideType.LockWeak_Talk);
                break;
        }
        // The panel is activated after the handler, so it appears with the new step's parts
        // already set.
        gameObject.SetActive(true);
        ClickDeal();
    }

    //获取当前引导类型的总数量 
    public int GetAllNum(GuideType type)
    {
        // Counts finished steps in a family; a combined kind adds to every family it belongs to.
        // Example: with Talk 3 and LockReal_Talk 1 done, the talk count is 4, so the next text is
        // GuideTalkConfig id 5; that same 1 also counts toward the LockReal index.
        switch (type)
        {
            case GuideType.Talk:
                return GuideCtro.guideData.guideDic[GuideType.Talk] + GuideCtro.guideData.guideDic[GuideType.LockReal_Talk] + GuideCtro.guideData.guideDic[GuideType.LockWeak_Talk]
                    + GuideCtro.guideData.guideDic[GuideType.LockWeak_Talk_NoHand] + GuideCtro.guideData.guideDic[GuideType.LockReal_Talk_NoHand];
            case GuideType.LockReal:
                return GuideCtro.guideData.guideDic[GuideType.LockReal] + GuideCtro.guideData.guideDic[GuideType.LockReal_Talk] + GuideCtro.guideData.guideDic[GuideType.LockReal_Tip]
                    + GuideCtro.guideData.guideDic[GuideType.LockReal_Talk_NoHand];
            case GuideType.LockWeak:
                return GuideCtro.guideData.guideDic[GuideType.LockWeak] + GuideCtro.guideData.guideDic[GuideType.LockWeak_Talk] + GuideCtro.guideData.guideDic[GuideType.LockWeak_Tip]
                    + GuideCtro.guideData.guideDic[GuideType.LockWeak_Talk_NoHand];
            case GuideType.Tip:
                return GuideCtro.guideData.guideDic[GuideType.LockReal_Tip] + GuideCtro.guideData.guideDic[GuideType.Tip] + GuideCtro.guideData.guideDic[GuideType.LockWeak_Tip];
            case GuideType.Wait:
                return GuideCtro.guideData.guideDic[GuideType.Wait];
            // Any kind not listed, including the combined kinds themselves, gives 0.
            default:
                return 0;
        }
    }
    /// <summary>
    /// 文本处理
    /// </summary>
    /// <param name="type"></param>
    public void TalkDeal(GuideType type)
    {
        // Talk texts are numbered from 1, so the count of finished talk-family steps plus one is
        // the id for this step.
        GuideTalkConfig config = StaticData.Instance.GetInfo<GuideTalkConfig>(GetAllNum(GuideType.Talk) + 1);
        talk.ChangeText(config.Des);
        talk.ShowBox();
        // Reveals the overlay at once, so a tap on it runs TopBtDeal (restored by ResetPar) and
        // advances the tutorial.
        topBt.gameObject.SetActive(true);
    }

    public void TalkDealNoTop(GuideType type)
    {
        // Uses the same text lookup but leaves the overlay hidden. The talk-with-lock handlers use
        // it so that the lock part and ClickDeal decide when the overlay shows.
        GuideTalkConfig config = StaticData.Instance.GetInfo<GuideTalkConfig>(GetAllNum(GuideType.Talk) + 1);
        talk.ChangeText(config.Des);
        talk.ShowBox();
    }

    /// <summary>
    /// 锁定实体引导
    /// </summary>
    public void LockRealDeal(GuideType type, bool hasHand = true)
    {
        // Target and hand come from the same family count. For example, after two LockReal-family
        // steps both come from index 2.
        Transform curTran = lrList[GetAllNum(GuideType.LockReal)];
        Transform hTran = handList[GetAllNum(GuideType.LockReal)];

        // Each copy puts a scratch rect under the target's parent, so its anchored position and
        // size match the target in that parent's space.
        GetTranRect(curTran);
        GetHandTranRect(hTran);
        // The deferred task moves both scratch rects under this panel. SetParent keeps world
        // placement by default, so their anchored positions become panel coordinates for the mask
        // and hand. The scratch rects stay hidden; only guideView and the hand are shown.
        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
            tempTran.SetParent(transform);
            tempTran.gameObject.SetActive(false);
            handTran.SetParent(transform);
            handTran.gameObject.SetActive(false);

            guideView.SetTargetRect(tempTran.GetRectTransform());
            hand.GetComponent<RectTransform>().anchoredPosition = handTran.GetRectTransform().anchoredPosition;
            guideView.gameObject.SetActive(true);
            // hasHand is false for the NoHand kinds, which keeps the mask but hides the pointer.
            hand.gameObject.SetActive(hasHand);
        });
        // For these step indexes the overlay's click event is replaced by the highlighted button's
        // own event, so a tap on the overlay fires that button. ClickDeal reveals the overlay for
        // the same indexes, and the next ResetPar swaps TopBtDeal back in.
        if (GuideCtro.guideData.guideIndex == 2 || GuideCtro.guideData.guideIndex == 6 ||
            GuideCtro.guideData.guideIndex == 7 || GuideCtro.guideData.guideIndex == 8 ||
            GuideCtro.guideData.guideIndex == 9 || GuideCtro.guideData.guideIndex == 13
            || GuideCtro.guideData.guideIndex == 17 || GuideCtro.guideData.guideIndex == 20)
        {
            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                topBt.onClick = hTran.GetComponent<Button>().onClick;
            });
        }
    }

    public void LockWeakDeal(GuideType type, bool hasHand = true)
    {
        RectTransform handRect;

        // The target kind comes from lwList, using the LockWeak-family count. Gold is placed at
        // once; the other kinds copy a rect and finish in a deferred task, as LockRealDeal does.
        LWType lwType = lwList[GetAllNum(GuideType.LockWeak)].type;
        switch (lwType)
        {
            case LWType.Gold:
                // Uses the rect returned for a coin thrown for the guide, with this panel passed
                // in, and places the mask and hand from it directly with no scratch-rect copy.
                handRect = MonoSingleton<ThrowMoney>.Instance.CreateMoneyForGuide(gold, 1000, 3, transform);
                guideView.SetTargetRect(handRect);
                hand.GetComponent<RectTransform>().anchoredPosition = handRect.anchoredPosition;
                guideView.gameObject.SetActive(true);
                hand.gameObject.SetActive(hasHand);
                // Hides the overlay, then makes the coin button's click event its own.
                MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                    topBt.gameObject.SetActive(false);
                    topBt.onClick = handRect.GetComponent<MoneyBtn>().btn.onClick;
                });
                break;
            // Nothing is set for this kind: no highlight, hand or overlay event.
            case LWType.Veg:

                break;
            case LWType.Peo:
                // Reads the first customer in the manager's list, so at least one customer must
                // exist when this step runs.
                Customer customer = MonoSingleton<CustomerManager>.Instance.customerList[0];
                Transform curTran = customer.guideB;

                GetTranRect(curTran);
                MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                    tempTran.SetParent(transform);
                    tempTran.gameObject.SetActive(false);
                    guideView.SetTargetRect(tempTran.GetRectTransform());
                    // The hand is anchored to the same panel-space point as the highlight.
                    hand.GetComponent<RectTransform>().anchoredPosition = tempTran.GetRectTransform().anchoredPosition;
                    guideView.gameObject.SetActive(true);
                    hand.gameObject.SetActive(hasHand);
                });
                break;
            case LWType.FoodMon:
                // Same deferred placement as Peo, aimed at the money box. The Rubbish case below
                // aims at rub.
                GetTranRect(MonoSingleton<ThrowMoney>.Instance.monBox);
                MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                    tempTran.SetParent(transform);
                    tempTran.gameObject.SetActive(false);
                    guideView.SetTargetRect(tempTran.GetRectTransform());
                    hand.GetComponent<RectTransform>().anchoredPosition = tempTran.GetRectTransform().anchoredPosition;
                    guideView.gameObject.SetActive(true);
                    hand.gameObject.SetActive(hasHand);
                });
                break;
            case LWType.Rubbish:
                GetTranRect(rub);
                MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                    tempTran.SetParent(transform);
                    tempTran.gameObject.SetActive(false);
                    guideView.SetTargetRect(tempTran.GetRectTransform());
                    hand.GetComponent<RectTransform>().anchoredPosition = tempTran.GetRectTransform().anchoredPosition;
                    guideView.gameObject.SetActive(true);
                    hand.gameObject.SetActive(hasHand);
                });
                break;
        }

    }

    /// <summary>
    /// Combined kinds run the lock part, then the text part. AddIndexDeal adds one count for the
    /// combined kind, and GetAllNum sums that count into each family, so the next lock target and
    /// the next text both move on.
    /// </summary>
    public void LockRealTipDeal(GuideType type)
    {
        LockRealDeal(type);
        TipDeal(type);
    }
    public void LockWeakTipDeal(GuideType type)
    {

        LockWeakDeal(type);
        TipDeal(type);
    }

    /// <summary>
    /// The text part here does not reveal the overlay, so ClickDeal's index list decides whether
    /// the overlay shows for this step.
    /// </summary>
    public void LockWeakTalkDeal(GuideType type, bool hasHand = true)
    {
        LockWeakDeal(type, hasHand);
        TalkDealNoTop(type);
    }

    public void LockRealTalkDeal(GuideType type, bool hasHand = true)
    {
        LockRealDeal(type, hasHand);
        TalkDealNoTop(type);
    }

    /// <summary>
    /// The NoHand kinds hide the pointer and use TalkDeal, which reveals the overlay right away.
    /// </summary>
    public void LockRealTalkNoHandDeal(GuideType type)
    {
        LockRealDeal(type, false);
        TalkDeal(type);
    }

    public void LockWeakTalkNoHandDeal(GuideType type)
    {
        LockWeakDeal(type, false);
        TalkDeal(type);
    }

    public void TipDeal(GuideType type)
    {
        // Like the talk lookup, this counts every finished step that used a tip. It is used both
        // for the config id (count+1) and as the TipPosList index.
        tip.ChangeText(
            StaticData.Instance.GetInfo<GuideTipConfig>(GetAllNum(GuideType.Tip) + 1).Des,
            TipPosList[GetAllNum(GuideType.Tip)].anchoredPosition);
        tip.ShowBox();
    }

    public void TipClickDeal(GuideType type)
    {
        // Moves to the next tip text and position within the same step by bumping the Tip count
        // without changing guideIndex. The bump is permanent, so every later tip lookup is shifted
        // by one. Example: a count of 2 becomes 3, which shows config id 4 at TipPosList[3].
        GuideCtro.guideData.guideDic[GuideType.Tip]++;
        tip.ChangeText(
           StaticData.Instance.GetInfo<GuideTipConfig>(GetAllNum(GuideType.Tip) + 1).Des,
           TipPosList[GetAllNum(GuideType.Tip)].anchoredPosition); ;
        tip.ShowBox();
    }

    public void WaitDeal()
    {
        // Shows the overlay but takes TopBtDeal off its event, so a tap there does not advance.
        // The step moves on only when TopBtDeal is called directly, and AddIndexDeal adds the
        // listener back when it leaves a Wait step.
        topBt.gameObject.SetActive(true);
        topBt.onClick.RemoveListener(TopBtDeal);
    }

    public void HideGuide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 准备
    /// </summary>
    public void ResetPar()
    {
        // Hides every guide part and the overlay.
        guideView.gameObject.SetActive(false);
        finger.gameObject.SetActive(false);
        hand.gameObject.SetActive(false);
        talk.HideBox();
        tip.HideBox();
        topBt.gameObject.SetActive(false);
        // The first call adds TopBtDeal and stores that event object. Later calls assign the
        // stored object back, which undoes any swap made by LockRealDeal, LockWeakDeal or
        // ClickDeal.
        if (topEvent == null)
        {
            topBt.onClick.AddListener(TopBtDeal);
            topEvent = topBt.onClick;
        }
        else
        {
            topBt.onClick = topEvent;
        }

    }

    public void TopBtDeal()
    {
        Debug.Log("-OnPlantClick");
        // After the tutorial, the overlay matters only for the steal hint. At stealIndex 1 the tap
        // is recorded and saved, the customer's own hand is turned on, tracking stops and
        // everything is hidden. Any other tap after the tutorial is ignored.
        if (GuideCtro.guideData.isGuided)
        {
            if (curWeak == WeakType.Steal && stealIndex == 1)
            {
                GuideCtro.guideData.guideSteal = true;
                GuideCtro.Save();
                stealIndex = 2;
                steal.hand.SetActive(true);
                isUpd = false;
                isFistSteal = true;
                ResetPar();
            }
            return;
        }
        // Counts the finished step and moves the index before showing, so ShowGuide sees the next
        // step. If this was the last step, ShowGuide returns right away.
        AddIndexDeal();
        // The talk box goes back to its default position for every step except step 18.
        talk.ChangePos(false);
        if (GuideCtro.guideData.guideIndex == 18)
        {
            talk.ChangePos(true);
        }

        // Step 7 is shown after a 0.2 second timer instead of at once.
        if (GuideCtro.guideData.guideIndex == 7)
        {
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => {
                ShowGuide();
            }, 0.2f, 1, false, PETimeUnity.Second);
        }
        else
        {
            ShowGuide();
        }
        // At step 16 the main order slides to a fixed spot over 0.8 seconds, then TopBtDeal runs
        // again, which advances to step 17 without a tap.
        if (GuideCtro.guideData.guideIndex == 16)
        {
            RunLightCtro.mainOrder.transform.GetRectTransform().DOAnchorPos(new Vector2(18, -163), 0.8f).OnComplete(() => {
                TopBtDeal();
            });
        }
    }
    /// <summary>
    /// 点击倒计时处理
    /// </summary>
    public void ClickDeal()
    {
        // Only one reveal timer is pending at a time. The previous timer is dropped, so it cannot
        // reveal the overlay for a step that has already passed.
        if (clickTimerId != -1)
        {
            MonoSingleton<TimerSystem>.Instance.DeleteTimeTask(clickTimerId);
        }
        // Step 2 reveals the overlay after 1 second; every other step is handled by the 0.5 second
        // timer below.
        if (GuideCtro.guideData.guideIndex == 2)
        {
            clickTimerId = MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                topBt.gameObject.SetActive(true);
                clickTimerId = -1;
            }, 1, 1, false, PETimeUnity.Second);
            return;
        }
        //0.5秒后翻页
        clickTimerId = MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            // The index is read when the timer fires, not when the timer was set.
            switch (GuideCtro.guideData.guideIndex)
            {
                // Step 3 points the overlay at the first seed item's click event before showing
                // it, so a tap on the overlay picks that seed.
                case 3:
                    topBt.onClick = UIManager.Instance.GetBase<VegSeedPage>().itemList[0].itemBtn.onClick;
                    topBt.gameObject.SetActive(true);
                    break;
                // For steps not listed, the timer leaves the overlay as it is; it stays hidden
                // unless the step's handler showed it.
                case 1:
                case 2:
                case 6:
                case 7:
                case 8:
                case 9:
                case 13:
                case 17:
                case 20:
                    topBt.gameObject.SetActive(true);
                    break;
            }
            clickTimerId = -1;
        }, 0.5f, 1, false, PETimeUnity.Second);
    }

    public void AddCallBack(Action c)
    {
        // Only one callback is held, and a later call replaces an earlier one.
        callback = c;
    }

    public void RunCallBack()
    {
        // Runs the callback at most once. It is cleared after the call, so a second RunCallBack
        // does nothing.
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }
    /// <summary>
    /// 下一引导
    /// </summary>
    public void AddIndexDeal()
    {
        // Leaving a Wait step adds TopBtDeal back to whatever event the overlay currently holds,
        // since WaitDeal removed it.
        if (guideTypes[GuideCtro.guideData.guideIndex] == GuideType.Wait)
        {
            topBt.onClick.AddListener(TopBtDeal);
        }
        // The kind of the step just finished is read before the index moves. This count is what
        // GetAllNum sums for later lookups.
        GuideCtro.guideData.guideDic[guideTypes[GuideCtro.guideData.guideIndex]]++;
        GuideCtro.guideData.guideIndex++;
        // Reports the new index, as a string, under the "new_guide" key.
        Util.Singleton<AdControl>.Instance.UMParsSave("new_guide", GuideCtro.guideData.guideIndex + "");
        // Past the last entry: mark the tutorial finished, save progress and play data, turn on
        // the main page parts, start the hint cycle, then open the first page not yet opened.
        if (GuideCtro.guideData.guideIndex > guideTypes.Count - 1)
        {
            GuideCtro.guideData.isGuided = true;
            MesBoxScript.mThis.StartMes();
            //引导完成
            ResetPar();
            GuideCtro.Save();
            SaveGame.Save<MainPlay>("MainPlay.dat", MainPlayManager.playData);
            UIManager.Instance.GetBase<MainPage>().funBox.SetActive(true);
            UIManager.Instance.GetBase<MainPage>().dog.gameObject.SetActive(true);
            UIManager.Instance.GetBase<MainPage>().AutoAd();
            // GoNextGuide returns unless isGuided is set, so it can only start the hints from this
            // point on.
            GoNextGuide();
            ShowPageDeal();
        }
        // Checkpoint saves when the index reaches 1, 5, 8 or 31. Finishing the tutorial also saves
        // above.
        if (saveList.Contains(GuideCtro.guideData.guideIndex))
        {
            GuideCtro.Save();
            SaveGame.Save<MainPlay>("MainPlay.dat", MainPlayManager.playData);
        }
    }

    public void ShowPageDeal()
    {
        // Opens the first page whose openList flag is still false, marks it and saves, one page
        // per call. Once both flags are set, this does nothing.
        for (int a = 0; a < 2; a++)
        {
            if (GuideCtro.guideData.openList[a] == false)
            {
                if (a == 0)
                {
                    UIManager.Instance.Show<PiggyBankUI>();
                    GuideCtro.guideData.openList[a] = true;
                    GuideCtro.Save();
                    return;
                }
                if (a == 1)
                {
                    UIManager.Instance.GetBase<ShearRedPage>().GuideShow();
                    GuideCtro.guideData.openList[a] = true;
                    GuideCtro.Save();
                    return;
                }
            }
        }
    }
    //获取面板位置
    public void GetTranRect(Transform t)
    {
        // Copies only the anchored position and size, not the anchors, pivot or scale. The scratch
        // rect therefore lines up with the target only when those settings match between the two.
        tempTran.SetParent(t.parent);
        tempTran.anchoredPosition = t.GetRectTransform().anchoredPosition;
        tempTran.sizeDelta = t.GetRectTransform().sizeDelta;
    }

    public void GetHandTranRect(Transform t)
    {
        // The same copy as GetTranRect, into the hand's scratch rect.
        handTran.SetParent(t.parent);
        handTran.anchoredPosition = t.GetRectTransform().anchoredPosition;
        handTran.sizeDelta = t.GetRectTransform().sizeDelta;
    }

    public void GoNextGuide()
    {
        // Hints start only after the tutorial is finished.
        if (!GuideCtro.guideData.isGuided)
        {
            return;
        }

        // When no hint is active, tries the first five types in number order and keeps the first
        // one that sets up a hint.
        if (curWeak == WeakType.None)
        {
            weakStep = 0;
            for (int a = 0; a < weakDelayList.Count; a++)
            {
                // pass is set here and cleared at the end of WealGuideDeal. Only a case that
                // returns early after setting up a hint leaves it true, and that stops the loop.
                pass = true;
                curWeak = (WeakType)a;
                WealGuideDeal();
                if (pass)
                {
                    break;
                }
            }
            // Nothing fitted: set the step to -1 and hide. Each type's timer calls GoNextGuide
            // again when it fires.
            if (!pass)
            {
                weakStep = -1;
                curWeak = WeakType.None;
                HideWeakGuide();
                return;
            }
        }
        else
        {
            // A hint already in progress is continued at its current step.
            WealGuideDeal();
        }
    }
    public void DealStep()
    {
        // Keeps weakStep in line with the open page. If the page listed for the step is not the
        // current UI, it steps back until one matches; if nothing matches down to step 0, the hint
        // is dropped. Example: pages [A, B], weakStep 1, current page A. B fails, the step becomes
        // 0, and A matches. A step beyond the list ends the hint and resets the step to 0.
        if (curWeak == WeakType.None)
        {
            return;
        }
        if (newWeakDic[curWeak].pageList.Count < weakStep + 1)
        {
            curWeak = WeakType.None;
            weakStep = 0;
            return;
        }
        if (newWeakDic[curWeak].pageList[weakStep].ToString() != UIManager.GetCurUiName())
        {
            if (weakStep <= 0)
            {
                curWeak = WeakType.None;
                return;
            }
            weakStep--;
            DealStep();
        }
    }
    public void WealGuideDeal()
    {
        // -1 means the last hint ended or nothing fitted, so everything is hidden first. Otherwise
        // the step is checked against the open page.
        if (weakStep == -1)
        {
            HideWeakGuide();
        }
        else
        {
            DealStep();
        }
        // Some cases below parent the hand under the scratch rect. Bringing it back here makes
        // every pass start from the panel.
        hand.SetParent(transform);
        // Cases that set up a hint return early and leave pass true. Cases that break fall through
        // to pass = false at the end.
        switch (curWeak)
        {
            //主线任务
            case WeakType.MainTask:
                // MainTask returns at every step, so GoNextGuide treats it as shown even when
                // nothing was placed.
                if (weakStep == 0)
                {
                    ResetPar();
                    Transform curTran = newWeakDic[WeakType.MainTask].tList[weakStep];
                    GetTranRect(curTran);
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        tempTran.SetParent(transform);
                        tempTran.gameObject.SetActive(false);
                        hand.position = tempTran.position;
                        hand.gameObject.SetActive(true);
                    });
                }
                return;
            //主界面请求页面
            case WeakType.Main:
                // Shown only when the type is eligible and the task reward is not ready. The ready
                // case is handled in NextWeakGuide, which points at the get button.
                if (weakBDic[WeakType.Main])
                {
                    if (MainTaskPage.mThis.canGet == false)
                    {
                        if (weakStep == 0)
                        {
                            curWeak = WeakType.Main;
                            ResetPar();

                            Transform curTran = newWeakDic[WeakType.Main].tList[weakStep];
                            GetTranRect(curTran);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.SetParent(transform);
                                tempTran.gameObject.SetActive(false);
                                hand.position = tempTran.position;
                                hand.gameObject.SetActive(true);

                                // The completion action is set inside the deferred task, after the
                                // hand has been placed.
                                SetWeakCall(WeakType.Main);
                            });
                            return;
                        }
                    }
                }
                break;
            case WeakType.GetSell:
                // Either the type's timer or TaskGoPage.isSell can trigger this hint. The isSell
                // request is consumed only while the sell screen is closed.
                if (weakBDic[WeakType.GetSell] || UIManager.Instance.GetBase<TaskGoPage>().isSell)
                {
                    if (!VegSellScript.mThis.isOpen)
                    {
                        UIManager.Instance.GetBase<TaskGoPage>().isSell = false;
                        if (weakStep == 0)
                        {
                            curWeak = WeakType.GetSell;
                            ResetPar();
                            Transform curTran = newWeakDic[WeakType.GetSell].tList[weakStep];
                            GetTranRect(curTran);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.SetParent(transform);
                                tempTran.gameObject.SetActive(false);
                                hand.position = tempTran.position;
                                hand.gameObject.SetActive(true);

                                SetWeakCall(WeakType.GetSell);
                            });
                            return;
                        }
                    }
                }
                break;
            //菜地收获
            case WeakType.GetVeg:
                // Picks the first plot that is planted, shows its pick icon and passes CanInCang.
                // The plot's own guideCall then ends the hint through RunWeakCall.
                if (weakBDic[WeakType.GetVeg] && MonoSingleton<VFCtro>.Instance.isVegPage)
                {
                    // The bound is exclusive, so plots from Veg1 through Haul minus 2 are checked.
                    int max = (int)EquipType.Haul - 1;
                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (d.data.isPlant && d.pickImage.IsActive() && d.CanInCang())
                        {
                            curWeak = WeakType.GetVeg;
                            ResetPar();

                            GetTranRect(d.pickImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                // The scratch rect stays visible under the plot's parent, and the
                                // hand is made its child at zero offset, so the hand sits on the
                                // pick icon.
                                tempTran.gameObject.SetActive(true);
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });


                            SetWeakCall(WeakType.GetVeg);
                            d.guideCall = () => {
                                RunWeakCall(WeakType.GetVeg);
                            };
                            return;
                        }
                    }
                }
                break;
            //菜地种植
            case WeakType.PlantVeg:
                // Picks the first unlocked empty plot, and only when the coins cover the cheapest
                // seed cost that the warehouse page reports.
                if (weakBDic[WeakType.PlantVeg] && MonoSingleton<VFCtro>.Instance.isVegPage)
                {
                    int max = (int)EquipType.Haul - 1;
                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (!d.data.isLock && !d.data.isPlant && MainPlayManager.playData.coin >= UIManager.Instance.GetBase<WarehoursePage>().GetMinCost())
                        {
                            curWeak = WeakType.PlantVeg;
                            ResetPar();

                            //菜地种植tip显示
                            GetTranRect(d.plantImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.gameObject.SetActive(true);
                                //手部父节点
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });

                            SetWeakCall(WeakType.PlantVeg);
                            d.guideCall = () => {
                                RunWeakCall(WeakType.PlantVeg);
                            };
                            return;
                        }
                    }
                }
                break;
            //卖菜机关加速
            case WeakType.Speed:
                // A request flagged on TaskGoPage is served at once, and the flag is cleared so it
                // is served only once. Otherwise the hint needs eligibility and an unlocked Peo
                // slot.
                if (UIManager.Instance.GetBase<TaskGoPage>().mainSpeed)
                {
                    curWeak = WeakType.Speed;
                    ResetPar();
                    GetTranRect(newWeakDic[WeakType.Speed].tList[weakStep]);
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        tempTran.SetParent(transform);
                        tempTran.gameObject.SetActive(false);
                        hand.position = tempTran.position;
                        hand.gameObject.SetActive(true);
                    });

                    SetWeakCall(WeakType.Speed);
                    UIManager.Instance.GetBase<TaskGoPage>().mainSpeed = false;
                    return;
                }
                else if (weakBDic[WeakType.Speed] && !MainPlayManager.playData.equipDic[EquipType.Peo].isLock)
                {
                    //菜地种植中数量大于一对
                    if (MonoSingleton<VFCtro>.Instance.isVegPage)
                    {
                        // Counts unlocked plots and plots still growing, meaning more than 60 left
                        // and no pick icon. The hint shows when the growing plots are at least
                        // half: 5 unlocked with 3 growing gives 6 ≥ 5, while 2 growing gives 4 <
                        // 5. A count of 0 unlocked is excluded.
                        int speedNum = 0;
                        int unlockNum = 0;
                        int max = (int)EquipType.Haul - 1;
                        for (int a = (int)EquipType.Veg1; a < max; a++)
                        {
                            VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                            if (!d.data.isLock)
                            {
                                unlockNum++;
                            }
                            if (d.data.isPlant && !d.pickImage.IsActive() && d.residueTime > 60)
                            {
                                speedNum++;
                            }
                        }
                        if (speedNum * 2 >= unlockNum && unlockNum != 0)
                        {
                            curWeak = WeakType.Speed;
                            ResetPar();
                            GetTranRect(newWeakDic[WeakType.Speed].tList[weakStep]);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.SetParent(transform);
                                tempTran.gameObject.SetActive(false);
                                hand.position = tempTran.position;
                                hand.gameObject.SetActive(true);
                            });
                            SetWeakCall(WeakType.Speed);
                            return;
                        }
                    }
                }
                break;
            // Step 0 tries, in this order, an empty unlocked plot that is not red, then a
            // harvestable plot, then an empty red plot. If none fits, a tip is shown and curWeak
            // stays Order.
            case WeakType.Order:
                if (weakStep == 0)
                {
                    int max = (int)EquipType.Haul - 1;
                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (!d.data.isLock && !d.data.isPlant && !d.data.isRed)
                        {
                            curWeak = WeakType.Order;
                            ResetPar();
                            GetTranRect(d.plantImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.gameObject.SetActive(true);
                                tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });
                            // Tapping the plot moves the hint to step 1 and scrolls the seed list
                            // to the order's vegetable.
                            d.guideCall = () => {
                                weakStep = 1;
                                UIManager.Instance.GetBase<VegSeedPage>().ChangeScro(UIManager.Instance.GetBase<OrderPage>().guideVegId);
                            };
                            // When RunLightCtro has isGo set, the flag is consumed and a timer of
                            // 2 in second units taps the plot for the player.
                            if (CSingleton<RunLightCtro>.Instance.isGo == true)
                            {
                                CSingleton<RunLightCtro>.Instance.isGo = false;
                                MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                    d.OnPlantClick();
                                }, 2, 1, PETimeUnity.Second);
                            }
                            return;
                        }
                    }

                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (d.data.isPlant && d.pickImage.IsActive() && d.CanInCang())
                        {
                            curWeak = WeakType.Order;
                            ResetPar();

                            GetTranRect(d.pickImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.gameObject.SetActive(true);
                                tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });
                            // Harvesting ends the hint without a seed step.
                            d.guideCall = () =>
                            {
                                curWeak = WeakType.None;
                                ResetPar();
                            };
                            return;
                        }
                    }

                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (!d.data.isLock && !d.data.isPlant && d.data.isRed)
                        {
                            curWeak = WeakType.Order;
                            ResetPar();

                            GetTranRect(d.plantImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.gameObject.SetActive(true);
                                tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });
                            d.guideCall = () =>
                            {
                                weakStep = 1;
                                UIManager.Instance.GetBase<VegSeedPage>().ChangeScro(UIManager.Instance.GetBase<OrderPage>().guideVegId);
                            };
                            return;
                        }
                    }
                    TipScript.mThis.ShowTip("请耐心等待蔬菜成熟并收获", null, false);
                    return;
                }
                else if (weakStep == 1)
                {
                    // Step 1 waits a 1 second timer, then points at the seed page's selected item.
                    // A nested deferred task places the hand after the copy, and picking the item
                    // ends the hint.
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        curWeak = WeakType.Order;
                        ResetPar();

                        GetTranRect(UIManager.Instance.GetBase<VegSeedPage>().selectItem.icon.transform);
                        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                            tempTran.gameObject.SetActive(true);
                            tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                            hand.GetComponent<RectTransform>().localScale = Vector3.one;
                            hand.SetParent(tempTran);
                            hand.localPosition = Vector3.zero;
                            hand.gameObject.SetActive(true);
                        });
                        UIManager.Instance.GetBase<VegSeedPage>().selectItem.guideCall = () =>
                        {
                            curWeak = WeakType.None;
                        };
                    }, 1, 1, PETimeUnity.Second);
                    return;
                }
                else if (weakStep == 2)
                {
                    // Step 2 only clears the display.
                    ResetPar();
                }
                break;
            case WeakType.Share:
                // Works like Order, but any empty unlocked plot fits, and the seed comes from
                // ShearRedPage's guideVegId.
                if (weakStep == 0)
                {
                    int max = (int)EquipType.Haul - 1;
                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (!d.data.isLock && !d.data.isPlant)
                        {
                            curWeak = WeakType.Share;
                            ResetPar();
                            GetTranRect(d.plantImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.gameObject.SetActive(true);
                                tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });
                            d.guideCall = () =>
                            {
                                weakStep = 1;
                                UIManager.Instance.GetBase<VegSeedPage>().ChangeScro(UIManager.Instance.GetBase<ShearRedPage>().guideVegId);
                            };
                            return;
                        }
                    }

                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (d.data.isPlant && d.pickImage.IsActive() && d.CanInCang())
                        { 
                            curWeak = WeakType.Share;
                            ResetPar();

                            GetTranRect(d.pickImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.gameObject.SetActive(true);
                                tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });
                            d.guideCall = () =>
                            {
                                curWeak = WeakType.None;
                                ResetPar();
                            };
                            return;
                        }
                    }
                    TipScript.mThis.ShowTip("请耐心等待蔬菜成熟并收获", null, false);
                    return;
                }
                else if (weakStep == 1)
                {
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        curWeak = WeakType.Share;
                        ResetPar();

                        GetTranRect(UIManager.Instance.GetBase<VegSeedPage>().selectItem.icon.transform);
                        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                            tempTran.gameObject.SetActive(true);
                            tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                            hand.GetComponent<RectTransform>().localScale = Vector3.one;
                            hand.SetParent(tempTran);
                            hand.localPosition = Vector3.zero;
                            hand.gameObject.SetActive(true);
                        });
                        UIManager.Instance.GetBase<VegSeedPage>().selectItem.guideCall = () =>
                        {
                            // If that vegetable is still locked, the hint moves to step 2, which
                            // points at tList[2]. Otherwise the hint ends.
                            if (MainPlayManager.playData.vegDic[UIManager.Instance.GetBase<ShearRedPage>().guideVegId].isLock)
                            {
                                weakStep = 2;
                            }
                            else
                            {
                                curWeak = WeakType.None;
                            }               
                        };
                    }, 1, 1, PETimeUnity.Second);
                    return;
                }
                else if (weakStep == 2)
                {
                    ResetPar();
                    Transform curTran = newWeakDic[WeakType.Share].tList[weakStep];
                    GetTranRect(curTran);

                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        tempTran.gameObject.SetActive(true);
                        tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                        hand.SetParent(tempTran);
                        hand.GetComponent<RectTransform>().localScale = Vector3.one;
                        hand.localPosition = Vector3.zero;
                        hand.gameObject.SetActive(true);
                    });
                }
                break;
            //解锁装备
            case WeakType.UnLockEqu:
                // Points at tList[0]. This case breaks instead of returning, so pass ends false.
                if (weakStep == 0)
                {
                    curWeak = WeakType.UnLockEqu;
                    ResetPar();

                    GetTranRect(newWeakDic[WeakType.UnLockEqu].tList[weakStep]);
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        tempTran.gameObject.SetActive(true);
                        hand.SetParent(tempTran);
                        tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                        hand.GetComponent<RectTransform>().localScale = Vector3.one;
                        hand.localPosition = Vector3.zero;
                        hand.gameObject.SetActive(true);
                    });
                }
                break;
            //升级蔬菜
            case WeakType.UpVeg:
                if (weakStep == 0)
                {
                    curWeak = WeakType.UpVeg;
                    ResetPar();

                    // The target rect is copied from EquipPage by a 1 second timer, and the hand
                    // is placed by a separate 2 second timer, so the copy comes first.
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        GetTranRect(UIManager.Instance.GetBase<EquipPage>().getUpVeg());
                    }, 1, 1, PETimeUnity.Second);
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        tempTran.gameObject.SetActive(true);
                        hand.SetParent(tempTran);
                        tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                        hand.GetComponent<RectTransform>().localScale = Vector3.one;
                        hand.localPosition = Vector3.zero;
                        hand.gameObject.SetActive(true);
                    }, 2, 1, PETimeUnity.Second);
                }
                break;
            //升级快餐
            case WeakType.UpFood:
                if (weakStep == 0)
                {
                    curWeak = WeakType.UpFood;
                    ResetPar();
                    // Same two-timer order as UpVeg, using EquipPage's food target.
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        GetTranRect(UIManager.Instance.GetBase<EquipPage>().getUpFood());
                    }, 1, 1, PETimeUnity.Second);
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        tempTran.gameObject.SetActive(true);
                        hand.SetParent(tempTran);
                        tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                        hand.GetComponent<RectTransform>().localScale = Vector3.one;
                        hand.localPosition = Vector3.zero;
                        hand.gameObject.SetActive(true);
                    }, 2, 1, PETimeUnity.Second);
                }
                break;
            case WeakType.MainPlant:
                // Prefers a harvestable plot growing the task's vegetable, matched by TaskPars as
                // a string id. Otherwise it uses the first empty unlocked plot, whose tap moves
                // the hint to step 1 and scrolls to that vegetable.
                if (weakStep == 0)
                {
                    int max = (int)EquipType.Haul - 1;
                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (d.data.isPlant && d.pickImage.IsActive() && d.data.vegConfig.Id == (UIManager.Instance.GetBase<TaskGoPage>().config.TaskPars + "")
                            && d.CanInCang())
                        {
                            curWeak = WeakType.MainPlant;
                            ResetPar();

                            GetTranRect(d.pickImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.gameObject.SetActive(true);
                                tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });
                            d.guideCall = () =>
                            {
                                curWeak = WeakType.None;
                                ResetPar();
                            };
                            return;
                        }
                    }

                    for (int a = (int)EquipType.Veg1; a < max; a++)
                    {
                        VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)a] as VegPlotScript;
                        if (!d.data.isLock && !d.data.isPlant)
                        {
                            curWeak = WeakType.MainPlant;
                            ResetPar();

                            GetTranRect(d.plantImage.transform);
                            MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                tempTran.gameObject.SetActive(true);
                                tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.GetComponent<RectTransform>().localScale = Vector3.one;
                                hand.SetParent(tempTran);
                                hand.localPosition = Vector3.zero;
                                hand.gameObject.SetActive(true);
                            });
                            d.guideCall = () =>
                            {
                                weakStep = 1;
                                UIManager.Instance.GetBase<VegSeedPage>().ChangeScro((UIManager.Instance.GetBase<TaskGoPage>().config.TaskPars + ""));
                            };
                            return;
                        }
                    }
                    TipScript.mThis.ShowTip("请耐心等待蔬菜成熟并收获", null, false);
                    return;
                }
                else if (weakStep == 1)
                {
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        curWeak = WeakType.MainPlant;
                        ResetPar();

                        GetTranRect(UIManager.Instance.GetBase<VegSeedPage>().selectItem.icon.transform);
                        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                            tempTran.gameObject.SetActive(true);
                            tempTran.GetComponent<RectTransform>().localScale = Vector3.one;
                            hand.GetComponent<RectTransform>().localScale = Vector3.one;
                            hand.SetParent(tempTran);
                            hand.localPosition = Vector3.zero;
                            hand.gameObject.SetActive(true);
                        });
                        UIManager.Instance.GetBase<VegSeedPage>().selectItem.guideCall = () =>
                        {
                            curWeak = WeakType.None;
                        };
                    }, 1, 1, PETimeUnity.Second);
                    return;
                }
                else if (weakStep == 2)
                {
                    ResetPar();
                }
                break;
            case WeakType.None:
                // None sets up nothing, so the scan treats it as not shown.
                pass = false;
                HideWeakGuide();
                break;
        }
        pass = false;
    }

    public void ShowWeakGuide()
    {
        if (!GuideCtro.guideData.isGuided)
        {
            return;
        }
        gameObject.SetActive(true);
    }


    public void HideWeakGuide()
    {
        // Does nothing before the tutorial is finished, so it cannot clear a tutorial step.
        if (!GuideCtro.guideData.isGuided)
        {
            return;
        }
        ResetPar();
    }

    public void NextWeakGuide()
    {
        // Handles the steal hint, keeps a MainTask hint on weakList[2], and, when no hint is
        // active and the plot page is showing, picks the first fitting type among those numbered 1
        // to 4.
        if (!GuideCtro.guideData.isGuided)
        {
            return;
        }

        if (curWeak == WeakType.Steal)
        {
            // Steal is handled only on the main page. On the plot page, the hand points at
            // stealList[0] with the first weak talk text. Otherwise the second text shows with the
            // overlay, and the mask tracks the customer until TopBtDeal takes the tap.
            if (UIManager.GetCurUiName() == "MainPage")
            {
                if (MonoSingleton<VFCtro>.Instance.isVegPage)
                {
                    stealIndex = 0;
                    ResetPar();
                    Transform curTran = stealList[stealIndex];
                    GetTranRect(curTran);
                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                        tempTran.SetParent(transform);
                        tempTran.gameObject.SetActive(false);
                        hand.GetComponent<RectTransform>().anchoredPosition = tempTran.GetRectTransform().anchoredPosition;
                        hand.gameObject.SetActive(true);
                    });


                    // The talk id is stealIndex + 1, so index 0 uses id 1 and index 1 uses id 2.
                    WeakTalkConfig config = StaticData.Instance.GetInfo<WeakTalkConfig>(stealIndex + 1);
                    talk.ChangeText(config.Des);
                    talk.ShowBox();
                }
                else
                {
                    stealIndex = 1;
                    ResetPar();

                    WeakTalkConfig config = StaticData.Instance.GetInfo<WeakTalkConfig>(stealIndex + 1);
                    talk.ChangeText(config.Des);
                    talk.ShowBox();
                    topBt.gameObject.SetActive(true);

                    guideView.gameObject.SetActive(true);
                    isUpd = true;
                }
            }
        }
        else
        {
            if (curWeak == WeakType.MainTask) 
            {
                ResetPar();
                Transform curTran = weakList[2];
                GetTranRect(curTran);
                MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                    tempTran.SetParent(transform);
                    tempTran.gameObject.SetActive(false);
                    hand.position = tempTran.position;
                    hand.gameObject.SetActive(true);
                });
                return;
            }
            // Any other active hint is left as it is.
            if (curWeak != WeakType.None)
            {
                return;
            }
            //按优先级执行
            if (MonoSingleton<VFCtro>.Instance.isVegPage)
            {
                // Starts at 1, so the type numbered 0 is never picked here. The loop order sets
                // the priority.
                for (int a = 1; a < weakDelayList.Count; a++)
                {
                    switch ((WeakType)a)
                    {
                        //主界面请求页面
                        case WeakType.Main:
                            if (weakBDic[WeakType.Main])
                            {
                                if (MainTaskPage.mThis.canGet == true)
                                {
                                    curWeak = WeakType.Main;
                                    ResetPar();
                                    Transform curTran = MainTaskPage.mThis.getBtn.transform;
                                    GetTranRect(curTran);
                                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                        tempTran.SetParent(transform);
                                        tempTran.gameObject.SetActive(false);
                                        hand.position = tempTran.position;
                                        hand.gameObject.SetActive(true);

                                        SetWeakCall(WeakType.Main);
                                    });
                                    return;
                                }
                            }
                            break;
                        //菜地收获
                        case WeakType.GetVeg:
                            if (weakBDic[WeakType.GetVeg])
                            {
                                int max = (int)EquipType.Haul - 1;
                                for (int x = (int)EquipType.Veg1; x < max; x++)
                                {
                                    VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)x] as VegPlotScript;
                                    if (d.data.isPlant && d.pickImage.IsActive() && d.CanInCang())
                                    {
                                        curWeak = WeakType.GetVeg;
                                        ResetPar();
                                        GetTranRect(d.pickImage.transform);
                                        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                            tempTran.SetParent(transform);
                                            tempTran.gameObject.SetActive(false);
                                            hand.position = tempTran.position;
                                            hand.gameObject.SetActive(true);
                                        });

                                        SetWeakCall(WeakType.GetVeg);
                                        d.guideCall = () => {
                                            RunWeakCall(WeakType.GetVeg);
                                        };
                                        return;
                                    }
                                }

                                // Besides the main block, the eight plots starting at Leaf are
                                // checked as well.
                                for (int y = (int)EquipType.Leaf; y < (int)EquipType.Leaf + 8; y++)
                                {
                                    VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)y] as VegPlotScript;
                                    if (d.data.isPlant && d.pickImage.IsActive() && d.CanInCang())
                                    {
                                        curWeak = WeakType.GetVeg;
                                        ResetPar();
                                        GetTranRect(d.pickImage.transform);
                                        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                            tempTran.SetParent(transform);
                                            tempTran.gameObject.SetActive(false);
                                            hand.position = tempTran.position;
                                            hand.gameObject.SetActive(true);
                                        });

                                        SetWeakCall(WeakType.GetVeg);
                                        d.guideCall = () => {
                                            RunWeakCall(WeakType.GetVeg);
                                        };
                                        return;
                                    }
                                }
                            }
                            break;
                        //菜地种植
                        case WeakType.PlantVeg:
                            if (weakBDic[WeakType.PlantVeg])
                            {
                                int max = (int)EquipType.Haul - 1;
                                for (int x = (int)EquipType.Veg1; x < max; x++)
                                {
                                    VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)x] as VegPlotScript;
                                    if (!d.data.isLock && !d.data.isPlant && MainPlayManager.playData.coin >= UIManager.Instance.GetBase<WarehoursePage>().GetMinCost())
                                    {
                                        curWeak = WeakType.PlantVeg;
                                        ResetPar();
                                        GetTranRect(d.plantImage.transform);
                                        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                            tempTran.SetParent(transform);
                                            tempTran.gameObject.SetActive(false);
                                            hand.position = tempTran.position;
                                            hand.gameObject.SetActive(true);
                                        });

                                        SetWeakCall(WeakType.PlantVeg);
                                        d.guideCall = () => {
                                            RunWeakCall(WeakType.PlantVeg);
                                        };
                                        return;
                                    }
                                }

                                for (int y = (int)EquipType.Leaf; y < (int)EquipType.Leaf + 8; y++)
                                {
                                    VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)y] as VegPlotScript;
                                    if (!d.data.isLock && !d.data.isPlant && MainPlayManager.playData.coin >= UIManager.Instance.GetBase<WarehoursePage>().GetMinCost())
                                    {
                                        curWeak = WeakType.PlantVeg;
                                        ResetPar();
                                        GetTranRect(d.plantImage.transform);
                                        MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                            tempTran.SetParent(transform);
                                            tempTran.gameObject.SetActive(false);
                                            hand.position = tempTran.position;
                                            hand.gameObject.SetActive(true);
                                        });

                                        SetWeakCall(WeakType.PlantVeg);
                                        d.guideCall = () => {
                                            RunWeakCall(WeakType.PlantVeg);
                                            // The second plot block also clears the plot's
                                            // guideCall after it has run once.
                                            d.guideCall = null;
                                        };
                                        return;
                                    }
                                }
                            }
                            break;
                        //卖菜机关加速
                        case WeakType.Speed:
                            if (weakBDic[WeakType.Speed] && !MainPlayManager.playData.equipDic[EquipType.Peo].isLock)
                            {
                                //菜地种植中数量大于一对
                                int speedNum = 0;
                                int unlockNum = 0;
                                int max = (int)EquipType.Haul - 1;
                                for (int x = (int)EquipType.Veg1; x < max; x++)
                                {
                                    VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)x] as VegPlotScript;
                                    if (d.data.isPlant)
                                    {
                                        unlockNum++;
                                        if (!d.pickImage.IsActive() && d.residueTime > 60)
                                        {
                                            speedNum++;
                                        }
                                    }
                                }
                                for (int y = (int)EquipType.Leaf; y < (int)EquipType.Leaf + 8; y++)
                                {
                                    VegPlotScript d = CSingleton<GameManager>.Instance.equipDic[(EquipType)y] as VegPlotScript;
                                    if (d.data.isPlant)
                                    {
                                        unlockNum++;
                                        if (!d.pickImage.IsActive() && d.residueTime > 60)
                                        {
                                            speedNum++;
                                        }
                                    }
                                }

                                // Here unlockNum counts planted plots only, across both plot
                                // blocks; with none planted there is nothing to speed up.
                                if (unlockNum > 0 && speedNum * 2 >= unlockNum)
                                {
                                    curWeak = WeakType.Speed;
                                    ResetPar();
                                    // Points at weakList[1] rather than at newWeakDic data.
                                    GetTranRect(weakList[1]);
                                    MonoSingleton<TimerSystem>.Instance.AddFrameTask(() => {
                                        tempTran.SetParent(transform);
                                        tempTran.gameObject.SetActive(false);
                                        hand.position = tempTran.position;
                                        hand.gameObject.SetActive(true);
                                    });

                                    SetWeakCall(WeakType.Speed);
                                    return;
                                }
                            }
                            break;
                    }
                }
            }

            // No type fitted: drop any stale completion action and hide the hand.
            if (curWeak == WeakType.None)
            {
                guideCall = null;
                hand.gameObject.SetActive(false);
            }
        }
    }

    public void SetWeakCall(WeakType type)
    {
        // Ends the hint, sets the step to -1, and restarts that type's timer so the type is
        // eligible again only after its full delay. Then it scans for the next hint.
        guideCall = () => {
            curWeak = WeakType.None;
            weakStep = -1;
            RunOneTime((int)type, true);
            GoNextGuide();
        };
    }

    public void RunWeakCall(WeakType t)
    {
        // Ignored unless t is the active hint, so a plot's guideCall left over from an earlier
        // hint does nothing.
        if (curWeak != t)
        {
            return;
        }
        if (guideCall != null)
        {
            guideCall();
        }

        // Runs when the action left no hint active. The action's own GoNextGuide may already have
        // set one, and in that case this is skipped.
        if (curWeak == WeakType.None)
        {
            GoNextGuide();
        }
    }

    private void Update()
    {
        // While the steal screen is up, the mask follows the customer every frame.
        if (isUpd)
        {
            guideView.SetTargetRect(steal.guide.GetRectTransform());
        }
    }

    public void InitWeak()
    {
        // Must run once before any hint code, because it fills the lookup and the flags that other
        // methods index directly. Add throws on a second run or on a duplicate type. It then
        // starts every type's timer.
        isInit = true;
        for (int a = 0; a < newWeakList.Count; a++)
        {
            newWeakDic.Add(newWeakList[a].type, newWeakList[a]);
        }
        for (int a = 0; a < weakDelayList.Count; a++)
        {
            weakBDic.Add((WeakType)a, false);
            runList.Add(false);
        }
        ChuWeakTime();
    }

    //弱引导，触发初始化
    public void ChuWeakTime()
    {
        // A delay of 0 in weakDelayList leaves that type without a starting timer.
        for (int a = 0; a < weakDelayList.Count; a++)
        {
            if (weakDelayList[a] != 0)
            {
                RunOneTime(a);
            }
        }
    }

    /// <summary>
    /// Each type gets one timer at a time, guarded by runList. When the timer fires after weakDelayList[i]
    /// seconds (30, 50, 60, 60, 60), the type becomes eligible and a hint search runs. restart
    /// clears eligibility first.
    /// </summary>
    public void RunOneTime(int i, bool restart = false)
    {
        if (restart)
        {
            weakBDic[(WeakType)i] = false;
        }
        // No new timer starts while the type is already eligible or a timer is pending. A restart
        // clears eligibility first, so a finished type waits its full delay again; for example,
        // the first type waits 30 seconds.
        if (!weakBDic[(WeakType)i] && runList[i] == false)
        {
            int id = i;
            runList[i] = true;
            backIdList[i] = MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                weakBDic[(WeakType)id] = true;
                runList[id] = false;
                GoNextGuide();
            }, weakDelayList[i], 1, false, PETimeUnity.Second);
        }
    }

    public void RestartRun(int i)
    {

        // A positive stored id means a timer was started for this type. That timer is cancelled
        // and eligibility is cleared, then a fresh full-length timer starts, so the delay counts
        // from now.
        if (backIdList[i] > 0)
        {
            weakBDic[(WeakType)i] = false;
            MonoSingleton<TimerSystem>.Instance.DeleteTimeTask(backIdList[i]);
            runList[i] = false;
        }
        if (!weakBDic[(WeakType)i] && runList[i] == false)
        {
            int id = i;
            runList[i] = true;
            backIdList[i] = MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                weakBDic[(WeakType)id] = true;
                runList[id] = false;
                GoNextGuide();
            }, weakDelayList[i], 1, false, PETimeUnity.Second);
        }
    }

    public void ShowGuideViewLeftUp(RectTransform rect)
    {
        // Shows the mask aligned to the target through SetTargetRectLeftUp.
        guideView.gameObject.SetActive(true);
        guideView.SetTargetRectLeftUp(rect);
    }

    public void CloseGuideView()
    {
        guideView.gameObject.SetActive(false);
    }

    public void CloseOnlyGuideView()
    {
        // Also hides the finger, but leaves its tween and the isGui flag as they are.
        guideView.gameObject.SetActive(false);
        finger.gameObject.SetActive(false);
    }

    public void StartFingerAnim(Transform transform, Vector3 offset = default(Vector3))
    {
        // The parameter hides the component's own transform in this method. The tap loop starts at
        // its world position plus the offset.
        CSingleton<GameManager>.Instance.isGui = true;
        StartFingerAnim(transform.position, offset);
    }

    public void StartFingerAnimHuaDong(Transform fir, Transform tar)
    {
        CSingleton<GameManager>.Instance.isGui = true;
        finger.gameObject.SetActive(true);
        Vector3 offset = UIRoot.WorldToUGUI(MonoSingleton<UIRoot>.Instance.transform.position, false);
        // Local positions are shifted by the UI root's offset, scaled by CameraAuto.uiOffsetScale.
        finger.transform.localPosition = fir.localPosition + offset * CameraAuto.uiOffsetScale;
        if (tween != null)
        {
            tween.Kill();
        }
        // Slides one way from fir to tar over 0.8 seconds and restarts from fir on each loop. Any
        // earlier tween is killed first, so only one loop drives the finger.
        tween = finger.transform.DOLocalMove(tar.localPosition + offset * CameraAuto.uiOffsetScale, 0.8f).SetLoops(-1);
    }

    public void StartFingerAnim(Vector3 pos, Vector3 offset = default(Vector3))
    {
        CSingleton<GameManager>.Instance.isGui = true;
        finger.gameObject.SetActive(true);
        finger.transform.position = (pos + offset);
        if (tween != null)
        {
            tween.Kill();
        }
        // Moves 0.2 right and down in world units and back, every 0.5 seconds.
        tween = finger.transform.DOMove(finger.transform.position + new Vector3(0.2f, -0.2f), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void StartFingerAnimHuaDong(Transform fir)
    {
        CSingleton<GameManager>.Instance.isGui = true;
        finger.gameObject.SetActive(true);
        Vector3 offset = UIRoot.WorldToUGUI(MonoSingleton<UIRoot>.Instance.transform.position, false);
        finger.transform.localPosition = fir.localPosition + offset * CameraAuto.uiOffsetScale;
        if (tween != null)
        {
            tween.Kill();
        }
        // Moves 20 units right and down in local space and back, every 0.5 seconds.
        tween = finger.transform.DOLocalMove(finger.transform.localPosition + new Vector3(20, -20), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void CloseFingerAnim()
    {
        // isGui is cleared even when the finger is already hidden. The tween is killed only when
        // the finger was visible.
        CSingleton<GameManager>.Instance.isGui = false;
        if (finger.gameObject.activeSelf == false)
        {
            return;
        }
        finger.gameObject.SetActive(false);
        if (tween != null)
        {
            tween.Kill();
        }
    }
}
