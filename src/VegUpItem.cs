/*
 * One row in the vegetable upgrade list. Init fills in the icon, level, cost and output text from
 * VegConfig and from the UpVegConfig rows keyed "vegId_level" and "vegId_level+1", then chooses
 * which button is visible. The upgrade button spends vegetables and coins, raises the level and
 * counts upgrades toward a red packet. The second lock button explains which requirement is
 * missing. Init must run before any click, because the handlers read the data and upConfig that it
 * sets.
 */
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class VegUpItem : MonoBehaviour
{
    public Image vegIcon;
    public Text vegName;
    public Text detailText;
    public Text levelText;
    public Button upLevelBtn;
    public Text upLevelCost;
    public Image vegCostImage;
    public Text vegUpNumCost;
    public Text unlockCondition;
    public GameObject lockGO;
    public GameObject mask;
    public ParticleSystem par;
    public Button lockBt;
    public Button lockBt2;
    public VegData data;
    /// <summary>
    /// Cost row for leaving the current level; it stays unset for locked vegetables.
    /// </summary>
    UpVegConfig upConfig;
    VegConfig config;
    private UpVegConfig nextUpConfig;

    private void Awake()
    {
        upLevelBtn.onClick.AddListener(() =>
        {
            // Clicking upgrade during the UpVeg guide step ends that step.
            if (GuideCtro.guideData.isGuided && MonoSingleton<UIGuidePanel>.Instance.curWeak == WeakType.UpVeg)
            {
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.None;
                MonoSingleton<UIGuidePanel>.Instance.ResetPar();
            }
            AudioManager.Instance.BtClick();
            par.Play();
            // Changes go to the live save-data entry, not the data field, so that SavePlayData
            // persists them.
            VegData v = MainPlayManager.playData.vegDic[data.vegId];
            v.level++;
            v.vegNum -= upConfig.UpCostVeg;
            AdControl.Instance.UMParsSave("level_crop", v.vegId + "_"+v.level);
            MainPlayManager.Instance.AddRew(new RewData(RewType.Gold, -upConfig.UpCostMon));
            EventSystem.Broadcast(ManagerEvent.WareHousePageDataChange);
            TaskCtro.Instance.AddMainTaskTimes(TaskType.UpVeg, 1, 0);
            MainPlayManager.playData.upVegTimes++;
            // Every UPVEG_MAX upgrades, where UPVEG_MAX is the first value of that global, the
            // counter resets and a red packet appears. For example, with 5 the fifth upgrade
            // triggers it.
            if (MainPlayManager.playData.upVegTimes >= StaticData.Instance.GetGlobal("UPVEG_MAX")[0])
            {
                MainPlayManager.playData.upVegTimes = 0;
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.UpVeg, new VegData(config.Id, 0));
            }
            MainPlayManager.SavePlayData();
        });

        lockBt.onClick.AddListener(() =>
        {
            UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.vegDic[data.vegId]);
        });
        lockBt2.onClick.AddListener(() => {
            // Vegetables are checked first, and the coin-shortage tip appears only when there are
            // enough vegetables.
            if (MainPlayManager.playData.vegDic[data.vegId].vegNum<upConfig.UpCostVeg)
            {
                VegConfig vegConfig = StaticData.Instance.GetInfo<VegConfig>(data.vegId);
                TipScript.mThis.ShowTipTwo(vegConfig.Name + "不足,请前往菜地种植" + vegConfig.Name + "!");
                return;
            }
            if (MainPlayManager.playData.coin < upConfig.UpCostMon)
            {
                UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
                TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(upConfig.UpCostMon));
            }
        });
    }

    public void Init(VegData v)
    {
        data = v;
        config = StaticData.Instance.GetInfo<VegConfig>(data.vegId);
        vegName.text = config.Name;
        vegIcon.sprite = AtlasManager.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        vegIcon.SetNativeSize();
        levelText.text = string.Format("Lv:{0}", data.level);
        // Every visual state is reset on each call, because rows can be initialised more than
        // once.
        lockGO.SetActive(false);
        upLevelBtn.gameObject.SetActive(false);
        lockBt2.gameObject.SetActive(false);
        mask.SetActive(true);
        if (v.isLock)
        {
            lockGO.SetActive(true);
            unlockCondition.text = "暂未解锁";
            return;
        }
        // A vegetable at level 3 reads the rows "<vegId>_3" for its cost now and "<vegId>_4" to
        // tell whether a next level exists.
        var upConfigFindID = data.vegId + "_" + data.level;
        upConfig = StaticData.Instance.GetInfo<UpVegConfig>(upConfigFindID);
        string nextID = data.vegId + "_" + (data.level+1);
        nextUpConfig = StaticData.Instance.GetInfo<UpVegConfig>(nextID);
        // With no row for the current level, the cost texts stay as they were and both upgrade
        // buttons stay hidden.
        if (upConfig == null)
        {
            return;
        }
        upLevelCost.text = upConfig.UpCostMon.ConvertMoney();
        if ((int)data.vegNum >= upConfig.UpCostVeg)
        {
            vegUpNumCost.text = string.Format("{0}/{1}", (int)data.vegNum, upConfig.UpCostVeg);
        }
        else
        {
            // Shows the owned count in red when it is below the cost.
            vegUpNumCost.text = string.Format("<color='#ff0000'>{0}</color>/{1}", (int)data.vegNum, upConfig.UpCostVeg);
        }
        vegCostImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        vegCostImage.SetNativeSize();
        detailText.text = string.Format("生产量:{0}个", config.ReceiveGood * upConfig.UpPro);
        // No next-level row means maximum level: the cost text reads 满级 and the mask stays on with
        // no button shown.
        if (nextUpConfig==null)
        {
            upLevelCost.text = "满级";
            return;
        }

        // The real upgrade button appears only when both the vegetable count and the coin balance
        // cover the cost; otherwise lockBt2 explains which one is short.
        if ((data.vegNum >= upConfig.UpCostVeg) && (MainPlayManager.playData.coin >= upConfig.UpCostMon))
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
