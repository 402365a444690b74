/*
 * Plays the game on a host session started from a save made past the tutorial: each test edits
 * save files to set up a state, runs a click, wait and tree script, and then checks the printed UI
 * tree and the saved JSON. Every test opens its own session and disposes it at the end. Save edits
 * made between runs are read when the next run starts the game, which the daily-reset tests depend
 * on. The helpers read wallet money and coins, move the game date back one day, and prefix each
 * script with a one-second wait while failing on any error in the output.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The task jobs on the host from a save behind the tutorial: sign-in, online rewards,
/// clock-in, daily tasks and achievements, the main task chain, player info.
/// </summary>
public class TaskTests
{
    /// <summary>
    /// Scripts add "#n" to these paths to pick one of the same-named row clones.
    /// </summary>
    const string DayTasks = "UIRoot/DayTaskAchiPage/dayTaskView/dayTaskContent/DayTaskAchiItem(Clone)";
    const string Achievements = "UIRoot/DayTaskAchiPage/achiView/achiContent/DayTaskAchiItem(Clone)";

    /// <summary>
    /// Computed once when the type loads, so every test shares it. For example, if now is 1,000,000
    /// seconds, this is 913,600, and Yesterday - 86400 is two days back.
    /// </summary>
    static readonly long Yesterday = DateTimeOffset.Now.ToUnixTimeSeconds() - 86400;

    /// <summary>
    /// Cast to float so that sums such as money + 300 compare as floats.
    /// </summary>
    static float Money(HostSession session) => (float)session.Save("WalletData.dat")["money"];

    static float Coin(HostSession session) => (float)session.Save("MainPlay.dat")["coin"];

    /// <summary>The game day last seen moves to yesterday, so the next start runs the daily reset.</summary>
    static void NewDay(HostSession session) => session.Edit("CenterData.dat", s => s["inGameDate"] = DateTime.Now.AddDays(-1));

    /// <summary>
    /// Every script starts after a one-second wait, and any error in the output fails the test
    /// before the asserts run.
    /// </summary>
    static string Run(HostSession session, string script)
    {
        string output = session.Run("wait 1\n" + script);
        HostSession.AssertNoErrors(output);
        return output;
    }

    [Fact]
    public void SignInShowsTheWeekPaysTheCashDayOnceAndThenRefuses()
    {
        using var session = HostSession.BehindTutorial();
        // The first claim on a fresh day: open the page, dump it, claim it, then dump the tip.
        string output = Run(session, "click UIRoot/MainPage/signInBtn\ntree UIRoot/UISignInPage\nclick UIRoot/UISignInPage/getSignInPrizeBtn\nwait 1\ntree UIRoot/TipScript");
        // The indentation shows rewardList0 as a child of UISignInPage, and day 1 pays 1 yuan in
        // cash, which raises the withdrawal-success tip below.
        Assert.Contains("  rewardList0\n    dayTF: Day 1\n    desTF: 1 yuan\n  rewardList1", output);
        Assert.Contains("    dayTF: Day 7\n", output);
        Assert.Contains("提现成功", output);
        Assert.Contains("ShowAutoRedPage", output);
        Assert.Equal(1, (int)session.Save("SignInData.dat")["signInDayTimes"]);

        // A second claim on the same day. The tree here is rooted at rewardList0, so its children
        // sit at two spaces, and the mask child marks the day as claimed.
        output = Run(session, "click UIRoot/MainPage/signInBtn\ntree UIRoot/UISignInPage/rewardList0\nclick UIRoot/UISignInPage/getSignInPrizeBtn\nwait 1");
        Assert.Contains("rewardList0\n  dayTF: Day 1\n  desTF: 1 yuan\n  mask\n", output);
        Assert.DoesNotContain("ShowAutoRedPage", output);
        // The count stays at 1 because the refused claim does not advance it.
        Assert.Equal(1, (int)session.Save("SignInData.dat")["signInDayTimes"]);
    }

    [Fact]
    public void SignInNextDayPaysARedPacketAndTheWeekStartsOverAfterDaySeven()
    {
        using var session = HostSession.BehindTutorial();
        // One day was signed yesterday, so day 2 is claimable now.
        session.Edit("SignInData.dat", s => { s["signInDayTimes"] = 1; s["lastSignInTimestamp"] = Yesterday; });
        float money = Money(session);
        string output = Run(session, "click UIRoot/MainPage/signInBtn\nclick UIRoot/UISignInPage/getSignInPrizeBtn\nwait 1\ntree UIRoot/AutoRedPage/norTF\nclick UIRoot/AutoRedPage/getBt\nwait 3");
        // Day 2 pays a 300 red packet on AutoRedPage, which lands in the wallet once getBt is
        // clicked.
        Assert.Contains("norTF: +300", output);
        Assert.Equal(money + 300, Money(session));
        Assert.Equal(2, (int)session.Save("SignInData.dat")["signInDayTimes"]);

        // Day 7 was signed yesterday, so this claim wraps the week: the count returns to 1 and
        // dayCir reads 1.
        session.Edit("SignInData.dat", s => { s["signInDayTimes"] = 7; s["lastSignInTimestamp"] = Yesterday; });
        Run(session, "click UIRoot/MainPage/signInBtn\nclick UIRoot/UISignInPage/getSignInPrizeBtn\nwait 1");
        JObject data = session.Save("SignInData.dat");
        Assert.Equal(1, (int)data["signInDayTimes"]);
        Assert.Equal(1, (int)data["dayCir"]);
    }

    [Fact]
    public void SignInPageOpensByItselfOnceADayAfterPlanting()
    {
        using var session = HostSession.BehindTutorial();
        string plantTomato = "click UIRoot/InitEquip/Veg1/plantBtn\nclick UIRoot/VegSeedPage/contentTran/itemPrefab(Clone)#1/itemBtn\nwait 1\n";
        // The first planting opens the sign-in page and sets dayShow. A second planting, on Veg2
        // the same day, does not open it again.
        Assert.Contains("ShowUISignInPage", Run(session, plantTomato));
        Assert.True((bool)session.Save("SignInData.dat")["dayShow"]);
        Assert.DoesNotContain("ShowUISignInPage", Run(session, plantTomato.Replace("Veg1", "Veg2")));
    }

    [Fact]
    public void OnlineSecondsCountAndTheLastGradeIsClaimable()
    {
        using var session = HostSession.BehindTutorial();
        // With 1195 seconds online and three grades claimed, the six-second wait passes 1200
        // seconds, which is the 20-minute mark on onlineList3.
        session.Edit("SignInData.dat", s => { s["onlineTimes"] = 1195; s["getOnlineGrade"] = 3; });
        float money = Money(session);
        string output = Run(session, "wait 6\nclick UIRoot/MainPage/signInBtn\nclick UIRoot/UISignInPage/getOnlinePrizeBtn\nwait 3\ntree UIRoot/UISignInPage/onlineList3\nwait 2");
        Assert.Contains("onlineList3\n  Time2: 20分钟\n  getFlag\n", output);
        Assert.Equal(money + 500, Money(session));
        JObject data = session.Save("SignInData.dat");
        // The claim pays 500 and moves the claimed grade from 3 to 4.
        Assert.Equal(4, (int)data["getOnlineGrade"]);
        Assert.True((int)data["onlineTimes"] >= 1200);
    }

    [Fact]
    public void OneKeySolicitAdsMakeAClockInDayWhoseTierIsClaimed()
    {
        using var session = HostSession.BehindTutorial();
        // The solicit count is set to zero and the lock time to now, and clock-in progress is set
        // one short of the 10 it needs.
        session.Edit("MainPlay.dat", s => { s["solicitTimes"] = 0; s["solicitLockTime"] = DateTime.Now; });
        session.Edit("ClockInData.dat", s => s["dayClockInProgress"] = 9);
        string output = Run(session, "click UIRoot/MainPage/SolicitCtro/solicitBtn\nclick UIRoot/TipsPopUp/publicityBtn\nclick UIRoot/MainPage/clockInBtn\ntree UIRoot/ClockInPage\nclick UIRoot/ClockInPage/itemList0/getBtn\ntree UIRoot/ClockInPage/itemList0");
        // One ad makes progress 10 / 10, which counts as clock-in day 1. Claiming tier 0, one day
        // in a row, then sets alreadyGetGrade to 1.
        Assert.Contains("  clockInDayText: 1\n", output);
        Assert.Contains("  proText: 10 / 10\n", output);
        Assert.Contains("itemList0\n  titleText: 连续打卡1天\n  proImage\n  proText: 1/1\n", output);
        JObject data = session.Save("ClockInData.dat");
        Assert.True((bool)data["dayClockInOver"]);
        Assert.Equal(1, (int)data["alreadyGetGrade"]);
    }

    [Fact]
    public void ClockInStreakSurvivesYesterdayAndResetsAfterASkippedDay()
    {
        using var session = HostSession.BehindTutorial();
        // A streak of 3 whose last clock-in was yesterday survives the daily reset.
        session.Edit("ClockInData.dat", s => { s["totalClockInTimes"] = 3; s["lastClockInTimestamp"] = Yesterday; });
        NewDay(session);
        Assert.Contains("clockInDayText: 3", Run(session, "click UIRoot/MainPage/clockInBtn\ntree UIRoot/ClockInPage/clockInDayText"));

        // A last clock-in two days back breaks the streak: it shows 0, and maxTotalClockInTimes
        // keeps the old 3.
        session.Edit("ClockInData.dat", s => s["lastClockInTimestamp"] = Yesterday - 86400);
        NewDay(session);
        Assert.Contains("clockInDayText: 0", Run(session, "click UIRoot/MainPage/clockInBtn\ntree UIRoot/ClockInPage/clockInDayText"));
        Assert.Equal(3, (int)session.Save("ClockInData.dat")["maxTotalClockInTimes"]);
    }

    [Fact]
    public void ADayOnlyCountsAsApartWhenItsDateIsLater()
    {
        // The first date must be the later one: Jan 31 against Feb 1 is false, Feb 1 against Jan
        // 31 is true, and the year boundary also gives false when the order is reversed.
        Assert.False(Helper.IsOneDayApart(new DateTime(2027, 1, 31), new DateTime(2027, 2, 1)));
        Assert.False(Helper.IsOneDayApart(new DateTime(2026, 12, 31), new DateTime(2027, 1, 1)));
        Assert.True(Helper.IsOneDayApart(new DateTime(2027, 2, 1), new DateTime(2027, 1, 31)));
    }

    [Fact]
    public void DailyTaskAndAchievementRowsAreClaimedDirectlyOrDoubledAndSortLast()
    {
        using var session = HostSession.BehindTutorial();
        float coin = Coin(session);
        // Daily task 6 adds up the coins earned, so the claims below raise it by the same amounts
        // as the coin total.
        int earned = (int)session.Save("DayTaskAchiData.dat")["dayTaskDict"]["6"]["DayTaskTotalProgress"];
        // A fourth crop owned makes "Own 4 crops" claimable and brings its special guest, so "Meet 1 special guests" is too.
        session.Edit("MainPlay.dat", s => s["vegDic"]["2"]["isLock"] = false);
        // The save was made before the table held "Meet 1 special guests": the start adds its entry.
        session.Edit("DayTaskAchiData.dat", s => { ((JObject)s["achiKeyIDDict"]).Remove("4"); ((JObject)s["achiKeyTypeDict"]).Remove("16"); });
        // The script claims the first daily row directly, doubles the first achievement, claims
        // the next achievement directly, and then dumps the page and button again.
        string output = Run(session, "tree UIRoot/MainPage/dayTaskAchiBtn\nclick UIRoot/MainPage/dayTaskAchiBtn\ntree UIRoot/DayTaskAchiPage\n"
            + "click " + DayTasks + "#0/itemBtn\nclick UIRoot/TipsPopUp/directGet\nwait 2\ntree UIRoot/DayTaskAchiPage/dayTaskView\n"
            + "click UIRoot/DayTaskAchiPage/achiBtn\ntree UIRoot/DayTaskAchiPage/achiView\nclick " + Achievements + "#0/itemBtn\nclick UIRoot/TipsPopUp/doubleGet\nwait 2\n"
            + "click " + Achievements + "#0/itemBtn\nclick UIRoot/TipsPopUp/directGet\nwait 2\ntree UIRoot/DayTaskAchiPage\ntree UIRoot/MainPage/dayTaskAchiBtn");
        // Before any claim, the button carries a red child, and the page shows red marks on both
        // tabs.
        Assert.Contains("dayTaskAchiBtn\n  red\n", output);
        Assert.Contains("  dayTaskRed\n  achiRed\n", output);
        // Under the page tree the row's children sit at eight spaces, and 1000/1000 leaves the
        // claim button showing.
        Assert.Contains("titleText: Earn 1000 coins\n        proImage\n        proText: 1000/1000\n        itemBtn\n        btnImage\n", output);
        // Each claimed row is the last of its list: after its overImg the tree leaves the list.
        Assert.Matches(@"\ndayTaskView\n(.*\n)*      titleText: Earn 1000 coins\n(      .*\n)*      overImg\n[^ ]", output);
        // Every achievement row counts in play: no row for a counter that only the test page feeds.
        Assert.Contains("titleText: Meet 1 special guests\n      proImage\n      proText: 1/1\n", output);
        Assert.Contains("titleText: Own 4 crops\n      proImage\n      proText: 4/4\n", output);
        // {4} followed by an unindented line means achiContent holds exactly four rows.
        Assert.Matches(@"\nachiView\n  achiContent\n(    DayTaskAchiItem\(Clone\)\n(      .*\n)*){4}[^ ]", output);
        // Both claimed achievements come last, right before the page's own children closeBtn,
        // dayTaskBtn, achiBtn and bg.
        Assert.Matches(@"titleText: Meet 1 special guests\n(        .*\n)*        overImg\n(.*\n)*        titleText: Own 4 crops\n(        .*\n)*        overImg\n  closeBtn\n  dayTaskBtn\n  achiBtn\n  bg\n", output);
        // The last tree is the bare button with no red child, since nothing is left to claim.
        Assert.EndsWith("\ndayTaskAchiBtn", output.Replace("\r", "").TrimEnd());
        // The three claims pay 300 direct, 1500 doubled and 500 direct, and coins rise by their
        // sum, 2300.
        Assert.Equal(coin + 300 + 1500 + 500, Coin(session));
        Assert.Equal(earned + 300 + 1500 + 500, (int)session.Save("DayTaskAchiData.dat")["dayTaskDict"]["6"]["DayTaskTotalProgress"]);
    }

    [Fact]
    public void WatchVideoTaskCountsThenCoolsDown()
    {
        using var session = HostSession.BehindTutorial();
        // Row #3 is the video task.
        string watch = DayTasks + "#3";
        string output = Run(session, "click UIRoot/MainPage/dayTaskAchiBtn\nclick " + watch + "/itemBtn\nwait 1\ntree " + watch + "\nclick " + watch + "/itemBtn\nwait 60\ntree " + watch);
        // After one watch it reads 1/3 with a 59s cooldown. A click during the cooldown adds
        // nothing, so after 60 seconds it is still 1/3 with an empty label.
        Assert.Contains("proText: 1/3\n  itemBtn\n  btnImage\n  btnText: 59s\n", output);
        Assert.Contains("proText: 1/3\n  itemBtn\n  btnImage\n  btnText: \n", output);
    }

    [Fact]
    public void DailyTasksStartOverOnANewDay()
    {
        using var session = HostSession.BehindTutorial();
        NewDay(session);
        // The empty script only starts the game, so the reset runs.
        Run(session, "");
        JObject task = (JObject)session.Save("DayTaskAchiData.dat")["dayTaskDict"]["6"];
        // Daily progress returns to 0, while the running total reads 1005 rather than 0.
        Assert.Equal(0, (int)task["dayTaskProgress"]);
        Assert.Equal(1005, (int)task["DayTaskTotalProgress"]);
        // The crops owned are counted again at each start, not added up.
        Assert.Equal(3, (int)session.Save("DayTaskAchiData.dat")["achiKeyTypeDict"]["15"]["progress"]);
    }

    [Fact]
    public void HarvestsCompleteTheMainTaskWhichPaysAndMovesOn()
    {
        using var session = HostSession.BehindTutorial();
        // Plant seed #0, wait 33 seconds for it to grow, and harvest.
        string output = Run(session, "click UIRoot/InitEquip/Veg1/plantBtn\nclick UIRoot/VegSeedPage/contentTran/itemPrefab(Clone)#0/itemBtn\nwait 33\nclick UIRoot/InitEquip/Veg1/pickBtn\nwait 1\n"
            + "tree UIRoot/MainPage/MainTaskPage/proTF\nclick UIRoot/MainPage/MainTaskPage/getBtn\nwait 2\ntree UIRoot/MainPage/MainTaskPage");
        // The first main task needs two harvests. Claiming it moves to task 2, "Sell to 3 guests",
        // at 0/3 with a +300 prize.
        Assert.Contains("proTF: 2/2", output);
        Assert.Contains("  desTF: Sell to 3 guests\n  proTF: 0/3\n  prizeText: +300\n", output);
        Assert.Equal(2, (int)session.Save("TaskData.dat")["taskNum"]);
    }

    [Fact]
    public void GoOpensThePlaceTheTaskNames()
    {
        using var session = HostSession.BehindTutorial();
        // At task 3 the go button opens the lock tip for Scarecrow 1.
        session.Edit("TaskData.dat", s => s["taskNum"] = 3);
        string output = Run(session, "click UIRoot/MainPage/MainTaskPage/goBtn\ntree UIRoot/LockTipPage/nameText");
        Assert.Contains("nameText: Scarecrow 1", output);
    }

    [Fact]
    public void HintHandAlsoAppearsInALaterSession()
    {
        using var session = HostSession.BehindTutorial();
        // The hint hand shows after 35 idle seconds in a session resumed from a save, not only
        // right after the tutorial.
        Assert.Contains("\n  hand\n", Run(session, "wait 35\ntree UIRoot/UIGuidePanel"));
    }

    [Fact]
    public void CoinTaskCountsTheCoinsEarnedAndCompletesTheChain()
    {
        using var session = HostSession.BehindTutorial();
        // Task 5 with 700 coins: the coin task's strip later reads 900/500.
        session.Edit("TaskData.dat", s => s["taskNum"] = 5);
        session.Edit("MainPlay.dat", s => s["coin"] = 700);
        float wallet = (float)session.Save("WalletData.dat")["money"];
        // Task 5 unlocks Pumpkin from the seed list: the strip reads 1/1 at once and its claim pays 1000 into the wallet.
        string output = Run(session, "click UIRoot/InitEquip/Veg2/plotBtn\nwait 0.5\nclick UIRoot/VegSeedPage/contentTran/itemPrefab(Clone)#3/itemBtn\nwait 0.5\n"
            + "click UIRoot/LockTipPage/getButton\nwait 0.5\ntree UIRoot/MainPage/MainTaskPage/proTF\nclick UIRoot/RedPage/closeBt\nclick UIRoot/VegSeedPage/closeBtn\n"
            + "click UIRoot/MainPage/MainTaskPage/getBtn\nwait 2\nclick UIRoot/MainPage/dayTaskAchiBtn\nclick " + DayTasks + "#0/itemBtn\nclick UIRoot/TipsPopUp/doubleGet\nwait 2\n"
            + "click UIRoot/DayTaskAchiPage/closeBtn\ntree UIRoot/MainPage/MainTaskPage/proTF\nclick UIRoot/MainPage/MainTaskPage/getBtn\nwait 2\ntree UIRoot/MainPage");
        Assert.Contains("proTF: 1/1\n", output);
        // The wallet rises by exactly the 1000 that the unlock claim pays.
        Assert.Equal(wallet + 1000, (float)session.Save("WalletData.dat")["money"]);
        Assert.Contains("proTF: 900/500", output);
        // After the last claim, MainTaskPage is gone from MainPage and overAllTask is set.
        Assert.DoesNotContain("  MainTaskPage\n", output);
        Assert.True((bool)session.Save("TaskData.dat")["overAllTask"]);
    }

    [Fact]
    public void PlayerInfoShowsTheLoginsNameAndId()
    {
        using var session = HostSession.BehindTutorial();
        string output = Run(session, "click UIRoot/MainPage/playerInfoBtn\ntree UIRoot/PlayerInfoPage");
        // The shown ID must equal userId in LoadData.dat, and the name is Player.
        Assert.Contains("  nameTF: Player\n  touImg\n  idTF: " + session.Save("LoadData.dat")["userId"] + "\n", output);
    }
}
