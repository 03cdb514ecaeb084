/*
 * Reward-video loader that sets the reward type, then initializes its scheduler over the units.
 */
using UnityEngine;
using Priority_Queue;

public class RewardVideoLoader : SandwichLoader
{
    public RewardVideoLoader(SimplePriorityQueue<AdUnit> units, GameObject root) : base(units, root, 2)
    {
        setAdType(AdType.Reward);
        initScheduler();
    }
}
