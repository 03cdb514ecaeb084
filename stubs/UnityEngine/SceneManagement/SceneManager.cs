// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: a load takes effect at the end of the frame (see
// Engine): the scene's objects not marked DontDestroyOnLoad are destroyed and the builder registered under the name
// (Engine.RegisterScene) makes the new scene. sceneLoaded is raised once the new scene's objects have run Awake and
// OnEnable, before their Start.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.LoadScene(sceneName, operation);
            return operation;
        }

        // Engine.Reset: a new start has no listeners.
        internal static void ClearListeners()
        {
            sceneLoaded = null;
        }

        internal static void RaiseSceneLoaded(string sceneName)
        {
            try
            {
                sceneLoaded?.Invoke(new Scene(sceneName), LoadSceneMode.Single);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
