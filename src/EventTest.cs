/*
 * A debug panel whose buttons, wired once in Awake, push test progress and currency straight into
 * the game's save data and task counters. Most handlers bump a counter through the daily-task,
 * achievement or main-task controllers. Others edit player data fields directly and then call
 * SavePlayData so the change is kept. Several handlers take their amounts, ids or task numbers
 * from Text fields on the panel, so the typed text decides what is applied. Update rewrites the
 * coin label every frame, and the close button only hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Random = UnityEngine.Random;
using EasyExcelGenerated;


public class EventTest : UIBase
{
    /// <summary>
    /// Refreshed every frame in Update from the player's coin count, so it follows changes made by
    /// any handler without extra refresh calls.
    /// </summary>
    public Text coinNum;

    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;
    public Button btn5;
    public Button btn6;
    public Button btn7;
    public Button btn8;
    public Button btn9;
    public Button btn10;
    public Button btn11;
    public Button btn12;
    public Text btn12Text;
    public Button btn13;
    public Text btn13Text1;
    public Text btn13Text2;
    public Button btn14;
    public Button btn15;
    public Text btn15Text;
    public Button btn16;
    public Text btn16Text;
    public Button btn17;


    public Image proImg;
    /// <summary>
    /// Its text is parsed as an integer online time by RefreshPro each time the slider moves; the
    /// slider's own value is not used.
    /// </summary>
    public Text onLineTimeInput;
    public Slider slider;
    public Button refreshBtn;


    public Button closeBtn;

    public Button cloBt;

    public Button addPiao;
    public Button addRed;

    public Button changeBt;
    public Text ecpm;
    public Text xueJian;

    public Text adNum;

    public Button changeAd;
    public Button upBt;

    /// <summary>
    /// Listeners are registered here once per component, so each click runs its handler a single
    /// time.
    /// </summary>
    void Awake()
    {
        btn1.onClick.AddListener(Btn1Event);
        btn2.onClick.AddListener(Btn2Event);
        btn3.onClick.AddListener(Btn3Event);
        btn4.onClick.AddListener(Btn4Event);
        btn5.onClick.AddListener(Btn5Event);
        btn6.onClick.AddListener(Btn6Event);
        btn7.onClick.AddListener(Btn7Event);
        btn8.onClick.AddListener(Btn8Event);
        btn9.onClick.AddListener(Btn9Event);
        btn10.onClick.AddListener(Btn10Event);
        btn11.onClick.AddListener(Btn11Event);
        btn12.onClick.AddListener(Btn12Event);
        btn13.onClick.AddListener(Btn13Event);
        btn14.onClick.AddListener(OpenOffLineEarnings);
        btn15.onClick.AddListener(Btn15Event);
        btn16.onClick.AddListener(Btn16Event);
        btn17.onClick.AddListener(Btn17Event);

        addPiao.onClick.AddListener(() =>
        {
            // Only the in-memory voucher count changes here; no save call follows in this handler.
            RedWithdrawData.Instance.redData.voucher += 100;
        });
        addRed.onClick.AddListener(() =>
        {
            // Balance and lifetime total rise by the same amount, so the two stay in step.
            WalletCtro.walletData.money += 100000000;
            WalletCtro.walletData.allGet += 100000000;
        });

        refreshBtn.onClick.AddListener(RefreshData);

        closeBtn.onClick.AddListener(OnClose);

        slider.onValueChanged.AddListener(RefreshPro);

        cloBt.onClick.AddListener(() =>
        {
            // The flag is flipped first and then read back, so the tip reports the state just set.
            Util.Singleton<AdControl>.Instance.runPass = !Util.Singleton<AdControl>.Instance.runPass;
            TipScript.mThis.ShowTip(Util.Singleton<AdControl>.Instance.runPass ? "开启广告" : "关闭广告");

        });

        changeBt.onClick.AddListener(() =>
        {
            // float.Parse throws on empty or non-numeric text, which stops the lambda before
            // GetEcpm, the save and the tip run; the ecpm text is passed on unparsed.
            CenterManager.centerData.redRate = float.Parse(xueJian.text);
            AndroidHelper.mThis.GetEcpm(ecpm.text);
            CenterManager.SavePlayData();
            TipScript.mThis.ShowTip("修改成功");


        });

        changeAd.onClick.AddListener(() =>
        {

            // int.Parse throws on text that is not a whole number, in which case nothing is saved
            // and no tip is shown.
            CenterManager.centerData.addLtv = int.Parse(adNum.text);
            CenterManager.SavePlayData();
            TipScript.mThis.ShowTip("修改成功");


        });


        upBt.onClick.AddListener(() =>
        {
            Util.Singleton<AdControl>.Instance.isUp = !Util.Singleton<AdControl>.Instance.isUp;
            TipScript.mThis.ShowTip(Util.Singleton<AdControl>.Instance.isUp ? "开启跳档" : "关闭跳档");

        });

    }

    private void Update()
    {
        coinNum.text = "金币：" + MainPlayManager.playData.coin;
    }

    public void Btn1Event()
    {
        // Advances the daily chasing-thief task and the main stole task together by one.
        CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.ChasingThief, 1);
        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.Stole, 1);
    }

    public void Btn2Event()
    {
        CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.PromotedCount, 1);
    }

    public void Btn3Event()
    {
        CSingleton<ClockInCtro>.Instance.MainSmallBellClick();

        // Ten separate calls of one each, so every increment passes through AddDayTaskSave on its
        // own.
        for (int i = 0; i < 10; i++)
        {
            CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.PromotedCount, 1);

        }

    }

    public void Btn4Event()
    {
        CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.EntertainGuests, 1);
        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.Peo, 1);
    }

    public void Btn5Event()
    {
        CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.WatchView, 1);
        // The direct change to videoNum is kept only through the SavePlayData call below.
        MainPlayManager.playData.videoNum++;

        MainPlayManager.SavePlayData();



    }

    public void Btn6Event()
    {
        // The same amount goes to the gold-count task, the reward grant and the CHANGECOIN
        // broadcast, so listeners receive the delta of 90000000.
        CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.GoldCount, 90000000);
        CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, 90000000));
        EventSystem.Broadcast(MsgId.CHANGECOIN, 90000000);
    }



    public void Btn7Event()
    {
        // Stars are raised and saved first, then the three GameManager dictionaries are refreshed
        // before the two broadcasts, so listeners see refreshed data.
        MainPlayManager.playData.starNum += 30;

        MainPlayManager.SavePlayData();

        CSingleton<GameManager>.Instance.RefreshCustomerDic();
        CSingleton<GameManager>.Instance.RefreshVegDic();
        CSingleton<GameManager>.Instance.RefreshFoodDic();

        EventSystem.Broadcast(MsgId.CLOSECUSTOR, null);
        EventSystem.Broadcast(MsgId.STARNUMCHANGE, null);
    }

    public void Btn8Event()
    {
        // Btn8 to Btn11 each add one to a different achievement counter.
        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.VegPlotCount, 1);
    }

    public void Btn9Event()
    {
        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.VegClassCount, 1);
    }

    public void Btn10Event()
    {

        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.GuestsClassCount, 1);
    }

    public void Btn11Event()
    {

        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.MenuCount, 1);
    }


    public void Btn12Event()
    {
        // Passes the fixed id 82 as a string to the equip page's ItemLocaltion.
        UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.EquipType, (82).ToString());
    }

    public void Btn13Event()
    {
        // The id must already be a key in vegDic; TryParseInt turns the amount text into the
        // number added to that vegetable's count before saving.
        string vegieId = btn13Text1.text;
        int number = btn13Text2.text.TryParseInt();

        MainPlayManager.playData.vegDic[vegieId].vegNum += number;

        MainPlayManager.SavePlayData();
    }

    public void RefreshData()
    {
        CSingleton<DayTaskAchiCtro>.Instance.RefreshDayTaskProgress();
        CSingleton<ClockInCtro>.Instance.RefreshData();
    }

    /// <summary>
    /// Stages come from OnLineConfig in list order; the first is worth 1/7 and every later one 2/7,
    /// so four stages fill 1/7 + 3 × 2/7 = 1. Stages whose duration is already reached add their
    /// full share, only the first unreached stage adds a share proportional to the time past the
    /// previous duration, and later stages add nothing.
    /// </summary>
    public void RefreshPro(float value)
    {
        float progress = 0f;

        List<OnLineConfig> list = CSingleton<StaticData>.Instance.GetInfoList<OnLineConfig>();

        bool find = false;
        for (int i = 0; i < list.Count; i++)
        {
            OnLineConfig config = list[i];

            // Parsed on each loop pass, although the text does not change during one call.
            float onLineTime = onLineTimeInput.text.TryParseInt();
            if (config.duration <= onLineTime)
            {
                progress += (1f / 7f) * (i == 0 ? 1 : 2);
            }
            else
            {
                if (!find)
                {
                    if (i == 0)
                    {
                        progress += (1f / 7f) * (onLineTime / config.duration);
                    }
                    else
                    {
                        // Example: durations 60 and 180 with online time 120: the first stage adds
                        // 1/7, the second adds 2/7 × (120 − 60) / (180 − 60) = 1/7, giving 2/7 ≈
                        // 0.286.
                        progress += (2f / 7f) * ((onLineTime - list[i - 1].duration) / (config.duration - list[i - 1].duration));
                    }
                    // Set after the first partial stage so no later unreached stage adds anything.
                    find = true;
                }
            }
        }

        // Unity clamps fillAmount to the 0–1 range.
        proImg.fillAmount = progress;
    }

    private void OpenOffLineEarnings()
    {
        // Fixed sample entries of food id, sell count and money; the popup sums their money to
        // 3000 + 100 + 100 + 2000 = 5200.
        List<OffLineEarningItem> list = new List<OffLineEarningItem>();

        list.Add(new OffLineEarningItem("1", 50, 3000));
        list.Add(new OffLineEarningItem("2", 2, 100));
        list.Add(new OffLineEarningItem("3", 1, 100));
        list.Add(new OffLineEarningItem("4", 1, 2000));


        UIManager.Instance.GetBase<OffLineEarnings>().Init(list);
    }

    #region 数字转换
    private void Btn15Event()
    {

        // Logs what Helper.ConvertMoney produces for the typed number.
        float number = btn15Text.text.TryParseFloat();
        Debug.Log("转换后：" + Helper.ConvertMoney(number));
    }


    #endregion

    private void Btn16Event()
    {
        int taskNum = btn16Text.text.TryParseInt();
        // Task number and the overAllTask flag are set before ShowTask and Save, so both the shown
        // task and the saved data use the typed number.
        TaskCtro.taskData.taskNum = taskNum;
        TaskCtro.taskData.overAllTask = false;


        CSingleton<TaskCtro>.Instance.ShowTask();

        CSingleton<TaskCtro>.Instance.Save();

    }

    private void Btn17Event()
    {
        // Each customer currently in the list gets one money effect of 1000.
        for (int i = 0; i < MonoSingleton<CustomerManager>.Instance.customerList.Count; i++)
        {
            MonoSingleton<ThrowMoney>.Instance.CreateMoneyEffect(MonoSingleton<CustomerManager>.Instance.customerList[i], 1000);
        }
    }

    private void OnClose()
    {
        Hide();
    }
}
