// Stand-in for the Unity engine: scene loading (UnityEngine.SceneManagement) and the empty SocialPlatforms namespace.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene, name = Engine.scene >= 0 ? Engine.Scenes[Engine.scene].name : "" };
        public static void LoadScene(int i) => Engine.Load(i, null);
        public static void LoadScene(string n) => Engine.Load(Index(n), null);
        public static AsyncOperation LoadSceneAsync(string n) { var op = new AsyncOperation(); Engine.Load(Index(n), op); return op; }
        /// <summary>
        /// Always false and unloads nothing, unlike Unity, which unloads the scene.
        /// </summary>
        public static bool UnloadScene(string n) => false;
        static int Index(string n) => Engine.Scenes.FindIndex(s => s.name == n);
    }
}

namespace UnityEngine.SocialPlatforms { }
