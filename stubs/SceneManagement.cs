// Stand-in for UnityEngine.SceneManagement: the scenes in build order come from the host through
// Engine.scenes, and a load asked for here happens at the end of the current frame, never inside the call.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public record Scene(int buildIndex, string name)
    {
        public GameObject[] GetRootGameObjects() => Engine.objects.Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.active;

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}
