/*
 * Fills one vegetable's list entry with its name, owned count, icon and a line saying how many of
 * it make one portion of its food. Init must be called with a config whose Id exists both in
 * playData.vegDic and in StaticData.foodDicByVid.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyExcelGenerated;

public class VegItem : MonoBehaviour
{
    public Image icon;
    public Text nameText;
    public Text count;
    public Text describe;

    private VegData vegData;
    public void Init(VegConfig config)
    {
        vegData = MainPlayManager.playData.vegDic[config.Id];
        nameText.text = config.Name;
        count.text = vegData.vegNum + "个";

        icon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        // Resizes the icon to the sprite's own pixel size, because sprites in the Veg atlas can
        // differ in size.
        icon.SetNativeSize();

        // Looks up the food made from this veg by veg id; CostVegNum[0] is the number of this veg
        // used for one portion, for example 3 gives "3个" before the veg name.
        FoodConfig foodConfig = CSingleton<StaticData>.Instance.foodDicByVid[config.Id];
        describe.text = foodConfig.CostVegNum[0] + "个" + config.Name + ",可制作1份" + foodConfig.Name;
    }
}
