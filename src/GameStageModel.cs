/*
 * Tracks stage progress against a list of per-stage targets. Steps accumulate toward passStep, and
 * ChangeStage advances to the next entry once the target is met. After the list runs out, it keeps
 * reusing the last entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameStageModel
{
    [SerializeField] private ApplicationModel.GameType gametype;
    public int stage;
    public int passStep;
    public int currentStep;
    public float stepPercent;
    public int index;
    public int stageMappStepCount;
    public float interAdPercent;
    public List<StageMappStep> stageMappStepList;

    /**
	 * 构造参数列表
	 * */

    public GameStageModel(List<StageMappStep> stageMappStepList)
    {
        // The list must be non-empty because entry 0 is read; ApplicationModel.Stage is reset to 1
        // whatever stage entry 0 holds.
        this.stageMappStepList = stageMappStepList;
        this.stage = stageMappStepList[0].stage;
        this.passStep = stageMappStepList[0].passStep;
        this.interAdPercent = stageMappStepList[0].interAdPercent;
        this.currentStep = 0;
        this.index = 0;
        this.stageMappStepCount = stageMappStepList.Count;
        this.stepPercent = 0;
        ApplicationModel.Stage = 1;


    }


    /**
	 * 
	 * 是否达到过关条件
	 * 
	 * */
    public bool PassStage()
    {
        if (currentStep >= passStep)
        {
            return true;
        }
        return false;
    }


    public void AddCurrentStep(int step)
    {
        currentStep += step;
        // Example: passStep 10 with currentStep 4 gives 0.4. At 10 or more the value is clamped to
        // 1, which also covers a passStep of 0 without dividing once currentStep is at least 0.
        stepPercent = currentStep >= passStep ? 1 : (currentStep * 1f) / (passStep * 1f);

    }

    public void ChangeStage()
    {
        if (currentStep < passStep)
        {
            return;
        }
        stage++;
        ApplicationModel.Stage = stage;
        index++;
        currentStep = 0;
        stepPercent = 0;
        // With three entries, index 1 reads entry 1, and index 2 and beyond read entry 2.
        if (index < stageMappStepCount - 1)
        {
            passStep = stageMappStepList[index].passStep;
            interAdPercent = stageMappStepList[index].interAdPercent;
        }
        else
        {
            passStep = stageMappStepList[stageMappStepCount - 1].passStep;
            interAdPercent = stageMappStepList[stageMappStepCount - 1].interAdPercent;
        }
    }

}
