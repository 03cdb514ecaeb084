/*
 * Base for rewarded brokers. A click sets obtainReward, and a close without it first reports a
 * skip, then the normal close.
 */
using UnityEngine;
using AudienceNetwork;

public abstract class RewardVideoBroker : ADBroker
{


	public RewardVideoBroker(AdUnit unitID) : base(unitID, "reward")
	{
	}

	protected void HandleAdClosed(System.Object sender, System.EventArgs args)
	{
		DebugUtils.DebugLog("Handle AD HandleAdClosed obtainReward:" + obtainReward);
		// A close without obtainReward, such as one with no click, is reported as a skip before
		// the base close.
		if (!obtainReward)
		{
			HandleRewardSkiped(sender, args);
		}
		base.HandleAdClosed(sender, args);
	}

	protected void HandleAdLeftApplication(System.Object sender, System.EventArgs args)
	{
		obtainReward = true;
		base.HandleAdLeftApplication(sender, args);
		DebugUtils.DebugLog("Handle AD LeftApplication event received!");
	}

	public override void Show(GameObject panel)
	{
		base.Show();
	}

}
