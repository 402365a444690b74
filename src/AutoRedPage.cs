/*
 * Reward popup whose content depends on AutoType. AutoShow and SignShow set the type and fill the
 * popup, storing the reward in callBack and the piggy-bank coins in pigadd. The Get button later
 * runs callBack once, flies the piggy coins and, for AutoType.Nor, calls MainPage.AutoAd.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EasyExcelGenerated;
using System;

public class AutoRedPage : UIBase {
    public Button getBt;
    public Text numTF;
    public Transform diLig;
    public Image tarImg;
    int pigadd;
    public Text pigNumTF;
    public GameObject pigAdd;
    public RedProBox redPro;
    DogConfig config;
    public GameObject sell;
    public GameObject nor;
    public Text norTF;
    public GameObject xian;
    /// <summary>
    /// Reward payout set while the popup is filled and run by the Get button. It is null when the
    /// popup grants nothing, as for Sell and Xian.
    /// </summary>
    public Action callBack;
    private AutoType autype;
    // Use this for initialization
    void Start () {
        getBt.onClick.AddListener(delegate ()
        {
           CSingleton<AudioManager>.Instance.BtClick();
            if (callBack!=null)
            {
                callBack();
                // Cleared after one call so a second Get press cannot pay the same reward twice.
                callBack = null;
            }
            Hide();
            if (pigadd!=0)
            {
                // The piggy coins shown by SeeBtDeal or SignDeal fly to the bank and are added
                // when they land (MainPlayManager.AddRew).
                FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Pig, pigadd), 3, 0.5f);
                pigadd = 0;
            }
            // Only normal auto rewards continue into MainPage.AutoAd after closing.
            if (autype==AutoType.Nor)
            {
                UIManager.Instance.GetBase<MainPage>().AutoAd();
            }
        });
	}
    public void SeeBtDeal()
    {
        // Resets the previous reward first, because the popup is reused and every branch below
        // relies on an empty callBack and pigadd.
        callBack = null;
        pigadd = 0;
        sell.SetActive(false);
        nor.SetActive(false);
        xian.SetActive(false);
        pigAdd.SetActive(true);
        redPro.gameObject.SetActive(true);
        // Sell shows only its panel and piggy coins, with no callBack. Xian also hides the piggy
        // coins and returns before any are drawn.
        if (autype == AutoType.Sell)
        {
            sell.SetActive(true);
            redPro.gameObject.SetActive(false);
        }else if (autype==AutoType.Xian)
        {
            xian.SetActive(true);
            pigAdd.SetActive(false);
            redPro.gameObject.SetActive(false);
            return;
        }
        else
        {
            nor.SetActive(true);
            redPro.gameObject.SetActive(false);
            config = CSingleton<StaticData>.Instance.GetInfo<DogConfig>(RunLightCtro.runLight.dogSee);
            // A dogSee value beyond the table falls back to the last DogConfig row.
            if (config==null)
            {
                List<DogConfig> value = CSingleton<StaticData>.Instance.GetInfoList<DogConfig>();
                config = value[value.Count - 1];
            }
            // 0 gives coins, 1 gives red-packet value, and any other index gives vegetables.
            int icon = RandomInt();
            if (icon == 0)
            {
                StarTMConfig sConfig = null;
            List<StarTMConfig> lis = CSingleton<StaticData>.Instance.GetInfoList<StarTMConfig>();
            // Rows are read in ascending StarNum order; the last one reached sets the coins. With
            // fewer stars than the first row, the first row is used.
            for (int j = 0; j < lis.Count; j++)
            {
                if (MainPlayManager.playData.starNum < lis[j].StarNum)
                {
                    break;
                }
                sConfig = lis[j];
            }
            if (sConfig == null)
            {
                sConfig = lis[0];
            }
                tarImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_jinqiandai");
                numTF.text = "+" + sConfig.MonNum;
                // Nothing is granted now; Get runs this to fly the coins.
                callBack = delegate () {
                    FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Gold, sConfig.MonNum), 5, 0.5f);
                };
            }
            else if (icon == 1)
            {
                int red = CSingleton<RedManager>.Instance.RandomRew(RedIn.Dog);
                numTF.text = "+" + red;
                tarImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_dog_hongbao");
                redPro.gameObject.SetActive(true);
                callBack = delegate () {
                    FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Red, red), 5, 0.5f);
                };
                redPro.NorRes();
                redPro.ShowDeal();
            }
            else
            {
                // The vegetable reward uses the player's highest vegetable, 1 to 3 of it, because
                // Range's upper bound is exclusive.
                VegConfig value = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(CSingleton<MainPlayManager>.Instance.GetVegHigh());

                tarImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, value.LastImg);
                int ran = UnityEngine.Random.Range(1, 4);
                numTF.text = "+" + ran;
                callBack = delegate () {
                    // The count is added directly on Get; the flight passes a zero amount together
                    // with the VegConfig.
                    MainPlayManager.playData.vegDic[value.Id].vegNum += ran;
                    FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Veg, 0), 3, 0.5f,value);
                };
            }

        }
        // Reached for Sell and Nor only, since Xian returned earlier.
        tarImg.SetNativeSize();
        // The coins are only shown here; the Get button flies them into the bank.
        pigadd = ConfigMgr.Instance.GetPigIcon();
        if (pigadd>0)
        {
            pigNumTF.text = string.Format("+{0}", pigadd);
            PiggyBankData.Instance.UpdatePiggyBank(pigadd);
        }else
        {
            pigAdd.SetActive(false);
        }
    }
    public int RandomInt()
    {
        // Weighted pick where Power holds percentage weights summed in order. With Power
        // {50,30,20}, rolls 0–49 give 0, 50–79 give 1 and 80–99 give 2; if the weights sum below
        // 100, rolls past the sum also give 0.
        int ran = UnityEngine.Random.Range(0, 100);
        int add = 0;
        for (int i = 0; i < config.Power.Length; i++)
        {
            add += config.Power[i];
            if (ran < add)
            {
                return i;
            }
        }
        return 0;
    }
    public void AutoShow(AutoType t)
    {
        Show();
        redPro.gameObject.SetActive(true);
        pigAdd.SetActive(true); 
        // autype must be set before SeeBtDeal, which branches on it.
        autype = t;
        SeeBtDeal();
    }
    public void SignShow(AutoType t,SignInConfig s)
    {
        Show();
        autype = t;
        SignDeal(s);
    }
    public void SignDeal(SignInConfig s)
    {
        callBack = null;
        sell.SetActive(false);
        nor.SetActive(true);
        xian.SetActive(false);
        tarImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_dog_hongbao");
        tarImg.SetNativeSize();
        // Sign-in shows its amount in norTF, not numTF.
        norTF.text = "+" + s.videoReward;
        pigAdd.SetActive(true);
        redPro.gameObject.SetActive(true);
        callBack = delegate () {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Red, s.videoReward), 5, 0.5f);
        };
        // rewType 0 grants only the red-packet reward, with no piggy coins or progress box. Other
        // types add piggy coins the same way SeeBtDeal does.
        if (s.rewType == 0)
        {
            pigadd = 0;
            redPro.gameObject.SetActive(false);
            pigAdd.SetActive(false);
        }
        else
        {
            pigAdd.SetActive(true);
            redPro.gameObject.SetActive(true);
            pigadd = ConfigMgr.Instance.GetPigIcon();
            if (pigadd > 0)
            {
                pigNumTF.text = string.Format("+{0}", pigadd);
                PiggyBankData.Instance.UpdatePiggyBank(pigadd);
            }
            else
            {
                pigAdd.SetActive(false);
            }
            redPro.NorRes();
            redPro.ShowDeal();
        }


    }
}
