/*
 * Interstitial loader: sets type Inter, then starts the base scheduler.
 */
using UnityEngine;
using Priority_Queue;
using AudienceNetwork;

public class InterstitialLoader : SandwichLoader
{
	public InterstitialLoader(SimplePriorityQueue<AdUnit> units, GameObject root) : base(units, root, 2)
	{
		setAdType(AdType.Inter);
		initScheduler();
	}




}
