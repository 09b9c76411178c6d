// Stand-in for UnityEngine.SceneManagement: scenes are not written; loading one destroys what is not
// kept with DontDestroyOnLoad at the end of the frame and sets the active scene's name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { progress = 0.9f };
            Engine.RequestScene(sceneName, op);
            return op;
        }
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
