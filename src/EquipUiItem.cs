/*
 * Shows one facility in the shop: its icon and name, plus a state chosen from its lock, unlock
 * conditions, price and whether it is in use. InitData resets every overlay, then IsCanUnlock
 * decides between a lock mask and a buy offer. The value InitData returns feeds the tab's red
 * point. Clicking the row opens the unlock tip page for this item.
 */
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class EquipUiItem : MonoBehaviour
{
    public Button itemBtn; //按钮
    public Image IconImg; //图标
    public Text monTF; //购买需要的钱数
    public GameObject priceGB; //售价
    public Text nameText; //名称
    public GameObject useBG; //正在使用蒙板
    public GameObject lockBG; //未解锁蒙板 
    public GameObject redPoint; //红点

    public GameObject shiImg;

    public EasyExcelGenerated.EquipConfig config;
    //装备UI显示项
    public EquipBaseData data;  //数据

    void Start()
    {
        itemBtn.onClick.AddListener(DealClick);
    }
    public void DealClick()
    {
        AudioManager.Instance.BtClick();
        UIManager.Instance.GetBase<LockTipPage>().InitData(data);
        MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
    }
    public bool InitData(EquipBaseData d)
    {
        data = d;
        config = StaticData.Instance.GetInfo<EasyExcelGenerated.EquipConfig>(data.equipId);
        IconImg.sprite = AtlasManager.Instance.GetSprite(AtlasType.Equip, config.EquipIcon_img);
        IconImg.SetNativeSize();
        nameText.text = config.Name;
        monTF.text = "";
        // Every overlay is reset first because rows are reused across rebuilds.
        lockBG.SetActive(false);
        useBG.SetActive(false);
        priceGB.SetActive(false);
        shiImg.SetActive(false);
        bool isRed = false;
        if (d.isLock)
        {
            if (IsCanUnlock() == false)
            {
                lockBG.SetActive(true);
                redPoint.SetActive(false);
            }
            else
            {
                // Offers with IsVedio equal to 1 show shiImg instead of a price and never count as
                // red.
                if (config.IsVedio == 1)
                    shiImg.SetActive(true);
                else
                {
                    monTF.text = config.CostNum.ConvertMoney();
                    priceGB.SetActive(true);
                    // Red only when coin covers CostNum; for example, coin 900 against a cost of
                    // 1000 shows the price without a red point.
                    if (MainPlayManager.playData.coin >= config.CostNum)
                    {
                        redPoint.SetActive(true);
                        isRed = true;                        
                    }
                    else
                    {                       
                        redPoint.SetActive(false);
                    }
                }
            }
        }
        else
        {
            redPoint.SetActive(false);
            if (IsInUes())
                useBG.SetActive(true);
            else
                useBG.SetActive(false);
        }
        
        return isRed;
    }

    /// <summary>
    /// 是否正在使用
    /// </summary>
    /// <returns></returns>
    public bool IsInUes()
    {
        // Types whose enum name contains "Veg" are checked against plotDic, the rest against
        // equipDic; the item is in use when the stored equipId equals its own.
        if (data.equipType.ToString().Contains("Veg"))
        {
            if (data.equipId == MainPlayManager.playData.plotDic[data.equipType].equipId)
                return true;
        }
        else
        {
            if (data.equipId == MainPlayManager.playData.equipDic[data.equipType].equipId)
                return true;
        }
        return false;
    }
    /// <summary>
    /// All conditions must hold; an Equip condition of 0 holds by itself.
    /// </summary>
    public bool IsCanUnlock()
    {
        if (config == null)
            return false;
        // LockCond and LockCondNum are parallel arrays, so each index pairs a condition kind with
        // its threshold. Example: [Star, Video] with [5, 2], starNum 6 and videoNum 1 fails at
        // Video and returns false. Condition kinds outside the three cases are ignored.
        for (int i=0;i< config.LockCond.Length;i++)
        {
            LockType key = (LockType)config.LockCond[i];
            switch(key)
            {
                case LockType.Equip:
                    var d = StaticData.Instance.GetInfo<EasyExcelGenerated.EquipConfig>(config.LockCondNum[i]);
                    // Zero means no facility required; the other conditions are still checked.
                    if(config.LockCondNum[i]==0)
                    {
                        break;
                    }
                    if(d==null)
                    {
                        return false;
                    }
                    // Fails while the required facility is still locked.
                    var data = Helper.GetDataByList((EquipType)d.EquipType, d.Id);
                    if(data.isLock)
                    {
                        return false;
                    }                  
                    break;
                case LockType.Star:
                    if (config.LockCondNum[i] > MainPlayManager.playData.starNum)
                        return false;
                    break;
                case LockType.Video:
                    if (config.LockCondNum[i] > MainPlayManager.playData.videoNum)
                        return false;
                    break;
                     
            }
        }
        return true;
    }
}
