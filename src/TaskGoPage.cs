/*
 * Shows one task's details in a popup and either pays out its reward or sends the player to the
 * screen where the task can be done. InitData or GoDeal stores a TaskConfig in config and calls
 * DealData, which fills the labels and sets canGet from the task's counters, levels or lock flags.
 * The Start handlers and GoDeal use that same config. The claim button advances the task and
 * saves. The go button, and GoDeal when called from outside, branch on TaskType to open a page or
 * set a guide hint, then hide the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyExcelGenerated;
using DG.Tweening;

public class TaskGoPage : UIBase
{
    public Button closeBt;
    public Button getBt;
    public Button goBt;
    /// <summary>
    /// Every text label here is rewritten by DealData each time it runs.
    /// </summary>
    public Text nameTF;
    public Text monTF;
    public Text desTF;
    public Text proTF;
    /// <summary>
    /// Shows the reward icon, picked in DealData from config.RewType.
    /// </summary>
    public Image costImg;

    /// <summary>
    /// True once the task's goal is met; DealData recomputes it, and it decides whether goBt is
    /// shown.
    /// </summary>
    bool canGet;

    /// <summary>
    /// Must be set, through InitData or GoDeal, before DealData runs, because DealData reads it
    /// with no null check.
    /// </summary>
    public TaskConfig config;

    /// <summary>
    /// GoDeal sets these to true for guided Peo and AllSpeed tasks; nothing in this class clears
    /// them.
    /// </summary>
    public bool isSell, mainSpeed;

    private void Start()
    {
        // Refreshes the labels for the current config whenever the ChangeMianTask event is raised.
        EventSystem.Register(Const.ChangeMianTask, DealData);
        closeBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            Hide();
        });
        // Claim flow: advance the task counter, grant the reward, persist, then close.
        getBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            // Runs before the reward is granted, so the task moves on even when the reward type is
            // not 1.
            CSingleton<TaskCtro>.Instance.NextTaskNum();
            // RewType 1 pays Gold and any other value pays Red, the same split DealData uses for
            // the icon.
            if (config.RewType == 1)
            {
                CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, config.GetRew));
            }
            else
            {
                CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Red, config.GetRew));
            }
            // Saves only after AddRew, so the reward is part of the data written.
            MainPlayManager.SavePlayData();
            Hide();
        });
        // Navigation here mirrors GoDeal with some differences: Peo shares Propa's MainTask guide
        // hint, and AllSpeed, Mon and Stole do nothing before Hide.
        goBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            // TaskType is stored as a number in the config and cast to the enum for the switch.
            TaskType type = (TaskType)config.TaskType;
            switch (type)
            {
                // OnePropa opens the shortage tip with true instead of pointing at a page.
                case TaskType.OnePropa:
                    UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips(true);
                    break;
                // Propa and Peo only set a guide hint, and only while the guide is active;
                // weakStep 0 restarts that hint.
                case TaskType.Propa:
                case TaskType.Peo:
                    //主界面引导
                    if (GuideCtro.guideData.isGuided)
                    {
                        UIGuidePanel.Instance.curWeak = WeakType.MainTask;
                        UIGuidePanel.Instance.weakStep = 0;
                    }
                    break;
                // UpEquip finds the bought equipment entry of the configured equipment's type
                // whose equipId matches, then opens its lock tip; with no match, no page opens.
                case TaskType.UpEquip:
                    var equipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(config.TaskPars);
                    // The indexer throws if playData has no list for this EquipType.
                    List<EquipBaseData> equips = MainPlayManager.playData.equipBuyDic[(EquipType)equipConfig.EquipType];
                    for (int i = 0; i < equips.Count; i++)
                    {
                        if (equips[i].equipId == equipConfig.Id)
                        {
                            //装备解锁引导
                            if (GuideCtro.guideData.isGuided)
                            {
                                UIGuidePanel.Instance.curWeak = WeakType.UnLockEqu;
                                UIGuidePanel.Instance.weakStep = 0;
                            }
                            UIManager.Instance.GetBase<LockTipPage>().InitData(equips[i]);
                            // Leaves only the for loop; the outer break below leaves the switch.
                            break;
                        }
                    }
                    break;
                case TaskType.UpFood:
                    // TaskPars is turned into a string because ItemLocaltion takes a string id.
                    UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.FoodType, config.TaskPars + "");
                    break;
                case TaskType.UpVeg:
                    if (GuideCtro.guideData.isGuided)
                    {
                        UIGuidePanel.Instance.curWeak = WeakType.UpVeg;
                        UIGuidePanel.Instance.weakStep = 0;
                    }
                    UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.VegType, config.TaskPars + "");
                    break;
                case TaskType.UpAssist:
                    UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.AssistType, config.TaskPars + "");
                    break;
                case TaskType.GetVeg:
                    if (GuideCtro.guideData.isGuided)
                    {
                        UIGuidePanel.Instance.curWeak = WeakType.MainPlant;
                        UIGuidePanel.Instance.weakStep = 0;
                    }
                    break;
                case TaskType.ULFood:
                    UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.FoodType, config.TaskPars + "");
                    break;
                case TaskType.ULPeo:
                    // customerDic is keyed by the raw TaskPars, while vegDic and foodDic are keyed
                    // by its string form.
                    UIManager.Instance.GetBase<CustomerDatailPage>().InitData(MainPlayManager.playData.customerDic[config.TaskPars]);
                    break;
                case TaskType.ULVeg:
                    UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.vegDic[config.TaskPars + ""]);
                    break;
                // Reached by Mon, Stole and AllSpeed, which only close the popup here.
                default:
                    break;
            }
            // Runs after every case, so the popup always closes once navigation starts.
            Hide();
        });
    }

    /// <summary>
    /// Loads a task for display only; nothing else happens until a button is pressed.
    /// </summary>
    public void InitData(TaskConfig c)
    {
        config = c;
        DealData();
    }

    /// <summary>
    /// Starts a task's action directly: it loads the config, refreshes the labels, records the task
    /// id under "main_task_go" through AdControl.UMParsSave, routes by type and hides.
    /// </summary>
    public void GoDeal(TaskConfig c)
    {
        config = c;
        DealData();
        AdControl.Instance.UMParsSave("main_task_go", config.TaskId.ToString());
        TaskType type = (TaskType)config.TaskType;
        switch (type)
        {
            case TaskType.OnePropa:
                UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips(true);
                break;
            // Unlike the go button, GoDeal gives Peo its own GetSell guide hint and marks isSell.
            case TaskType.Peo:
                //主界面引导
                if (GuideCtro.guideData.isGuided)
                {
                    UIGuidePanel.Instance.curWeak = WeakType.GetSell;
                    UIGuidePanel.Instance.weakStep = 0;
                    isSell = true;
                }
                break;
            case TaskType.Propa:
                //主界面引导
                if (GuideCtro.guideData.isGuided)
                {
                    UIGuidePanel.Instance.curWeak = WeakType.MainTask;
                    UIGuidePanel.Instance.weakStep = 0;
                }
                break;
            case TaskType.UpEquip:
                // Same lookup as the go button's UpEquip case; with no matching bought entry, no
                // lock tip opens.
                var equipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(config.TaskPars);
                List<EquipBaseData> equips = MainPlayManager.playData.equipBuyDic[(EquipType)equipConfig.EquipType];
                for (int i = 0; i < equips.Count; i++)
                {
                    if (equips[i].equipId == equipConfig.Id)
                    {
                        //装备解锁引导
                        if (GuideCtro.guideData.isGuided)
                        {
                            UIGuidePanel.Instance.curWeak = WeakType.UnLockEqu;
                            UIGuidePanel.Instance.weakStep = 0;
                        }
                        UIManager.Instance.GetBase<LockTipPage>().InitData(equips[i]);
                        break;
                    }
                }
                break;
            case TaskType.UpFood:
                UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.FoodType, config.TaskPars + "");
                break;
            case TaskType.UpVeg:
                if (GuideCtro.guideData.isGuided)
                {
                    UIGuidePanel.Instance.curWeak = WeakType.UpVeg;
                    UIGuidePanel.Instance.weakStep = 0;
                }
                UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.VegType, config.TaskPars + "");
                break;
            case TaskType.UpAssist:
                UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.AssistType, config.TaskPars + "");
                break;
            case TaskType.GetVeg:
                //主界面引导
                if (GuideCtro.guideData.isGuided)
                {
                    UIGuidePanel.Instance.curWeak = WeakType.MainPlant;
                    UIGuidePanel.Instance.weakStep = 0;
                }
                break;
            case TaskType.ULFood:
                UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.FoodType, config.TaskPars + "");
                break;
            case TaskType.ULPeo:
                UIManager.Instance.GetBase<CustomerDatailPage>().InitData(MainPlayManager.playData.customerDic[config.TaskPars]);
                break;
            case TaskType.ULVeg:
                UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.vegDic[config.TaskPars + ""]);
                break;
            // Only GoDeal handles AllSpeed; it sets the Speed guide hint and mainSpeed, and only
            // while the guide is active.
            case TaskType.AllSpeed:
                if (GuideCtro.guideData.isGuided)
                {
                    UIGuidePanel.Instance.curWeak = WeakType.Speed;
                    UIGuidePanel.Instance.weakStep = 0; mainSpeed = true;
                }
                break;
        }
        // Hide also runs for types with no case, such as Mon and Stole.
        Hide();
    }

    /// <summary>
    /// Fills the reward label and icon, the description and the progress text, and sets canGet for
    /// the current config. The default parameter lets the same method serve as the ChangeMianTask
    /// handler.
    /// </summary>
    public void DealData(object o = null)
    {
        // For example, GetRew 50 shows "×50".
        monTF.text = "×" + config.GetRew;
        // Reset first, so a type with no case below leaves canGet false and goBt visible.
        canGet = false;
        if (config.RewType == 1)
        {
            costImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_qian1");
        }
        else
        {
            costImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_hongbao1");
        }
        TaskType type = (TaskType)config.TaskType;
        switch (type)
        {
            // Counter tasks compare the running count in TaskCtro.taskData.paraDic with ParsTime.
            case TaskType.OnePropa:
            case TaskType.Propa:
            case TaskType.Peo:
            case TaskType.Mon:
            case TaskType.Stole:
                desTF.text = string.Format(config.TaskDes, config.ParsTime);
                // For example, a count of 3 with ParsTime 5 shows 3/5, leaves canGet false and
                // keeps goBt visible; a count of 5 or more sets canGet.
                proTF.text = "任务进度：" + TaskCtro.taskData.paraDic[(TaskType)config.TaskType] + "/" + config.ParsTime;
                canGet = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] >= config.ParsTime;
                break;
            case TaskType.UpEquip:
                // Unlock-style tasks are binary: progress reads 1/1 once the target is unlocked
                // and 0/1 before that.
                var equipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, equipConfig.Name);
                canGet = !Helper.GetDataByList((EquipType)equipConfig.EquipType, equipConfig.Id).isLock;
                proTF.text = "任务进度：" + (canGet ? "1/1" : "0/1");
                break;
            case TaskType.UpFood:
                var foodConfig = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(config.TaskPars + "");
                // The description fills {0} with the item name and {1} with the target level.
                desTF.text = string.Format(config.TaskDes, foodConfig.Name, config.ParsTime);
                // Compares the owned food's current level with ParsTime; a missing key throws.
                canGet = MainPlayManager.playData.foodDic[config.TaskPars + ""].level >= config.ParsTime;
                proTF.text = "任务进度：" + MainPlayManager.playData.foodDic[config.TaskPars + ""].level + "/" + config.ParsTime;
                break;
            case TaskType.UpVeg:
                var vegConfig = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(config.TaskPars + "");
                desTF.text = string.Format(config.TaskDes, vegConfig.Name, config.ParsTime);
                canGet = MainPlayManager.playData.vegDic[config.TaskPars + ""].level >= config.ParsTime;
                proTF.text = "任务进度：" + MainPlayManager.playData.vegDic[config.TaskPars + ""].level + "/" + config.ParsTime;
                break;
            case TaskType.UpAssist:
                var assistanConfig = CSingleton<StaticData>.Instance.GetInfo<AssistantConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, assistanConfig.Name, config.ParsTime);
                // assistDic is keyed by the raw TaskPars, unlike the string-keyed food and veg
                // dictionaries.
                canGet = MainPlayManager.playData.assistDic[config.TaskPars].level >= config.ParsTime;
                proTF.text = "任务进度：" + MainPlayManager.playData.assistDic[config.TaskPars].level + "/" + config.ParsTime;
                break;
            case TaskType.GetVeg:
                var vegConfig2 = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(config.TaskPars + "");
                desTF.text = string.Format(config.TaskDes, vegConfig2.Name, config.ParsTime);
                // GetVeg shows the veg's name but measures progress with the GetVeg counter, not
                // with vegDic.
                canGet = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] >= config.ParsTime;
                proTF.text = "任务进度：" + TaskCtro.taskData.paraDic[(TaskType)config.TaskType] + "/" + config.ParsTime;
                break;
            case TaskType.ULFood:
                var foodConfig2 = CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(config.TaskPars + "");
                desTF.text = string.Format(config.TaskDes, foodConfig2.Name);
                canGet = !MainPlayManager.playData.foodDic[config.TaskPars + ""].isLock;
                proTF.text = "任务进度：" + (canGet ? "1/1" : "0/1");
                break;
            case TaskType.ULPeo:
                var peoConfig = CSingleton<StaticData>.Instance.GetInfo<CustomerConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, peoConfig.Name);
                canGet = !MainPlayManager.playData.customerDic[config.TaskPars].isLock;
                proTF.text = "任务进度：" + (canGet ? "1/1" : "0/1");
                break;
            case TaskType.ULVeg:
                var vegConfig3 = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(config.TaskPars + "");
                desTF.text = string.Format(config.TaskDes, vegConfig3.Name);
                canGet = !MainPlayManager.playData.vegDic[config.TaskPars + ""].isLock;
                proTF.text = "任务进度：" + (canGet ? "1/1" : "0/1");
                break;
        }
        // The go button shows only while the goal is unmet.
        goBt.gameObject.SetActive(!canGet);
    }
}
