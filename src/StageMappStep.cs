/// <summary>
/// Links a stage number to a pass step count and an interAdPercent value. The empty constructor
/// leaves all three at zero.
/// </summary>
public class StageMappStep
{
    public int stage;
    public int passStep;
    public float interAdPercent;
    public StageMappStep()
    {
        
    }
    public StageMappStep(int stage, int passStep, float interAdPercent)
    {
        this.stage = stage;
        this.passStep = passStep;
        this.interAdPercent = interAdPercent;
    }
}
