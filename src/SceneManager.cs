/*
 * Wraps Unity's scene loading in the project's Singleton, with async and blocking loads by scene
 * name. The class shares its name with Unity's SceneManager, so calls use the full
 * UnityEngine.SceneManagement name. SceneTag is set to 0 in Init and has no setter.
 */
using UnityEngine;
using Util;
using UnityEngine.SceneManagement;

public class SceneManager : Singleton<SceneManager>
{
    private int m_SceneTag;
    public int SceneTag
    {
        get { return m_SceneTag; }
    }

    protected override void Init()
    {
        m_SceneTag = 0;
    }


    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="sceneName"></param>
    public AsyncOperation LoadSceneAsync(string sceneName)
    {
        return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
    }
    /// <summary>
    /// 同步加载场景
    /// </summary>
    /// <param name="sceneName"></param>
    public void LoadScene(string sceneName)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }
}
