/*
 * Keeps one shared pool of List<T> per element type and gives it a callback that clears a list.
 * ModifiedShadow uses it to borrow vertex lists.
 */
using System.Collections.Generic;
using UnityEngine.Events;

internal static class ListPool<T>
{
    private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, l => l.Clear());

    public static List<T> Get()
    {
        return s_ListPool.Get();
    }

    public static void Release(List<T> toRelease)
    {
        s_ListPool.Release(toRelease);
    }
}
