/*
 * Shows one dish's upgrade row and performs the upgrade. Init reads the dish's current and next
 * level configs and builds the produce-cost line. It then shows the upgrade button when both
 * produce and gold suffice, and otherwise lockBt2, which explains the shortfall. The upgrade
 * handler spends produce and gold, raises the level and saves. It then broadcasts
 * VegNumRefreshData so the listening page rebuilds its produce and dish rows, this one included.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class FoodUpItem : MonoBehaviour
{
    /// UI引用
    public Image vegIcon;
    public Text vegName;
    public Text detailText;
    public Text levelText;
    public Button upLevelBtn;
    public Text upLevelCost;
    public Text unlockCondition;
    public GameObject lockGO;
    public Transform vegCostPrefab;
    public Transform vegCostGrid;
    public GameObject mask;
    public ParticleSystem par;
    public Button lockBt;
    public Button lockBt2;

    public FoodData data;


    /// <summary>
    /// upConfig is the current level's row and holds the cost of reaching the next level;
    /// nextUpConfig only decides whether a next level exists.
    /// </summary>
    EasyExcelGenerated.UpFoodConfig upConfig;
    EasyExcelGenerated.FoodConfig config;
    EasyExcelGenerated.UpFoodConfig nextUpConfig;
    void Awake()
    {
        // Reached only when Init found enough produce and gold, because the button is hidden
        // otherwise; the costs come from the current level's row.
        upLevelBtn.onClick.AddListener(() =>
        {
            if (GuideCtro.guideData.isGuided == true  &&  MonoSingleton<UIGuidePanel>.Instance.curWeak == WeakType.UpFood)
            {
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.None;
                MonoSingleton<UIGuidePanel>.Instance.ResetPar();
            }
            AudioManager.Instance.BtClick();
            par.Play();
            var f = MainPlayManager.playData.foodDic[data.foodId];
            MainPlayManager.playData.vegDic[config.CostVeg[0]].vegNum -= upConfig.UpCostVeg;
            f.level++;
            AdControl.Instance.UMParsSave("level_dishes", f.foodId + "_" + f.level);
            // Gold is spent by adding a negative gold reward.
            MainPlayManager.Instance.AddRew(new RewData(RewType.Gold, -upConfig.UpCostMon));
            EventSystem.Broadcast(EventEnum.VegNumRefreshData);
            TaskCtro.Instance.AddMainTaskTimes(TaskType.UpFood,1);
            MainPlayManager.playData.upFoodTimes++;
            // Every UPFOOD_MAX-th upgrade (the first global value) resets the counter and opens
            // RedPage; with a value of 5, the fifth upgrade triggers it.
            if (MainPlayManager.playData.upFoodTimes >=
                StaticData.Instance.GetGlobal("UPFOOD_MAX")[0])
            {
                MainPlayManager.playData.upFoodTimes = 0;
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.UpFood, new FoodData(config.Id, 0, false));
            }
            MainPlayManager.SavePlayData();

        });        
        lockBt.onClick.AddListener(() =>
        {
            var f = StaticData.Instance.GetInfo<EasyExcelGenerated.FoodConfig>(data.foodId);
            // Opens the unlock tip for the produce this dish is made from.
            UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.vegDic[f.VegId]);                       
        });

        lockBt2.onClick.AddListener(() =>
        {
            var f = StaticData.Instance.GetInfo<EasyExcelGenerated.FoodConfig>(data.foodId);
            var v = StaticData.Instance.GetInfo<EasyExcelGenerated.VegConfig>(f.VegId);
            // A produce shortfall is reported first; gold is checked only when there is enough
            // produce.
            if(MainPlayManager.playData.vegDic[f.VegId].vegNum < upConfig.UpCostVeg)
            {
                TipScript.mThis.ShowTipTwo(v.Name + "不足,请前往菜地种植" + v.Name + "!");
                return;
            }
            if (MainPlayManager.playData.coin < upConfig.UpCostMon)
            {
                UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips(false);
                TipScript.mThis.ShowTip("金钱不足 需要金币： " + upConfig.UpCostMon.ConvertMoney());                 
            }
        });
    }
    //初始化
    //型号     
    public void Init(FoodData v)
    {
        data = v;
        config = StaticData.Instance.GetInfo<EasyExcelGenerated.FoodConfig>(data.foodId);
        vegName.text = config.Name;
        vegIcon.sprite = AtlasManager.Instance.GetSprite(AtlasType.Food, config.FoodIcon);
        levelText.text = string.Format("Lv:{0}", data.level);
        lockGO.SetActive(false);
        upLevelBtn.gameObject.SetActive(false);
        lockBt2.gameObject.SetActive(false);
        mask.SetActive(true);
        // Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
        // and every old cost row is removed.
        for (int i = 0; i < vegCostGrid.childCount; i++)
            Destroy(vegCostGrid.GetChild(i).gameObject);

        //解锁情况判断
        if (data.isLock)
        {
            lockGO.SetActive(true);
            unlockCondition.text = "暂未解锁";
            return;
        }
        //是否满级
        var key = data.foodId + "_" + data.level;
        // Level rows are keyed "foodId_level"; dish 12 at level 3 reads "12_3" and "12_4". A
        // missing current row stops here, and a missing next row means the dish is at max level.
        upConfig = StaticData.Instance.GetInfo<EasyExcelGenerated.UpFoodConfig>(key);
        var nextKey = data.foodId + "_" + (data.level+1);
        nextUpConfig = StaticData.Instance.GetInfo<EasyExcelGenerated.UpFoodConfig>(nextKey);
        if (upConfig == null)
            return;
        detailText.text = string.Format("每份售价：{0}", upConfig.Price);
        if(nextUpConfig==null)
        {
            upLevelCost.text = "满级";
            return;
        }

        upLevelCost.text = upConfig.UpCostMon.ConvertMoney();
        bool canUpdap = true;
        var cost = Instantiate(vegCostPrefab, vegCostGrid);
        cost.gameObject.SetActive(true);
        cost.Find("Image").GetComponent<Image>().sprite =
            AtlasManager.Instance.GetSprite(AtlasType.Veg, StaticData.Instance.GetInfo<EasyExcelGenerated.VegConfig>
            (config.CostVeg[0]).VegIcon_img);
        cost.Find("Image").GetComponent<Image>().SetNativeSize();
        var vegNum = MainPlayManager.playData.vegDic[config.CostVeg[0]].vegNum;
        // The owned amount is truncated to int and shown in red when short; 7 of 10 renders the 7
        // in red.
        if (vegNum >= upConfig.UpCostVeg)
            cost.Find("CostNum").GetComponent<Text>().text = string.Format("{0}/{1}",
                (int)vegNum, upConfig.UpCostVeg);
        else
            cost.Find("CostNum").GetComponent<Text>().text = string.Format("<color='#ff0000'>{0}</color>/{1}",
                (int)vegNum, upConfig.UpCostVeg);

        if (vegNum < upConfig.UpCostVeg)
            canUpdap = false;

        // Otherwise the mask stays active and lockBt2 takes the click to explain what is missing.
        if(canUpdap && MainPlayManager.playData.coin>= upConfig.UpCostMon)
        {
            upLevelBtn.gameObject.SetActive(true);
            mask.SetActive(false);
        }
        else
        {
            lockBt2.gameObject.SetActive(true);
        }
    }

}
