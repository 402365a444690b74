/*
 * Sets up the UI at startup. Start registers each prefab panel in UIManager.allUIs under its
 * component type name and deactivates it. It then starts the audio, plays the background music at
 * a volume taken from the settings, and opens MainPage. WorldToUGUI and PosChange are static
 * helpers that turn world positions into UI coordinates, either for the root canvas or a top
 * canvas, or for any RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UIRoot : MonoSingleton<UIRoot>
{
    // 所有UI预设体
    [Header("所有UI列表")]
    public List<UIBase> m_AllUIs;
    public Canvas topUIRoot;
    public Camera topUICamera;

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        InitUiManager();
    }

    /// <summary>
    /// 初始化UIManager
    /// </summary>
    void InitUiManager()
    {
        // 初始化UI列表
        foreach (UIBase uI in m_AllUIs)
        {
            // Unity's Object.ToString gives "name (Type)", so the text between the brackets is the
            // type name, e.g. "MainPage (MainPage)" gives "MainPage".
            UIManager.Instance.allUIs.Add(uI.ToString().Split('(', ')')[1], uI);
            uI.gameObject.SetActive(false);
        }

        CSingleton<AudioManager>.Instance.Init();
        CSingleton<AudioManager>.Instance.PlayMusic("Background_Music");
        // The music is either at full volume (100) or muted (0), depending on the Music setting.
        AudioController.GetCategory("music").Volume = (SettingsCtro.settingsData.Music) ? 100 : 0;
        UIManager.Instance.Show<MainPage>();
    }

    /// <summary>
    /// 3D世界转UGUI坐标
    /// </summary>
    public static Vector2 WorldToUGUI(Vector3 pos, bool isOtherCanvar = false)
    {
        // Converts the screen point into an offset from the screen centre, then scales it to the
        // canvas size. On a 1080x1920 screen and canvas, screen point (810, 960) gives (270, 0).
        if (!isOtherCanvar)
        {
            Vector2 rootSize = MonoSingleton<UIRoot>.Instance.GetComponent<RectTransform>().sizeDelta;
            Vector2 screenPos = Camera.main.WorldToScreenPoint(pos);
            Vector2 centerOffset;
            centerOffset.x = screenPos.x - Screen.width / 2;
            centerOffset.y = screenPos.y - Screen.height / 2;
            Vector2 uiPos;
            uiPos.x = centerOffset.x / Screen.width * rootSize.x;
            uiPos.y = centerOffset.y / Screen.height * rootSize.y;
            return uiPos;
        }
        else
        {
            // Same mapping, but uses the top canvas and its own camera.
            Vector2 rootSize = MonoSingleton<UIRoot>.Instance.topUIRoot.GetComponent<RectTransform>().sizeDelta;
            Vector2 screenPos = MonoSingleton<UIRoot>.Instance.topUICamera.WorldToScreenPoint(pos);
            Vector2 centerOffset;
            centerOffset.x = screenPos.x - Screen.width / 2;
            centerOffset.y = screenPos.y - Screen.height / 2;
            Vector2 uiPos;
            uiPos.x = centerOffset.x / (float)Screen.width * rootSize.x;
            uiPos.y = centerOffset.y / (float)Screen.height * rootSize.y;
            return uiPos;
        }
    }

    public static Vector3 PosChange(Vector3 targetPos, Transform thisParent)
    {
        var m_viewPos = Camera.main.WorldToScreenPoint(targetPos);
        Vector2 m_RecResult;
        // The parent must be a RectTransform, and the main camera serves as the UI camera. The
        // returned Vector2 becomes a Vector3 with z equal to 0.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(thisParent as RectTransform, m_viewPos, Camera.main, out m_RecResult);
        return m_RecResult;
    }
}
