// Stand-in for the Unity engine (UnityEngine.SceneManagement.SceneManager: the scenes are not written, so a loaded scene is empty), written from this project's callers.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // On the next frame (once allowSceneActivation) every root object not marked DontDestroyOnLoad goes.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.onComplete = () =>
            {
                foreach (Transform root in EngineLoop.roots.ToArray())
                {
                    if (!root.go.dontDestroyOnLoad)
                    {
                        root.go.DestroyNow();
                    }
                }
            };
            op.Begin();
            return op;
        }
    }
}
