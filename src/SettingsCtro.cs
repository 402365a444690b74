using BayatGames.SaveGamePro;

public class SettingsData
{
    public bool Music = true;
    public bool SoundEffect = true;
    public bool Shake = true;
}

/// <summary>
/// Player settings (music, sound effects, vibration), all on for a new player.
/// </summary>
public class SettingsCtro : CSingleton<SettingsCtro>
{
    public static SettingsData settingsData = new SettingsData();

    public void ForChu()
    {
        SettingsData data = SaveGame.Load<SettingsData>("SettingsData.dat");
        if (data != null)
        {
            settingsData = data;
        }
    }
}
