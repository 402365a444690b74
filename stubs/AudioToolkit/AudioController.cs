// Stand-in for AudioToolkit (ClockStone): AudioController with the "music" and "sound" categories and their
// volumes, Play/PlayMusic/Stop by audio id; it keeps what plays (no sound is made, every id is taken as known).
// As in the real toolkit, AudioController/AudioObject/AudioCategory are in the global namespace (UIRoot.cs calls
// AudioController without `using ClockStone`); the ClockStone namespace only has to exist for AudioManager's using.
using System.Collections.Generic;

namespace ClockStone
{
    internal static class NamespaceMarker { }
}

public class AudioCategory
{
    public string Name { get; }
    public float Volume { get; set; } = 1;
    public AudioCategory(string name) { Name = name; }
}

/// <summary>One playing audio item.</summary>
public class AudioObject
{
    public string audioID { get; }
    public AudioCategory category { get; }
    public float volume { get; set; } = 1;
    public AudioObject(string audioID, AudioCategory category) { this.audioID = audioID; this.category = category; }
}

public static class AudioController
{
    private static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>
    {
        { "music", new AudioCategory("music") },
        { "sound", new AudioCategory("sound") },
    };

    /// <summary>The last sound started with Play and not stopped, or null (sounds are not timed).</summary>
    public static AudioObject LastSound { get; private set; }

    /// <summary>The music track playing now, or null.</summary>
    public static AudioObject CurrentMusic { get; private set; }

    /// <summary>The category of that name, or null.</summary>
    public static AudioCategory GetCategory(string name) => categories.TryGetValue(name, out var c) ? c : null;

    public static AudioObject Play(string audioID)
    {
        LastSound = new AudioObject(audioID, categories["sound"]);
        return LastSound;
    }

    /// <summary>Replaces the music track.</summary>
    public static AudioObject PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        CurrentMusic = new AudioObject(audioID, categories["music"]) { volume = volume };
        return CurrentMusic;
    }

    /// <summary>Stops the sound or music with that id.</summary>
    public static bool Stop(string audioID)
    {
        bool stopped = false;
        if (LastSound != null && LastSound.audioID == audioID) { LastSound = null; stopped = true; }
        if (CurrentMusic != null && CurrentMusic.audioID == audioID) { CurrentMusic = null; stopped = true; }
        return stopped;
    }
}
