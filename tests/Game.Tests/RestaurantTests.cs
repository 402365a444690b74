/*
 * Checks the restaurant loop two ways. Some tests step the engine in process after NewGame
 * replaces the play data; others run a HostSession script after Setup edits the save. Setup fixes
 * every crop's stock, the bell charges and their refill clock, and the star count, which decide
 * whether guests can eat, how many can be summoned and whether litter drops. Bell and OneKey are
 * script fragments for summoning. Stock sums stock from a save so eaten food can be counted, and
 * tables loads the config tables that NewGame builds crops from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using EasyExcelGenerated;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>The restaurant core: a guest walks the grid to the house, eats, pays and leaves.</summary>
public class RestaurantTests : InProcessGame
{
    /// <summary>
    /// Ends in a newline so it can be repeated; the tests below spend one charge per four taps.
    /// </summary>
    const string Bell = "click UIRoot/MainPage/SolicitCtro/solicitBtn\n";
    /// <summary>
    /// The popup's publicity button is clicked 0.2 s after the bell tap.
    /// </summary>
    const string OneKey = Bell + "wait 0.2\nclick UIRoot/TipsPopUp/publicityBtn\n";

    /// <summary>
    /// Adds vegNum over every crop in the save: two crops at 100 each give 200.
    /// </summary>
    static float Stock(JObject play) => ((JObject)play["vegDic"]).Properties().Sum(v => (float)v.Value["vegNum"]);

    /// <summary>Every unlocked crop in stock at num; charges and their refill clock as given.</summary>
    static void Setup(HostSession session, int num, int charges = 15, double secondsAgo = 0, int stars = 8)
    {
        session.Edit("MainPlay.dat", s =>
        {
            // Every crop already in vegDic gets num in stock; crops absent from the save are not
            // added.
            foreach (JProperty v in s["vegDic"]) v.Value["vegNum"] = num;
            s["solicitTimes"] = charges;
            // The refill clock is set secondsAgo in the past, so it has already run that long when
            // the game loads.
            s["solicitLockTime"] = DateTime.Now.AddSeconds(-secondsAgo);
            s["starNum"] = stars;
        });
    }

    /// <summary>
    /// Lazy runs the loader at most once in this process, and only when tables.Value is first read.
    /// </summary>
    static readonly Lazy<StaticData> tables = new Lazy<StaticData>(() =>
    {
        // The tables load once per process (InitInfo may not run twice).
        if (CSingleton<StaticData>.Instance.globalDic.Count == 0) CSingleton<StaticData>.Instance.InitInfo();
        return CSingleton<StaticData>.Instance;
    });

    /// <summary>In process: the tables once, and a new game with every crop in stock at num.</summary>
    static void NewGame(int num)
    {
        // A new MainPlay replaces the static play data, so stock left from an earlier in-process
        // test does not carry over.
        MainPlayManager.playData = new MainPlay();
        foreach (VegConfig veg in tables.Value.GetInfoList<VegConfig>())
        {
            // Each crop id gets num in stock and zero taken out, keyed alike in both dictionaries.
            MainPlayManager.playData.vegDic[veg.Id] = new VegData(veg.Id, num);
            CSingleton<GameManager>.Instance.takenOutVegDic[veg.Id] = new VegData(veg.Id, 0);
        }
    }

    /// <summary>
    /// Unlike MoneyTests' Repeat, no newline is added; the fragments passed here already end in
    /// one.
    /// </summary>
    static string Repeat(string lines, int times) => string.Concat(Enumerable.Repeat(lines, times));

    [Fact]
    public void GuestReachesTheHouseEatsAndLeaves()
    {
        NewGame(5);
        Customer guest = CustomerManager.Instance.CreateCustomer(CustomerType.Normal);
        var states = new List<CustomerState>();
        // Steps up to 2400 frames, stopping once the guest has left the customer list.
        for (int frame = 0; frame < 60 * 40 && CustomerManager.Instance.customerList.Contains(guest); frame++)
        {
            EngineLoop.Step();
            // Only changes of state are recorded, so states is the ordered sequence of distinct
            // consecutive states.
            if (states.Count == 0 || states[states.Count - 1] != guest.State) states.Add(guest.State);
        }
        Console.WriteLine(string.Join(",", states));
        Assert.Contains(CustomerState.House, states);
        Assert.True(states.IndexOf(CustomerState.House) < states.IndexOf(CustomerState.OverFood));
        Assert.DoesNotContain(guest, CustomerManager.Instance.customerList);
        // Some crop below 5 means the guest ate from stock.
        Assert.Contains(MainPlayManager.playData.vegDic.Values, v => v.vegNum < 5);
    }

    [Fact]
    public void BellSpendsAChargeEveryFourTapsAndChargesComeBack()
    {
        using HostSession session = HostSession.BehindTutorial();
        // 3 charges with a refill clock 95 s old.
        Setup(session, 100, 3, 95);
        string output = session.Run("wait 0.5\ntree UIRoot/MainPage/SolicitCtro/timesTF\n" + Repeat(Bell, 4) +
            "wait 1\ntree UIRoot/MainPage/SolicitCtro\ntree UIRoot/GridManager\nwait 30\ntree UIRoot/MainPage/SolicitCtro/timesTF");
        HostSession.AssertNoErrors(output);
        // 95 s away refill one charge per 15 s: 3 become 9 on the label at the start; four taps spend one and bring a guest.
        Assert.Equal("x9", Regex.Match(output, "timesTF: (.*)\n").Groups[1].Value);
        // After four taps the progress is back at 0/4 and one charge is spent.
        Assert.Contains("  proText: 0/4\n  bell\n  par\n  timesTF: x8\n", output);
        Assert.Contains("  Customer(Clone)\n", output);
        Assert.EndsWith("timesTF: x9\n", output);
    }

    [Fact]
    public void OneKeySolicitSpendsFifteenChargesThenFreesItsButton()
    {
        using HostSession session = HostSession.BehindTutorial();
        // Starts with no charges.
        Setup(session, 100, 0);
        string output = session.Run("wait 0.5\n" + OneKey + "wait 0.1\ntree UIRoot/MainPage/SolicitCtro/timesTF\n" +
            "click UIRoot/MainPage/SolicitCtro/oneKeyBtn\nwait 13\ntree UIRoot/MainPage/SolicitCtro/timesTF\n" +
            "click UIRoot/MainPage/SolicitCtro/oneKeyBtn");
        HostSession.AssertNoErrors(output);
        Assert.Contains("timesTF: x15\n", output);
        // After 13 s the charges read x0, and the cash task page is shown straight after that
        // tree.
        Assert.Contains("timesTF: x0\nShowShearRedPage\n", output);
        // Each page is shown only once in the whole output, although oneKeyBtn is clicked twice.
        Assert.Single(Regex.Matches(output, "ShowShearRedPage"));
        Assert.Single(Regex.Matches(output, "ShowTipsPopUp"));
    }

    [Fact]
    public void GuestEatsFromStockAndACoinTappedEarlyPaysOnce()
    {
        using HostSession session = HostSession.BehindTutorial();
        // 100 of each crop, so the guest can eat.
        Setup(session, 100);
        float coin = (float)session.Save("MainPlay.dat")["coin"], stock = Stock(session.Save("MainPlay.dat"));
        // The coins show 8.35 s or 9.35 s after the guest comes and collect themselves 1.2 s later.
        string output = session.Run("wait 0.1\n" + Repeat(Bell, 4) + "wait 9.45\n" +
            "click UIRoot/MainPage/VFCtro/vegBox/MoneyBtn/btn\ntree UIRoot/MainPage/VFCtro/vegBox\nwait 1.4");
        HostSession.AssertNoErrors(output);
        // The tapped coin's amount, read from its monTF label.
        int paid = int.Parse(Regex.Match(output, @"monTF: \+(\d+)\n").Groups[1].Value);
        Assert.True(paid > 0);
        // The coin balance grows by that amount once, even though the coin would also collect
        // itself.
        Assert.Equal(coin + paid, (float)session.Save("MainPlay.dat")["coin"]);
        // The guest took 2 from stock.
        Assert.Equal(stock - 2, Stock(session.Save("MainPlay.dat")));
    }

    [Fact]
    public void GuestWithNothingInStockLeavesUnfedAndUnpaid()
    {
        using HostSession session = HostSession.BehindTutorial();
        // Every crop at zero.
        Setup(session, 0);
        float coin = (float)session.Save("MainPlay.dat")["coin"];
        string output = session.Run("wait 0.1\n" + Repeat(Bell, 4) + "wait 4.5\ntree UIRoot/GridManager\nwait 12");
        HostSession.AssertNoErrors(output);
        Assert.Contains("talkTF: No food for me...\n", output);
        Assert.Equal(coin, (float)session.Save("MainPlay.dat")["coin"]);
        // Stock stays at zero, so nothing was eaten.
        Assert.Equal(0, Stock(session.Save("MainPlay.dat")));
    }

    [Fact]
    public void PassersByTalkAndTheOpenShelfDrawsBuyers()
    {
        using HostSession session = HostSession.BehindTutorial();
        Setup(session, 100);
        // 100 rounds of one second each, printing the grid every round.
        string poll = Repeat("wait 1\ntree UIRoot/GridManager\n", 100);
        string output = session.Run(poll + "click UIRoot/MainPage/VegSellScript/sellBt\ntree UIRoot/MainPage/VegSellScript\n" + poll);
        HostSession.AssertNoErrors(output);
        // parts[0] is everything before the sell click, and parts[1] starts with the shelf tree.
        string[] parts = output.Split("\nVegSellScript\n");
        Assert.Matches("talkTF: (Nice little farm!|This farm needs a .+)\n", parts[0]);
        Assert.Contains("\n    buy\n      pro\n", parts[1]);
    }

    [Fact]
    public void LitterStaysInTheSaveUntilTapped()
    {
        using HostSession session = HostSession.BehindTutorial();
        // The save starts with two pieces of litter.
        Assert.Equal(2, session.Save("MainPlay.dat")["rubbishList"].Count());
        string output = session.Run("wait 0.5\ntree UIRoot/GridManager\nclick UIRoot/GridManager/RubbishItem/iconBt\nwait 1\ntree UIRoot/GridManager");
        HostSession.AssertNoErrors(output);
        string[] trees = output.Split("\nGridManager\n");
        // trees[1] is before the tap and trees[2] after it.
        Assert.Equal(2, Regex.Matches(trees[1], "RubbishItem").Count);
        Assert.Single(Regex.Matches(trees[2], "RubbishItem"));
        Assert.Single(session.Save("MainPlay.dat")["rubbishList"]);
    }

    [Fact]
    public void LeavingGuestsDropLitterOnlyAboveTheStarMarkAndUpToTheCap()
    {
        // Two one-key rounds, then 40 s for the guests to leave before the grid is printed.
        string script = "wait 0.5\n" + OneKey + "wait 13\n" + OneKey + "wait 40\ntree UIRoot/GridManager";
        foreach (int stars in new[] { 10, 20 })
        {
            using HostSession session = HostSession.BehindTutorial();
            Setup(session, 100, 0, 0, stars);
            // Litter is cleared so only newly dropped pieces are counted.
            session.Edit("MainPlay.dat", s => s["rubbishList"] = new JArray());
            string output = session.Run(script);
            HostSession.AssertNoErrors(output);
            // 10 stars drops none and 20 stars drops 3, both on screen and in the save.
            int litter = stars > 10 ? 3 : 0;
            Assert.Equal(litter, Regex.Matches(output, "RubbishItem").Count);
            Assert.Equal(litter, session.Save("MainPlay.dat")["rubbishList"].Count());
        }
    }

    [Fact]
    public void GalleryCardOpensItsGuestAndItsGoldIsClaimedOnce()
    {
        using HostSession session = HostSession.BehindTutorial();
        float coin = (float)session.Save("MainPlay.dat")["coin"];
        // {0} picks the card by index in the gallery list.
        const string card = "click UIRoot/CustomPage/contentTran/itemPrefab(Clone)#{0}/btn\nwait 0.5\ntree UIRoot/CustomerDatailPage\n";
        string output = session.Run("wait 0.5\nclick UIRoot/MainPage/customerBtn\n" + string.Format(card, 0) +
            "click UIRoot/CustomerDatailPage/prizeBtn\nwait 0.5\ntree UIRoot/CustomPage/contentTran\n" +
            string.Format(card, 0) + "click UIRoot/CustomerDatailPage/prizeBtn\n" + string.Format(card, 2));
        HostSession.AssertNoErrors(output);
        // pages[1] is the first card before its claim, pages[2] the same card after it, and
        // pages[3] card 2.
        string[] pages = output.Split("\nCustomerDatailPage\n");
        Assert.Contains("  nameText: Tom\n", pages[1]);
        Assert.Contains("  prizeText: +100\n", pages[1]);
        Assert.Contains("      Name: Carrot soup\n", pages[1]);
        Assert.Contains("contentTran\n  itemPrefab(Clone)\n    btn\n", pages[1]);
        Assert.Contains("  itemPrefab(Clone)\n    red\n", pages[1]);
        // The claimed card no longer shows its prize.
        Assert.DoesNotContain("prizeGO", pages[2]);
        Assert.Contains("  nameText: ???\n", pages[3]);
        // Card 2 is locked and shows 10.
        Assert.Contains("  lockGO\n  lockCountText: 10\n", pages[3]);
        // Gold grows by 100 only once, though prizeBtn is clicked twice.
        Assert.Equal(coin + 100, (float)session.Save("MainPlay.dat")["coin"]);
        Assert.True((bool)session.Save("MainPlay.dat")["customerDic"]["1"]["prizeState"]);
    }

    [Fact]
    public void CaughtThiefRunsOffTheFloor()
    {
        NewGame(0);
        Customer guest = CustomerManager.Instance.CreateCustomer(CustomerType.Normal);
        // 30 frames let the guest appear before the catch.
        for (int frame = 0; frame < 30; frame++) EngineLoop.Step();
        float before = guest.pao.money;
        // After GiveMoney(false), the guest's money is higher and its state is OverRun.
        guest.pao.GiveMoney(false);
        Assert.True(guest.pao.money > before);
        Assert.Equal(CustomerState.OverRun, guest.State);
        for (int frame = 0; frame < 60 * 10 && CustomerManager.Instance.customerList.Contains(guest); frame++) EngineLoop.Step();
        Assert.DoesNotContain(guest, CustomerManager.Instance.customerList);
        // guest is still referenced here, so this passes only through an overloaded == that
        // reports a destroyed object as null.
        Assert.True(guest == null);
    }
}
