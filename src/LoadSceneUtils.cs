using UnityEngine.SceneManagement;

/// <summary>
/// Scene switching for the screens: loads asynchronously, so the current frame finishes
/// before the next scene replaces this one.
/// </summary>
public class LoadSceneUtils
{
    private static LoadSceneUtils instance;

    public static LoadSceneUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new LoadSceneUtils();
        }
        return instance;
    }

    public void LoadAync(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName);
    }
}
