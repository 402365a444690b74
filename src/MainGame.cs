/*
 * Starts the game. The RuntimeInitializeOnLoadMethod hook creates a persistent "MainGame" object,
 * and its Awake sets up static data, the save loaders, the game and atlas managers, in that order.
 * Awake then reads centerData.firstLogin. The first launch clears that flag and records a
 * first-entry key, and later launches show a splash ad instead. Start shows the loading scene if
 * one exists and requests ad info.
 */
using UnityEngine;
using Util;
using UnityEngine.SceneManagement;

public class MainGame : MonoBehaviour
{
    public static MainGame m_this;

    public bool isFir = false;
    private void Awake()
    {
        Application.targetFrameRate = 60;
        m_this = this;
        CSingleton<StaticData>.Instance.InitInfo();
        CSingleton<DataEntry>.Instance.DataInit();
        CSingleton<GameManager>.Instance.Init();
        CSingleton<AtlasManager>.Instance.Init();
        // centerData is only valid here because DataEntry.DataInit, two calls above, has already
        // loaded it.
        if (CenterManager.centerData.firstLogin)
        {
            
            CenterManager.centerData.firstLogin = false;
            ConfigMgr.firstLogin = true;
            Singleton<AdControl>.Instance.UMKeySave("FirstEnterLoading", "");
            isFir = true;
        }
        else
        {
            Singleton<AdControl>.Instance.ShowSplash();
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        if (LoadingScene.mThis != null)
        {
            LoadingScene.mThis.Show();
        }
        Singleton<AdControl>.Instance.GetAdInfo();
    }

    [RuntimeInitializeOnLoadMethod]
    static void Init()
    {
        GameObject tGameObject = new GameObject("MainGame");
        tGameObject.AddComponent<MainGame>();
        DontDestroyOnLoad(tGameObject);
    }
}
