// Stand-in for the Unity engine: SceneManager and Scene (loads run the host's registered scene builders).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.RequestLoad(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.RequestLoad(Host.SceneName(sceneBuildIndex));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeSceneName };
        }
    }
}
