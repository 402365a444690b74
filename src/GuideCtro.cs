using System;
using BayatGames.SaveGamePro;
using UnityEngine;

/// <summary>
/// Owns the saved tutorial progress. ForChu loads it (or starts a new one); UIGuidePanel changes
/// guideData and calls Save at its save points.
/// </summary>
public class GuideCtro : MonoSingleton<GuideCtro>
{
    public static GuideData guideData = new GuideData();

    public void ForChu()
    {
        guideData = SaveGame.Load<GuideData>("GuideData.dat") ?? new GuideData();
        // Every step type is counted from 0, and the two one-time pages (piggy bank, share) start
        // unopened, so UIGuidePanel can index both without checks.
        foreach (GuideType t in Enum.GetValues(typeof(GuideType)))
        {
            if (!guideData.guideDic.ContainsKey(t))
            {
                guideData.guideDic[t] = 0;
            }
        }
        while (guideData.openList.Count < 2)
        {
            guideData.openList.Add(false);
        }
    }

    public static void Save()
    {
        SaveGame.Save<GuideData>("GuideData.dat", guideData);
    }
}
