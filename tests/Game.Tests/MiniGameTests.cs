/*
 * Plays both mini games on the host from the save behind the tutorial and checks end boxes, play
 * records and coins paid. Coin reads MainPlay.dat's coin as a double. Text returns the value of
 * the last printed line with that node name at any indent, so it reads the latest tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The two mini games opened from MainPage, played on the host: whack-a-mole (UISmallGameTwo) and
/// knife throwing (UISmallGameOne).
/// </summary>
public class MiniGameTests
{
    static double Coin(HostSession session) => (double)session.Save("MainPlay.dat")["coin"];

    static string Text(string output, string name) => Regex.Matches(output, "\n *" + name + ": (.*)").Last().Groups[1].Value;

    [Fact]
    public void WhackAMoleRoundScoresEachHitOnceKeepsTheBestAndPays()
    {
        using var session = HostSession.BehindTutorial();
        double before = Coin(session);
        // Every mole tapped twice in a row, before the second mole rises (Speed 1 s).
        string taps = string.Concat(Enumerable.Range(0, 9).SelectMany(h => new[] { "diglett", "bomb", "superDiglett" },
            (h, m) => string.Concat(Enumerable.Repeat("click UIRoot/UISmallGameTwo/holes" + h + "/" + m + "/btn\n", 2))));
        string output = session.Run("wait 1\nclick UIRoot/MainPage/playDiglettBtn\nclick UIRoot/UISmallGameTwo/startBtn\n" + taps +
            "wait 1\ntree UIRoot/UISmallGameTwo\nwait 30\ntree UIRoot/UISmallGameTwo/endBox\nclick UIRoot/UISmallGameTwo/endBox/getBtn\nwait 3");
        HostSession.AssertNoErrors(output);
        // Exactly one scoreText at six spaces' indent shows that one hit scored once and its
        // second tap added nothing.
        string hit = Regex.Matches(output, "\n {6}scoreText: (.+)").Single().Groups[1].Value;
        Assert.Contains(hit, new[] { "-5", "+5", "+1" });
        int score = int.Parse(hit);
        Assert.Equal(score.ToString(), Text(output, "endScoreText"));
        JObject data = session.Save("PlayDiglettData.dat");
        // A negative round leaves MaxScore at 0.
        Assert.Equal(Math.Max(0, score), (int)data["MaxScore"]);
        // One of the three plays is spent.
        Assert.Equal(2, (int)data["PlayTimes"]);
        // The round pays between 200 and 599 coins.
        Assert.InRange(Coin(session) - before, 200, 599);
    }

    [Fact]
    public void WhackAMoleWithNoPlaysLeftShowsTheTipAndRefillsAfterRefreshTime()
    {
        using var session = HostSession.BehindTutorial();
        string open = "wait 1\nclick UIRoot/MainPage/playDiglettBtn\n";
        // PlayTimes is 0 and the refresh time has not been reached, so start is refused.
        File.WriteAllText(session.SavePath("PlayDiglettData.dat"), "{\"MaxScore\": 7, \"PlayTimes\": 0, \"NextRefreshTime\": 4102444800}");
        string output = session.Run(open + "click UIRoot/UISmallGameTwo/startBtn\nwait 0.2\ntree UIRoot/TipScript\ntree UIRoot/UISmallGameTwo");
        Assert.Equal("挑战次数不足", Text(output, "text"));
        Assert.Equal("0", Text(output, "timesText"));
        Assert.Equal("0", Text(output, "timeText"));
        // A refresh time already passed refills the plays to 3 and keeps the best score of 7.
        File.WriteAllText(session.SavePath("PlayDiglettData.dat"), "{\"MaxScore\": 7, \"PlayTimes\": 0, \"NextRefreshTime\": 1000}");
        output = session.Run(open + "tree UIRoot/UISmallGameTwo");
        Assert.Equal("3", Text(output, "timesText"));
        Assert.Equal("7", Text(output, "maxScoreText"));
    }

    [Fact]
    public void KnifeLevelClearedRaisesTheBestLevelAndPaysAfterTheAd()
    {
        using var session = HostSession.BehindTutorial();
        double before = Coin(session);
        // Six throws half a second apart clear level 1.
        string throws = string.Concat(Enumerable.Repeat("wait 0.5\nclick UIRoot/UISmallGameOne/throwBtn\n", 6));
        string output = session.Run("wait 1\nclick UIRoot/MainPage/flyCutterBtn\nclick UIRoot/UISmallGameOne/startBtn\n" + throws +
            "wait 1\ntree UIRoot/UISmallGameOne\nclick UIRoot/UISmallGameOne/endBox/videoBtn\nwait 3");
        HostSession.AssertNoErrors(output);
        Assert.Equal("闯关成功", Text(output, "endText"));
        Assert.Equal("2", Text(output, "levelText"));
        // The printed tree holds eight FlyCutter nodes at two spaces' indent.
        Assert.Equal(8, Regex.Matches(output, "\n  FlyCutter").Count);
        JObject data = session.Save("FlyCutterData.dat");
        Assert.Equal(2, (int)data["MaxLevel"]);
        Assert.Equal(2, (int)data["PlayTimes"]);
        // The ad button pays at least 600.
        Assert.True(Coin(session) - before >= 600);
    }

    [Fact]
    public void KnifeHittingAStuckKnifeFailsTheLevel()
    {
        using var session = HostSession.BehindTutorial();
        // The wheel (120 degrees a second) brings the starting knife at the top down after 1.5 s.
        string output = session.Run("wait 1\nclick UIRoot/MainPage/flyCutterBtn\nclick UIRoot/UISmallGameOne/startBtn\nwait 1.4\n" +
            "click UIRoot/UISmallGameOne/throwBtn\nwait 1\ntree UIRoot/UISmallGameOne/endBox");
        // Thrown at 1.4 s, the knife meets the stuck one, so the end box offers no getBtn and
        // MaxLevel stays 1.
        HostSession.AssertNoErrors(output);
        Assert.Equal("挑战失败", Text(output, "endText"));
        Assert.DoesNotContain("getBtn", output);
        Assert.Equal(1, (int)session.Save("FlyCutterData.dat")["MaxLevel"]);
    }
}
