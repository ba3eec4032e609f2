// Stand-in for Unity's UnityEngine.SceneManagement: a load takes effect at the end of the frame, run
// by EngineHost.Engine.
using EngineHost;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static void LoadSceneAsync(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
