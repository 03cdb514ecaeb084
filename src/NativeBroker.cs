/*
 * Base for native brokers that remember the template shown. When that template's BehaviorHelper
 * reports a disable, onPanelDisable unhooks itself, raises the close and forgets the template.
 */
using System;
using AudienceNetwork;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public abstract class NativeBroker : ADBroker
{
	protected GameObject mTemplate;///native ad view

	public NativeBroker(AdUnit unitID) : base(unitID, "native")
	{ }

	public override void Show(GameObject panel)
	{
		base.Show();
	}

	protected void onPanelDisable(System.Object sender, EventArgs args)
	{
		DebugUtils.DebugLog("onPanelDisable");
		((GameObject)sender).transform.GetComponent<BehaviorHelper>().OnDisableHandler -= this.onPanelDisable;
		this.HandleAdClosed(this, args);
		mTemplate = null;
	}
}
