/*
 * Renders one unlock condition row and returns true while that condition is still unmet, using the
 * same thresholds as EquipUiItem.IsCanUnlock.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class LockConditionItem : MonoBehaviour
{
    public Image stateImage;
    public Text titleText;
    public Image iconImage;
    public Text contentText;

    /// <summary>
    /// An Equip condition is unmet while the referenced facility is locked. Star and Video
    /// conditions are unmet when value exceeds the player's count, for example value 5 with starNum
    /// 4. A missing config or player record, or any other condition kind, returns false and leaves
    /// the row unchanged.
    /// </summary>
    public bool Init(LockType type, int value)
    {
        bool isLock=false;
        if(type== LockType.Equip)
        {
            var d= StaticData.Instance.GetInfo<EasyExcelGenerated.EquipConfig>(value);
            if(d==null)
                return false;
            var bData=Helper.GetDataByList((EquipType)d.EquipType, value);
            if(bData==null)
                return false;
            isLock = bData.isLock;
            if (bData.isLock)
                stateImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_weidadao");
            else
                stateImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_yiwanc");
            titleText.text = "需要拥有设施" + d.Name;
            iconImage.gameObject.SetActive(false);
            contentText.text = "";
        }
        else if (type == LockType.Star)
        {
            isLock = value > MainPlayManager.playData.starNum;
            if (isLock)
                stateImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_weidadao");
            else
                stateImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_yiwanc");
            titleText.text = "评价必须达到";
            iconImage.gameObject.SetActive(true);
            contentText.text = value + "";
        }
        else if (type == LockType.Video)
        {
            isLock = value > MainPlayManager.playData.videoNum;
            if (isLock)
                stateImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_weidadao");
            else
                stateImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_yiwanc");
            titleText.text = "广告数量必须达到";
            iconImage.gameObject.SetActive(true);
            contentText.text = value + "";
        }
        return isLock;
    }
}
