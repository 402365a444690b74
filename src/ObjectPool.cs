using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of UI effect objects. Spawn reuses an unspawned object of the same name or instantiates
/// the Resources prefab path + name; Unspawn deactivates the object and keeps it for the next
/// Spawn of that name.
/// </summary>
public class ObjectPool : MonoSingleton<ObjectPool>
{
    private readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private readonly Dictionary<string, List<GameObject>> unspawned = new Dictionary<string, List<GameObject>>();

    public GameObject Spawn(string name, string path, Transform par = null)
    {
        List<GameObject> list;
        if (unspawned.TryGetValue(name, out list))
        {
            list.RemoveAll(o => o == null);
            if (list.Count > 0)
            {
                GameObject reused = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                reused.transform.SetParent(par, false);
                reused.SetActive(true);
                return reused;
            }
        }

        GameObject prefab;
        if (!prefabs.TryGetValue(name, out prefab) || prefab == null)
        {
            prefab = Resources.Load<GameObject>(path + name);
            if (prefab == null)
            {
                Debug.LogError("ObjectPool: no prefab " + path + name);
                return null;
            }
            prefabs[name] = prefab;
        }
        GameObject obj = Instantiate(prefab, par);
        // The pool finds an object's kind by its name, so the "(Clone)" suffix is dropped.
        obj.name = name;
        obj.SetActive(true);
        return obj;
    }

    public void Unspawn(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.SetActive(false);
        List<GameObject> list;
        if (!unspawned.TryGetValue(obj.name, out list))
        {
            list = new List<GameObject>();
            unspawned.Add(obj.name, list);
        }
        if (!list.Contains(obj))
        {
            list.Add(obj);
        }
    }
}

/// <summary>
/// A pool of plain objects (ListPool's lists): Get reuses a released one or makes a new one;
/// onGet and onRelease run on each hand-out and return.
/// </summary>
public class ObjectPool<T> where T : new()
{
    private readonly Stack<T> stack = new Stack<T>();
    private readonly UnityEngine.Events.UnityAction<T> actionOnGet;
    private readonly UnityEngine.Events.UnityAction<T> actionOnRelease;

    public ObjectPool(UnityEngine.Events.UnityAction<T> actionOnGet, UnityEngine.Events.UnityAction<T> actionOnRelease)
    {
        this.actionOnGet = actionOnGet;
        this.actionOnRelease = actionOnRelease;
    }

    public T Get()
    {
        T element = stack.Count == 0 ? new T() : stack.Pop();
        if (actionOnGet != null)
        {
            actionOnGet(element);
        }
        return element;
    }

    public void Release(T element)
    {
        if (actionOnRelease != null)
        {
            actionOnRelease(element);
        }
        stack.Push(element);
    }
}
