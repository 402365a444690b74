/*
 * Controls the stand's sell button and its countdown. Activation opens the stand for MAX_SELL
 * seconds, and BackDeal ticks that time down once a second. During the unfinished guide activation
 * is free and spawns customers; otherwise it requires a rewarded ad. Init switches between the
 * button and the time box according to isOpen.
 */
using EasyExcelGenerated;
using EnumType;
using UnityEngine;
using UnityEngine.UI;
public class VegSellScript : MonoBehaviour
{
    public Button sellBt;
    public GameObject timeBox;
    public Text timeTF;
    public static VegSellScript mThis;
    public bool isOpen;
    private int backTime;
    public GameObject part;
    private void Awake()
    {
        sellBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            if (!GuideCtro.guideData.isGuided)
            {
                // The guide spawns a veg customer at once, then a normal one after one second, and
                // advances the guide two seconds after that.
                MonoSingleton<CustomerManager>.Instance.buyList.Add(MonoSingleton<CustomerManager>.Instance.CreateCustomer(CustomerType.Veg));
                MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
                MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
                {
                MonoSingleton<CustomerManager>.Instance.CreateCustomer(CustomerType.Normal);
                MonoSingleton<TimerSystem>.Instance.AddTimeTask(()=> {
                    MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
                    },2);
            },1);
                isOpen = true;

                Init();
                part.SetActive(true);
                backTime = (int)CSingleton<StaticData>.Instance.GetGlobal("MAX_SELL")[0];
                timeTF.text = TimeExtension.GetSecondString2(backTime);
                // BackDeal first runs after 1 s and then every second; with MAX_SELL 60 the stand
                // closes after 60 ticks.
                InvokeRepeating("BackDeal", 1, 1);
                TipScript.mThis.ShowTipTwo("菜架已激活！开始自动卖菜赚钱！");
                return;
            }
            Util.Singleton<AdControl>.Instance.ShowRwAd("sell_veg_video", () =>
            {
                Util.Singleton<AdControl>.Instance.UMTimesSave("sell_veg_video", "");
                isOpen = true;
                Init();
                part.SetActive(true);
                backTime = (int)CSingleton<StaticData>.Instance.GetGlobal("MAX_SELL")[0];
                timeTF.text = TimeExtension.GetSecondString2(backTime);
                InvokeRepeating("BackDeal", 1, 1);
                if (GuideCtro.guideData.isGuided && MonoSingleton<UIGuidePanel>.Instance.curWeak == WeakType.GetSell)
                {
                    MonoSingleton<UIGuidePanel>.Instance.RunWeakCall(WeakType.GetSell);
                    MonoSingleton<UIGuidePanel>.Instance.RestartRun((int)WeakType.GetSell);
                }
                TipScript.mThis.ShowTipTwo("菜架已激活！开始自动卖菜赚钱！");
                UIManager.Instance.GetBase<AutoRedPage>().AutoShow(AutoType.Sell);
            });
        });
        // mThis exposes this instance statically once Awake has run.
        mThis = this;
    }
    public void Init()
    {
        timeBox.SetActive(isOpen);
        sellBt.gameObject.SetActive(!isOpen);
    }
    public void BackDeal()
    {
        backTime--;
        timeTF.text = TimeExtension.GetSecondString2(backTime);
        // At zero the stand closes, the button returns and the repeating tick is cancelled.
        if (backTime <= 0)
        {
            isOpen = false;
            part.SetActive(false);
            Init();
            CancelInvoke("BackDeal");
        }
    }
}
