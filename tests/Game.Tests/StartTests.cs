/*
 * Each test opens a new HostSession, runs the game to its main page, and checks the printed
 * counters and the save files. Saves are edited between two runs of one session to check resuming
 * and a new day. One test sends the Escape key and follows the quit popup.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The game starts on the host to its main page, resumes from its saves, and the back key asks to quit.</summary>
public class StartTests
{
    /// <summary>
    /// Three seconds, then the main page tree.
    /// </summary>
    const string Start = "wait 3\ntree UIRoot/MainPage";

    [Fact]
    public void NewPlayerSeesTheStartingCounters()
    {
        using var session = new HostSession();
        string output = session.Run(Start);
        HostSession.AssertNoErrors(output);
        Assert.Contains("ShowMainPage", output);
        Assert.Contains("  goldTF: 0\n", output);
        Assert.Contains("  starTF: 6\n", output);
        Assert.Contains("  redTF: 0\n", output);
        Assert.Contains("  pigTF: 0\n", output);
        // The first start writes CenterData.dat.
        Assert.True(File.Exists(session.SavePath("CenterData.dat")));
    }

    [Fact]
    public void SecondStartShowsTheSavedValues()
    {
        using var session = new HostSession();
        session.Run(Start);
        // The saves are edited between the two runs, so the second start must load these values.
        session.Edit("WalletData.dat", s => s["money"] = 56);
        session.Edit("PiggyBankData.dat", s => s["deposit"] = 78);
        string output = session.Run(Start);
        HostSession.AssertNoErrors(output);
        Assert.Contains("  redTF: 56\n", output);
        Assert.Contains("  pigTF: 78\n", output);
    }

    [Fact]
    public void BackKeyOpensTheExitConfirmationWhichQuits()
    {
        using var session = new HostSession();
        // Escape, the exit popup's tree, the quit click, then an attempt to print the main page.
        string output = session.Run("wait 2\nkey Escape\ntree UIRoot/TipsPopUp\nclick UIRoot/TipsPopUp/exitTips/extBt\ntree UIRoot/MainPage");
        HostSession.AssertNoErrors(output);
        Assert.Contains("  exitTips\n    extBt", output);
        // No goldTF after the quit click: the main page tree printed nothing.
        Assert.DoesNotContain("goldTF", output);
    }

    [Fact]
    public void SaveFromYesterdayStartsANewDay()
    {
        using var session = new HostSession();
        session.Run(Start);
        // The save's date is set one day back, and the deposit to 78.
        session.Edit("CenterData.dat", s => s["inGameDate"] = DateTime.Now.AddDays(-1));
        session.Edit("PiggyBankData.dat", s => s["deposit"] = 78);
        HostSession.AssertNoErrors(session.Run(Start));
        JObject center = session.Save("CenterData.dat");
        // The second start counts as a second login.
        Assert.Equal(2, (int)center["loginTimes"]);
        Assert.Equal(DateTime.Now.Date, ((DateTime)center["inGameDate"]).Date);
        JObject pig = session.Save("PiggyBankData.dat");
        // On the new day the deposit goes to sendGold and is reset to 0.
        Assert.Equal(0, (int)pig["deposit"]);
        Assert.Equal(78, (int)pig["sendGold"]);
    }
}
