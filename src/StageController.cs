using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage progress of the Pops game. PopsGameManager hands it the score gained; when the stage's
/// target (GameStageModel, from ApplicationModel's Pops stage table) is reached, a star flies from
/// here into the stage box and the next stage begins.
/// </summary>
public class StageController : MonoBehaviour
{
    [SerializeField]
    private StageBoxController stageBoxController;
    [SerializeField]
    private Image stageBar;//阶段进度条
    [SerializeField]
    private TextMeshProUGUI stageText;//阶段
    private GameStageModel gameStageModel;

    /// <summary>
    /// Each round starts at stage 1 (GameStageModel sets ApplicationModel.Stage).
    /// </summary>
    void Awake()
    {
        gameStageModel = new GameStageModel(ApplicationModel.PopsStageMappStepList);
        stageBar.fillAmount = 0f;
        stageText.text = "Stage " + ApplicationModel.Stage;
    }

    /// <summary>
    /// Steps beyond the stage's target are dropped when the next stage begins (GameStageModel.ChangeStage).
    /// </summary>
    public void ChangeCurrentStep(int delta)
    {
        gameStageModel.AddCurrentStep(delta);
        if (gameStageModel.PassStage())
        {
            // The time spent on the stage counts from the previous pass; StageBoxController.OnDisable
            // sets it back to 0 when the game leaves.
            LogController.GameStageRiseTime(Time.timeSinceLevelLoad - ApplicationModel.preStageSinceTime, ApplicationModel.Stage);
            ApplicationModel.preStageSinceTime = Time.timeSinceLevelLoad;
            if (stageBoxController)
            {
                GameObject obj = StageFlyStarPool.Instance.GetPooledObject();
                obj.SetActive(true);
                stageBoxController.EffectFlyStar(obj, transform.position);
            }
            gameStageModel.ChangeStage();
            stageText.text = "Stage " + ApplicationModel.Stage;
            stageBar.DOComplete();
            stageBar.fillAmount = 0f;
        }
        stageBar.DOComplete();
        stageBar.DOFillAmount(gameStageModel.stepPercent, 0.3f);
    }
}
