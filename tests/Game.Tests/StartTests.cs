using Xunit;

/// <summary>Job 1: the game starts on the host and answers its commands.</summary>
public class StartTests
{
    [Fact]
    public void HostStartsAndAnswersTree()
    {
        using var session = new HostSession();
        string output = session.Run("wait 1\ntree UIRoot");
        Assert.Contains("UIRoot", output);
    }
}
