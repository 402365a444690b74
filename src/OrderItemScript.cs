/*
 * Draws one crop row of the main-screen order with icon, name and progress, with MainOrder's
 * InitData supplying the crop id and target.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderItemScript : MonoBehaviour
{
    public int itemIndex;
    int maxNum;
    EasyExcelGenerated.VegConfig config;
    public Image vegImg;
    public Image pro;
    public Text proTF;
    public bool isFinish;
    public Text nameTF;
    public void Init(string vegId, int num)
    {
        isFinish = false;
        config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(vegId);
        maxNum = num;
        vegImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        vegImg.SetNativeSize();
        nameTF.text = config.Name;
        // Counts over the target are capped in the text, so 4 of 3 reads 3/3; below it, 1 of 4
        // fills 0.25.
        if (RunLightCtro.runLight.vegDic[config.Id] >= maxNum)
        {
            pro.fillAmount = 1;
            proTF.text = maxNum + "/" + maxNum;
            isFinish = true;
        }
        else
        {
            pro.fillAmount = (float)RunLightCtro.runLight.vegDic[config.Id] / (float)maxNum;
            proTF.text = RunLightCtro.runLight.vegDic[config.Id] + "/" + maxNum;
            isFinish = false;
        }
    }
}
