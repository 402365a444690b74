// The start: does the Unity player's part on the engine stand-in and no more. It builds the scene
// (UIRoot holding every page, each built from its view data under Resources/Scene/), runs the
// game's [RuntimeInitializeOnLoadMethod]s after it as Unity does, steps frames, and reads typed
// commands, one a line: wait SECONDS, click PATH, drag PATH DX DY, key NAME, tree [PATH],
// send OBJECT METHOD [ARG], quit. Without standard input it runs until killed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static int Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Assembly game = typeof(UIRoot).Assembly;
        BuildScene(game);
        foreach (MethodInfo m in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                     .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null))
            m.Invoke(null, null);
        EngineLoop.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try { Command(words); }
            catch (Exception e) { Console.WriteLine("Error: " + (e.InnerException ?? e).Message); }
            Console.Out.Flush();
        }
        if (line == null)
            while (true) { EngineLoop.Step(); Thread.Sleep(16); }
        Console.Out.Flush();
        return 0;
    }

    /// <summary>The scene: UIRoot with a Canvas and every page, the back-key listener, a camera.</summary>
    static void BuildScene(Assembly game)
    {
        SceneLoad.Begin();
        GameObject root = SceneLoad.Build(typeof(UIRoot), "UIRoot", "Scene/UIRoot");
        if (root.GetComponent<Canvas>() == null) root.AddComponent<Canvas>();
        UIRoot uiRoot = root.GetComponent<UIRoot>();
        uiRoot.m_AllUIs = new List<UIBase>();
        var built = new List<GameObject> { root };
        foreach (Type t in game.GetTypes().Where(t => typeof(UIBase).IsAssignableFrom(t) && t != typeof(UIBase) && !t.IsAbstract).OrderBy(t => t.Name))
        {
            GameObject go = SceneLoad.Build(t, t.Name, "Scene/" + t.Name);
            go.transform.SetParent(root.transform, false);
            uiRoot.m_AllUIs.Add((UIBase)go.GetComponent(t));
            built.Add(go);
        }
        // Scene singletons that have view data of their own hang under UIRoot too.
        foreach (Type t in game.GetTypes().Where(t => IsMonoSingleton(t) && t != typeof(UIRoot) && t != typeof(GameCenter) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", "Scene", t.Name + ".json"))).OrderBy(t => t.Name))
        {
            GameObject go = SceneLoad.Build(t, t.Name, "Scene/" + t.Name);
            go.transform.SetParent(root.transform, false);
            built.Add(go);
        }
        built.Add(SceneLoad.Build(typeof(GameCenter), "GameCenter", "Scene/GameCenter"));
        built.Add(SceneLoad.Build(typeof(Camera), "Main Camera", null));
        // The scene's single objects: every page and scene singleton built from view data whose
        // type stands once in the scene, so fields of that type point at it.
        var comps = built.SelectMany(g => g.GetComponentsInChildren<MonoBehaviour>(true)).Distinct()
            .Where(c => c.GetType().Assembly == game && (c is UIBase || IsMonoSingleton(c.GetType()))).ToList();
        foreach (var group in comps.GroupBy(c => c.GetType()).Where(g => g.Count() == 1))
            SceneLoad.MarkSingle(group.First());
        SceneLoad.End();
    }

    static bool IsMonoSingleton(Type t) =>
        t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(MonoSingleton<>);

    static void Command(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                EngineLoop.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(Resolve(w[1]));
                EngineLoop.Step();
                break;
            case "drag":
                Drag(Resolve(w[1]), new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)));
                EngineLoop.Step();
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                EngineLoop.Step();
                EngineLoop.Step();
                break;
            case "tree":
                if (w.Length > 1) Print(Resolve(w[1]).transform, 0);
                else foreach (Transform t in Roots()) if (t.gameObject.activeSelf) Print(t, 0);
                break;
            case "send":
                GameObject target = GameObject.Find(w[1]) ?? throw new ArgumentException("no object " + w[1]);
                target.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : "");
                EngineLoop.Step();
                break;
            default:
                Console.WriteLine("Error: unknown command " + w[0]);
                break;
        }
    }

    static IEnumerable<Transform> Roots() => UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);

    /// <summary>Names joined by '/' from a root; among equal names an active object wins, unless "#k" picks one.</summary>
    static GameObject Resolve(string path)
    {
        string[] parts = path.Split('/');
        Transform cur = Roots().Where(t => t.name == parts[0]).OrderBy(t => t.gameObject.activeSelf ? 0 : 1).FirstOrDefault();
        for (int i = 1; i < parts.Length && cur != null; i++)
        {
            Transform parent = cur;
            cur = null;
            // "name#k" is the k-th child of that name (from 0), for rows that share a name.
            string[] nameAt = parts[i].Split('#');
            int skip = nameAt.Length > 1 ? int.Parse(nameAt[1]) : -1;
            for (int c = 0; c < parent.childCount; c++)
            {
                Transform child = parent.GetChild(c);
                if (child.name != nameAt[0]) continue;
                if (skip >= 0 ? skip-- == 0 : (cur == null || (child.gameObject.activeSelf && !cur.gameObject.activeSelf)))
                    cur = child;
            }
        }
        if (cur == null || !cur.gameObject.activeInHierarchy)
            throw new ArgumentException("no active object at " + path);
        return cur.gameObject;
    }

    static void Click(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        if (button != null && button.interactable)
        {
            // A disabled Button gets no pointer events, as in Unity.
            if (button.IsActive()) button.onClick.Invoke();
            return;
        }
        var e = new PointerEventData(null) { position = go.transform.position };
        var down = go.GetComponents<IPointerDownHandler>();
        var up = go.GetComponents<IPointerUpHandler>();
        var click = go.GetComponents<IPointerClickHandler>().Where(h => !(h is Button)).ToArray();
        if (down.Length + up.Length + click.Length == 0)
        {
            go.SendMessage("OnMouseUpAsButton");
            return;
        }
        foreach (var h in down) h.OnPointerDown(e);
        foreach (var h in up) h.OnPointerUp(e);
        foreach (var h in click) h.OnPointerClick(e);
    }

    static void Drag(GameObject go, Vector2 delta)
    {
        Vector2 start = go.transform.position;
        var e = new PointerEventData(null) { position = start, pressPosition = start };
        foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
        const int steps = 10;
        for (int i = 1; i <= steps; i++)
        {
            e.delta = delta / steps;
            e.position = start + delta * i / steps;
            foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(e);
            EngineLoop.Step();
        }
        foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
    }

    static void Print(Transform t, int depth)
    {
        Text text = t.GetComponent<Text>();
        Console.WriteLine(new string(' ', depth * 2) + t.name + (text != null ? ": " + text.text : ""));
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Print(t.GetChild(i), depth + 1);
    }
}
