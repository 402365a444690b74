using System.Collections.Generic;
using BayatGames.SaveGamePro;
using Util;

/// <summary>
/// Keeps a local count of every analytics event sent (AdControl.UMStatistics), by event id and by
/// id and label, saved in "UmengSave.dat".
/// </summary>
public class UmengUtill : Singleton<UmengUtill>
{
    public static UmengSave umengSave = new UmengSave();

    public void ForChu()
    {
        UmengSave data = SaveGame.Load<UmengSave>("UmengSave.dat");
        if (data != null)
        {
            umengSave = data;
        }
    }

    public static void SaveUmeng(string id)
    {
        umengSave.umengKey.TryGetValue(id, out int n);
        umengSave.umengKey[id] = n + 1;
        Save();
    }

    public static void SaveUmeng(string id, string label)
    {
        if (!umengSave.umengKeyLabel.TryGetValue(id, out Dictionary<string, int> labels))
        {
            labels = new Dictionary<string, int>();
            umengSave.umengKeyLabel[id] = labels;
        }
        labels.TryGetValue(label, out int n);
        labels[label] = n + 1;
        Save();
    }

    static void Save()
    {
        SaveGame.Save<UmengSave>("UmengSave.dat", umengSave);
    }
}
