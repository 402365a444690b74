/*
 * Neighbor gift popup. Watching a rewarded ad rolls one gift from the DogConfig for the current
 * watch count, shows it in an animated box, and stores the payout in callBack. Pressing Get runs
 * callBack once and closes the page; when pigadd is nonzero it also flies that piggy reward.
 * SeeBtDeal runs before the watch counter in RunLightCtro is incremented, so each roll uses the
 * config keyed by the count before that watch.
 */
using DG.Tweening;
using EasyExcelGenerated;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DogPage : UIBase
{
    public Button seeBt;
    public Button closeBt;
    public GameObject getBox;
    public Button getBt;
    public Text numTF;
    public Transform diLig;
    public Image tarImg;
    public Image maskIm;

    /// <summary>
    /// Piggy coins rolled with the current gift; zero means none are shown or flown.
    /// </summary>
    int pigadd;
    public Text pigNumTF;

    public GameObject pigAdd;

    public RedProBox redPro;
    DogConfig config;

    public GameObject oneBox;

    /// <summary>
    /// Payout for the rolled gift; it is nulled after running, so a second press pays nothing.
    /// </summary>
    public Action callBack;
    private void Start()
    {
        seeBt.onClick.AddListener(() =>
        {
            AudioManager.Instance.BtClick();
            AdControl.Instance.ShowRwAd("neighbor_gift_video",()=> {
                SeeBtDeal();
                RunLightCtro.runLight.dogSee++;
                RunLightCtro.Save();
                oneBox.SetActive(false);
                AdControl.Instance.UMTimesSave("neighbor_gift_get");
            });
        });
        closeBt.onClick.AddListener(()=> {
            AudioManager.Instance.BtClick();
            Hide();
        });
        getBt.onClick.AddListener(() => {
            AudioManager.Instance.BtClick();
            if (callBack != null)
            {
                callBack();
                callBack = null;
            }
            getBox.SetActive(false);
            Hide();
            if (pigadd != 0)
            {
                FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Pig, pigadd), 3);
            }
        });
    }

    public void SeeBtDeal()
    {
        
        // Cleared so only this roll's payout can be claimed.
        callBack = null;
        config = StaticData.Instance.GetInfo<DogConfig>(RunLightCtro.runLight.dogSee);
        redPro.gameObject.SetActive(false);
        // Watch counts with no config row fall back to the last row in the list.
        if (config == null)
        {
            var configs = StaticData.Instance.GetInfoList<DogConfig>();
            config = configs[configs.Count - 1];
            
        }
        int randomDog = RandomInt();
        if (randomDog == 0)
        {
            StarTMConfig monConfig = null;
            var starConfigs = StaticData.Instance.GetInfoList<StarTMConfig>();
            // Walks the star tiers in list order and keeps the last one the player's stars reach,
            // e.g. tiers 0, 10, 30 and 15 stars pick tier 10, stopping at 30.
            for (int i = 0; i < starConfigs.Count; i++)
            {
                if(MainPlayManager.playData.starNum < starConfigs[i].StarNum)
                {
                    break;
                }
                monConfig = starConfigs[i];
            }
            // Below the first tier the first tier's coins are given.
            if (monConfig == null)
            {
                monConfig = starConfigs[0];
            }
            tarImg.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_jinqiandai");
            numTF.text = "+" + monConfig.MonNum;
            callBack = () => {
                FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Gold, monConfig.MonNum), 5);
            };
        }
        else if (randomDog == 1)
        {
            int redNum = CSingleton<RedManager>.Instance.RandomRew(RedIn.Dog);
            numTF.text = "+" + redNum;
            tarImg.sprite = AtlasManager.Instance.GetSprite(AtlasType.Common, "icon_dog_hongbao");
            callBack = () => {
                FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Red, redNum), 5);
            };
            redPro.gameObject.SetActive(true);
            redPro.NorRes();
            redPro.ShowDeal();
        }
        else
        {
            VegConfig vegConfig = StaticData.Instance.GetInfo<VegConfig>(CSingleton<MainPlayManager>.Instance.GetVegHigh());
            tarImg.sprite = AtlasManager.Instance.GetSprite(AtlasType.Veg, vegConfig.LastImg);
            // The integer Range excludes its maximum, so 1 to 3 vegetables.
            int vegNum = UnityEngine.Random.Range(1, 4);
            numTF.text = "+" + vegNum;
            callBack = () => {
                // Vegetables are added to the saved count directly; the flying reward passes 0 as
                // its amount.
                MainPlayManager.playData.vegDic[vegConfig.Id].vegNum += vegNum;
                FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Veg, 0), 3, 0.5f, vegConfig);
            };

        }

        tarImg.SetNativeSize();

        pigadd = ConfigMgr.Instance.GetPigIcon();
        if(pigadd > 0)
        {
            pigNumTF.text = $"+{pigadd}";
            pigAdd.SetActive(true);
            // Shown only when the gift is rolled; the Get button flies the coins into the piggy
            // bank, which counts them when they land.
            PiggyBankData.Instance.UpdatePiggyBank(pigadd);
        }
        else
            pigAdd.SetActive(false);


        // The box pops in from scale zero over 0.3 seconds.
        getBox.transform.localScale = Vector3.zero;
        getBox.SetActive(true);
        getBox.transform.DOScale(Vector3.one, 0.3f).OnComplete(() => {
        });



    }

    /// <summary>
    /// Picks a gift index by weight: a roll in 0..99 is compared with the running sum of Power,
    /// e.g. weights 50, 30, 20 and a roll of 65 give index 1 (50 ≤ 65 &lt; 80). If the weights sum
    /// below 100 and the roll lands past them, 0 is returned.
    /// </summary>
    public int RandomInt()
    {
        int random = UnityEngine.Random.Range(0, 100);
        int count = 0;
        for (int i = 0; i < config.Power.Length; i++)
        {
            count += config.Power[i];
            if (random < count)
            {
                return i;
            }

        }
        return 0;
    }

    /// <summary>
    /// Each show re-enables the watch-ad box and logs a show count.
    /// </summary>
    public override void Show()
    {
        base.Show();
        oneBox.SetActive(true);
        AdControl.Instance.UMTimesSave("neighbor_gift_show");
    }

}
