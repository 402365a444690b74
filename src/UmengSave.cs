/*
 * A serializable set of int counters: umengKey is keyed by string, and umengKeyLabel by key and
 * then by label.
 */
using System.Collections.Generic;


[System.Serializable]
public class UmengSave
{
    public Dictionary<string, Dictionary<string, int>> umengKeyLabel = new Dictionary<string, Dictionary<string, int>>();

    public Dictionary<string, int> umengKey = new Dictionary<string, int>();
}
