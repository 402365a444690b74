using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The first-run tutorial, played on the host as a player does each step (data/ holds the
/// clicks and waits up to save point 8 and from there to the end).
/// </summary>
public class TutorialTests
{
    static readonly string ToSavePoint8 = HostSession.Script("tutorial-to-save-point-8.txt");
    static readonly string FromSavePoint8 = HostSession.Script("tutorial-from-save-point-8.txt");

    static JObject Guide(HostSession session) => session.Save("GuideData.dat");

    [Fact]
    public void TutorialRunsToItsEndThenAHintAppears()
    {
        using var session = new HostSession();
        string output = session.Run(ToSavePoint8 + FromSavePoint8 + "tree UIRoot/UIGuidePanel\nwait 31\ntree UIRoot/UIGuidePanel", 300);
        HostSession.AssertNoErrors(output);
        Assert.True((bool)Guide(session)["isGuided"]);
        Assert.True(File.Exists(session.SavePath("MainPlay.dat")));
        Assert.Contains("ShowPiggyBankUI", output);
        string[] trees = output.Split("\nUIGuidePanel\n");
        Assert.Equal(3, trees.Length);
        Assert.DoesNotContain("\n  hand\n", trees[1]);
        Assert.Contains("\n  hand\n", trees[2] + "\n");
    }

    [Fact]
    public void TutorialStoppedAfterSavePoint8ResumesThere()
    {
        using var session = new HostSession();
        session.Run(ToSavePoint8);
        Assert.Equal(8, (int)Guide(session)["guideIndex"]);
        Assert.False((bool)Guide(session)["isGuided"]);
        string output = session.Run("wait 0.6\n" + FromSavePoint8, 300);
        HostSession.AssertNoErrors(output);
        Assert.True((bool)Guide(session)["isGuided"]);
    }
}
