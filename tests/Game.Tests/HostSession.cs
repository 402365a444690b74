using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the real start (the host program) in a child process on a save folder, feeding it a typed
/// command script, and gives back what it printed.
/// </summary>
public sealed class HostSession : IDisposable
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public HostSession() => Directory.CreateDirectory(DataDir);

    public static string Script(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name));

    /// <summary>One save folder, made once per test run by playing the whole tutorial on the host.</summary>
    static readonly Lazy<string> guidedSave = new Lazy<string>(() =>
    {
        var session = new HostSession();
        session.Run(Script("tutorial-to-save-point-8.txt") + Script("tutorial-from-save-point-8.txt"));
        return session.DataDir;
    });

    /// <summary>A session on a copy of the save made behind the tutorial.</summary>
    public static HostSession BehindTutorial()
    {
        var session = new HostSession();
        foreach (string file in Directory.GetFiles(guidedSave.Value))
            File.Copy(file, session.SavePath(Path.GetFileName(file)));
        return session;
    }

    public string SavePath(string file) => Path.Combine(DataDir, file);

    public JObject Save(string file) => JObject.Parse(File.ReadAllText(SavePath(file)));

    /// <summary>Changes a save file before the next run, as a player's earlier sessions would have.</summary>
    public void Edit(string file, Action<JObject> change)
    {
        JObject save = Save(file);
        change(save);
        File.WriteAllText(SavePath(file), save.ToString());
    }

    /// <summary>No command failed and no game timer or tween callback threw.</summary>
    public static void AssertNoErrors(string output)
    {
        Assert.DoesNotContain("Error:", output);
        Assert.DoesNotContain("Warning: DOTween", output);
        Assert.DoesNotContain("调用定时任务回调出错", output);
    }

    public string Run(string script, int timeoutSeconds = 120)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = DataDir,
        };
        info.Environment["GAME_DATA_DIR"] = DataDir;
        using Process p = Process.Start(info);
        p.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
        p.StandardInput.Close();
        var err = p.StandardError.ReadToEndAsync();
        string output = p.StandardOutput.ReadToEnd();
        Assert.True(p.WaitForExit(timeoutSeconds * 1000), "the host did not quit");
        return output + err.Result;
    }

    public void Dispose()
    {
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}

/// <summary>
/// For tests run in process: a reset engine and a fresh save folder that GAME_DATA_DIR points at
/// while the test runs.
/// </summary>
public abstract class InProcessGame : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly string before = Environment.GetEnvironmentVariable("GAME_DATA_DIR");

    protected InProcessGame()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        UnityEngine.EngineLoop.Reset();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", before);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }
}
