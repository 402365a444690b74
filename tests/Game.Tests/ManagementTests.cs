/*
 * Plays the management page on the host from the save behind the tutorial, sometimes after editing
 * MainPlay.dat or TaskData.dat. Script helpers build the steps: Open waits for start and presses
 * equipBt, and Tab switches the page's tab. Unlock opens one facility item and presses
 * LockTipPage's buy button, and Assistant does the same for an assistant. Each test then checks
 * the printed trees and the coins, stars, levels and flags in the saves, with coin sums traced
 * from 895.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The management page opened from the house: facilities, crop and dish upgrades and assistants,
/// played on the host from a save behind the tutorial (895 coins, 8 stars).
/// </summary>
public class ManagementTests
{
    /// <summary>
    /// Waits 2 s so the main page is up before equipBt is pressed.
    /// </summary>
    const string Open = "wait 2\nclick UIRoot/MainPage/equipBt\nwait 1\n";

    /// <summary>A session behind the tutorial whose MainPlay.dat is changed first.</summary>
    static HostSession Behind(Action<JObject> change)
    {
        HostSession session = HostSession.BehindTutorial();
        session.Edit("MainPlay.dat", change);
        return session;
    }

    /// <summary>Opens item k of a facility row (onOpen runs first on the page just opened) and presses the LockTipPage button; the row is then printed.</summary>
    static string Unlock(int row, int k, string onOpen = "")
    {
        // row picks the EquipTab clone for one facility row, and k indexes the items within it.
        string tab = "UIRoot/EquipPage/equipCon/EquipTab(Clone)#" + row;
        return Open + onOpen + "click " + tab + "/equipList/EquipUiItem(Clone)#" + k + "/itemBtn\nwait 0.5\nclick UIRoot/LockTipPage/getButton\nwait 1\ntree " + tab + "\n";
    }

    /// <summary>
    /// As the tests use it, page 1 opens crop upgrades, 2 dish upgrades and 3 assistants.
    /// </summary>
    static string Tab(int page) => Open + "click UIRoot/EquipPage/pageBtnArray" + page + "\nwait 0.5\n";

    /// <summary>Opens assistant k on the assistants' tab and presses a LockTipPage button.</summary>
    static string Assistant(int k, string button) => Tab(3) + "click UIRoot/EquipPage/assistCon/AssistUiItem(Clone)#" + k +
        "/clickBt\nwait 0.5\nclick UIRoot/LockTipPage/" + button + "\nwait 0.5\n";

    [Fact]
    public void FacilityBoughtWithCoinsIsPlacedCountsForTheTaskAndThePageRefreshes()
    {
        using var session = HostSession.BehindTutorial();
        session.Edit("TaskData.dat", task => task["taskNum"] = 3);
        // The Peo node is printed before and after item 0 of row 17 is bought, and the whole page
        // is printed on opening.
        string output = session.Run("tree UIRoot/InitEquip/Peo\n" + Unlock(17, 0, "tree UIRoot/EquipPage\n") + "tree UIRoot/InitEquip/Peo\ntree UIRoot/MainPage/MainTaskPage/proTF");
        HostSession.AssertNoErrors(output);
        // The page opens on one tab with its one mark; the scarecrow's ring shows once it is in use.
        Assert.Single(Regex.Matches(output, "\n    Selected\n"));
        Assert.Single(Regex.Matches(output, "\n  viewArray"));
        Assert.Contains("nameText: Scarecrow 1\n      useBG\n", output);
        // Splitting on the Peo node puts the first tree in [1] and the second in [2], so the ring
        // is missing before the purchase and present after it.
        string[] scarecrow = output.Split("\nPeo\n");
        Assert.DoesNotContain("quanti", scarecrow[1]);
        Assert.Contains("  quanti\n", scarecrow[2]);
        // With taskNum 3, the task strip counts the purchase.
        Assert.Contains("proTF: 1/1", output);
        JObject play = session.Save("MainPlay.dat");
        Assert.Equal(63, (int)play["equipDic"]["Peo"]["equipId"]);
        // The purchase takes 500 coins, 895 - 500 = 395, and stars rise from 8 to 10.
        Assert.Equal(395, (float)play["coin"]);
        Assert.Equal(10, (int)play["starNum"]);
    }

    [Fact]
    public void FacilityShortOfCoinsStaysLocked()
    {
        using var session = HostSession.BehindTutorial();
        // Warehouse item 1 costs 1.0K, more than the 895 held.
        string output = session.Run(Unlock(1, 1) + "tree UIRoot/TipScript");
        Assert.Contains("金钱不足 需要金币： 1.0K", output);
        Assert.Contains("ShowTipsPopUp", output);
        JObject play = session.Save("MainPlay.dat");
        Assert.True((bool)play["equipBuyDic"]["Warehouse"][1]["isLock"]);
        Assert.Equal(895, (float)play["coin"]);
    }

    [Fact]
    public void FacilityUnlockedByAnAdCostsNoCoins()
    {
        // With videoNum 5, Gate item 3 is taken through the ad and set in use, with coins
        // unchanged.
        using var session = Behind(p => p["videoNum"] = 5);
        string output = session.Run(Unlock(2, 3));
        Assert.Contains("nameText: Gate 4\n      useBG\n", output);
        JObject play = session.Save("MainPlay.dat");
        Assert.Equal(12, (int)play["equipDic"]["Gate"]["equipId"]);
        Assert.Equal(895, (float)play["coin"]);
    }

    [Fact]
    public void LockedTableUnlocksFromItsButton()
    {
        using var session = HostSession.BehindTutorial();
        // Table2's own lock button opens the same LockTipPage.
        string output = session.Run("wait 2\nclick UIRoot/InitEquip/Table2/lockBt\nwait 0.5\nclick UIRoot/LockTipPage/getButton\nwait 1\n" +
            "tree UIRoot/InitEquip/Table2\ntree UIRoot/TipScript/tip");
        HostSession.AssertNoErrors(output);
        // Once unlocked, Table2's tree starts with pic.
        Assert.Contains("Table2\n  pic\n", output);
        Assert.Contains("text: 解锁成功", output);
        Assert.False((bool)session.Save("MainPlay.dat")["equipDic"]["Table2"]["isLock"]);
    }

    /// <summary>
    /// Upgrades the first three rows of a tab (1 crops, 2 dishes) with 1000 coins and 50 of each
    /// crop in store; the first row of either costs 10 carrots.
    /// </summary>
    static (string, JObject) ThreeUpgrades(int page, string item)
    {
        // The session is disposed when the helper returns, so the save is read inside it; the
        // output text stays usable after.
        using var session = Behind(p => { p["coin"] = 1000; foreach (string v in new[] { "1", "18", "29" }) p["vegDic"][v]["vegNum"] = 50; });
        string con = "UIRoot/EquipPage/" + (page == 1 ? "vegUpCon/" : "foodUpCon/") + item + "(Clone)#";
        string up = "";
        // Rows 0 to 2 are pressed once each, and row 0 is printed right after its upgrade.
        for (int k = 0; k < 3; k++) up += "click " + con + k + "/upLevelBtn\nwait 0.5\n" + (k == 0 ? "tree " + con + "0\n" : "");
        string output = session.Run(Tab(page) + up + "tree UIRoot/RedPage/desTF");
        HostSession.AssertNoErrors(output);
        JObject play = session.Save("MainPlay.dat");
        // Row 0's 10 carrots leave 40 of the 50.
        Assert.Equal(40, (float)play["vegDic"]["1"]["vegNum"]);
        return (output, play);
    }

    [Fact]
    public void ThirdCropUpgradeOpensARedPacket()
    {
        var (output, play) = ThreeUpgrades(1, "VegUpItem");
        Assert.Contains("levelText: Lv:2\n", output);
        Assert.Contains("desTF: 恭喜成功升级Corn", output);
        Assert.Equal(2, (int)play["vegDic"]["1"]["level"]);
        // Three crop upgrades take 300 of 1000 coins, and upVegTimes is back at 0 after the third
        // one's packet.
        Assert.Equal(700, (float)play["coin"]);
        Assert.Equal(0, (int)play["upVegTimes"]);
    }

    [Fact]
    public void ThirdDishUpgradeOpensARedPacketAndTheTopLevelShowsItsPrice()
    {
        var (output, play) = ThreeUpgrades(2, "FoodUpItem");
        // At level 2 the dish row shows a sell price of 30.
        Assert.Contains("detailText: 每份售价：30\n  levelText: Lv:2\n", output);
        Assert.Contains("desTF: 恭喜成功升级Corn bread", output);
        Assert.Equal(2, (int)play["foodDic"]["1"]["level"]);
        // Three dish upgrades take 600 of 1000 coins.
        Assert.Equal(400, (float)play["coin"]);
        Assert.Equal(0, (int)play["upFoodTimes"]);
    }

    [Fact]
    public void HiredAssistantWorksThenRestsAcrossARestart()
    {
        // Bell is assistant 1 on the tab and key 2 in assistDic.
        using var session = Behind(p => { p["starNum"] = 20; p["starIndex"] = 4; });
        string output = session.Run(Assistant(1, "getButton") + "tree UIRoot/EquipPage/assistCon\ntree UIRoot/GridManager");
        HostSession.AssertNoErrors(output);
        Assert.Contains("nameTF: Bell\n    workImg\n", output);
        Assert.Contains("  Assistomer(Clone)\n", output);
        JObject bell = (JObject)session.Save("MainPlay.dat")["assistDic"]["2"];
        Assert.False((bool)bell["isLock"]);
        Assert.True((bool)bell["workState"]);
        // Hiring Bell takes 800 coins: 895 - 800 = 95.
        Assert.Equal(95, (float)session.Save("MainPlay.dat")["coin"]);

        // The first run's game clock went about 5 s ahead of the wall clock the restart begins from.
        output = session.Run("wait 1\ntree UIRoot/GridManager\nwait 65");
        Assert.Contains("  Assistomer(Clone)\n", output);
        Assert.False((bool)session.Save("MainPlay.dat")["assistDic"]["2"]["workState"]);
    }

    [Fact]
    public void ShortHireEndsOnItsTimer()
    {
        using var session = HostSession.BehindTutorial();
        // The short hire shows Bell working at once; after 61 s the hire is over and Bell is still
        // locked.
        string output = session.Run(Assistant(1, "shortEmployBtn") + "tree UIRoot/EquipPage/assistCon\ntree UIRoot/GridManager\nwait 61");
        Assert.Contains("nameTF: Bell\n    workImg\n", output);
        Assert.Contains("  Assistomer(Clone)\n", output);
        JObject bell = (JObject)session.Save("MainPlay.dat")["assistDic"]["2"];
        Assert.True((bool)bell["isLock"]);
        Assert.False((bool)bell["workState"]);
    }

    [Fact]
    public void AssistantUpgradeRaisesTheLevel()
    {
        using var session = HostSession.BehindTutorial();
        string output = session.Run(Assistant(0, "getButton") + "tree UIRoot/EquipPage/assistCon/AssistUiItem(Clone)#0");
        // After the upgrade, the next level is priced at 1000.
        Assert.Contains("upCostText: 1000\n", output);
        Assert.Equal(2, (int)session.Save("MainPlay.dat")["assistDic"]["1"]["level"]);
        // The upgrade takes 500 coins: 895 - 500 = 395.
        Assert.Equal(395, (float)session.Save("MainPlay.dat")["coin"]);
    }

    [Fact]
    public void XiaoPiGathersCoinsOncePerMinuteForATap()
    {
        using var session = HostSession.BehindTutorial();
        // Trees are printed at 2 s and at 63 s; only the later one shows glodBtn, with 50
        // gathered.
        string output = session.Run("wait 2\ntree UIRoot/MainPage/farm/XiaoPiCtro\nwait 61\n" +
            "tree UIRoot/MainPage/farm/XiaoPiCtro");
        HostSession.AssertNoErrors(output);
        Assert.Equal(50, (float)session.Save("MainPlay.dat")["xiaoPiAllGlod"]);
        // [1] holds the first tree and [2] the second.
        string[] trees = output.Split("XiaoPiCtro\n");
        Assert.DoesNotContain("glodBtn", trees[1]);
        Assert.Contains("  glodBtn\n", trees[2]);
        float coin = (float)session.Save("MainPlay.dat")["coin"];
        // A second run gathers another 50 before the tap, so the tap pays at least the 100 held
        // and empties the pool.
        session.Run("wait 61\nclick UIRoot/MainPage/farm/XiaoPiCtro/glodBtn\nwait 3");
        Assert.Equal(0, (float)session.Save("MainPlay.dat")["xiaoPiAllGlod"]);
        Assert.True((float)session.Save("MainPlay.dat")["coin"] >= coin + 100);
    }
}
