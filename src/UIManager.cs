using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the game's pages by class name. UIRoot fills allUIs at start; UIBase.Show/Hide keep
/// uiNameList, the names of the open pages in the order they were opened.
/// </summary>
public class UIManager : CSingleton<UIManager>
{
    public Dictionary<string, UIBase> allUIs = new Dictionary<string, UIBase>();
    public static List<string> uiNameList = new List<string>();

    /// <summary>
    /// The page opened last, or "" when none is open.
    /// </summary>
    public static string GetCurUiName()
    {
        if (uiNameList.Count == 0)
        {
            return "";
        }
        return uiNameList[uiNameList.Count - 1];
    }

    /// <summary>
    /// The page of type T, shown or not. Before UIRoot has listed the pages the scene is searched.
    /// </summary>
    public T GetBase<T>() where T : UIBase
    {
        UIBase ui;
        if (allUIs.TryGetValue(typeof(T).Name, out ui))
        {
            return ui as T;
        }
        return Object.FindObjectOfType<T>();
    }

    public void Show<T>() where T : UIBase
    {
        ShowPopUp<T>();
    }

    public T ShowPopUp<T>() where T : UIBase
    {
        T ui = GetBase<T>();
        if (ui == null)
        {
            Debug.LogError("UIManager: no page " + typeof(T).Name);
            return null;
        }
        ui.Show();
        return ui;
    }

    public void Hide<T>() where T : UIBase
    {
        T ui = GetBase<T>();
        if (ui != null)
        {
            ui.Hide();
        }
    }
}
