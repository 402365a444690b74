/*
 * Draws one row of the daily-task or achievement list and handles its button. An Init call picks
 * the kind, then UpdateUI clears the button and fills the title, bar, reward icon and button state
 * from DayTaskAchiCtro data. Claimable rows move to the top, in-progress rows go after them and
 * claimed rows go to the end, using static counters that all rows of each kind share. Claiming
 * opens the double-reward popup, and either choice pays out, marks the prize, saves, broadcasts an
 * event and moves the row last. The watch-video task also runs a cooldown countdown on its button.
 */
using System.Text.RegularExpressions;
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class DayTaskAchiItem : MonoBehaviour
{
    private enum DayTaskAchiItemType
    {
        DayTaskItem,
        AchiItem
    }

    public Text titleText;
    public Image proImage;
    public Text proText;

    public Button itemBtn;
    public Image btnImage;
    public Text btnText;

    public Image iconImage;
    public Text countText;

    public Image overImg;

    /// <summary>
    /// Sprite names looked up in the Common atlas for the button states and reward icons.
    /// </summary>
    string doingImg = "but_jinxingzhong";
    string overGetImg = "";
    string getImg = "but_lingqu1";
    string watchImg = "but_shiping";

    string jinqian = "icon_jinqian";
    string hongbao = "icon_hongbao_1";

    /// <summary>
    /// Count of rows moved to the top so far; in-progress rows of the same kind are placed at this
    /// index. This class only ever raises it.
    /// </summary>
    public static int asFirstSibIndexAchi = 0;
    public static int asFirstSibindexDayTask = 0;

    private DayTaskConfig dayTaskConfig;
    private AchievementConfig achiConfig;
    private Achievement achi;
    private DayTask dayTask;

    private int grade;
    private bool isOver;
    private Tweener cdTweener;

    /// <summary>
    /// A brace that does not form a quantifier is literal in .NET regex, so this matches each
    /// literal {} placeholder in a title.
    /// </summary>
    private static Regex regex = new Regex("{}");

    private DayTaskAchiItemType currentType;

    public void InitDayTaskItem(DayTaskConfig config)
    {
        this.dayTaskConfig = config;
        currentType = DayTaskAchiItemType.DayTaskItem;
        this.grade = 0;

        UpdateUI();
    }

    /// <summary>
    /// The caller decides completion through _isOver; UpdateAchiUI does not compare progress with
    /// taskCount.
    /// </summary>
    public void InitAchiItem(AchievementConfig config, bool _isOver)
    {
        achiConfig = config;
        currentType = DayTaskAchiItemType.AchiItem;
        isOver = _isOver;

        UpdateUI();
    }

    void UpdateUI()
    {
        // Items are redrawn in place, so old listeners, button text and the claimed mark are
        // cleared first.
        itemBtn.onClick.RemoveAllListeners();
        btnText.text = "";
        overImg.gameObject.SetActive(false);
        btnImage.gameObject.SetActive(true);

        if (currentType == DayTaskAchiItemType.DayTaskItem)
        {
            UpdateDayTaskUI(true);
        }
        else
        {
            UpdateAchiUI();
        }
    }

    /// <summary>
    /// When changePoint is false, an incomplete row stays where it is; this is used for the redraw
    /// after the countdown or after an ad.
    /// </summary>
    void UpdateDayTaskUI(bool changePoint)
    {
        dayTask = CSingleton<DayTaskAchiCtro>.Instance.GetDayTaskByType(dayTaskConfig.type);

        titleText.text = FormatTitle(dayTaskConfig.taskText, dayTaskConfig.taskCount);
        // The bar uses raw progress, which Image clamps at 1, while the label below is capped at
        // taskCount.
        proImage.fillAmount = (dayTask.DayTaskProgress * 1.0f) / dayTaskConfig.taskCount;
        countText.text = string.Format("{0}", dayTaskConfig.reward);
        // A rewardType of 2 shows the hongbao sprite at full scale; any other value shows the
        // jinqian sprite at 0.8.
        if (dayTaskConfig.rewardType == 2)
        {
            iconImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, hongbao);
            iconImage.transform.localScale = Vector3.one;
        }
        else
        {
            iconImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, jinqian);
            iconImage.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        iconImage.SetNativeSize();
        if (dayTask.DayTaskProgress >= dayTaskConfig.taskCount)
        {
            proText.text = string.Format("{0}/{1}", dayTaskConfig.taskCount, dayTaskConfig.taskCount);
            if (dayTask.DayTaskPrizeGetState == false)
            {
                // Claimable rows move to the top, and an arrival event is logged each time the row
                // is drawn in this state.
                itemBtn.onClick.AddListener(() => OnBtnGetPrize());
                btnImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, getImg);
                SetSibTools(1);
                Util.Singleton<AdControl>.Instance.UMParsSave("task_arrive", dayTaskConfig.Id + "_每日");
            }
            else
            {
                btnImage.gameObject.SetActive(false);
                overImg.gameObject.SetActive(true);
                SetSibTools(3);
            }
        }
        else
        {
            proText.text = string.Format("{0}/{1}", dayTask.DayTaskProgress, dayTaskConfig.taskCount);
            // jump 0 shows the doing sprite with no listener, jump 2 is handled only for the
            // WatchView type, and any other value attaches OnBtnJump.
            if (dayTaskConfig.jump == 0)
            {
                btnImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, doingImg);
            }
            else if (dayTaskConfig.jump == 2)
            {
                if (dayTaskConfig.type == (int)DayTaskAndAchiType.WatchView)
                {
                    if (cdTweener != null)
                    {
                        // Killing the old countdown stops two tweens from writing btnText at once.
                        cdTweener.Kill(false);
                    }
                    var nowTimestamp = Helper.GetNowTimestamp();
                    // Remaining cooldown in timestamp units. For example, next 1000 and now 970
                    // give 30, so the tween counts from 30 down to 0 over 30 seconds, since the
                    // duration argument is in seconds.
                    var cdTime = DayTaskAchiCtro.dayTaskAchiData.NextWatchViewTimestamp - nowTimestamp;
                    if (cdTime > 0)
                    {
                        int residueTime = (int)cdTime;
                        cdTweener = DOTween.To(() => residueTime, value =>
                        {
                            residueTime = value;
                            btnText.text = string.Format("{0}s", residueTime);
                        }, 0, cdTime).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            itemBtn.onClick.RemoveAllListeners();
                            btnText.text = "";
                            overImg.gameObject.SetActive(false);
                            btnImage.gameObject.SetActive(true);
                            if (currentType == DayTaskAchiItemType.DayTaskItem)
                            {
                                UpdateDayTaskUI(false);
                            }
                        });

                    }
                    else
                    {
                        // The cooldown has passed, so the button starts the rewarded ad.
                        itemBtn.onClick.AddListener(() => OnWatchView());
                        btnImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, watchImg);
                    }

                }
            }
            else
            {
                itemBtn.onClick.AddListener(() => OnBtnJump(dayTaskConfig.jump));
                btnImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, doingImg);
            }
            if (changePoint)
            {
                SetSibTools(2);
            }
        }
    }

    void UpdateAchiUI()
    {
        // Progress here may come from the shared type entry or from other data, as
        // Achievement.Progress decides.
        achi = CSingleton<DayTaskAchiCtro>.Instance.GetAchiByID(achiConfig.Id);

        titleText.text = FormatTitle(achiConfig.taskText, achiConfig.taskCount);
        proImage.fillAmount = (achi.Progress * 1.0f) / achiConfig.taskCount;
        countText.text = string.Format("{0}", achiConfig.reward);
        if (achiConfig.getType == 2)
        {
            iconImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, hongbao);
            iconImage.transform.localScale = Vector3.one;
        }
        else
        {
            iconImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, jinqian);
            iconImage.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        iconImage.SetNativeSize();
        if (isOver)
        {
            proText.text = string.Format("{0}/{1}", achiConfig.taskCount, achiConfig.taskCount);
            if (achi.PrizeGetState == false)
            {
                itemBtn.onClick.AddListener(() => OnBtnGetPrize());
                btnImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, getImg);
                SetSibTools(1);
                Util.Singleton<AdControl>.Instance.UMParsSave("task_arrive", achiConfig.Id + "_成就");
            }
            else
            {
                btnImage.gameObject.SetActive(false);
                overImg.gameObject.SetActive(true);
                SetSibTools(3);
            }
        }
        else
        {
            proText.text = string.Format("{0}/{1}", achi.Progress, achiConfig.taskCount);
            if (achiConfig.jump == 0)
            {
                btnImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, doingImg);
            }
            else
            {
                itemBtn.onClick.AddListener(() => OnBtnJump(achiConfig.jump));
                btnImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, doingImg);
            }

            // Incomplete achievements always reposition, unlike day tasks redrawn with changePoint
            // false.
            SetSibTools(2);
        }
    }

    void OnBtnJump(int jumpID)
    {
    }

    void OnWatchView()
    {
        // Only the success callback is supplied, and it records the watch.
        Util.Singleton<AdControl>.Instance.ShowRwAd("task_video", () =>
        {
            WatchViewCallback();
        }, null, null);
    }

    void WatchViewCallback()
    {
        // Progress is added before the next cooldown is set, so the redraw below shows either the
        // claim state or a new countdown.
        CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.WatchView, 1);
        CSingleton<DayTaskAchiCtro>.Instance.RefreshWatchViewTime();

        itemBtn.onClick.RemoveAllListeners();
        btnText.text = "";
        overImg.gameObject.SetActive(false);
        btnImage.gameObject.SetActive(true);
        if (currentType == DayTaskAchiItemType.DayTaskItem)
        {
            UpdateDayTaskUI(false);
        }
    }

    private void OnBtnGetPrize()
    {
        AudioManager.Instance.BtClick();
        if (currentType == DayTaskAchiItemType.DayTaskItem)
        {
            // The popup offers reward or videoReward, and each button runs the matching payout
            // below.
            UIManager.Instance.GetBase<TipsPopUp>().OpenDoubleTips(dayTaskConfig.reward,
                () => { OnDirectPrize(); }, () => { OnDoublePrize(); });
        }
        else
        {
            UIManager.Instance.GetBase<TipsPopUp>().OpenDoubleTips(achiConfig.reward,
                () => { OnDirectPrize(); }, () => { OnDoublePrize(); });
        }
    }

    void OnDirectPrize()
    {
        if (currentType == DayTaskAchiItemType.DayTaskItem)
        {
            // For day tasks the flag is set and saved here; achievements go through
            // DayTaskAchiCtro.GetPrizeSuccess, which also saves.
            dayTask.DayTaskPrizeGetState = true;
            MonoSingleton<ThrowMoney>.Instance.CreateMoneyForFlow(UIManager.Instance.GetBase<TipsPopUp>().directGet.transform,
                dayTaskConfig.reward, 3, FlowScript.mThis.transform);
            CSingleton<DayTaskAchiCtro>.Instance.Save();
            EventSystem.Broadcast(EventMessage.GetDayTaskPrize, null);
            Util.Singleton<AdControl>.Instance.UMParsSave("task_free_get", dayTaskConfig.Id + "_每日");
        }
        else
        {
            MonoSingleton<ThrowMoney>.Instance.CreateMoneyForFlow(UIManager.Instance.GetBase<TipsPopUp>().directGet.transform,
                achiConfig.reward, 3, FlowScript.mThis.transform);
            CSingleton<DayTaskAchiCtro>.Instance.GetPrizeSuccess(achi);
            EventSystem.Broadcast(EventMessage.GetAchiPrize, null);
            Util.Singleton<AdControl>.Instance.UMParsSave("task_free_get", achiConfig.Id + "_成就");
        }
        // Gives the row the same final look as a claimed row drawn by UpdateUI.
        GetPrizeSuccess();
    }
    void OnDoublePrize()
    {
        if (currentType == DayTaskAchiItemType.DayTaskItem)
        {
            // The double path pays videoReward, flying out from the popup's doubleGet button.
            MonoSingleton<ThrowMoney>.Instance.CreateMoneyForFlow(UIManager.Instance.GetBase<TipsPopUp>().doubleGet.transform,
                dayTaskConfig.videoReward, 3, FlowScript.mThis.transform);
            dayTask.DayTaskPrizeGetState = true;
            CSingleton<DayTaskAchiCtro>.Instance.Save();
            EventSystem.Broadcast(EventMessage.GetDayTaskPrize, null);
            Util.Singleton<AdControl>.Instance.UMParsSave("task__fb_get", dayTaskConfig.Id + "_每日");
        }
        else
        {
            MonoSingleton<ThrowMoney>.Instance.CreateMoneyForFlow(UIManager.Instance.GetBase<TipsPopUp>().doubleGet.transform,
                achiConfig.videoReward, 3, FlowScript.mThis.transform);
            CSingleton<DayTaskAchiCtro>.Instance.GetPrizeSuccess(achi);
            EventSystem.Broadcast(EventMessage.GetAchiPrize, null);
            Util.Singleton<AdControl>.Instance.UMParsSave("task__fb_get", achiConfig.Id + "_成就");
        }
        GetPrizeSuccess();
    }

    void GetPrizeSuccess()
    {
        btnImage.gameObject.SetActive(false);
        overImg.gameObject.SetActive(true);
        SetSibTools(3);
    }

    void SetSibTools(int type)
    {
        // Type 1 moves the row to the top and raises its kind's counter. After two claimable rows
        // the counter is 2, so the next in-progress row goes to index 2, right below them.
        if (type == 1)
        {
            this.transform.SetAsFirstSibling();
            if (currentType == DayTaskAchiItemType.DayTaskItem)
            {
                asFirstSibindexDayTask = asFirstSibindexDayTask + 1;
            }
            else
            {
                asFirstSibIndexAchi = asFirstSibIndexAchi + 1;
            }
        }
        else if (type == 2)
        {
            if (currentType == DayTaskAchiItemType.DayTaskItem)
            {
                this.transform.SetSiblingIndex(asFirstSibindexDayTask);
            }
            else
            {
                this.transform.SetSiblingIndex(asFirstSibIndexAchi);
            }
        }
        else if (type == 3)
        {
            this.transform.SetAsLastSibling();
        }
    }

    string FormatTitle(string title, int count)
    {
        // A title with {} and count 5 gets 5 in place of the placeholder; a title without {} comes
        // back unchanged.
        string result = regex.Replace(title, count.ToString());
        // Only an empty title gives an empty result, and it is then returned as it is.
        if (string.IsNullOrEmpty(result))
        {
            return title;
        }
        return result;
    }
}
