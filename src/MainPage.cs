/*
 * Drives the game's main screen: it wires the menu buttons to their pages, keeps the red, gold,
 * star and piggy labels in step with game events, and rebuilds the scene from save data each time
 * the page opens. Awake runs once and registers click listeners, event handlers and a piggy-bank
 * subscription. Show then runs a fixed sequence: bind scene equipment to save data (seeding it
 * from config on a fresh save), apply the once-a-day reset, refresh labels, and start the guide,
 * the per-second online timer and the delayed auto ad. RunNumber animates a currency label and
 * pulses its box, and StarRedDeal and GoldRedDeal advance one reward milestone per call.
 */
using DG.Tweening;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using EasyExcelGenerated;
using System;

/// <summary>
/// A UIBase page whose public fields are set on the page object; Awake, CancelInvoke and
/// InvokeRepeating come from Unity's component base.
/// </summary>
public class MainPage : UIBase
{
    /// <summary>
    /// Most of these buttons just open a page through UIManager in Awake; equipBt also takes part
    /// in the guide.
    /// </summary>
    public Button signInBtn;
    public Button clockInBtn;
    public Button dayTaskAchiBtn;
    public Button playDiglettBtn;
    public Button flyCutterBtn;
    public Button playerInfoBtn;
    public Button eventTestBtn;
    public Button equipBt;
    public Button shearBt;
    public Button customerBtn;
    public Button pigBt;
    public Button tiBt;
    /// <summary>
    /// Opens the tips popup's shortage message through GetBase rather than showing a page.
    /// </summary>
    public Button addMonBt;
    public VegPlot vegPlot;
    public Text redTF;
    public Text withdrawRedTF;
    public Text goldTF;
    public Text starTF;
    public Text pigTF;
    /// <summary>
    /// These boxes get a brief scale pulse from RunNumber when their matching label counts up.
    /// </summary>
    public Transform redBox;
    public Transform goldBox;
    public Transform starBox;
    public Transform pigBox;
    /// <summary>
    /// Hidden by ShowGuide while the guide is unfinished.
    /// </summary>
    public GameObject funBox;
    public DogScript dog;
    public Transform topBox;
    /// <summary>
    /// Withdraw marker, active only when wallet money has reached diNum * 10000.
    /// </summary>
    public GameObject tiObj;
    public Text ecpm;
    /// <summary>
    /// Runs once per component, so listeners added here are not duplicated by repeated Show calls.
    /// Every button plays the click sound before acting.
    /// </summary>
    private void Awake()
    {
        // 游戏内信息
        signInBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<UISignInPage>();
        });

        clockInBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<ClockInPage>();
        });

        dayTaskAchiBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<DayTaskAchiPage>();
        });

        playDiglettBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<UISmallGameTwo>();
        });

        flyCutterBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<UISmallGameOne>();
        });

        playerInfoBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<PlayerInfoPage>();
        });
        shearBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<ShearRedPage>();
        });
        //加钱
        addMonBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips(true);
        });
        pigBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<PiggyBankUI>();
        });
        tiBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<WalletPage>();
        });


        //Test
        eventTestBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<EventTest>();
        });
        equipBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            // While the guide is unfinished, the first click only points EquipPage at a fixed item
            // and advances the guide, then isClick blocks further clicks; once the guide is done,
            // the button opens EquipPage normally.
            if (!GuideCtro.guideData.isGuided)
            {
                if (!isClick)
                {
                   UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.EquipType, "57");
                   MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
                   isClick = true;
                }
            }
            else
            {
                UIManager.Instance.Show<EquipPage>();
            }
        });
        customerBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<CustomPage>();
        });
        // Food changes refresh the star display path, which also checks the next star milestone.
        EventSystem.Register(ConstSystemEvent.OnFoodChanged, UpdateStar);
        EventSystem.Register(ConstSystemEvent.OnGoldChanged, UpdateGlod);
        EventSystem.Register(ConstSystemEvent.OnWithdrawChanged, (o) => {
            redTF.text = WalletCtro.walletData.money.ToString();
            // The withdraw marker shows only once money reaches diNum * 10000. For example, diNum
            // 3 gives a threshold of 30000: money 30000 gives rate = 1 and the marker shows, while
            // 29999 leaves it hidden. Values above 1 are clamped, so d == 1 means "threshold
            // reached".
            float rate = WalletCtro.walletData.money / (WalletCtro.walletData.diNum * 10000f);
            float d = rate > 1 ? 1 : rate;
            tiObj.SetActive(d == 1);
            });
        // The label shows deposit plus sendGold. ResetData moves deposit into sendGold, so the
        // shown total survives the daily reset unchanged.
        EventSystem.Register(ConstSystemEvent.OnConfirm, (o) => {
            pigTF.text = (PiggyBankData.Instance.pigData.deposit+PiggyBankData.Instance.pigData.sendGold).ToString();
            });
        // AddTo(this) ends the subscription when this component's object is destroyed.
        PiggyBankData.Instance.PanelNeedUpdate.Subscribe(b =>
        {
            // Thresholds are in units of 10000, so the deposit is compared with 3000, 4000 and
            // 5000.
            List<float> depositList = new List<float>();
            depositList.Add(0.3f);
            depositList.Add(0.4f);
            depositList.Add(0.5f);
            // After this loop, lastMoney holds the highest threshold reached. A deposit of 4500
            // gives 0.4, and a deposit below 3000 leaves it 0.
            float lastMoney = 0;
            for (int i = 0; i < depositList.Count; i++)
            {
                if (PiggyBankData.Instance.pigData.deposit >= depositList[i] * 10000)
                {
                    lastMoney = depositList[i];
                }
            }

            // One report is made per threshold reached, each with the same records-count and
            // lastMoney label. A deposit of 4500 sends two reports, both ending in "_0.4".
            for (int i = 0; i < depositList.Count; i++)
            {
                if (PiggyBankData.Instance.pigData.deposit >= depositList[i] * 10000)
                {
                    // Needs a bankKeys entry whose money string equals the threshold's ToString
                    // for every threshold reached; otherwise Find returns null and reading key
                    // throws.
                    string key = PiggyBankData.Instance.bankKeys.Find(x => x.money == depositList[i].ToString()).key;
                    Util.Singleton<AdControl>.Instance.UMDaySave("cqg_tx_arrive", PiggyBankData.Instance.pigData.records.Count + "_" + lastMoney);
                }
            }
        }).AddTo(this);
    }

    public override void Show()
    {
        // The order matters: InitData fills GameManager.equipDic and the save dictionaries before
        // the daily reset, page setup and later systems run.
        base.Show();
        AndroidHelper.mThis.desGetEcpm();
        Util.Singleton<AdControl>.Instance.ToChangUp();
        InitData();
        ResetData();
        UpdateRedPoint();
        InitPage();
        UpdateMyPage();
        redTF.text = WalletCtro.walletData.money.ToString();
        starTF.text = MainPlayManager.playData.starNum.ToString();
        // The ?? keeps the label from being set to null if ConvertMoney returns null.
        goldTF.text = Helper.ConvertMoney(MainPlayManager.playData.coin)??"";
        pigTF.text = (PiggyBankData.Instance.pigData.deposit + PiggyBankData.Instance.pigData.sendGold).ToString();
        // Repeats the threshold check from the OnWithdrawChanged handler, so the marker is correct
        // as soon as the page opens without waiting for an event.
        float rate = WalletCtro.walletData.money / (WalletCtro.walletData.diNum * 10000f);
        float d = rate > 1 ? 1 : rate;
        tiObj.SetActive(d == 1);
        ShowGuide();
        MonoSingleton<VFCtro>.Instance.ShowMian();
        MonoSingleton<GridManager>.Instance.StartFood();
        UpdateMes();
        StartOneSce();
        CSingleton<RunLightCtro>.Instance.InitData();
        RunLightCtro.mainOrder.InitData();
        VegSellScript.mThis.Init();
        SolicitCtro.mThis.Init();
        CSingleton<MainPlayManager>.Instance.VegChangeData();
        // Records the first-entry event only on the first entry flagged by MainGame.
        if(MainGame.m_this.isFir)
        {
            Util.Singleton<AdControl>.Instance.UMKeySave("FirstEnterLoadingsuccess","");
        }
        Util.Singleton<AdControl>.Instance.isFir();
    }

    public void StartOneSce()
    {
        // Cancelling first keeps repeated Show calls from stacking several per-second timers. The
        // first tick comes after 1 s, then one every second.
        CancelInvoke("OneSceondDeal");
        InvokeRepeating("OneSceondDeal", 1, 1);
    }
    /// <summary>
    /// Counts online seconds into signInData.onlineTimes and saves after every tick.
    /// </summary>
    public void OneSceondDeal()
    {
        // CancelInvoke only stops later ticks; the rest of this call, including the increment and
        // save, still runs on this tick.
        if (SignInCtro.signInData.getOnlineGrade == 4)
        {
            CancelInvoke("OneSceondDeal");
        }
        // Reads the OnLineConfig row indexed by the current grade. With a duration of 60, the tick
        // that finds onlineTimes at 60 stops the timer and still raises it to 61.
        if(CSingleton<StaticData>.Instance.GetInfoList<OnLineConfig>()[SignInCtro.signInData.getOnlineGrade].duration<= SignInCtro.signInData.onlineTimes)
        {
            CancelInvoke("OneSceondDeal");
        }
        SignInCtro.signInData.onlineTimes++;
        SignInCtro.Save();
    }


    #region Data
    /// <summary>
    /// Fills GameManager.equipDic from the scene's InitEquip list, then either seeds save data from
    /// config or binds the scene objects to existing save data.
    /// </summary>
    public void InitData()
    {
        // Cleared first because Add throws on a duplicate key. Two scene items with the same
        // equipType would still throw.
        CSingleton<GameManager>.Instance.equipDic.Clear();
        for (int i = 0; i < MonoSingleton<InitEquip>.Instance.equips.Count; i++)
        {
            CSingleton<GameManager>.Instance.equipDic.Add(MonoSingleton<InitEquip>.Instance.equips[i].equipType, MonoSingleton<InitEquip>.Instance.equips[i]);
        }
        // vegIndex counts Veg entries from 1. Each Veg entry with a starting EquipId sets
        // lockPlotIndex to vegIndex + 1, so if the first two Veg entries have ids, it ends at 3.
        int vegIndex = 1;
        // Empty equipment and plot dictionaries are treated as a fresh save, which is seeded from
        // InitConfig. Any other state goes to the rebind branch below.
        if (MainPlayManager.playData.equipDic.Count == 0 && MainPlayManager.playData.plotDic.Count == 0)
        {
            List<InitConfig> inits = CSingleton<StaticData>.Instance.GetInfoList<InitConfig>();
            for (int i = 0; i < inits.Count; i++)
            {
                // InitConfig rows whose type has no scene object are skipped entirely, so they get
                // no save data.
                if (CSingleton<GameManager>.Instance.equipDic.ContainsKey((EquipType)inits[i].EquipType))
                {
                    // Types whose enum name contains "Veg" are plots: they go into plotDic and are
                    // bound through VegPlotScript.
                    if (((EquipType)inits[i].EquipType).ToString().Contains("Veg"))
                    {
                        // An EquipId of 0 gives the plot flag true, and every config of that type
                        // gets a buy entry with flag true.
                        if (inits[i].EquipId == 0)
                        {
                            VegPlotData plotData = new VegPlotData((EquipType)inits[i].EquipType, true);
                            MainPlayManager.playData.plotDic.Add((EquipType)inits[i].EquipType, plotData);
                            ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(plotData);
                            List<EquipBaseData> equipBuyDataInit = new List<EquipBaseData>();
                            // equipTypeDic is keyed by the raw int type and lists that type's
                            // configs in order; the buy list mirrors that order.
                            List<EquipConfig> configsPlot = CSingleton<StaticData>.Instance.equipTypeDic[inits[i].EquipType];
                            for (int j = 0; j < configsPlot.Count; j++)
                            {
                                EquipBaseData equipBuyData = new EquipBaseData((EquipType)inits[i].EquipType, true);
                                equipBuyData.equipId = configsPlot[j].Id;
                                equipBuyDataInit.Add(equipBuyData);
                            }
                            MainPlayManager.playData.equipBuyDic.Add((EquipType)inits[i].EquipType, equipBuyDataInit);
                        }
                        else
                        {
                            VegPlotData plotData = new VegPlotData((EquipType)inits[i].EquipType, false);
                            plotData.equipId = inits[i].EquipId;
                            MainPlayManager.playData.plotDic.Add((EquipType)inits[i].EquipType, plotData);
                            ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(plotData);
                            MainPlayManager.playData.lockPlotIndex = vegIndex + 1;
                            List<EquipBaseData> equipBuyDataInit = new List<EquipBaseData>();
                            List<EquipConfig> configsPlot = CSingleton<StaticData>.Instance.equipTypeDic[inits[i].EquipType];
                            for (int j = 0; j < configsPlot.Count; j++)
                            {
                                EquipBaseData equipBuyData;
                                // Only the config matching the starting EquipId gets flag false.
                                // With EquipId 12 and configs 11, 12 and 13, entry 12 is false and
                                // the others are true.
                                if (configsPlot[j].Id == inits[i].EquipId)
                                {
                                    equipBuyData = new EquipBaseData((EquipType)inits[i].EquipType, false);
                                }
                                else
                                {
                                    equipBuyData = new EquipBaseData((EquipType)inits[i].EquipType, true);
                                }
                                equipBuyData.equipId = configsPlot[j].Id;
                                equipBuyDataInit.Add(equipBuyData);
                            }
                            MainPlayManager.playData.equipBuyDic.Add((EquipType)inits[i].EquipType, equipBuyDataInit);
                        }
                        vegIndex++;
                    }
                    else
                    {
                        // Non-plot types follow the same two cases, stored in equipDic instead of
                        // plotDic.
                        if (inits[i].EquipId == 0)
                        {
                            EquipBaseData data = new EquipBaseData((EquipType)inits[i].EquipType, true);
                            MainPlayManager.playData.equipDic.Add((EquipType)inits[i].EquipType, data);
                            // Names containing "Table" are bound through DeskItemScript, and all
                            // others through EquipItemScript with false as the second argument.
                            if (((EquipType)inits[i].EquipType).ToString().Contains("Table"))
                            {
                                ((DeskItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(data);
                            }
                            else
                            {
                                ((EquipItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(data, false);
                            }
                            List<EquipBaseData> equipBuyData = new List<EquipBaseData>();
                            List<EquipConfig> configs = CSingleton<StaticData>.Instance.equipTypeDic[inits[i].EquipType];
                            for (int j = 0; j < configs.Count; j++)
                            {
                                EquipBaseData _data;
                                _data = new EquipBaseData((EquipType)inits[i].EquipType, true);
                                _data.equipId = configs[j].Id;
                                equipBuyData.Add(_data);
                            }
                            MainPlayManager.playData.equipBuyDic.Add((EquipType)inits[i].EquipType, equipBuyData);
                        }
                        else
                        {
                            EquipBaseData data = new EquipBaseData((EquipType)inits[i].EquipType, false);
                            data.equipId = inits[i].EquipId;
                            MainPlayManager.playData.equipDic.Add((EquipType)inits[i].EquipType, data);
                            if (((EquipType)inits[i].EquipType).ToString().Contains("Table"))
                            {
                                ((DeskItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(data);
                            }
                            else
                            {
                                ((EquipItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(data, false);
                            }
                            List<EquipBaseData> equipBuyData = new List<EquipBaseData>();
                            List<EquipConfig> configs = CSingleton<StaticData>.Instance.equipTypeDic[inits[i].EquipType];
                            for (int j = 0; j < configs.Count; j++)
                            {
                                EquipBaseData _data;
                                if (configs[j].Id == inits[i].EquipId)
                                {
                                    _data = new EquipBaseData((EquipType)inits[i].EquipType, false);
                                }
                                else
                                {
                                    _data = new EquipBaseData((EquipType)inits[i].EquipType, true);
                                }

                                _data.equipId = configs[j].Id;
                                equipBuyData.Add(_data);
                            }
                            MainPlayManager.playData.equipBuyDic.Add((EquipType)inits[i].EquipType, equipBuyData);
                        }
                    }
                }
            }
            // The first assistant gets false as its third argument and all others true; later code
            // reads this back as isLock, so only the first starts unlocked.
            List<AssistantConfig> assistants = CSingleton<StaticData>.Instance.GetInfoList<AssistantConfig>();
            for (int i = 0; i < assistants.Count; i++)
            {
                AssistData assistData = new AssistData(assistants[i].Id, 1, i != 0);
                MainPlayManager.playData.assistDic.Add(assistants[i].Id, assistData);
            }
            // vegDic is seeded only when empty, with the third argument set from IsNor == 0.
            if (MainPlayManager.playData.vegDic.Count == 0)
            {
                List<VegConfig> vegs = CSingleton<StaticData>.Instance.GetInfoList<VegConfig>();
                for (int i = 0; i < vegs.Count; i++)
                {
                    MainPlayManager.playData.vegDic.Add(vegs[i].Id, new VegData(vegs[i].Id, 0, (vegs[i].IsNor == 0)));
                }
            }
            List<FoodConfig> foods = CSingleton<StaticData>.Instance.GetInfoList<FoodConfig>();
            for (int i = 0; i < foods.Count; i++)
            {
                // Each food copies the isLock of its VegId's veg, so every food's VegId must exist
                // in vegDic or the indexer throws.
                FoodData foodData = new FoodData(foods[i].Id, 1, MainPlayManager.playData.vegDic[foods[i].VegId].isLock);
                MainPlayManager.playData.foodDic.Add(foods[i].Id, foodData);
            }
            if (MainPlayManager.playData.customerDic.Count == 0)
            {
                List<CustomerConfig> customers = CSingleton<StaticData>.Instance.GetInfoList<CustomerConfig>();
                for (int i = 0; i < customers.Count; i++)
                {
                    // Customers take their lock state from their veg in the same way.
                    MainPlayManager.playData.customerDic.Add(customers[i].Id, new CustomerData(customers[i].Id, MainPlayManager.playData.vegDic[customers[i].VegId].isLock));
                }
            }
            // The seeded data is saved once, after all dictionaries are filled.
            MainPlayManager.SavePlayData();
        }
        else
        {
            // Needs plotDic or equipDic to hold every configured type that has a scene object; a
            // missing key throws in the indexer.
            List<InitConfig> inits = CSingleton<StaticData>.Instance.GetInfoList<InitConfig>();
            for (int i = 0; i < inits.Count; i++)
            {
                if (CSingleton<GameManager>.Instance.equipDic.ContainsKey((EquipType)inits[i].EquipType))
                {
                    if (((EquipType)inits[i].EquipType).ToString().Contains("Veg"))
                    {
                        ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(MainPlayManager.playData.plotDic[(EquipType)inits[i].EquipType]);
                    }
                    else
                    {
                        if (((EquipType)inits[i].EquipType).ToString().Contains("Table"))
                        {
                            ((DeskItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(MainPlayManager.playData.equipDic[(EquipType)inits[i].EquipType]);
                        }
                        else
                        {
                            ((EquipItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)inits[i].EquipType]).Init(MainPlayManager.playData.equipDic[(EquipType)inits[i].EquipType], false);
                        }
                    }

                }
            }
        }
        // takenOutVegDic is filled once, while empty, with every veg passing true, and is not
        // written to the save here.
        if (CSingleton<GameManager>.Instance.takenOutVegDic.Count == 0)
        {
            List<VegConfig> vegs = CSingleton<StaticData>.Instance.GetInfoList<VegConfig>();
            for (int i = 0; i < vegs.Count; i++)
            {
                CSingleton<GameManager>.Instance.takenOutVegDic.Add(vegs[i].Id, new VegData(vegs[i].Id, 0, true));
            }
        }

        // Every Show resets each assistant's short-employ flag to false, then passes unlocked
        // assistants to AutoSwitch. assistDic must contain every configured id.
        List<AssistantConfig> assistantConfigs = CSingleton<StaticData>.Instance.GetInfoList<AssistantConfig>();
        for (int i = 0; i < assistantConfigs.Count; i++)
        {
            CSingleton<GameManager>.Instance.assistShortEmploy[assistantConfigs[i].Id] = false;
            if (!MainPlayManager.playData.assistDic[assistantConfigs[i].Id].isLock)
            {
                CSingleton<GameManager>.Instance.AutoSwitch(MainPlayManager.playData.assistDic[assistantConfigs[i].Id]);
            }
        }
        // Seeds shearDic only when empty; the ContainsKey check stops a duplicate config id from
        // throwing.
        if (MainPlayManager.playData.shearDic.Count == 0)
        {
            List<ShearRedConfig> shearRedConfigs = CSingleton<StaticData>.Instance.GetInfoList<ShearRedConfig>();
            for (int i = 0; i < shearRedConfigs.Count; i++)
            {
                if (!MainPlayManager.playData.shearDic.ContainsKey(shearRedConfigs[i].Id))
                {
                    MainPlayManager.playData.shearDic.Add(shearRedConfigs[i].Id, new ShearData(shearRedConfigs[i].Id));
                }
            }
        }
    }
    #endregion

    #region ResetData
    /// <summary>
    /// Runs the daily reset when the game time is not the same day as the stored date, or when
    /// ForTimeToNextDay on the stored date reports more than 200 days.
    /// </summary>
    public void ResetData()
    {
        if (CenterManager.centerData.inGameDate.ForTimeToNextDay().Days > 200 || !GameClock.GetGameTime.IsSameDay(CenterManager.centerData.inGameDate))
        {
            MainPlayManager.playData.waterTimes = 20;
            CSingleton<SignInCtro>.Instance.RefreshData();
            CSingleton<ClockInCtro>.Instance.RefreshData();
            CSingleton<DayTaskAchiCtro>.Instance.RefreshDayTaskProgress();
            CSingleton<PlayerInfoCtro>.Instance.RefreshData();

            // Storing today's date means later Show calls on the same day skip this block.
            CenterManager.centerData.inGameDate = GameClock.GetGameTime;
            CenterManager.centerData.vedioNum = 0;
            CenterManager.centerData.loginTimes++;
            // addLtv shrinks by the first value of the ATTENUATION global each new day; a value of
            // 0.9 turns 100 into 90.
            CenterManager.centerData.addLtv *= CSingleton<StaticData>.Instance.GetGlobal("ATTENUATION")[0];
            CenterManager.SavePlayData();
            SignInCtro.signInData.dayShow = false;
            SignInCtro.Save();
            PiggyBankData.Instance.pigData.sendGold += PiggyBankData.Instance.pigData.deposit;
            PiggyBankData.Instance.pigData.deposit = 0;
            PiggyBankData.Instance.SaveData();
            // Every configured wallet id has its count set back to GetNum, and ids missing from
            // wxDic are added.
            List<WalletConfig> wallets = CSingleton<StaticData>.Instance.GetInfoList<WalletConfig>();
            for (int i = 0; i < wallets.Count; i++)
            {
                if (!WalletCtro.walletData.wxDic.ContainsKey(wallets[i].Id))
                {
                    WalletCtro.walletData.wxDic.Add(wallets[i].Id, wallets[i].GetNum);
                }
                else
                {
                    WalletCtro.walletData.wxDic[wallets[i].Id] = wallets[i].GetNum;
                }
            }
            WalletCtro.Save();
            RunLightCtro.runLight.tiDic.Clear();
        }
        // Checked on every Show, not only on a new day: from the second login on, after the guide,
        // the piggy bank page opens its first view.
        if (CenterManager.centerData.loginTimes>=2 && GuideCtro.guideData.isGuided)
        {
            UIManager.Instance.GetBase<PiggyBankUI>().OpenFirst();
        }
    }
    #endregion

    #region MainPage
    public void UpdateRedPoint()
    {
    }
    /// <summary>
    /// Sets up the veg plot, the page's helper objects and the main task display, then shows the
    /// current task.
    /// </summary>
    public void InitPage()
    {
        vegPlot.InitPage();
        MonoSingleton<XiaoPiCtro>.Instance.InitPage();
        MainTaskPage.mThis.Show();
        CSingleton<TaskCtro>.Instance.ShowTask();
    }
    /// <summary>
    /// Each tween field is non-null only while that box's pulse is running.
    /// </summary>
    Tween goldTween;
    Tween redTween;
    Tween starTween;
    Tween pigTween;
    /// <summary>
    /// The optional parameter lets these methods serve both as EventSystem handlers and as direct
    /// calls.
    /// </summary>
    public void UpdateMyPage(object o = null)
    {
        MonoSingleton<MainRedPointManager>.Instance.AllRefresh();
        StarRedDeal();
        GoldRedDeal();
    }
    public void UpdateStar(object o = null)
    {
        MonoSingleton<MainRedPointManager>.Instance.AllRefresh();
        StarRedDeal();
    }
    public void UpdateGlod(object o = null)
    {
        MonoSingleton<MainRedPointManager>.Instance.AllRefresh();
        GoldRedDeal();
    }
    /// <summary>
    /// Counts a label from start to end over 0.5 s and pulses the matching box to 1.1 and back over
    /// 0.3 s each way.
    /// </summary>
    public void RunNumber(RewType t, float start, float end)
    {
        switch (t)
        {
            case RewType.Gold:
                DOTween.To(value =>
                {
                    // Gold is formatted by ConvertMoney; the other labels cast to int, which drops
                    // the fraction, so 12.7 shows as 12.
                    goldTF.text = Helper.ConvertMoney(value)??"";
                }, start, end, 0.5f);
                // goldTween is cleared only when the pulse completes, so repeated gains during a pulse
                // don't stack scale tweens. The counter tween itself starts on every call.
                if (goldTween == null)
                {
                    goldTween = goldBox.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() =>
                    {
                        goldBox.DOScale(new Vector3(1, 1, 1), 0.3f);
                        goldTween = null;
                    });
                }
                break;
            case RewType.Removability:
                DOTween.To(value =>
                {
                    redTF.text = ((int)value).ToString();
                }, start, end, 0.5f);
                if (redTween == null)
                {
                    redTween = redBox.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() =>
                    {
                        redBox.DOScale(new Vector3(1, 1, 1), 0.3f);
                        redTween = null;
                    });
                }
                // The marker is checked against the wallet's current money, not the end value
                // passed in.
                float rate = WalletCtro.walletData.money / (WalletCtro.walletData.diNum * 10000f);
                float d = rate > 1 ? 1 : rate;
                tiObj.SetActive(d == 1);
                break;
            case RewType.Star:
                DOTween.To(value =>
                {
                    starTF.text = ((int)value).ToString();
                }, start, end, 0.5f);
                if (starTween == null)
                {
                    starTween = starBox.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() =>
                    {
                        starBox.DOScale(new Vector3(1, 1, 1), 0.3f);
                        starTween = null;
                    });
                }
                break;
            case RewType.Pig:
                DOTween.To(value =>
                {
                    pigTF.text = ((int)value).ToString();
                }, start, end, 0.5f);
                if (pigTween == null)
                {
                    pigTween = pigBox.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() =>
                    {
                        pigBox.DOScale(new Vector3(1, 1, 1), 0.3f);
                        pigTween = null;
                    });
                }
                break;
            // Any other reward type changes nothing here.
            default:
                break;
        }

    }
    #endregion

    #region StarRedDeal
    /// <summary>
    /// When the star count is strictly above the current milestone's StarNum, the index advances by
    /// one, the data is saved and the red page opens. A count equal to the threshold does not
    /// trigger, and only one milestone passes per call. A null row, past the last milestone, ends
    /// the checks.
    /// </summary>
    public void StarRedDeal()
    {
        if (CSingleton<StaticData>.Instance.GetInfo<StarRedConfig>(MainPlayManager.playData.starIndex) != null)
        {
            if (MainPlayManager.playData.starNum > CSingleton<StaticData>.Instance.GetInfo<StarRedConfig>(MainPlayManager.playData.starIndex).StarNum)
            {
                MainPlayManager.playData.starIndex++;
                MainPlayManager.SavePlayData();
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.Star);
            }
        }
    }
    /// <summary>
    /// Works like StarRedDeal, comparing coin with GoldNum at goldIndex.
    /// </summary>
    public void GoldRedDeal()
    {
        if (CSingleton<StaticData>.Instance.GetInfo<GoldRedConfig>(MainPlayManager.playData.goldIndex) != null)
        {
            if (MainPlayManager.playData.coin > CSingleton<StaticData>.Instance.GetInfo<GoldRedConfig>(MainPlayManager.playData.goldIndex).GoldNum)
            {
                MainPlayManager.playData.goldIndex++;
                MainPlayManager.SavePlayData();
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.Gold);
            }
        }
    }
    #endregion

    #region ShowGuide
    /// <summary>
    /// Avatar image on this page, set from the icon subscription in UpdateMes.
    /// </summary>
    public Image touImg;
    /// <summary>
    /// Set by the first guided equipBt click, which blocks repeats.
    /// </summary>
    bool isClick;
    public void ShowGuide()
    {
        // Before the guide is finished, funBox and the dog are hidden and the main order is moved
        // to (18, 250); afterwards, messages and the auto ad start instead.
        if (!GuideCtro.guideData.isGuided)
        {
            funBox.SetActive(false);
            dog.gameObject.SetActive(false);
            RunLightCtro.mainOrder.transform.GetRectTransform().anchoredPosition = new Vector2(18,250);
        }
        else
        {
            MesBoxScript.mThis.StartMes();
            AutoAd();
        }
        // The guide panel calls run in both cases.
        MonoSingleton<UIGuidePanel>.Instance.ShowGuide();
        MonoSingleton<UIGuidePanel>.Instance.ShowWeakGuide();
        MonoSingleton<UIGuidePanel>.Instance.InitWeak();
    }
    #endregion

    #region UpdateMes
    /// <summary>
    /// Subscribes to name, icon and user id, copying non-null values into PlayerInfoPage,
    /// WithdrawRecordUI and the avatar here. Each Show adds another set of subscriptions.
    /// </summary>
    public void UpdateMes()
    {
        WeChatContral.Instance.name.Subscribe(t =>
        {
            if (t != null)
                UIManager.Instance.GetBase<PlayerInfoPage>().nameTF.text = t;
        });
        WeChatContral.Instance.icon.Subscribe(t =>
        {
            if (t != null)
            {
                UIManager.Instance.GetBase<PlayerInfoPage>().touImg.sprite = t;
                touImg.sprite = t;
            }
        });
        WeChatContral.Instance.useId.Subscribe(t =>
        {
            if (t != null)
            {
                UIManager.Instance.GetBase<PlayerInfoPage>().idTF.text = t;
                UIManager.Instance.GetBase<WithdrawRecordUI>().txtID.text = "ID:" + t;
            }
        });

        // When a saved name exists, pushing the saved values into the reactive properties fires
        // the subscriptions above and fills the labels.
        if (LoadCtro.loadData.name != "")
        {
            WeChatContral.Instance.name.Value = LoadCtro.loadData.name;
            WeChatContral.Instance.icon.Value = LoadCtro.loadData.icon;
            WeChatContral.Instance.useId.Value = LoadCtro.loadData.userId;
        }
    }
    #endregion

    #region AutoAd
    /// <summary>
    /// -1 means no auto-ad timer is pending.
    /// </summary>
    private int autoAdId = -1;
    /// <summary>
    /// Schedules one run 180 seconds from now that shows a reward ad and, on its success callback,
    /// opens AutoRedPage.
    /// </summary>
    public void AutoAd()
    {
        // Deletes the pending timer first, so calling this again restarts the 180 s wait instead
        // of adding a second one.
        if (autoAdId > 0)
        {
            MonoSingleton<TimerSystem>.Instance.DeleteTimeTask(autoAdId);
        }
        autoAdId = MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            Util.Singleton<AdControl>.Instance.ShowRwAd("qt_video", () =>
            {
                UIManager.Instance.GetBase<AutoRedPage>().AutoShow(AutoType.Nor);
            }, null, null);
            // Cleared when the timer fires, so the next AutoAd call has no pending timer to
            // delete.
            autoAdId = -1;
        }, 180f, 1, false, PETimeUnity.Second);
    }
    #endregion
}
