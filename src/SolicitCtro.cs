/*
 * Runs the tap-to-attract mechanic: every ClickCount taps on the solicit button spend one stored
 * time from the save data and spawn a normal customer, updating a progress bar and counter text.
 * Stored times regenerate one per 30-second fill tween on proImg, chained until maxTimes, and Init
 * credits time elapsed since solicitLockTime. Tapping with zero times opens a popup whose callback
 * grants 15 times and replays the taps through a coroutine. A repeating invoke rings the bell
 * while the panel is idle.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Util;

public class SolicitCtro : MonoBehaviour
{
    public GameObject proGo;
    public Button solicitBtn;
    public Button oneKeyBtn;
    public Image proImage;
    public Text proText;
   
    /// <summary>
    /// Float so that progress / ClickCount gives a fraction for fillAmount, e.g. 2 taps give 0.5.
    /// </summary>
    private float progress = 0;

    private const int ClickCount = 4;
    public Animator bell;
    public ParticleSystem par;
    public Text timesTF;

    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static SolicitCtro mThis;

    private int backTimes = 0;
    
    /// <summary>
    /// Cached so the auto-tap coroutine reuses one wait object for each 0.2 second step.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.2f);
    public Image proImg;
    /// <summary>
    /// Non-null while a regeneration chain is running; OnBtnClick checks it so that a second chain
    /// is not started.
    /// </summary>
    private Tween proTwe;

    private int maxTimes = 15;
    void Awake()
    {
        solicitBtn.onClick.AddListener(OnBtnClick);
        oneKeyBtn.onClick.AddListener(OnOneKeyClick);
        DealBellAni();
        mThis = this;
    }

    public void Init()
    {
        if (MainPlayManager.playData.solicitTimes < maxTimes)
        {
            TimeSpan ts = MainPlayManager.playData.solicitLockTime.ForTimeToNextDay();
            // Credits ts.TotalSeconds divided by maxTimes, truncated and capped at maxTimes: with
            // 5 times and 100 seconds, 100 / 15 gives 6, so times becomes 11; with 150 seconds the
            // sum reaches 15 and is capped.
            if (MainPlayManager.playData.solicitTimes + (int)(ts.TotalSeconds / maxTimes) >= maxTimes)
            {
                MainPlayManager.playData.solicitTimes = maxTimes;
            }
            else
            {
                MainPlayManager.playData.solicitTimes += (int)(ts.TotalSeconds / maxTimes);               
            }

            // Stamps the current game time so the same elapsed time is not credited again on the
            // next Init.
            MainPlayManager.playData.solicitLockTime = GameClock.GetGameTime;
            MainPlayManager.SavePlayData();
            if (MainPlayManager.playData.solicitTimes < maxTimes)
            {
                backTimes = 0;
                BackTimeDeal();
            }
        }
        timesTF.text = "x" + MainPlayManager.playData.solicitTimes;
    }

    public void StopTwe()
    {
        if (proTwe != null)
        {
            proTwe.Kill();
            proTwe = null;
            proImg.fillAmount = 0;
        }
    }
    private void OnBtnClick() 
    {
        progress += 1;
        BellAni();
        // With no times left, the tap still counts and rings the bell but only opens the popup;
        // the bar and text are not updated.
        if (MainPlayManager.playData.solicitTimes == 0)
        {
            CSingleton<AudioManager>.Instance.BtClick();
            //一键扒皮
            UIManager.Instance.GetBase<TipsPopUp>().OpenPublicity(OneKeySolicitCallBack);
             
            Singleton<AdControl>.Instance.UMTimesSave("xc_show");
            return;
        }

        // The fourth tap completes a cycle: it resets progress, spends one time and spawns a
        // customer.
        if (progress >= ClickCount)
        {
            progress = 0;
            MainPlayManager.playData.solicitTimes--;
            Singleton<AdControl>.Instance.UMTimesSave("zlgk_clikc"); 
            MonoSingleton<CustomerManager>.Instance.CreateCustomer(CustomerType.Normal);
            timesTF.text = "x" + MainPlayManager.playData.solicitTimes;
            MainPlayManager.SavePlayData();
            if (MainPlayManager.playData.solicitTimes < maxTimes)
            {
                // Regeneration only starts when no chain is running, because BackTimeDeal
                // overwrites proTwe.
                if (proTwe == null)
                {
                    BackTimeDeal();
                }
                MainPlayManager.playData.solicitLockTime = GameClock.GetGameTime;
            }
            SolicitEvent();
            CSingleton<AudioManager>.Instance.Play("Ring_2");
        }
        else
        {
            CSingleton<AudioManager>.Instance.Play("Ring_1");
        }
        proImage.fillAmount = progress / ClickCount;
        proText.text = string.Format("{0}/{1}", progress, ClickCount);
        if (!GuideCtro.guideData.isGuided)
        {
            if (progress == 1)
            {
                MonoSingleton<UIGuidePanel>.Instance.TipClickDeal(GuideType.Tip);
            }
            if (progress == 5)
            {
                MonoSingleton<UIGuidePanel>.Instance.TipClickDeal(GuideType.Tip);
            }
            // progress is 0 here only right after a completed cycle; the top-button guide step
            // fires now and again one second later.
            if (progress == 0)
            {
                MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
                MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
                {
                    MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
                }, 1, PETimeUnity.Second);
            }
        }
        // Restarts the idle bell timer so automatic ringing resumes 3 seconds after the last tap.
        DealBellAni();
    }

    public void BackTimeDeal()
    {
        // Fills proImg linearly from its current amount to 1 over 30 seconds; on completion it
        // grants one time, saves, resets the fill and chains itself until maxTimes is reached,
        // then clears proTwe.
        proTwe = proImg.DOFillAmount(1, 30 * 1).SetEase(Ease.Linear).
            OnComplete(() =>
            {
                MainPlayManager.playData.solicitTimes = MainPlayManager.playData.solicitTimes + 1;
                MainPlayManager.playData.solicitLockTime = GameClock.GetGameTime;
                MainPlayManager.SavePlayData();
                timesTF.text = "x" + MainPlayManager.playData.solicitTimes;
                proImg.fillAmount = 0;
                if (MainPlayManager.playData.solicitTimes < maxTimes)
                {
                    BackTimeDeal();
                }
                else
                {
                    proTwe = null;
                }
            });
    }
    
    /// <summary>
    /// 拉人事件
    /// </summary>
    private void SolicitEvent()
    {
        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.Propa, 1);
        CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.EntertainGuests, 1);

        // Advances the guide once the current main task's counter in paraDic has reached its
        // required ParsTime while the main-task hint is active.
        if (MonoSingleton<UIGuidePanel>.Instance.curWeak == WeakType.MainTask &&
                    TaskCtro.taskData.paraDic[(TaskType)MainTaskPage.mThis.currConfig.TaskType] >=
                    MainTaskPage.mThis.currConfig.ParsTime)
        {
            MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.None;
            MonoSingleton<UIGuidePanel>.Instance.GoNextGuide();
        }
    }
    //一键扒皮
    private void OnOneKeyClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        UIManager.Instance.Show<ShearRedPage>();
    }

    /// <summary>
    /// 一键扒皮
    /// </summary>
    private void OneKeySolicitCallBack()
    {
        // Stays disabled until the coroutine finishes, so the bonus cannot be started twice at
        // once.
        oneKeyBtn.enabled = false;
        Singleton<AdControl>.Instance.UMTimesSave("xc_video");
        MainPlayManager.playData.solicitTimes += 15;
        timesTF.text = "x" + MainPlayManager.playData.solicitTimes;
        // Stops the regeneration chain and clears its bar; the auto-taps restart it through
        // OnBtnClick once the count falls below maxTimes.
        StopTwe();
        MainPlayManager.playData.videoNum++;
        MainPlayManager.SavePlayData();
        CSingleton<ClockInCtro>.Instance.MainSmallBellClick();
        StartCoroutine(OneKeySolicitEvent());
    }

    private IEnumerator OneKeySolicitEvent()
    {
        // Clears leftover taps, including the one counted by the tap that opened the popup, so
        // each group of four lines up with one customer.
        progress = 0;
        // 15 cycles of ClickCount taps, 0.2 seconds apart: 60 taps over about 12 seconds, spending
        // 15 times.
        for (int i = 0; i < 15; i++)
        {
            for (int j = 0; j < ClickCount; j++)
            {
                OnBtnClick();
                yield return wait;
            }
        }
        oneKeyBtn.enabled = true;
        CSingleton<ClockInCtro>.Instance.MainSmallBellClick();
        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.OnePropa, 1);
    }
    

    public void DealBellAni()
    {
        this.CancelInvoke("BellAni");
        // First ring after 3 seconds, then every 6 seconds; CancelInvoke runs first so that
        // repeats do not stack.
        this.InvokeRepeating("BellAni", 3, 6);
    }

    public void BellAni()
    {
        bell.SetTrigger("playBell");
        // Particles start 0.8 seconds after the bell trigger.
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            par.Play();
        }, 0.8f, PETimeUnity.Second);


    }
}
