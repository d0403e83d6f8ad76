// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine.SceneManagement
{
    /// <summary>Loads a scene through the builder registered for its index, at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestSceneLoad(sceneBuildIndex); }
    }
}
