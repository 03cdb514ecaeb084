/*
 * Base for interstitials: type "inter", a root object, a loaded flag; Show(panel) ignores the
 * panel.
 */
using UnityEngine;
using AudienceNetwork;

public abstract class InterstitialBroker : ADBroker
{
	protected GameObject mRoot;

	protected bool isLoaded;

	public InterstitialBroker(AdUnit unitID) : base(unitID, "inter")
	{
	}

	public override void Show(GameObject panel)
	{
		base.Show();
	}

}
