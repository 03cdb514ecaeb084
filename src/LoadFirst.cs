using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game from the Loading scene: reads the Pops first-entry layout, stays alive across
/// scenes so PopsGameManager can read it later, and opens the home screen.
/// </summary>
public class LoadFirst : MonoBehaviour {
    public static LoadFirst Instance;
    public SceneModel Scene;

    void Awake() {
        if (Instance == null) {
            Instance = this;
        }
        DontDestroyOnLoad(gameObject);
        // Resources.Load returns null for a missing asset, so res.text would throw.
        TextAsset res = Resources.Load<TextAsset>("Json/Pops/firstEnterScene");
        Scene = JsonConvert.DeserializeObject<SceneModel>(res.text);
    }

    void Start() {
        SceneManager.LoadScene("Home");
    }
}
