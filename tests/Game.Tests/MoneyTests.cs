/*
 * Drives a HostSession through scripted clicks, waits, tree dumps and host messages, then checks
 * the printed trees and the JSON save files for the money features. Most tests start from
 * HostSession.BehindTutorial and edit a save with Edit before the run, so a feature's threshold or
 * count is already close. Each test then runs one script through Run and reads values back with
 * Save. Texts pulls label values out of the printed trees, so an amount shown on screen can be
 * matched against what the save recorded. Repeat builds scripts that click one control many times.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The money jobs, played on the host behind the tutorial: red packets, bubbles, auto reward, cash
/// tasks, wallet, piggy bank, dog gift, tap meter, orders and the wheel, offline earnings.
/// </summary>
public class MoneyTests
{
    /// <summary>The texts of every Text named <paramref name="name"/> in the trees printed, in order.</summary>
    static string[] Texts(string output, string name) =>
        Regex.Matches(output, "^ *" + name + ": (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// Every script in this class goes through here, so a test fails on any error that
    /// HostSession.AssertNoErrors finds in the output, even if its own asserts would pass.
    /// </summary>
    static string Run(HostSession s, string script)
    {
        string output = s.Run(script);
        HostSession.AssertNoErrors(output);
        return output;
    }

    /// <summary>
    /// Each copy ends in a newline, so Repeat("click X", 3) yields three script lines that can be
    /// joined straight onto further commands.
    /// </summary>
    static string Repeat(string line, int n) => string.Concat(Enumerable.Repeat(line + "\n", n));

    /// <summary>Runs script with the star milestone packet shown at the start; gained is what the wallet got.</summary>
    static string StarPacket(HostSession s, string script, out float gained)
    {
        // A starNum of 11 is set before the start balance is read, so the milestone packet is
        // showing when the script begins.
        s.Edit("MainPlay.dat", j => j["starNum"] = 11);
        float before = (float)s.Save("WalletData.dat")["money"];
        // The leading wait 1 runs before the caller's commands.
        string output = Run(s, "wait 1\n" + script);
        // gained is the difference of the two saved balances: for example, 2900 before and 3400
        // after gives 500.
        gained = (float)s.Save("WalletData.dat")["money"] - before;
        return output;
    }

    [Fact]
    public void StarMilestonePacketOpensAtItsRateWithItsBarAndPaysIntoTheWallet()
    {
        using var s = HostSession.BehindTutorial();
        // 2900 of the 3000 mark (diNum 0.3): this packet crosses it.
        s.Edit("WalletData.dat", j => j["money"] = 2900);
        // monTF is printed twice: once before the packet is opened, and once in the RedPage tree
        // after the GetDyn 0.5 message and the open click.
        string output = StarPacket(s, "tree UIRoot/RedPage/monTF\nsend AndroidHelper GetDyn 0.5\nclick UIRoot/RedPage/openBt\nwait 2\n" +
            "tree UIRoot/RedPage\nclick UIRoot/RedPage/getBt\nwait 3", out float gained);
        Assert.Contains("desTF: 恭喜累计获得星星10", output);
        Assert.Contains("\n  norRedBox\n    tiTF: 再领约", output);
        Assert.Contains("\n    tiTF: 可提现\n    proImg\n    proImg2\n    proTF: 100.00%\n    tiBt\n    tiImg\n", output);
        // mon[0] is the amount first shown and mon[1] the opened amount.
        int[] mon = Texts(output, "monTF").Select(int.Parse).ToArray();
        Assert.InRange(mon[0], 2, 1200);
        // The opened amount must be half of the first in integer division (801 shown gives 400),
        // and that half must be exactly what the wallet gained.
        Assert.Equal(mon[0] / 2, mon[1]);
        Assert.Equal(mon[1], gained);
        // The saved starIndex must read 2 after this claim.
        Assert.Equal(2, (int)s.Save("MainPlay.dat")["starIndex"]);
    }

    [Fact]
    public void BarButtonOfAnUnopenedPacketVisitsTheWalletThenTheSmallerRewardPays()
    {
        using var s = HostSession.BehindTutorial();
        // The bar button is clicked before the packet is opened. The wallet page opens and is
        // closed, then norBt takes the smaller reward.
        string output = StarPacket(s, "click UIRoot/RedPage/norRedBox/tiBt\nwait 1\nclick UIRoot/WalletPage/closeBt\nwait 1\n" +
            "tree UIRoot/RedPage/monTF\nclick UIRoot/RedPage/norBt\ntree UIRoot/RedPage/monTF\nclick UIRoot/RedPage/getBt\nwait 3", out float gained);
        Assert.Contains("ShowWalletPage", output);
        string[] mon = Texts(output, "monTF");
        int full = int.Parse(mon[0]);
        // The smaller reward is the full amount times 0.3, truncated: 1000 gives 300, and 999
        // gives 299 (299.7 cut down).
        Assert.Equal((int)(full * 0.3f), int.Parse(mon[1]));
        Assert.Equal((int)(full * 0.3f), gained);
    }

    [Fact]
    public void BubblesAfterPaymentsStayWithinTheirMaxAndOneOpensItsPacket()
    {
        using var s = HostSession.BehindTutorial();
        // After wait 11, the event test page's btn17 is clicked twenty times before the bubbles
        // are counted.
        string output = Run(s, "wait 11\nclick UIRoot/MainPage/eventTestBtn\n" + Repeat("click UIRoot/EventTest/btn17", 20) +
            "click UIRoot/EventTest/closeBtn\ntree UIRoot/RedPaoCtro\nclick UIRoot/RedPaoCtro/RedPao/buBt\nwait 1\ntree UIRoot/RedPage/desTF\n" +
            "click UIRoot/RedPage/openBt\nwait 1\ntree UIRoot/RedPaoCtro");
        // Splitting on the RedPaoCtro header gives trees[1] before a bubble is tapped and trees[2]
        // after its packet was opened.
        string[] trees = output.Split("\nRedPaoCtro\n");
        int bubbles = Regex.Matches(trees[1], "RedPao\n").Count;
        // The bubble count must stay between 1 and 5, however many of the twenty clicks could have
        // made one.
        Assert.InRange(bubbles, 1, 5);
        Assert.Contains("desTF: 恭喜获得气泡红包", output);
        // Opening the tapped bubble's packet removes exactly that one bubble.
        Assert.Equal(bubbles - 1, Regex.Matches(trees[2], "RedPao\n").Count);
    }

    [Fact]
    public void TimerAndShelfShowTheAutoRewardWhosePiggyCoinsCountOnce()
    {
        using var s = HostSession.BehindTutorial();
        int deposit = (int)s.Save("PiggyBankData.dat")["deposit"];
        // After wait 181 the auto reward tree shows its nor variant. After the shelf sell button,
        // the next tree shows the sell variant.
        string output = Run(s, "wait 181\ntree UIRoot/AutoRedPage\nclick UIRoot/AutoRedPage/getBt\n" +
            "click UIRoot/MainPage/VegSellScript/sellBt\nwait 1\ntree UIRoot/AutoRedPage\nclick UIRoot/AutoRedPage/getBt\nwait 3");
        string[] trees = output.Split("\nAutoRedPage\n");
        Assert.Contains("\n  nor\n", trees[1]);
        Assert.Contains("\n  sell\n", trees[2]);
        // Each pigNumTF carries a leading plus, which TrimStart strips. The two labels summed must
        // equal the deposit growth, so no claim adds piggy coins twice.
        int pig = Texts(output, "pigNumTF").Sum(t => int.Parse(t.TrimStart('+')));
        Assert.Equal(deposit + pig, (int)s.Save("PiggyBankData.dat")["deposit"]);
    }

    [Fact]
    public void PlantingFinishesACashTaskWhoseClaimFillsTheBar()
    {
        using var s = HostSession.BehindTutorial();
        // The script plants through the first seed row, then claims the first cash task row on
        // ShearRedPage.
        string output = Run(s, "wait 1\nclick UIRoot/InitEquip/Veg1/plantBtn\nwait 1\nclick UIRoot/VegSeedPage/contentTran/itemPrefab(Clone)#0/itemBtn\n" +
            "wait 1\ntree UIRoot/ShearRedPage\nclick UIRoot/ShearRedPage/content/ShearItem(Clone)#0/getBt\nwait 2\ntree UIRoot/ShearRedPage");
        // The task row reads 2/2 with its claim button printed directly beneath.
        Assert.Contains("proTF: 进度:(2/2)\n      getBt", output);
        // The last proTF printed is the bar after the claim.
        Assert.Equal("1/200元", Texts(output, "proTF").Last());
        JObject play = s.Save("MainPlay.dat");
        Assert.Equal(1, (int)play["shareRed"]);
        // The save records one share reward, and task 1 is flagged as claimed.
        Assert.True((bool)play["shearDic"]["1"]["isGet"]);
    }

    [Fact]
    public void WalletWithdrawalIsPaidRecordedCountedAndAnnounced()
    {
        using var s = HostSession.BehindTutorial();
        // A balance of 6500 is enough for the 0.3 withdrawal.
        s.Edit("WalletData.dat", j => j["money"] = 6500);
        string output = Run(s, "wait 1\nclick UIRoot/MainPage/tiBt\nwait 1\nclick UIRoot/WalletPage/tiBt\nwait 1\ntree UIRoot/WithdrawSucceedUI\n" +
            "click UIRoot/WithdrawSucceedUI/closeBtn\nclick UIRoot/WalletPage/recordBt\nwait 1\ntree UIRoot/WithdrawRecordUI\n" +
            "tree UIRoot/WalletPage/item0\nclick UIRoot/WalletPage/helpBt\ntree UIRoot/ExplainUI\nwait 60\ntree UIRoot/MainPage/MesBoxScript");
        Assert.Contains("monTF: 0.3元", output);
        Assert.Matches("WithdrawRecordItem\\(Clone\\): .* 提现0.3元", output);
        Assert.Contains("tTF: 今日0次", output);
        Assert.Contains("contentTF: <size=25><color=#FAC026>红包券提现说明", output);
        Assert.Contains("成功提现<color='#fe3d3d'>0.3元", output);
        JObject wallet = s.Save("WalletData.dat");
        // 6500 falling to 3500 means this 0.3 withdrawal takes 3000 of the balance, the same rate
        // SaveTests checks with 5000 to 2000.
        Assert.Equal(3500f, (float)wallet["money"]);
        // needAd must be set somewhere from 1 to 1000 after the withdrawal.
        Assert.InRange((int)wallet["needAd"], 1, 1000);
        // getWx is compared to 3 decimal places, because 0.3 is not exact in a float.
        Assert.Equal(0.3f, (float)s.Save("CenterData.dat")["getWx"], 3);
    }

    [Fact]
    public void WithdrawalIsRefusedWithNoCountLeftOrTooLittleBalance()
    {
        using var s = HostSession.BehindTutorial();
        // wxDic entry 1 is set to 0 while the balance stays at 6500.
        s.Edit("WalletData.dat", j => { j["money"] = 6500; j["wxDic"]["1"] = 0; });
        string output = Run(s, "wait 1\nclick UIRoot/MainPage/tiBt\nwait 1\nclick UIRoot/WalletPage/tiBt\ntree UIRoot/TipScript/tip\n" +
            "wait 2\nclick UIRoot/WalletPage/item1/noBt\nwait 0.1\nclick UIRoot/WalletPage/tiBt\ntree UIRoot/TipScript/tip");
        // Exactly these two tip texts are read, one per refused click and in this order; the
        // second names 10000, which is above the 6500 balance.
        Assert.Equal(new[] { "该额度今天已无提现次数", "当前红包券不足10000" }, Texts(output, "text"));
        Assert.DoesNotContain("ShowWithdrawSucceedUI", output);
        // Neither refusal touches the balance.
        Assert.Equal(6500f, (float)s.Save("WalletData.dat")["money"]);
    }

    [Fact]
    public void PiggyBankOpensPastItsMarkAndPaysOut()
    {
        using var s = HostSession.BehindTutorial();
        // A deposit of 2990 sits just below the mark. The script's sell and auto reward claim then
        // add piggy coins before PiggyBankUI is read.
        s.Edit("PiggyBankData.dat", j => j["deposit"] = 2990);
        string output = Run(s, "wait 1\nclick UIRoot/MainPage/VegSellScript/sellBt\nwait 1\nclick UIRoot/AutoRedPage/getBt\nwait 3\n" +
            "tree UIRoot/PiggyBankUI\nclick UIRoot/PiggyBankUI/getBtn\nwait 1\ntree UIRoot/WithdrawSucceedUI\ntree UIRoot/MainPage/pigTF");
        Assert.Contains("monTF: 0.3元\n  getBtn", output);
        Assert.Contains("WithdrawSucceedUI\n  monTF: 0.3元", output);
        // After the payout the main page piggy label reads 30, matching the saved deposit below.
        Assert.EndsWith("pigTF: 30\n", output);
        JObject pig = s.Save("PiggyBankData.dat");
        Assert.Equal(30, (int)pig["deposit"]);
        // One payout leaves exactly one record, and firIn is set.
        Assert.Single(pig["records"]);
        Assert.True((bool)pig["firIn"]);
    }

    [Fact]
    public void DogGiftPaysAfterTheAdAndCountsTheWatch()
    {
        using var s = HostSession.BehindTutorial();
        int deposit = (int)s.Save("PiggyBankData.dat")["deposit"];
        string output = Run(s, "wait 1\nclick UIRoot/MainPage/dog/paoBt\nwait 1\nclick UIRoot/DogPage/seeBt\nwait 1\ntree UIRoot/DogPage\n" +
            "click UIRoot/DogPage/getBt\nwait 3");
        Assert.Matches("numTF: \\+\\d+", output);
        // Only the last pigNumTF is used: it is the coins from the dog gift's claim.
        int pig = int.Parse(Texts(output, "pigNumTF").Last().TrimStart('+'));
        Assert.Equal(deposit + pig, (int)s.Save("PiggyBankData.dat")["deposit"]);
        // dogSee counts the one ad watched from the dog page.
        Assert.Equal(1, (int)s.Save("RunLight.dat")["dogSee"]);
    }

    [Fact]
    public void TapMeterPaysPiggyCoinsThenAfterClickNumOpensAnOrderPacket()
    {
        using var s = HostSession.BehindTutorial();
        // rangGetTimes starts at 2 and must be 0 after the two rounds of taps.
        s.Edit("MainPlay.dat", j => j["rangGetTimes"] = 2);
        int deposit = (int)s.Save("PiggyBankData.dat")["deposit"];
        // Eight taps 0.4 s apart make one round. The script runs two rounds, with the ecpm message
        // between them.
        string taps = Repeat("click UIRoot/MainPage/RanClickCtro/clickBt\nwait 0.4", 8);
        // A high ecpm from the Android host meets the packet's cap.
        string output = Run(s, "wait 1\n" + taps + "wait 2\ntree UIRoot/MainPage/RanClickCtro/addTF\nsend AndroidHelper GetEcpm 5000\n" +
            taps + "wait 1\ntree UIRoot/RedPage");
        // The first addTF, read after round one, must be 10 to 50 coins. Because it is also
        // exactly the deposit growth, the second round adds no piggy coins.
        int add = int.Parse(Texts(output, "addTF")[0].TrimStart('+'));
        Assert.InRange(add, 10, 50);
        Assert.Contains("  superBt\n  two\n", output);
        // The single monTF is the packet opened by the second round, showing 1200.
        Assert.Equal("1200", Texts(output, "monTF").Single());
        Assert.Equal(0, (int)s.Save("MainPlay.dat")["rangGetTimes"]);
        Assert.Equal(deposit + add, (int)s.Save("PiggyBankData.dat")["deposit"]);
    }

    [Fact]
    public void CompleteOrderMovesToTheNextAndItsSpinLandsOnACashCell()
    {
        using var s = HostSession.BehindTutorial();
        // The Android host's ecpm messages make the wheel recommend cell 6 (2 yuan).
        string output = Run(s, "wait 1\nsend AndroidHelper GetEcpm 5000\nsend AndroidHelper GetAverEcpm 200\n" +
            "click UIRoot/InitEquip/Veg2/plotBtn\nwait 0.5\nclick UIRoot/VegSeedPage/contentTran/itemPrefab(Clone)#0/itemBtn\nwait 32\n" +
            "click UIRoot/InitEquip/Veg2/pickBtn\nwait 0.5\nclick UIRoot/RedPage/closeBt\ntree UIRoot/MainPage/topBox/mainOrder\n" +
            "click UIRoot/MainPage/topBox/mainOrder/getBt\nwait 3\ntree UIRoot/OrderPage\n" +
            "click UIRoot/OrderPage/runLight/startBt\nwait 8\ntree UIRoot/CashSucPage/monTF");
        // The main order shows one row at 2/2 for Carrot, with its claim button next.
        Assert.Contains("mainOrder\n  orderList0\n    vegImg\n    pro\n    proTF: 2/2\n    nameTF: Carrot\n  getBt\n", output);
        Assert.DoesNotContain("orderList1", output);
        Assert.Contains("\n  numTF: 1\n", output);
        // The cash page shows 2 after the spin.
        Assert.Equal("2", Texts(output, "monTF").Single());
        Assert.Contains("timeTF: 剩余抽奖次数:1", output);
        JObject light = s.Save("RunLight.dat");
        // order and runIndex both move to 2.
        Assert.Equal(2, (int)light["order"]);
        Assert.Equal(2, (int)light["runIndex"]);
        // vegDic then holds only crop 18.
        Assert.Equal(new[] { "18" }, ((JObject)light["vegDic"]).Properties().Select(p => p.Name));
        // tiDic counts cell 6 once.
        Assert.Equal(1, (int)light["tiDic"]["6"]);
        // The 2 yuan is recorded in getWx.
        Assert.Equal(2f, (float)s.Save("CenterData.dat")["getWx"]);
    }

    [Fact]
    public void ASpinOnACappedCashCellIsGivenBackAndTheNextOneIsDrawn()
    {
        using var s = HostSession.BehindTutorial();
        // Cell 6, which the ecpm messages recommend, has paid out its five times.
        s.Edit("RunLight.dat", j => { j["order"] = 2; j["vegDic"] = new JObject { ["18"] = 0 }; j["tiDic"] = new JObject { ["6"] = 5 }; });
        // One spin: start, wait for the wheel, then print the spins-left label.
        string spin = "click UIRoot/OrderPage/runLight/startBt\nwait 8\ntree UIRoot/OrderPage/runLight/timeTF\n";
        string output = Run(s, "wait 1\nsend AndroidHelper GetEcpm 5000\nsend AndroidHelper GetAverEcpm 200\nclick UIRoot/MainPage/topBox/mainOrder/getBt\nwait 3\n" + spin + spin);
        // Both spins are used up, so the label goes from 1 to 0.
        Assert.Equal(new[] { "剩余抽奖次数:1", "剩余抽奖次数:0" }, Texts(output, "timeTF"));
        JObject light = s.Save("RunLight.dat");
        // runIndex stays 2, and cell 6's counter stays at 5: the capped cell pays nothing more.
        Assert.Equal(2, (int)light["runIndex"]);
        Assert.Equal(5, (int)light["tiDic"]["6"]);
    }

    [Fact]
    public void OrderPastTheLastRowKeepsTheLastRowAndGoPointsToTheCrop()
    {
        using var s = HostSession.BehindTutorial();
        // Order 4 with runIndex 4 and crop 1 needing 3 sets the save past the last row.
        s.Edit("RunLight.dat", j => { j["order"] = 4; j["runIndex"] = 4; j["vegDic"] = new JObject { ["1"] = 3 }; });
        string output = Run(s, "wait 1\nclick UIRoot/MainPage/topBox/mainOrder/getBt\nwait 3\ntree UIRoot/OrderPage\n" +
            "click UIRoot/OrderPage/orderList0/goBt\nwait 3\ntree UIRoot/VegSeedPage/contentTran");
        Assert.Contains("proTF: 0/3\n    nameTF: Carrot\n    goBt", output);
        Assert.Contains("ShowVegSeedPage", output);
        // Order 5 pins row 4's crop on the seed list.
        Assert.Contains("name: Carrot\n    icon\n    money: 10\n    par\n    ani\n    ding\n", output);
        // Claiming moves the saved order on to 5.
        Assert.Equal(5, (int)s.Save("RunLight.dat")["order"]);
    }

    [Fact]
    public void OfflineEarningsShowTheirRowsAndPayOnceOrTwice()
    {
        using var s = HostSession.BehindTutorial();
        float coin = (float)s.Save("MainPlay.dat")["coin"];
        // Opens the offline earnings page through the event test page's btn14. It is used twice,
        // once per claim.
        string open = "click UIRoot/MainPage/eventTestBtn\nclick UIRoot/EventTest/btn14\nwait 1\n";
        string output = Run(s, "wait 1\n" + open + "tree UIRoot/OffLineEarnings\nclick UIRoot/OffLineEarnings/directGet\nwait 1\n" +
            open + "click UIRoot/OffLineEarnings/watchGet\nwait 1");
        // Four recipe rows, in this order.
        Assert.Equal(new[] { "Carrot soup", "Tomato salad", "Corn bread", "Pumpkin pie" }, Texts(output, "nameText"));
        Assert.Contains("sellCount: 累计售出50份", output);
        // One directGet and one watchGet add three times 5200 in all (15600): directGet pays once,
        // watchGet pays twice.
        Assert.Equal(coin + 5200 * 3, (float)s.Save("MainPlay.dat")["coin"]);
    }
}

