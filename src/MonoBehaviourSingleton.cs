using UnityEngine;

/// <summary>
/// Base of the long-lived services (remote config, A/B test): Instance is the live component of
/// type T, found in the scene or, if there is none, created on a new object that survives scene
/// loads. Declares no lifecycle methods; subclasses have their own Start/Update.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    instance = go.AddComponent<T>();
                    DontDestroyOnLoad(go);
                }
            }
            return instance;
        }
    }
}
