// Stand-in for the Unity engine (UnityEngine.SceneManagement: scenes are not written, so a loaded scene is empty), written from this project's callers.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal string sceneName;

        public string name
        {
            get { return sceneName; }
        }

        public bool IsValid()
        {
            return sceneName != null;
        }
    }

    public static class SceneManager
    {
        static string activeScene = "";

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.sceneName = activeScene;
            return s;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.onComplete = () =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (Transform root in EngineLoop.roots.ToArray())
                    {
                        if (!root.go.dontDestroyOnLoad)
                        {
                            root.go.DestroyNow();
                        }
                    }
                    activeScene = sceneName;
                }
            };
            op.Begin();
            return op;
        }

        internal static void Reset()
        {
            activeScene = "";
        }
    }
}
