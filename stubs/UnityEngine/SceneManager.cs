// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int index;
        public int buildIndex { get { return index; } }
        public string name { get { return "Scene" + index; } }
        public bool isLoaded { get { return true; } }
        public bool IsValid() { return index >= 0; }
    }

    /// <summary>
    /// Loads a scene by building it again through the builder the host registered for its index
    /// (Engine.RegisterScene). A load asked for by a script happens at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.SceneCount; } }

        public static Scene GetActiveScene() { return new Scene { index = Engine.CurrentScene }; }

        public static void LoadScene(int sceneBuildIndex) { Engine.RequestSceneLoad(sceneBuildIndex); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.RequestSceneLoad(sceneBuildIndex); }

        /// <summary>By name: "Scene" + index, or the index as text.</summary>
        public static void LoadScene(string sceneName)
        {
            int index;
            if (sceneName != null && sceneName.StartsWith("Scene") && int.TryParse(sceneName.Substring(5), out index)) Engine.RequestSceneLoad(index);
            else if (int.TryParse(sceneName, out index)) Engine.RequestSceneLoad(index);
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: only scenes registered by index exist here.");
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestSceneLoad(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}
