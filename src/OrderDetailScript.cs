/*
 * Draws one crop row of OrderPage with icon, name and progress toward the order's target, and
 * sends the player off to grow that crop. Init must run before the go button is clicked, since the
 * click reads config.Id to set OrderPage.guideVegId before hiding the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderDetailScript : MonoBehaviour
{
    public int itemIndex;
    int maxNum;
    EasyExcelGenerated.VegConfig config;
    public Image vegImg;
    public Image pro;
    public Text proTF;
    public Text nameTF;
    public Button goBt;
    public GameObject finishImg;
    public bool isFinish;
    // Start is called before the first frame update
    void Start()
    {
        goBt.onClick.AddListener(()=> {
            if (!GuideCtro.guideData.isGuided)
            {
                MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
            }
            MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.Order;
            MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
            CSingleton<RunLightCtro>.Instance.isGo = true;
            UIManager.Instance.GetBase<OrderPage>().guideVegId = config.Id;
            UIManager.Instance.GetBase<OrderPage>().Hide();
        });
    }

    public void Init(string vegId,int num)
    {
        config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(vegId);
        maxNum = num;
        vegImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        vegImg.SetNativeSize();
        nameTF.text = config.Name;
        // A count at or over the target is shown capped, so 5 of 3 reads 3/3, and the go button
        // gives way to the finished mark.
        if (RunLightCtro.runLight.vegDic[config.Id] >= maxNum)
        {
            pro.fillAmount = 1;
            proTF.text = maxNum + "/" + maxNum;
            goBt.gameObject.SetActive(false);
            finishImg.SetActive(true);
            isFinish = true;
        }
        else
        {
            // Both casts make the division fractional: 2 of 5 fills 0.4 instead of the integer
            // result 0.
            pro.fillAmount = (float)RunLightCtro.runLight.vegDic[config.Id] / (float)maxNum;
            proTF.text = RunLightCtro.runLight.vegDic[config.Id] + "/" + maxNum;
            goBt.gameObject.SetActive(true);
            finishImg.SetActive(false);
            isFinish = false;
        }
    }
}
