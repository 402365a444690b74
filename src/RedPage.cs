/*
 * Runs a reward-packet popup. Every entry point (ShowRed, StandOpenRed, AirOpenRed, OrderOpenRed)
 * goes through pageInit, which resets the page to its unopened layout, sets a description, logs a
 * show event for the RedIn source and rolls an amount from RedManager. Opening goes through
 * OpenDeal (a rewarded ad when GetAdName gives a name), SuperDeal or NorDeal, and each of them
 * ends in BaseOpenDeal, which switches to the opened layout and sets state to Open. GetDeal then
 * flies the packet amount, any crop and any piggy-bank amount through FlowScript, and RedHide
 * closes the page. The isOpen flag is set in pageInit and cleared in RedHide, and it makes a new
 * request a no-op while a packet is showing.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The source of the packet decides the ad name, the show and get events, the description text and
/// the amount RedManager rolls. Order has no ad name, so OpenDeal opens it directly.
/// </summary>
public enum RedIn
{
    Veg,Food,Star,Gold,NewVeg,UpVeg,Dog,Stand, Order,UpFood,Air
}

/// <summary>
/// pageInit sets Nor and BaseOpenDeal sets Open; CloseDeal hides the page only while the state is
/// not Open.
/// </summary>
public enum RedState
{
    Nor,
    Open,
    Dou
}

public class RedPage : UIBase
{
    public Button closeBt,openBt,norBt,superBt;
    /// <summary>
    /// one is the unopened layout and two the opened one; pageInit shows one and BaseOpenDeal swaps
    /// to two.
    /// </summary>
    public GameObject one,two;
    public Text desTF;
    public GameObject nor,dou;
    public Text getTF,monTF;
    public Button getBt;

    public RedIn redIn;
    public RedState state;

    VegData vegData;
    FoodData foodData;
    /// <summary>
    /// Set by NorDeal when the smaller, rate-scaled amount is taken. It keeps redBox hidden in
    /// BaseOpenDeal and makes GetDeal pay the scaled amount. pageInit resets it.
    /// </summary>
    private bool isGetNor;
    /// <summary>
    /// True from pageInit until RedHide. While it is true, OpenPass makes pageInit return at once,
    /// so a second request does not replace the packet on screen.
    /// </summary>
    public bool isOpen;
    /// <summary>
    /// 提现条
    /// </summary>
    public RedProBox redBox,norRedBox;

    public GameObject pigAdd;
    public Text pigNumTF;

    /// <summary>
    /// Rolled in pageInit and rolled again by UpdateUI on most opening paths, so the amount shown
    /// and paid is the second roll there. NorDeal keeps the first one.
    /// </summary>
    float curMon;
    /// <summary>
    /// Set in UpdateUI from ConfigMgr.GetPigIcon and zeroed in pageInit, so a packet opened without
    /// UpdateUI flies no piggy-bank amount.
    /// </summary>
    int pigadd;

    /// <summary>
    /// One-shot callback from StandOpenRed or AirOpenRed, run once after the reward is opened and
    /// cleared then or when the page hides, so a later open cannot fire it.
    /// </summary>
    System.Action call;

    private void Start()
    {
        closeBt.onClick.AddListener(CloseDeal);
        openBt.onClick.AddListener(OpenDeal);
        norBt.onClick.AddListener(NorDeal);
        superBt.onClick.AddListener(SuperDeal);
        getBt.onClick.AddListener(GetDeal);
    }

    /// <summary>
    /// Hides the page only before it is opened. For a Veg packet the crop icon flies from the close
    /// button whatever the state is.
    /// </summary>
    public void CloseDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        if (state != RedState.Open) { RedHide(); }

        if(redIn==RedIn.Veg)
        {
            FlowScript.mThis.OneGold(closeBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Veg, 0f), 3, 0.5f, CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(vegData.vegId));
        }
    }

    /// <summary>
    /// 看视频按钮
    /// </summary>
    public void OpenDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // During the guide no ad is shown. The packet opens at once, the guide advances, and call
        // is not run on this path.
        if (!GuideCtro.guideData.isGuided)
        {
            UpdateUI();
            BaseOpenDeal();
            MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
            return;
        }

        // An empty name, as for Order or Dog-less cases with no match, skips the ad and opens the
        // packet straight away.
        string adName = GetAdName();
        if (adName != "")
        {
            // Opening, the callback and the event log all run inside the delegate handed to
            // ShowRwAd, not right after this call returns.
            Util.Singleton<AdControl>.Instance.ShowRwAd(adName, delegate
            {
                UpdateUI();
                BaseOpenDeal();
                if (call != null)
                {
                    call();
                    call = null;
                }
                DealMaiDian();
            });
        }
        else
        {
            UpdateUI();
            BaseOpenDeal();
            if (call != null)
            {
                call();
                call = null;
            }
            DealMaiDian();
        }
    }

    /// <summary>
    /// Maps the source to a rewarded-ad placement name. Veg and Dog share one name, and an empty
    /// string means no ad is shown.
    /// </summary>
    public string GetAdName()
    {
        switch (redIn)
        {
            case RedIn.Veg:
                return "gain_hb_video";
            case RedIn.NewVeg:
                return "crop_jshb_video";
            case RedIn.UpVeg:
                return "crop_uphb_video";
            case RedIn.UpFood:
                return "dishes_uphb_video";
            case RedIn.Star:
                return "star_hb_video";
            case RedIn.Gold:
                return "cash_hb_video";
            case RedIn.Dog:
                return "gain_hb_video";
            case RedIn.Stand:
                return "kw_hb_video";
            case RedIn.Air:
                return "bubble_hb_video";
            case RedIn.Food:
                return "game_awaken_video";
            default:
                return "";
        }
    }

    /// <summary>
    /// Logs the get counter for the source through UMTimesSave once the packet is opened. NewVeg
    /// passes the crop id and Star passes the stand number. Dog and Order have no case, so nothing
    /// is logged for them.
    /// </summary>
    public void DealMaiDian()
    {
        switch (redIn)
        {
            case RedIn.Veg:
                Util.Singleton<AdControl>.Instance.UMTimesSave("gain_hb_get", "");
                break;
            case RedIn.NewVeg:
                // vegData has to be set, since NewVeg arrives through the VegData overload of
                // ShowRed; only a null id is replaced by an empty string here.
                Util.Singleton<AdControl>.Instance.UMTimesSave("crop_jshb_get", vegData.vegId??"");
                break;
            case RedIn.UpVeg:
                Util.Singleton<AdControl>.Instance.UMTimesSave("crop_uphb_get","");
                break;
            case RedIn.UpFood:
                Util.Singleton<AdControl>.Instance.UMTimesSave("dishes_uphb_get", "");
                break;
            case RedIn.Star:
                Util.Singleton<AdControl>.Instance.UMTimesSave("star_hb_get", MainPlayManager.playData.standNum+"");
                break;
            case RedIn.Gold:
                Util.Singleton<AdControl>.Instance.UMTimesSave("cash_hb_get", "");
                break;
            case RedIn.Food:
                Util.Singleton<AdControl>.Instance.UMTimesSave("awaken_hb_get", "");
                break;
            case RedIn.Stand:
                Util.Singleton<AdControl>.Instance.UMTimesSave("kw_hb_get", "");
                break;
            case RedIn.Air:
                Util.Singleton<AdControl>.Instance.UMTimesSave("bubble_hb_get", "");
                break;
        }
    }

    /// <summary>
    /// Takes the smaller amount without an ad. The first VEGNOR_RATE value scales curMon and the
    /// result is cut to an int: 153 at a rate of 0.3 gives 45.9 and shows 45. isGetNor is set
    /// before BaseOpenDeal runs, so the withdraw bar stays hidden.
    /// </summary>
    public void NorDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        isGetNor = true;
        monTF.text = ((int)(curMon * CSingleton<StaticData>.Instance.GetGlobal("VEGNOR_RATE")[0])).ToString();
        BaseOpenDeal();
    }

    /// <summary>
    /// Opens without an ad. Outside the guide, UpdateUI first rolls the amount and the pig bonus
    /// again. During the guide the pageInit roll is kept and the guide advances.
    /// </summary>
    public void SuperDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        if (!GuideCtro.guideData.isGuided)
        {
            BaseOpenDeal();
            MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
            return;
        }
        UpdateUI();
        BaseOpenDeal();
    }

    /// <summary>
    /// Pays the packet and closes the page. Both getBt and the RedProBox withdraw button call it.
    /// </summary>
    public void GetDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // The amount paid must match the one shown: the scaled value truncated to int for the
        // smaller reward, else the full curMon.
        if (isGetNor)
        {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Red, (int)(curMon * CSingleton<StaticData>.Instance.GetGlobal("VEGNOR_RATE")[0])), 5,0.5f, null);
        }
        else
        {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Red, curMon), 5, 0.5f,null);
            MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        }

        // A Veg packet also flies the harvested crop, and the crop config is passed along so
        // RewItem can pick its sprite.
        if (redIn == RedIn.Veg)
        {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Veg, 0f), 3, 0.5f, CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(vegData.vegId));
        }

        if (pigadd != 0)
        {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Pig, pigadd), 3, 0.5f, null);
        }

        RedHide();
    }

    /// <summary>
    /// Each overload stores its own data and clears the other. In pageInit, Veg, NewVeg and UpVeg
    /// read vegData and UpFood reads foodData, so those sources must come through the matching
    /// overload.
    /// </summary>
    public void ShowRed(RedIn r, VegData veg)
    {
        vegData = veg;
        foodData = null;
        pageInit(r);
    }

     public void ShowRed(RedIn r, FoodData food)
    {
        vegData = null;
        foodData = food;
        pageInit(r);
    }

     /// <summary>
     /// Leaves vegData and foodData as they are, for sources whose text does not read them.
     /// </summary>
     public void ShowRed(RedIn r)
    {
        pageInit(r);
    }

    /// <summary>
    /// Shows and opens in one step, with no ad and no button press: a fresh roll, the pig bonus and
    /// the opened layout.
    /// </summary>
    public void OrderOpenRed(RedIn r)
    {
        pageInit(r);
        UpdateUI();
        BaseOpenDeal();
    }

    public void StandOpenRed(RedIn r,System.Action a)
    {
        call = a;
        pageInit(r);
    }

    /// <summary>
    /// Same as StandOpenRed. RedPaoScript passes a callback that removes its bubble once the packet
    /// is opened.
    /// </summary>
    public void AirOpenRed(RedIn r, System.Action a)
    {
        call = a;
        pageInit(r);
    }

    /// <summary>
    /// The same page instance is reused for every packet, so every per-packet flag, layout object
    /// and text is reset here before showing.
    /// </summary>
    public void pageInit(RedIn r)
    {
        // Returns before changing anything when a packet is already on screen.
        if (OpenPass(r)) { return; }

        Util.Singleton<AdControl>.Instance.hideMessageAd();
        ConfigMgr.Instance.extraValue = 0f;
        redIn = r;

        nor.SetActive(true);
        dou.SetActive(false);
        one.SetActive(true);
        two.SetActive(false);
        // redBox is reset and hidden until BaseOpenDeal shows it; norRedBox is refreshed at the
        // end with the current wallet share.
        redBox.NorRes();

        state = RedState.Nor;
        redBox.gameObject.SetActive(false);
        closeBt.gameObject.SetActive(true);


        // During the guide the packet cannot be closed, only opened.
        if (!GuideCtro.guideData.isGuided)
        {
            closeBt.gameObject.SetActive(false);
        }

        pigadd = 0;
        isGetNor = false;
        isOpen = true;
        base.Show();

        switch (redIn)
        {
            case RedIn.Food:
                desTF.text = "恭喜获得惊喜大红包";
                Util.Singleton<AdControl>.Instance.UMTimesSave("awaken_hb_show", "");
                break;
            case RedIn.UpFood:
                desTF.text = "恭喜成功升级" + CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.FoodConfig>(foodData.foodId).Name;
                Util.Singleton<AdControl>.Instance.UMTimesSave("dishes_uphb_show", "");
                break;
            case RedIn.Star:
                // Star and Gold read the config entry just before the current index: with
                // goldIndex 3, the text uses GoldRedConfig entry 2.
                desTF.text = "恭喜累计获得星星" + Helper.ConvertMoney(CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.StarRedConfig>(MainPlayManager.playData.starIndex - 1).StarNum);
                Util.Singleton<AdControl>.Instance.UMTimesSave("star_hb_show", MainPlayManager.playData.standNum + "");
                break;
            case RedIn.Gold:
                desTF.text = "恭喜累计收益突破" + Helper.ConvertMoney(CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.GoldRedConfig>(MainPlayManager.playData.goldIndex - 1).GoldNum);
                Util.Singleton<AdControl>.Instance.UMTimesSave("cash_hb_show", "");
                break;
            case RedIn.Veg:
                desTF.text = "恭喜成功收获" + CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(vegData.vegId).Name + "!";
                Util.Singleton<AdControl>.Instance.UMTimesSave("gain_hb_show", "");
                break;
            case RedIn.NewVeg:
                desTF.text = "恭喜解锁" + CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(vegData.vegId).Name;
                Util.Singleton<AdControl>.Instance.UMTimesSave("crop_jshb_show", vegData.vegId);
                break;
            case RedIn.UpVeg:
                desTF.text = "恭喜成功升级" + CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(vegData.vegId).Name;
                Util.Singleton<AdControl>.Instance.UMTimesSave("crop_uphb_show", "");
                break;
            case RedIn.Stand:
                desTF.text = "恭喜获得丰收红包";
                Util.Singleton<AdControl>.Instance.UMTimesSave("kw_hb_show", "");
                break;
            case RedIn.Air:
                desTF.text = "恭喜获得气泡红包";
                Util.Singleton<AdControl>.Instance.UMTimesSave("bubble_hb_show", "");
                break;
        }

        getTF.text = desTF.text;
        // This roll is shown until an opening path calls UpdateUI, which rolls again.
        curMon = CSingleton<RedManager>.Instance.RandomRew(redIn);
        monTF.text = curMon.ToString();

        norRedBox.ShowNor();
    }



    /// <summary>
    /// Samples count + 1 points of a quadratic Bezier at t = i/count, from the start point to the
    /// end point. The decimal division avoids float error in the step.
    /// </summary>
    public Vector3[] GetPath(Vector3 start, Vector3 middle, Vector3 end,int count)
    {
        float tUnit = (float)(1 / (decimal)count);
        Vector3[] vectors = null;
        vectors = new Vector3[count + 1];
        for (int i = 0; i <= count; i++)
        {
            vectors[i] =BezierCurve(start, middle, end, i * tUnit);
        }
        return vectors;
    }

    /// <summary>
    /// Quadratic Bezier (1-t)²P0 + 2(1-t)t P1 + t²P2. For example, t = 0.5 gives 0.25 P0 + 0.5 P1 +
    /// 0.25 P2.
    /// </summary>
    public Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2,float t)
    {
        Vector3 bezierPoint = Vector3.zero;
        float tUnitS = (1 - t) * (1 - t);
        float tS = t * t;
        bezierPoint = P0 * tUnitS + 2 * (1 - t) * t * P1 + tS * P2;
        bezierPoint.y = P0.y * tUnitS + 2 * (1 - t) * t * P1.y + tS * P2.y;
        bezierPoint.z = P0.z * tUnitS + 2 * (1 - t) * t * P1.z + tS * P2.z;
        return bezierPoint;
    }

    #region

    /// <summary>
    /// Rolls the pig bonus and the packet amount again and starts the withdraw-bar animation. It
    /// runs before BaseOpenDeal on every opening path except NorDeal and the guided SuperDeal.
    /// </summary>
    private void UpdateUI()
    {
        // A positive value is only shown here; GetDeal flies it into the piggy bank, which counts
        // it when it lands.
        pigadd = ConfigMgr.Instance.GetPigIcon();
        if (pigadd > 0)
        {
            Debug.Log("ecpm"+"____"+"金猪后面值"+pigadd);
            Debug.Log($"ecpm ____ecpm值：{AdControl.oneEcpm}金猪倍率：{AdControl.curEcpm.ratio_cqg}红包倍率：{AdControl.curEcpm.ratio_cgtx}削减值：{CenterManager.centerData.redRate}");
            pigAdd.SetActive(true);
            pigNumTF.text = string.Format("+{0}", pigadd);
            // PiggyBankData is updated here, when the packet opens, before GetDeal flies the icon.
            PiggyBankData.Instance.UpdatePiggyBank(pigadd);
        }
        else
        {
            pigAdd.SetActive(false);
        }

        curMon = CSingleton<RedManager>.Instance.RandomRew(redIn);
        monTF.text = curMon.ToString();
        // ShowDeal animates the bar from the wallet's current share to the share after
        // RedManager.redRew is added.
        redBox.ShowDeal();
    }

    /// <summary>
    /// Switches to the opened layout and is shared by every opening path. It hides closeBt and
    /// swaps the banner for the message ad.
    /// </summary>
    public void BaseOpenDeal()
    {
        if (!isGetNor) { 
            redBox.gameObject.SetActive(true); };
        state = RedState.Open;
        closeBt.gameObject.SetActive(false);
        one.SetActive(false); two.SetActive(true);
        Util.Singleton<AdControl>.Instance.HideBanner();
        Util.Singleton<AdControl>.Instance.showMessageAdWithDP();
    }

    /// <summary>
    /// Ends the packet. Clearing isOpen lets the next pageInit proceed, and the ads shown while the
    /// packet was open are removed.
    /// </summary>
    public void RedHide()
    {
        isOpen = false;
        // A packet closed unopened leaves its callback unused; it must not run on the next one.
        call = null;
        Util.Singleton<AdControl>.Instance.HideBanner();
        Util.Singleton<AdControl>.Instance.hideMessageAd();
        Hide();
    }

    /// <summary>
    /// Returns isOpen, and true means the request is dropped. A dropped Gold request still advances
    /// goldIndex and saves, so that tier is passed over rather than queued.
    /// </summary>
    public bool OpenPass(RedIn r)
    {
        if (isOpen && r == RedIn.Gold)
        {
            MainPlayManager.playData.goldIndex++;
            MainPlayManager.SavePlayData();
        }

        return isOpen;
    }

    /// <summary>
    /// Shows the page again after the wallet flow started from RedProBox, refreshing only norRedBox
    /// and skipping pageInit.
    /// </summary>
    public void NorShow()
    {
        Show();
        norRedBox.ShowNor();
    }
    #endregion
}
