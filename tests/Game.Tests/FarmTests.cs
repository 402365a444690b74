/*
 * Drives the farm through the host process. Each test copies the save made behind the tutorial and
 * may edit a save file first. It then runs a typed script of clicks, waits and tree prints, and
 * checks both the printed text and the JSON saves written back. Plant and Time build script
 * fragments, so their waits add to every test's clock, and Count tallies literal hits in the
 * output. Coin sums start from the 895 left behind the tutorial, and crop stock starts from 6
 * carrots (vegDic key 1).
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The farm, played on the host behind the tutorial: plots, seeds, speed-ups, harvest, expansion, warehouse and veg shelf.</summary>
public class FarmTests
{
    /// <summary>
    /// Path prefix of the objects under InitEquip: plots Veg1 to Veg4, and the Gate and Warehouse
    /// that the view test taps.
    /// </summary>
    const string Plot = "UIRoot/InitEquip/";

    /// <summary>Opens the plot's seed list and plants the k-th seed (Carrot, Tomato, Corn, Pumpkin); growing starts 1 s later.</summary>
    static string Plant(string plot, int seed) =>
        $"click {Plot}{plot}/plotBtn\nwait 0.5\nclick UIRoot/VegSeedPage/contentTran/itemPrefab(Clone)#{seed}/itemBtn\nwait 1.5\n";

    /// <summary>
    /// Prints one plot's countdown label; tests sample it after waits to trace how far the crop has
    /// grown.
    /// </summary>
    static string Time(string plot) => $"tree {Plot}{plot}/vegTran/timeText\n";

    /// <summary>
    /// Regex.Escape makes the text match literally, so dots or brackets in UI text are not read as
    /// a pattern; matches do not overlap.
    /// </summary>
    static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

    [Fact]
    public void PlantingPaysTheSeedAndTheCropRipensAtItsMatureTime()
    {
        using var session = HostSession.BehindTutorial();
        // The seed list is printed before Tomato (#1) is picked, so the first assert can see every
        // seed's price and lock. Gold printed right after planting falls from 895 to 875. The
        // countdown is sampled about 1.5 s, 58.5 s and 61.5 s after the click, with growing
        // starting 1 s in.
        string output = session.Run($"click {Plot}Veg2/plotBtn\nwait 0.5\ntree UIRoot/VegSeedPage/contentTran\nclick UIRoot/VegSeedPage/contentTran/itemPrefab(Clone)#1/itemBtn\n" +
                                    "wait 1.5\n" + Time("Veg2") + "tree UIRoot/MainPage/goldTF\nwait 57\n" + Time("Veg2") + "wait 3\n" + Time("Veg2"));
        HostSession.AssertNoErrors(output);
        // Pumpkin, the fourth seed, lists a price of 50 and is still locked; the lazy (.*\n)*?
        // groups skip the other seeds' lines.
        Assert.Matches("name: Carrot\n(.*\n)*?    name: Tomato\n(.*\n)*?    name: Corn\n(.*\n)*?    name: Pumpkin\n.*\n    money: 50\n    lockImage\n", output);
        // The countdown works in whole seconds of the clock, so the last second may fall either side.
        Assert.Matches("timeText: (59|60)秒\ngoldTF: 875\n(.*\n)*timeText: [1-3]秒\n(.*\n)*timeText: 可收获\n", output);
        // The planted plot saves a crop config whose id is 18.
        Assert.Equal("18", (string)session.Save("MainPlay.dat")["plotDic"]["Veg2"]["vegConfig"]["_Id"]);
    }

    [Fact]
    public void PlantingWithoutTheCoinsShowsTheTipAndTheShortagePopUp()
    {
        using var session = HostSession.BehindTutorial();
        // Five coins cannot pay the 10 that Carrot (#0) costs.
        session.Edit("MainPlay.dat", s => s["coin"] = 5);
        string output = session.Run(Plant("Veg2", 0) + "tree UIRoot/TipScript\ntree UIRoot/TipsPopUp\n" + $"tree {Plot}Veg2\n");
        HostSession.AssertNoErrors(output);
        Assert.Contains("text: 金钱不足 需要金币： 10\n", output);
        Assert.Contains("  monLack\n  giveMonTF: x300\n", output);
        // No vegTran anywhere in the output shows that the plot never started growing; the save
        // agrees with isPlant false.
        Assert.DoesNotContain("vegTran", output);
        Assert.False((bool)session.Save("MainPlay.dat")["plotDic"]["Veg2"]["isPlant"]);
    }

    [Fact]
    public void GrowingPlotKeepsItsSavedPickTimeOverARestart()
    {
        using var session = HostSession.BehindTutorial();
        HostSession.AssertNoErrors(session.Run(Plant("Veg2", 1)));
        // pickTime is rewritten between runs as a local time 45 s ahead, so the restarted host has
        // to read the saved time back rather than run Tomato's 60 s again.
        session.Edit("MainPlay.dat", s => s["plotDic"]["Veg2"]["pickTime"] = DateTime.Now.AddSeconds(45));
        string output = session.Run("wait 1\n" + Time("Veg2") + "wait 45\n" + Time("Veg2"));
        HostSession.AssertNoErrors(output);
        // About a second has gone on start-up and the wait since the edit, so 40 to 44 s remain;
        // 45 s later the crop is ripe.
        Assert.Matches("timeText: 4[0-4]秒\ntimeText: 可收获\n", output);
    }

    [Fact]
    public void UnlockingASeedPaysItsPriceAndOpensTheNewCropRedPacketOnce()
    {
        using var session = HostSession.BehindTutorial();
        // Planting the locked Pumpkin (#3) opens LockTipPage; paying unlocks it and opens the
        // new-crop red packet, which is closed. The second Plant call then really plants.
        string output = session.Run(Plant("Veg2", 3) + "tree UIRoot/LockTipPage/btnText\nclick UIRoot/LockTipPage/getButton\nwait 0.5\ntree UIRoot/RedPage/desTF\n" +
                                    "click UIRoot/RedPage/closeBt\nwait 0.5\n" + Plant("Veg2", 3) + Time("Veg2"));
        HostSession.AssertNoErrors(output);
        Assert.Contains("btnText: 500\n", output);
        Assert.Contains("desTF: 恭喜解锁Pumpkin\n", output);
        // Only the unlock opens a red packet; the second planting goes straight to growing.
        Assert.Equal(1, Count(output, "ShowRedPage"));
        // Pumpkin grows for 2 minutes, read just after planting.
        Assert.Contains("timeText: 1分59秒\n", output);
        JObject save = session.Save("MainPlay.dat");
        Assert.False((bool)save["vegDic"]["2"]["isLock"]);
        // The unlock costs 500 and the seed 50: 895 - 500 - 50 = 345.
        Assert.Equal(895 - 500 - 50, (float)save["coin"]);
    }

    [Fact]
    public void ScarecrowRipensTheGrowingPlotsFreeFirstThenByTheAd()
    {
        using var session = HostSession.BehindTutorial();
        // Tapping the scarecrow opens TipsPopUp with the day's remaining all-plot speed-ups and
        // either the free or the ad button; the tree shows which.
        const string scarecrow = "click UIRoot/MainPage/VFCtro/GetAllScript/clickBt\nwait 0.2\ntree UIRoot/TipsPopUp\n";
        // Both plots grow Corn. The free speed-up ripens both, then Veg1 is picked, its packet
        // closed and the plot replanted. The ad speed-up ripens it again, each state read 4.5 s
        // after the press.
        string output = session.Run(Plant("Veg1", 2) + Plant("Veg2", 2) + scarecrow + "click UIRoot/TipsPopUp/speedFreeBtn\nwait 4.5\n" + Time("Veg1") + Time("Veg2") +
                                    $"click {Plot}Veg1/pickBtn\nwait 0.5\nclick UIRoot/RedPage/closeBt\n" + Plant("Veg1", 2) + scarecrow + "click UIRoot/TipsPopUp/speedUpBtn\nwait 4.5\n" + Time("Veg1"));
        HostSession.AssertNoErrors(output);
        // The first press is free while 20 remain; the second, at 19, goes through the ad.
        Assert.Contains("timesTF: 今天剩余次数: 20次\n  speedFreeBtn\n", output);
        Assert.Contains("timeText: 可收获\ntimeText: 可收获\n", output);
        Assert.Contains("timesTF: 今天剩余次数: 19次\n  speedUpBtn\n", output);
        // Two plots are ripened by the free press and one by the ad press.
        Assert.Equal(3, Count(output, "timeText: 可收获"));
        // Each use takes one: 20 - 2 = 18.
        Assert.Equal(18, (int)session.Save("MainPlay.dat")["waterTimes"]);
    }

    [Fact]
    public void WithNoWaterTimesLeftOnePlotIsSpedUpAndTheScarecrowRefuses()
    {
        using var session = HostSession.BehindTutorial();
        session.Edit("MainPlay.dat", s => s["waterTimes"] = 0);
        // Veg2's own speedBtn asks for a video. The scarecrow is then tapped and its ad button
        // pressed with no wait, so only the refusal tip may follow.
        string output = session.Run(Plant("Veg1", 2) + Plant("Veg2", 2) + $"click {Plot}Veg2/speedBtn\nwait 0.2\ntree UIRoot/TipsPopUp/contentText\n" +
                                    "click UIRoot/TipsPopUp/speedUpBtn\nwait 4.5\n" + Time("Veg1") + Time("Veg2") +
                                    "click UIRoot/MainPage/VFCtro/GetAllScript/clickBt\nclick UIRoot/TipsPopUp/speedUpBtn\ntree UIRoot/TipScript/tip\n");
        HostSession.AssertNoErrors(output);
        Assert.Contains("contentText: 愿意观看一段视频，加快作物成熟？\n", output);
        // Only Veg2 ripens; Veg1 still shows over a minute of Corn left.
        Assert.Matches("timeText: 1分2[0-9]秒\ntimeText: 可收获\n", output);
        Assert.Contains("text: 今日全体加速次数已用尽!\n", output);
        // waterTimes stays 0 through both the plot speed-up and the refused scarecrow.
        Assert.Equal(0, (int)session.Save("MainPlay.dat")["waterTimes"]);
    }

    [Fact]
    public void HarvestAddsTheYieldCountsTheTasksAndOpensTheHarvestRedPacket()
    {
        using var session = HostSession.BehindTutorial();
        // Carrot (#0) ripens in 30 s, so the pick comes after waiting 31.
        string output = session.Run(Plant("Veg2", 0) + "wait 31\n" + $"click {Plot}Veg2/pickBtn\nwait 0.5\ntree UIRoot/RedPage/desTF\ntree {Plot}Veg2\n");
        HostSession.AssertNoErrors(output);
        Assert.Contains("desTF: 恭喜成功收获Carrot!\n", output);
        // The emptied plot shows none of a growing crop's parts (vegTran holds them).
        Assert.Contains("Veg2\n  plotBtn\n  pickBtn\n  plotImage\n  plantImage\n  speedBtn\n  change\n", output);
        JObject save = session.Save("MainPlay.dat");
        // A Carrot pick yields 10 on top of the 6 in stock.
        Assert.Equal(6 + 10, (float)save["vegDic"]["1"]["vegNum"]);
        Assert.False((bool)save["plotDic"]["Veg2"]["isPlant"]);
        // RunLight and TaskData both count 2 Carrot picks: this one and one already counted in the
        // save behind the tutorial.
        Assert.Equal(2, (int)session.Save("RunLight.dat")["vegDic"]["1"]);
        Assert.Equal(2, (float)session.Save("TaskData.dat")["paraDic"]["GetVeg"]);
    }

    [Fact]
    public void FullWarehouseRefusesTheHarvestWithItsTip()
    {
        using var session = HostSession.BehindTutorial();
        // Capacity is 100 (the warehouse shows 6 of 100). With 89 + 6 = 95 in stock, a 10-carrot
        // pick would make 105.
        session.Edit("MainPlay.dat", s => s["vegDic"]["18"]["vegNum"] = 89);
        string output = session.Run(Plant("Veg2", 0) + "wait 31\n" + $"click {Plot}Veg2/pickBtn\nwait 0.5\ntree UIRoot/TipScript/tip\n" + Time("Veg2"));
        HostSession.AssertNoErrors(output);
        // The plot stays ripe and the stock stays at 6, so the crop can still be picked later.
        Assert.Contains("text: 仓库容量不足\ntimeText: 可收获\n", output);
        Assert.DoesNotContain("ShowRedPage", output);
        Assert.Equal(6, (float)session.Save("MainPlay.dat")["vegDic"]["1"]["vegNum"]);
    }

    [Fact]
    public void EveryThirdPickLeavesAStandRedPacketOnThePlot()
    {
        using var session = HostSession.BehindTutorial();
        // Veg1's pick opens a harvest packet, which is closed. Veg2's pick is the third and leaves
        // standRed on the plot, and tapping it opens the bonus packet.
        string output = session.Run(Plant("Veg1", 0) + Plant("Veg2", 0) + "wait 31\n" + $"click {Plot}Veg1/pickBtn\nwait 0.5\nclick UIRoot/RedPage/closeBt\n" +
                                    $"click {Plot}Veg2/pickBtn\nwait 0.5\nclick {Plot}Veg2/standRed\nwait 0.5\ntree UIRoot/RedPage/desTF\n" +
                                    // Closed unopened, the stand packet stays on the plot while a harvest packet is opened.
                                    "click UIRoot/RedPage/closeBt\nwait 60\n" + Plant("Veg1", 0) + $"wait 31\nclick {Plot}Veg1/pickBtn\nwait 0.5\n" +
                                    $"click UIRoot/RedPage/openBt\nclick UIRoot/RedPage/getBt\nwait 1\nclick {Plot}Veg2/standRed\nwait 0.5\n" +
                                    $"click UIRoot/RedPage/openBt\nclick UIRoot/RedPage/getBt\nwait 1\ntree {Plot}Veg2\n");
        HostSession.AssertNoErrors(output);
        // Red pages counted: Veg1's harvest, the first stand tap, the next Veg1 harvest after 60 s
        // more, and the second stand tap.
        Assert.Equal(4, Count(output, "ShowRedPage"));
        Assert.Contains("desTF: 恭喜获得丰收红包\n", output);
        // Once the stand packet is taken, Veg2 shows plantImage again.
        Assert.Contains("  plantImage\n", output);
        JObject save = session.Save("MainPlay.dat");
        Assert.False((bool)save["plotDic"]["Veg2"]["isRed"]);
        // The count started over with the stand packet; the harvest after it counts one.
        Assert.Equal(1, (int)save["getVegTimes"]);
        // Taking the packets credits the wallet save.
        Assert.True((float)session.Save("WalletData.dat")["money"] > 0);
    }

    [Fact]
    public void HarvestRedPacketWaitsOutItsCooldown()
    {
        using var session = HostSession.BehindTutorial();
        session.Edit("MainPlay.dat", s => s["standNum"] = 2);
        // pick waits out Carrot's 30 s before tapping the plot.
        string pick = $"wait 31\nclick {Plot}Veg1/pickBtn\nwait 0.5\n", close = "click UIRoot/RedPage/closeBt\n";
        string output = session.Run(Plant("Veg1", 0) + pick + close + Plant("Veg1", 0) + pick + Plant("Veg1", 0) + pick + close);
        HostSession.AssertNoErrors(output);
        // Picks come about 33 s apart, so the second falls inside the cooldown and opens no page;
        // the third, about 66 s after the first, opens one.
        Assert.Equal(2, Count(output, "ShowRedPage"));
        // All three picks still harvest: 6 + 3 × 10 = 36.
        Assert.Equal(6 + 30, (float)session.Save("MainPlay.dat")["vegDic"]["1"]["vegNum"]);
    }

    [Fact]
    public void ExpandingThePlotOpensItAndOffersTheNextOne()
    {
        using var session = HostSession.BehindTutorial();
        // Veg3 is the plot offered for expansion; LockTipPage names it and shows its price of 600.
        string output = session.Run($"wait 1\nclick {Plot}Veg3/plotBtn\nwait 0.5\ntree UIRoot/LockTipPage/nameText\ntree UIRoot/LockTipPage/btnText\n" +
                                    $"click UIRoot/LockTipPage/getButton\nwait 0.5\ntree {Plot}Veg3\ntree {Plot}Veg4\n" + Plant("Veg3", 0) + Time("Veg3"));
        HostSession.AssertNoErrors(output);
        Assert.Contains("nameText: Plot 3 1\nbtnText: 600\nVeg3\n  plotBtn\n  pickBtn\n  plotImage\n  plantImage\n", output);
        // Veg4 now shows lockImage and extendImage as the next plot on offer.
        Assert.Contains("Veg4\n  plotBtn\n  pickBtn\n  plotImage\n  lockImage\n  extendImage\n", output);
        // Carrot's 30 s, read about 1.5 s after the click.
        Assert.Contains("timeText: 29秒\n", output);
        JObject save = session.Save("MainPlay.dat");
        // lockPlotIndex moves on to the fourth plot.
        Assert.Equal(4, (int)save["lockPlotIndex"]);
        Assert.Equal(19, (int)save["plotDic"]["Veg3"]["equipId"]);
        // 895 - 600 for the plot - 10 for the Carrot = 285.
        Assert.Equal(895 - 600 - 10, (float)save["coin"]);
    }

    [Fact]
    public void FarmViewShowsItsPartsAndTheWarehouseListsStockDishAndFill()
    {
        using var session = HostSession.BehindTutorial();
        session.Edit("MainPlay.dat", s => s["equipDic"]["Canal"]["isLock"] = true);
        // VFCtro is printed after the task strip's switch and again after the Gate tap; the
        // warehouse is opened, given 1.2 s, then printed.
        string output = session.Run("wait 1\nclick UIRoot/MainPage/MainTaskPage/switchViewBtn1\ntree UIRoot/MainPage/VFCtro\n" +
                                    $"click {Plot}Gate/equipImg\ntree UIRoot/MainPage/VFCtro\nclick {Plot}Warehouse/equipImg\nwait 1.2\ntree UIRoot/WarehoursePage\n" +
                                    "click UIRoot/WarehoursePage/closeBtn\n");
        HostSession.AssertNoErrors(output);
        // The task strip's switch leaves the farm for the restaurant; the gate leads back.
        Assert.Contains("VFCtro\n  vegBox\n  vegMask\n  vegG\n  vegTop\n点击了门口\nVFCtro\n  vegBox\n  GetAllScript\n    clickBt\n  vegMask\n  vegG\n  vegTop\n", output);
        // 6 carrots in a store of 100 fill 6%.
        Assert.Contains("proText: 6%\n  proImage\n  capacityText: 6个/100个\n", output);
        // Each crop row shows its stock and the dish that two of it make; Pumpkin is listed with
        // 0.
        Assert.Contains("nameText: Carrot\n      count: 6个\n      describe: 2个Carrot,可制作1份Carrot soup\n", output);
        Assert.Contains("nameText: Pumpkin\n      count: 0个\n      describe: 2个Pumpkin,可制作1份Pumpkin pie\n", output);
    }

    [Fact]
    public void VegShelfOpensByTheAdAndBuyersPayForStockUntilItCloses()
    {
        using var session = HostSession.BehindTutorial();
        session.Edit("TaskData.dat", s => s["taskNum"] = 2);
        // sellBt opens AutoRedPage; getBt starts a 2-minute sale whose timeBox replaces sellBt
        // until it runs out.
        string output = session.Run("wait 1\nclick UIRoot/MainPage/VegSellScript/sellBt\nwait 0.5\ntree UIRoot/AutoRedPage\nclick UIRoot/AutoRedPage/getBt\n" +
                                    "tree UIRoot/MainPage/VegSellScript\nwait 120\ntree UIRoot/MainPage/VegSellScript\n");
        HostSession.AssertNoErrors(output);
        Assert.Contains("  sell\n", output);
        Assert.Contains("VegSellScript\n  timeBox\n  timeTF: 02:00\n", output);
        // After 120 s the timer reads 00:00 and sellBt is back.
        Assert.Contains("VegSellScript\n  sellBt\n  timeTF: 00:00\n", output);
        // Buyers came (Peo at least 1), Carrot stock fell below 6 and coins rose above 895.
        Assert.True((float)session.Save("TaskData.dat")["paraDic"]["Peo"] >= 1);
        JObject save = session.Save("MainPlay.dat");
        Assert.True((float)save["vegDic"]["1"]["vegNum"] < 6);
        Assert.True((float)save["coin"] > 895);
    }
}
