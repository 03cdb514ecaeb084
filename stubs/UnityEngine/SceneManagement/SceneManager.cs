// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: a load takes effect at the end of the frame (see
// Engine): the scene's objects not marked DontDestroyOnLoad are destroyed and the builder registered under the name
// (Engine.RegisterScene) makes the new scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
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
    }
}
