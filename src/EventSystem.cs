using System;
using System.Collections.Generic;

/// <summary>
/// The game's message hub: listeners register a handler for an int id, and Broadcast calls every
/// handler registered for that id, in registration order. An id with no listener does nothing.
/// The ids live in Const and in the id holders of EventIds.cs.
/// </summary>
public static class EventSystem
{
    private static readonly Dictionary<int, List<Action<object>>> listeners = new Dictionary<int, List<Action<object>>>();

    public static void Register(int id, Action<object> callBack)
    {
        List<Action<object>> list;
        if (!listeners.TryGetValue(id, out list))
        {
            list = new List<Action<object>>();
            listeners.Add(id, list);
        }
        list.Add(callBack);
    }

    /// <summary>
    /// Removes one registration of the handler (the same method on the same object).
    /// </summary>
    public static void Cancel(int id, Action<object> callBack)
    {
        List<Action<object>> list;
        if (listeners.TryGetValue(id, out list))
        {
            list.Remove(callBack);
        }
    }

    public static void Broadcast(int id, object data = null)
    {
        List<Action<object>> list;
        if (!listeners.TryGetValue(id, out list))
        {
            return;
        }
        // A copy, so a handler may register or cancel while the message is delivered.
        foreach (Action<object> callBack in list.ToArray())
        {
            callBack(data);
        }
    }
}
