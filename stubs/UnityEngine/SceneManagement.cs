// Plain stand-in for Unity's scene manager: one scene is loaded at a time, from the host's build list.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) => this.name = name;

        public string name { get; }
        public string path => "Assets/" + name + ".unity";
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Host.pending = sceneBuildIndex;

        // By the scene's name or path.
        public static void LoadScene(string sceneName) =>
            Host.pending = Host.scenes.First(s => s.Value.name == sceneName || new Scene(s.Value.name).path == sceneName).Key;

        public static Scene GetActiveScene() => Host.active;
        public static Scene GetSceneAt(int index) => Host.active;
    }
}
