// Stand-in for the Unity engine: UnityEngine.SceneManagement (one scene, built by the host; loading only records the name).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Main" };

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            active = new Scene { name = sceneName };
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
