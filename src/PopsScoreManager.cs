using TMPro;
using UnityEngine;

/// <summary>
/// Score and level view of the Pops play screen, on its score panel: PopsGameManager reports the
/// total score and each level-up to the static methods, which show them with the best score.
/// Release starts the level count of a new round.
/// </summary>
public class PopsScoreManager : MonoBehaviour {
    private static PopsScoreManager instance;
    private static int level = 1;
    [SerializeField] private TextMeshProUGUI scoreText;
    [SerializeField] private TextMeshProUGUI highScoreText;
    [SerializeField] private TextMeshProUGUI levelText;

    /// <summary>
    /// After PopsGameManager's OnEnable, which reads the best score.
    /// </summary>
    void Start() {
        instance = this;
        showScore("0");
    }

    public static void Release() {
        level = 1;
    }

    public static void OnScoreChanged(string totalText) {
        if (instance != null) {
            instance.showScore(totalText);
        }
    }

    public static void onLevelUp() {
        level++;
        if (instance != null) {
            instance.levelText.text = "Level " + level;
        }
    }

    void showScore(string totalText) {
        scoreText.text = totalText;
        highScoreText.text = ApplicationModel.HighScore + string.Empty;
        levelText.text = "Level " + level;
    }
}
