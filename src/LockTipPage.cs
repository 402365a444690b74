/*
 * Drives one popup that explains and acts on a lockable item: equipment, a vegetable plot, an
 * assistant or a vegetable. Each InitData overload stores its data, sets pageType and calls
 * UpdataUI. UpdataUI clears the reward and condition grids and lets the matching Updata method
 * rebuild them from StaticData configs and the player's coin. That method also wires getButton to
 * a click handler, after which the page is shown and its layout rebuilt at frame end. The handlers
 * change MainPlayManager.playData and scene objects, charge coin through AddRew with a negative
 * gold amount, and hide the page.
 */
using DG.Tweening;
using EasyExcelGenerated;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;


public class LockTipPage : UIBase
{
    public Button closeBtn;


    public Image iconImage;

    public Spine.Unity.SkeletonGraphic assitImg;

    public Text nameText;

    public Text detailText;

    /// <summary>
    /// The prize and condition sections each have a title text and a grid. Rows are spawned into
    /// the grids from the two prefabs and removed again by ClearUI.
    /// </summary>
    public Transform lockPrizeTran;

    public Text lockPrizeTitle;

    public Transform lockPrizeGridTran;

    public LockPrizeItem lockPrizeItemPrefab;

    public Transform lockConditionTran;

    public Text lockConditionTitle;

    public Transform locakConditionGridTran;

    public LockConditionItem lockConditionItemPrefab;

    public Button getButton;

    /// <summary>
    /// These are overlays on getButton. useImage marks an item that can be equipped now.
    /// canGetImage marks an unlock, hire, upgrade or plant offered as available.
    /// </summary>
    public GameObject useImage;
    public GameObject canGetImage;
    public Text btnText;

    public Text tipText;

    public Button shortEmployBtn;
    /// <summary>
    /// The layout forced to recalculate after every refresh.
    /// </summary>
    public VerticalLayoutGroup detailLayout;

    /// <summary>
    /// Supplies plain text rows for the assistant ability lines.
    /// </summary>
    public Text textPrefab;

    public Transform iconBG;
    /// <summary>
    /// shiImg and mon sit beside the price. ClearUI resets them to the coin state, and the
    /// equipment view swaps to shiImg when a config has IsVedio set to 1.
    /// </summary>
    public GameObject shiImg;

    public Image mon;
    /// <summary>
    /// Selects which Updata method and which click branches run. VegPlotTips reuses the equipment
    /// layout and code path.
    /// </summary>
    private enum LockPageType
    {
        EquipTips,
        AssistTips,
        VegTips,
        VegPlotTips,
    }

    LockPageType pageType;


    /// <summary>
    /// Only the field that matches the current pageType is read. Fields set by earlier InitData
    /// calls keep their old values.
    /// </summary>
    EquipBaseData equipBaseData;

    AssistData assistData;

    VegData vegData;

    // Use this for initialization
    private void Start()
    {
        closeBtn.onClick.AddListener(() => {
            CSingleton<AudioManager>.Instance.BtClick();    
            base.Hide();
        });

        shortEmployBtn.onClick.AddListener(OnShortEmployClick);

    }

    public void InitData(EquipBaseData data)
    {
        equipBaseData = data;
        pageType = LockPageType.EquipTips;
        UpdataUI();
    }

    public void InitData(AssistData data)
    {
        assistData = data;
        pageType = LockPageType.AssistTips;
        UpdataUI();
    }

    public void InitData(VegData data)
    {
        vegData = data;
        pageType = LockPageType.VegTips;
        UpdataUI();
    }

    public void InitData(VegPlotData data)
    {
        // The plot data is held in equipBaseData, so the equipment path can read equipType and
        // isLock from it. pageType is what keeps plots apart from real equipment.
        equipBaseData = data;
        pageType = LockPageType.VegPlotTips;
        UpdataUI();
    }

    private void ClearUI()
    {
        // Children named Title are kept, so each grid keeps its header. Unity carries out Destroy
        // at the end of the frame, so childCount and the child indexes stay stable during these
        // loops.
        for (int i = 0; i < lockPrizeGridTran.childCount; i++)
        {
            if (lockPrizeGridTran.GetChild(i).name != "Title")
            {
                Destroy(lockPrizeGridTran.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < locakConditionGridTran.childCount; i++)
        {
            if (locakConditionGridTran.GetChild(i).name != "Title")
            {
                Destroy(locakConditionGridTran.GetChild(i).gameObject);
            }
        }
        // Listeners are removed and the button is disabled here, so each Updata method has to opt
        // in to an action. A page whose config lookup fails therefore stays inert.
        getButton.onClick.RemoveAllListeners();
        getButton.interactable = false;
        useImage.SetActive(false);
        canGetImage.SetActive(false);
        shortEmployBtn.gameObject.SetActive(false);
        tipText.text = "";
        detailText.text = "";
        lockConditionTran.gameObject.SetActive(false);
        // Undoes the shift to x -143 that UpdateAssistTips applies to the icon background.
        iconBG.localPosition = new Vector3(0, 214f, 0);
        // The price shows with the coin; an unlocked facility hides it and an ad unlock swaps it
        // for the video icon.
        mon.enabled = true;
        shiImg.SetActive(false);
        mon.gameObject.SetActive(true);
    }

    public void UpdataUI()
    {
        // The sprite icon and the Spine view are reset first, because only UpdateAssistTips
        // switches to the Spine graphic.
        iconImage.gameObject.SetActive(true);
        assitImg.gameObject.SetActive(false);
        ClearUI();
        switch (pageType)
        {
            case LockPageType.EquipTips:
                UpdataEquipTips();
                break;

            case LockPageType.AssistTips:
                UpdateAssistTips();
                break;

            case LockPageType.VegTips:
                UpdataVegTips();
                break;

            // Plots go through the equipment method, which checks pageType itself to pick the
            // config.
            case LockPageType.VegPlotTips:
                UpdataEquipTips();
                break;
        }
        Show();

        // Waits for the end of the frame, so that destroyed rows are gone and new text sizes are
        // applied before the detail layout is forced to rebuild.
        StartCoroutine(RebuilderLayout());
    }

    IEnumerator RebuilderLayout()
    {
        yield return new WaitForEndOfFrame();
        LayoutRebuilder.ForceRebuildLayoutImmediate(detailLayout.transform as RectTransform);
    }

    private void UpdataEquipTips()
    {
        EquipConfig euqipConfig;
        // Plots use the first config listed for their equipType in equipTypeDic rather than
        // equipBaseData.equipId. All other items use their own equipId.
        if (pageType == LockPageType.VegPlotTips)
        {
            int equipId = CSingleton<StaticData>.Instance.equipTypeDic[(int)equipBaseData.equipType][0].Id;

            euqipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(equipId);
        }
        else
        {
            euqipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(equipBaseData.equipId);
        }
     
        nameText.text =euqipConfig.Name;
        iconImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, euqipConfig.EquipIcon_img);
        iconImage.SetNativeSize();

        lockPrizeTitle.text = "解锁奖励"; 
        lockConditionTitle.text = "解锁条件";

        mon.enabled=true;
        shiImg.SetActive(false);
        mon.gameObject.SetActive(true);
        //生成解锁奖励
        for (int i = 0; i < euqipConfig.UpKey.Length; i++)
        {
            // UpKey and UpPar are parallel arrays, where entry i gives a LockUpType and its
            // amount. For example, UpKey [Star] with UpPar [2] adds one row reading +2 beside the
            // star icon.
            GameObject.Instantiate(lockPrizeItemPrefab, lockPrizeGridTran).Init((LockUpType)euqipConfig.UpKey[i], euqipConfig.UpPar[i]);
        }


        // A locked item shows its conditions and a price. An unlocked item offers to equip it.
        if (equipBaseData.isLock)
        {
            bool isLockCondition = false;
            for (int i = 0; i < euqipConfig.LockCond.Length; i++)
            {

                // LockCond and LockCondNum are also parallel arrays. Any condition row whose Init
                // returns true puts the page into the blocked state below.
                if (GameObject.Instantiate(lockConditionItemPrefab, locakConditionGridTran).Init((LockType)euqipConfig.LockCond[i], euqipConfig.LockCondNum[i]))
                {
                    isLockCondition = true;
                }
            }
            if (isLockCondition)
            {
                //锁定状态显示
                lockConditionTran.gameObject.SetActive(true);
                tipText.text = "未满足解锁条件";
                getButton.interactable = true;
                // In the blocked state the button still responds, but only when coin is below
                // CostNum. Video items then send the player to EquipPage, other items open the
                // lack-of-money popup, and the page hides. With enough coin the click does
                // nothing.
                getButton.onClick.AddListener(() => {
                    if (MainPlayManager.playData.coin < euqipConfig.CostNum)
                    {
                        if(euqipConfig.IsVedio==1)
                        {

                            TipScript.mThis.ShowTip("解锁设施可以提升星级", null, false);
                            UIManager.Instance.GetBase<EquipPage>().ShowEquip();
                        }
                        else
                        {
                            TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(euqipConfig.CostNum), null, false);
                            UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();

                        }
                        Hide();
                    }

                });

            }
            else
            {
                //可以解锁状态显示
                getButton.interactable = true;
                // With the conditions met, the click goes to OnUnlockClick. The overlay shows for
                // video items whatever the coin, and for other items only when coin covers
                // CostNum.
                getButton.onClick.AddListener(OnUnlockClick);
                if(euqipConfig.IsVedio==1)
                {
                    canGetImage.SetActive(true);

                }
                else if (MainPlayManager.playData.coin >= euqipConfig.CostNum)
                {
                    canGetImage.SetActive(true);
                }

                tipText.text = "";


            }
            // The price text is set in both locked states. For video items the coin icon is then
            // swapped for shiImg.
            btnText.text =ExtensionScript.ConvertMoney(euqipConfig.CostNum) ;
            if (euqipConfig.IsVedio==1)
            {
                shiImg.SetActive(true);
                mon.gameObject.SetActive(false);

            }
        }
        else
        {
            // In the unlocked state the coin icon is disabled and the button equips the item.
            mon.enabled = false;
            lockConditionTran.gameObject.SetActive(false);
            btnText.text = "使用";
            getButton.onClick.AddListener(OnUseClick);
            bool useIsEnable = true;
            // Enum names that contain Veg are tracked in plotDic and the rest in equipDic. Both
            // lookups index the dictionary directly, so the equipType must already be a key. Use
            // is disabled when that slot already holds this equipId.
            if (equipBaseData.equipType.ToString().Contains("Veg"))
            {
                if (MainPlayManager.playData.plotDic[equipBaseData.equipType].equipId == equipBaseData.equipId)
                {
                    useIsEnable = false;
                }
            }
            else
            {
                if (MainPlayManager.playData.equipDic[equipBaseData.equipType].equipId == equipBaseData.equipId)
                {
                    useIsEnable = false;
                }
            }
            useImage.SetActive(useIsEnable);

            getButton.interactable = useIsEnable;

        }

    }
    private void UpdateAssistTips()
    {

        // UpAssisConfig rows are keyed by id and level joined with an underscore, so id 3 at level
        // 2 gives "3_2". A missing row returns here and leaves the cleared, inert page.
        string key = assistData.id + "_" + assistData.level;

        UpAssisConfig upconfig = CSingleton<StaticData>.Instance.GetInfo<UpAssisConfig>(key);
        if (upconfig == null)
        {
            return;
        }
        AssistantConfig assistConfig = CSingleton<StaticData>.Instance.GetInfo<AssistantConfig>(assistData.id);

        nameText.text = assistConfig.Name;
        iconImage.gameObject.SetActive(false);
        // Assistants are shown as a Spine graphic loaded by name instead of a sprite. The icon
        // background moves left for this view.
        ChangeDataAsset(assistConfig.UiImg);

        assitImg.gameObject.SetActive(true);
        iconBG.localPosition = new Vector3(-143f, 214f, 0);
        detailText.text = assistConfig.Des;
        // The abilities of the current level are listed in the reward grid in both the locked and
        // unlocked states.
        CreateAssistantDes(upconfig, lockPrizeGridTran);
        if (assistData.isLock)
        {
            //未解锁状态
            lockPrizeTitle.text = "解锁奖励";
            lockConditionTitle.text = "解锁条件";
            //显示解锁条件
            bool isLockCondition = false;
            for (int i = 0; i < assistConfig.LockCond.Length; i++)
            {

                if (GameObject.Instantiate(lockConditionItemPrefab, locakConditionGridTran).Init((LockType)assistConfig.LockCond[i], assistConfig.LockCondNum[i]))
                {
                    isLockCondition = true;
                }
            }
            if (isLockCondition)
            {
                lockConditionTran.gameObject.SetActive(true);
                tipText.text = "未满足解锁条件";
            }
            else
            {
                // Hiring is wired up only when coin covers UpCostMon. Otherwise the button stays
                // disabled with no listener.
                if (MainPlayManager.playData.coin >= upconfig.UpCostMon)
                {
                    getButton.interactable = true;
                    getButton.onClick.AddListener(OnUnlockClick);
                    canGetImage.SetActive(true);
                }
                tipText.text = "招聘";
            }
            //判断是否已经加钟
            if (!CSingleton<GameManager>.Instance.assistShortEmploy[assistData.id])
            {
                // The part-time option appears until assistShortEmploy is set for this id, which
                // ShortEmployCallback does. The flag is indexed directly by assistant id.
                shortEmployBtn.gameObject.SetActive(true);
            }
            btnText.text = ExtensionScript.ConvertMoney(upconfig.UpCostMon);
        }
        else
        {
            //已解锁状态
            lockPrizeTitle.text = "当前奖励";
            lockConditionTitle.text = "涨新奖励";
            //判断是否可以升级
            var nextkey = assistData.id + "_" + (assistData.level + 1);
            var nextUpconfig = CSingleton<StaticData>.Instance.GetInfo<UpAssisConfig>(nextkey);
            if (nextUpconfig == null)
            {
                //不能升级
                tipText.text = "不能升级!!!!";
                btnText.text = "!!!!!";
                return;

            }
            CreateAssistantDes(nextUpconfig, locakConditionGridTran);
            lockConditionTran.gameObject.SetActive(true);
            // The upgrade price is the current level's UpCostMon, the same value that
            // OnUpAssistantClick checks and deducts.
            if (upconfig.UpCostMon <= MainPlayManager.playData.coin)
            {
                tipText.text = "升级";
                getButton.interactable = true;
                canGetImage.SetActive(true);
                getButton.onClick.AddListener(OnUpAssistantClick);
            }

            btnText.text = btnText.text = ExtensionScript.ConvertMoney(upconfig.UpCostMon);

        }
    }

    /// <summary>
    /// 生成助手奖励显示
    /// </summary>
    /// <param name="upConfig"></param>
    /// <param name="parent"></param>
    private void CreateAssistantDes(UpAssisConfig upConfig, Transform parent)
    {

        //小皮显示
        if (upConfig.AssistId == (int)AssistType.XiaoPi)
        {
            //金币奖励
            GameObject.Instantiate(lockPrizeItemPrefab, parent).Init(LockUpType.CoinNum, upConfig.FunNum);

        }
        // Each assistant id adds its own row. XiaoPi gets a coin reward item built from FunNum,
        // and the others get a text line built from FunTimes or FunNum plus RestTimes. An id that
        // matches none of these adds nothing.
        if (upConfig.AssistId == (int)AssistType.Bell)
        {
            //铃铛
            GameObject.Instantiate(textPrefab, parent).text = string.Format("收取金币，持续{0}秒，需要休息{1}秒钟", upConfig.FunTimes, upConfig.RestTimes);

        }
        // The cat row uses FunNum as a customer count, so FunNum 5 with RestTimes 30 reads as five
        // customers, then 30 seconds of rest.
        if (upConfig.AssistId == (int)AssistType.Cat)
        {
            //咪咪
            GameObject.Instantiate(textPrefab, parent).text = string.Format("招揽{0}个顾客，需要休息{1}秒钟", upConfig.FunNum, upConfig.RestTimes);
        }
        if (upConfig.AssistId == (int)AssistType.Clean)
        {
            //姆姆
            GameObject.Instantiate(textPrefab, parent).text = string.Format("打扫垃圾，持续{0}秒，需要休息{1}秒钟", upConfig.FunTimes, upConfig.RestTimes);

        }
        if (upConfig.AssistId == (int)AssistType.Waiter)
        {
            //喔喔
            GameObject.Instantiate(textPrefab, parent).text = string.Format("服务客人，持续{0}秒，需要休息{1}秒钟", upConfig.FunTimes, upConfig.RestTimes);




        }
    }
    private void UpdataVegTips()
    {
        // The grow-time row comes straight from VegConfig, before the level lookup, so it shows
        // even when the level row is missing.
        VegConfig vegConfig = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(vegData.vegId);
        nameText.text = vegConfig.Name;
        iconImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Veg, vegConfig.VegIcon_img);
        iconImage.SetNativeSize();
        shiImg.SetActive(false);
        mon.gameObject.SetActive(true);
        //生成解锁奖励
        GameObject.Instantiate(lockPrizeItemPrefab, lockPrizeGridTran).Init(LockUpType.GrowUpTime, vegConfig.MatureTime);



        // Veg level rows use the same key scheme as assistants: vegId and level joined with an
        // underscore.
        string key = vegData.vegId + "_" + vegData.level;

        UpVegConfig upconfig = CSingleton<StaticData>.Instance.GetInfo<UpVegConfig>(key);
        // This return happens before any listener is added, so the button stays disabled.
        if (upconfig == null)
        {
            return;
        }
        // The harvest count is UpPro times ReceiveGood, so UpPro 2 and ReceiveGood 3 show 6.
        GameObject.Instantiate(lockPrizeItemPrefab, lockPrizeGridTran).Init(LockUpType.PickNum, upconfig.UpPro * vegConfig.ReceiveGood);
        if (vegData.isLock)
        {
            // In the locked state, LockCondition serves as the coin price, and the overlay shows
            // only when coin reaches it. The button is enabled in both states.
            lockConditionTran.gameObject.SetActive(false);
            getButton.interactable = true;
            canGetImage.SetActive(MainPlayManager.playData.coin >= vegConfig.LockCondition);
            btnText.text =ExtensionScript.ConvertMoney( vegConfig.LockCondition);

        }
        else
        {

            // In the unlocked state the shown price is PlantCost and the overlay always shows.
            getButton.interactable = true;
            canGetImage.SetActive(true);
            btnText.text =ExtensionScript.ConvertMoney( vegConfig.PlantCost);
        }


        // Both states plant through OnPlantClick, which does no coin check of its own.
        getButton.onClick.AddListener(OnPlantClick);
    }

    private void OnUseClick()
    {
        // Only EquipTips does anything here, so calls from the plot and assistant unlock paths
        // change nothing. The save, the star broadcast and Hide run only for equipment.
        if (pageType == LockPageType.EquipTips)
        {
            if (equipBaseData != null)
            {
                var equipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(equipBaseData.equipId);
                // The type comes from the config of equipBaseData.equipId, and the Veg and Table
                // tests match on the enum name.
                if (((EquipType)equipConfig.EquipType).ToString().Contains("Veg"))
                {
                    MainPlayManager.playData.plotDic[(EquipType)equipConfig.EquipType].equipId = equipBaseData.equipId;
                    // A locked plot is opened with ExtendVegPlot before isLock is cleared. A plot
                    // that is already open has its VegPlotScript re-initialised with the new
                    // equipId.
                    if (MainPlayManager.playData.plotDic[(EquipType)equipConfig.EquipType].isLock)
                    {
                        //解锁新的专属地块
                        CSingleton<GameManager>.Instance.ExtendVegPlot(equipBaseData.equipType);

                        MainPlayManager.playData.plotDic[(EquipType)equipConfig.EquipType].isLock = false;
                        TipScript.mThis.ShowTip("解锁成功", null, false);
                    }
                    else
                    {
                        (CSingleton<GameManager>.Instance.equipDic[(EquipType)equipConfig.EquipType] as VegPlotScript).Init(MainPlayManager.playData.plotDic[(EquipType)equipConfig.EquipType]);
                        TipScript.mThis.ShowTip("替换成功", null, false);
                    }

                }
                else
                {
                    if (((EquipType)equipConfig.EquipType).ToString().Contains("Table"))
                    {

                        // The tip is chosen from isLock before the flag is cleared, so it tells a
                        // first unlock apart from a replacement.
                        TipScript.mThis.ShowTip(MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType].isLock ? "解锁成功" : "替换成功", null, false);

                        MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType].equipId = equipBaseData.equipId;
                        MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType].isLock = false;
                        (CSingleton<GameManager>.Instance.equipDic[(EquipType)equipConfig.EquipType] as DeskItemScript).Init(MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType]);
                        // Once the desk has been rebuilt, customers are sent to desks.
                        CustomerManager.Instance.ForCustomerToDesk();
                    }
                    else
                    {
                        TipScript.mThis.ShowTip(MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType].isLock ? "解锁成功" : "替换成功", null, false);

                        MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType].equipId = equipBaseData.equipId;
                        MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType].isLock = false;
                      

                        // While the guide is unfinished, re-initialising the equipment is deferred
                        // to a guide panel callback. Otherwise it happens at once.
                        if(!GuideCtro.guideData.isGuided)
                        {
                            
                                UIGuidePanel.Instance.AddCallBack(() =>
                                {
                                    (CSingleton<GameManager>.Instance.equipDic[(EquipType)equipConfig.EquipType] as EquipItemScript).Init(MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType], true);
                                });
                            
                        }
                        else
                        {
                            (CSingleton<GameManager>.Instance.equipDic[(EquipType)equipConfig.EquipType] as EquipItemScript).Init(MainPlayManager.playData.equipDic[(EquipType)equipConfig.EquipType], true);

                        }



                    }
                }
            }

            // Saves after any change to plotDic or equipDic, then refreshes the star displays.
            MainPlayManager.SavePlayData();

            EventSystem.Broadcast(EventType.UpdataStarValue);

            Hide();
        }
    }

    private void OnUnlockClick()
    {
        if (pageType == LockPageType.EquipTips)
        {
            if (equipBaseData != null)
            {
                var equipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(equipBaseData.equipId);
                // Video items unlock inside the rewarded-ad callback with no coin charge. Paid
                // items follow the same steps after deducting coin: mark unlocked, grant the
                // reward from GetUnLockRew, count the UpEquip task, hide, then equip through
                // OnUseClick.
                if (equipConfig.IsVedio==1)
                {
                    AdControl.Instance.ShowRwAd("kjtd_video", delegate {
                        CSingleton<AudioManager>.Instance.Play("Pay_Success");
                        equipBaseData.isLock = false;
                        CSingleton<MainPlayManager>.Instance.AddRew(GetUnLockRew(equipConfig));
                        EventSystem.Broadcast(EventType.UpdataStarValue);
                        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.UpEquip);
                        Hide();
                        UIGuidePanel.Instance.TopBtDeal();
                        OnUseClick();
                        AdControl.Instance.UMParsSave("facility_unlock", equipConfig.EquipType + "_" + equipConfig.Id);     
                    });
                }
                else
                {
                    if (equipConfig.CostNum <= MainPlayManager.playData.coin)
                    {

                        CSingleton<AudioManager>.Instance.Play("Pay_Success");
                        equipBaseData.isLock = false;
                        // Coin is spent by adding the negated CostNum, so a cost of 500 adds -500
                        // gold.
                        CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, -equipConfig.CostNum));
                        CSingleton<MainPlayManager>.Instance.AddRew(GetUnLockRew(equipConfig));
                        EventSystem.Broadcast(EventType.UpdataStarValue);
                        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.UpEquip);
                        Hide();
                        UIGuidePanel.Instance.TopBtDeal();
                        OnUseClick();
                        AdControl.Instance.UMParsSave("facility_unlock", equipConfig.EquipType + "_" + equipConfig.Id);
                    }
                    else
                    {
                        Debug.Log("钱不够不能解锁");
                        UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
                        TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(equipConfig.CostNum), null, false);
                    }
                }
                // ShowTask runs right after the branch. On the video path that is after the ad is
                // requested, not inside its callback.
                CSingleton<TaskCtro>.Instance.ShowTask();
            }
        }
        // This if is separate from the EquipTips check above, and the AssistTips branch hangs off
        // it as its else.
        if (pageType == LockPageType.VegPlotTips)
        {
            if (equipBaseData != null)
            {
                // This is the same first-config lookup as in UpdataEquipTips, so the id, cost and
                // video flag all come from the type's first listed equipment.
                int equipId = CSingleton<StaticData>.Instance.equipTypeDic[(int)equipBaseData.equipType][0].Id;

                var equipConfig = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(equipId);
                if (equipConfig.IsVedio==1)
                {
                    AdControl.Instance.ShowRwAd("kjtd_video",delegate {
                        AdControl.Instance.UMDaySave("land_unlock", (equipConfig.EquipType - 2) + "");
                        CSingleton<AudioManager>.Instance.Play("Pay_Success");
                        equipBaseData.isLock = false;
                        // Both the plot flag and the matching entry from Helper.GetDataByList are
                        // cleared. A null entry is skipped.
                        var a = Helper.GetDataByList(equipBaseData.equipType, equipId);
                        if (a != null)
                        {
                            a.isLock = false;
                        }
                        CSingleton<MainPlayManager>.Instance.AddRew(GetUnLockRew(equipConfig));
                        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.UpEquip);
                        //解锁新的专属地块
                        CSingleton<GameManager>.Instance.ExtendVegPlot(equipBaseData.equipType);
                        // The plot path saves here itself, because OnUseClick saves only on
                        // EquipTips pages. It also counts one VegPlotCount achievement.
                        MainPlayManager.SavePlayData();
                        Hide();
                        OnUseClick();
                        AdControl.Instance.UMParsSave("facility_unlock", equipConfig.EquipType + "_" + equipConfig.Id);
                        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave( AchiType.VegPlotCount,1,true);

                    });
                }
                else
                {
                    if (equipConfig.CostNum <= MainPlayManager.playData.coin)
                    {
                        CSingleton<AudioManager>.Instance.Play("Pay_Success");
                        equipBaseData.isLock = false;
                        var a = Helper.GetDataByList(equipBaseData.equipType, equipId);
                        if (a != null)
                        {
                            a.isLock = false;
                        }
                        CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, -equipConfig.CostNum));
                        CSingleton<MainPlayManager>.Instance.AddRew(GetUnLockRew(equipConfig));
                        //解锁新的专属地块
                        CSingleton<GameManager>.Instance.ExtendVegPlot(equipBaseData.equipType);
                        MainPlayManager.SavePlayData();
                        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.UpEquip);
                        Hide();
                        OnUseClick();
                        AdControl.Instance.UMParsSave("facility_unlock", equipConfig.EquipType + "_" + equipConfig.Id);
                        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.VegPlotCount, 1, true);
                    }
                    else
                    {
                        Debug.Log("钱不够不能解锁");
                        UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
                        TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(equipConfig.CostNum), null, false);
                    }
                }
                CSingleton<TaskCtro>.Instance.ShowTask();
            }
        }
        else if (pageType == LockPageType.AssistTips)
        {
            if (assistData != null)
            {
                if (assistData == null || pageType != LockPageType.AssistTips)
                {
                    return;
                }
                string key = assistData.id + "_" + assistData.level;
                UpAssisConfig config = CSingleton<StaticData>.Instance.GetInfo<UpAssisConfig>(key);
                if (config == null)
                {
                    return;
                }
                if (config.UpCostMon <= MainPlayManager.playData.coin)
                {
                    CSingleton<AudioManager>.Instance.Play("Pay_Success");
                    assistData.isLock = false;
                    // Unlocking sets the assistant working for FunTimes seconds of game time and
                    // hands it to AutoSwitch. XiaoPi appears through XiaoPiCtro, and every other
                    // assistant is spawned on the grid.
                    assistData.workState = true;
                    assistData.nextStateTime = GameClock.GetGameTime.AddSeconds(config.FunTimes);
                    CSingleton<GameManager>.Instance.AutoSwitch(assistData);
                    if (assistData.id == (int)AssistType.XiaoPi)
                    {
                        XiaoPiCtro.Instance.Show(true);
                    }
                    else
                    {
                        GridManager.Instance.CreateAssist((AssistType)assistData.id);
                    }

                    // The hire cost is the current level's UpCostMon. The OnUseClick call below
                    // does nothing on an assistant page.
                    CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, -config.UpCostMon));
                    EventSystem.Broadcast(EventType.UpdataStarValue);
                    CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.UpAssist);
                    Hide();

                    OnUseClick();
                }
                else
                {

                    // Too little coin only opens the lack-of-money popup, and the page stays open.
                    Debug.Log("钱不够不能解锁");
                    UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
                }

            }
        }
    }

    void OnUpAssistantClick()
    {
        if (assistData == null || pageType != LockPageType.AssistTips)
        {
            return;
        }
        string key = assistData.id + "_" + assistData.level;
        UpAssisConfig config = CSingleton<StaticData>.Instance.GetInfo<UpAssisConfig>(key);
        if (config == null)
        {
            return;
        }
        // The price is read from the current level's row before level is raised. For example,
        // level 2 pays the UpCostMon of "id_2" and becomes level 3. Only the level and the coin
        // change here.
        if (config.UpCostMon <= MainPlayManager.playData.coin)
        {
            assistData.level++;
            CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, -config.UpCostMon));
            EventSystem.Broadcast(EventType.UpdataStarValue);
            CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.UpAssist);
            Hide();
        }
        else
        {
            Debug.Log("不能升级");
        }
    }

    void OnPlantClick()
    {
        if (vegData == null || pageType != LockPageType.VegTips)
        {
            return;
        }
        // PlantSeed receives vegData as shown, whether it is locked or not.
        CSingleton<GameManager>.Instance.PlantSeed(vegData);
        Hide();
    }

    #region 零工模式

    void OnShortEmployClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        ShortEmployCallback();
    }

    void ShortEmployCallback()
    {
        // A part-time hire sets this flag, so UpdateAssistTips stops offering the button. It
        // spawns the assistant as a hire does and sets it working for HireTimes seconds. isLock,
        // level and coin are left unchanged.
        CSingleton<GameManager>.Instance.assistShortEmploy[assistData.id] = true;
        //创建固定工作状态的助手
        if (assistData.id == (int)AssistType.XiaoPi)
        {
            XiaoPiCtro.Instance.Show(true);
        }
        else
        {
            GridManager.Instance.CreateAssist((AssistType)assistData.id);
        }
        EventSystem.Broadcast(EventType.UpdataStarValue);

        assistData.workState = true;
        //计算下次转变时间
        AssistantConfig assistConfig = CSingleton<StaticData>.Instance.GetInfo<AssistantConfig>(assistData.id);
        // For example, a HireTimes of 60 puts the next state change one minute of game time from
        // now.
        assistData.nextStateTime = GameClock.GetGameTime.AddSeconds(assistConfig.HireTimes);
        CSingleton<GameManager>.Instance.AutoSwitch(assistData);
        Hide();
    }

    #endregion

    public override void Hide()
    {
        // When the guide is finished and its current weak hint is UnLockEqu, that hint is cleared
        // as the page closes. The close button bypasses this step by calling base.Hide.
        if (GuideCtro.guideData.isGuided)
        {
            if (UIGuidePanel.Instance.curWeak == WeakType.UnLockEqu)
            {
                UIGuidePanel.Instance.curWeak = WeakType.None;
            }
        }
        base.Hide();
    }

    bool ChangeDataAsset(string assetName)
    {
        // Loads Spine data by name from Resources under Assist. On a miss it returns false and the
        // previous skeleton stays assigned.
        Spine.Unity.SkeletonDataAsset data = Resources.Load<Spine.Unity.SkeletonDataAsset>("Assist/" + assetName);
        if (data != null)
        {
            assitImg.skeletonDataAsset = data;
            assitImg.Initialize(true);
            assitImg.initialSkinName = "default";

            return true;
        }
        return false;
    }

    public RewData GetUnLockRew(EquipConfig equip)
    {
        // Returns the first Star entry among the UpKey and UpPar pairs as a Star reward. For
        // example, UpKey [WarehoresCapacity, Star] with UpPar [50, 2] yields Star 2. With no Star
        // entry it returns null, and the unlock paths pass that to AddRew unchanged.
        for (int i = 0; i < equip.UpKey.Length; i++)
        {
            if (equip.UpKey[i] == (int)LockUpType.Star)
            {
                return new RewData(RewType.Star, equip.UpPar[i]);

            }

        }
        return null;
    }
}
