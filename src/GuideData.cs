using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved tutorial progress (GuideData.dat). isGuided is true once the tutorial is finished.
/// </summary>
public class GuideData
{
    public bool isGuided;
    public int guideIndex;
    /// <summary> Steps done per step type. </summary>
    public Dictionary<GuideType, int> guideDic = new Dictionary<GuideType, int>();
    public bool guideSteal;
    /// <summary>
    /// One-time pages after the tutorial: 0 piggy bank, 1 share. GuideCtro.ForChu fills it to two
    /// entries (a list filled here would be appended to when a save is loaded).
    /// </summary>
    public List<bool> openList = new List<bool>();

    public GuideData()
    {
        foreach (GuideType t in Enum.GetValues(typeof(GuideType)))
        {
            guideDic[t] = 0;
        }
    }
}

/// <summary>
/// One weak (hint) guide, set in the inspector: per step, the page it runs on (its name) and the
/// object it points at.
/// </summary>
[Serializable]
public class WeakData
{
    public WeakType type;
    public List<string> pageList = new List<string>();
    public List<Transform> tList = new List<Transform>();
}

/// <summary>
/// One LockWeak tutorial step's kind.
/// </summary>
public class LWObj
{
    public LWType type;

    public LWObj(LWType type)
    {
        this.type = type;
    }
}
