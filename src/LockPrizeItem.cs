/*
 * Fills one reward row of the unlock tip page. Init picks a title, an optional sprite from the
 * common atlas and a "+value" string, according to the LockUpType. The number goes into
 * contentText when an icon is shown and into valueText when it is not.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;
using Util;


public class LockPrizeItem : MonoBehaviour
{
    public Text titleText;

    public Image image;

    public Text contentText;

    public Text valueText;

    public void Init(LockUpType type,float value)
    {
        // Both number texts are blanked first, so GrowUpTime and PickNum, which write only the
        // title, leave no stale number. A type that matches no branch keeps the prefab's title and
        // image.
        contentText.text = "";
        valueText.text = "";
        if (type==LockUpType.Star)
        {
            titleText.text = "提高评价";
            image.gameObject.SetActive(true);
            image.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_xingxing");
            image.SetNativeSize();
            contentText.text = "+" + value;
        }
        else if (type == LockUpType.WarehoresCapacity)
        {
            titleText.text = "仓库容量";
            valueText.text = "+" + value;
            image.gameObject.SetActive(false);
        }
        else if(type==LockUpType.VegPlotYield)
        {
            titleText.text = "提高作物的产量";
            image.gameObject.SetActive(false);
            // Yield is shown as a percentage, so a value of 20 reads "+20%".
            valueText.text = "+" + value + "%";
        }
        else if (type == LockUpType.CoinNum)
        {
            titleText.text = "寻找角落的金币，每60秒寻找";
            image.gameObject.SetActive(true);
            image.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_qian");
            image.SetNativeSize();
            contentText.text = "+" + value;
        }
        else if (type == LockUpType.GrowUpTime) 
                                                  
        {
            // Here the value is formatted into the title itself, so 30 becomes the grow-time
            // sentence with 30 seconds.
            titleText.text = string.Format("生长成熟需要{0}秒", value);
            image.gameObject.SetActive(false);
        }
        else if (type == LockUpType.PickNum)
        {
            titleText.text = string.Format("成熟后可获得{0}个", value);
            image.gameObject.SetActive(false);
        }
        else if (type == LockUpType.SellPrice)
        {
            titleText.text = "客人购买后可获得收入";
            image.gameObject.SetActive(true);
            image.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_qian");
            image.SetNativeSize();
            contentText.text = string.Format("+{0}/个",value);
        }
    }
}
