/*
 * Builds one loader per ad type from an ad-unit config. The constructor runs in a fixed order:
 * loadConfig reads the JSON, bucketAdType groups its units into priority queues by adType,
 * initPlaform starts the SDKs listed in appIds, and initLoader creates each type's loader and
 * starts it loading. The four properties expose those loaders; each is null when the config has no
 * units of that type.
 */
using System.Collections.Generic;
using Priority_Queue;
using UnityEngine;

public class SandwichScheduler
{
	protected Dictionary<string, SimplePriorityQueue<AdUnit>> mAdTypeQueue;
	protected SandwichLoader mBannerLoader;
	protected SandwichLoader mInterLoader;
	protected SandwichLoader mRewardLoader;
	protected SandwichLoader mNativeLoader;
	protected AdConfig adConfig;
	protected GameObject mRoot;
	private string configPath = "json/adunits/";
	private string configName = "adunit";

	public SandwichScheduler(GameObject root)
	{
		mRoot = root;
		adConfig = loadConfig();
		bucketAdType();
		initPlaform();
		initLoader();
	}
	//从本地或者线上读取配置文件
	public AdConfig loadConfig()
	{
		// The suffix is appended to the field itself, giving adunit_android. Lookup goes to remote
		// config first, then a locale folder, then the default resource; for locale en, the first
		// resource tried is json/adunits/en/adunit_android.
		configName += "_android";
		string data = string.Empty;
		data = MonoBehaviourSingleton<RemoteConfigSingleton>.Instance.getStringValue(configName, string.Empty);
		if (data == null || data.Length == 0)
		{
			string currentLocale = LanguageHelper.GetLocaleCodeSystemLanguage();
			UnityEngine.Debug.Log("CurrentLocale: " + LanguageHelper.GetLocaleCodeSystemLanguage());
			TextAsset t = Resources.Load<TextAsset>(configPath + currentLocale + "/" + configName);
			if (t == null || t.text == null)
			{
				Debug.Log("load config default file:" + configPath + configName);
				t = Resources.Load<TextAsset>(configPath + configName);

			}
			else
			{
				Debug.Log("load config file:" + configPath + currentLocale + "/" + configName);
			}
			data = t.text;
		}
		else
		{
			Debug.Log("load config from RemoteConfig:" + configName);
		}
		return JsonUtility.FromJson<AdConfig>(data);
	}
	protected void initPlaform()
	{
		for (int i = 0; i < adConfig.appIds.Count; i++)
		{
			AdAppId item = adConfig.appIds[i];
			string platform = item.platform;
			if (platform != null)
			{
				// Only admob and unity ids start an SDK; any other platform name is ignored.
				switch (platform)
				{
					case "admob":
						GoogleMobileAds.Api.MobileAds.SetiOSAppPauseOnBackground(true);
						GoogleMobileAds.Api.MobileAds.Initialize(item.id);
						break;
					case "unity":
						UnityEngine.Monetization.Monetization.Initialize(item.id, false);
						break;
				}
			}
		}
	}
	protected void initLoader()
	{
		foreach (var item in mAdTypeQueue)
		{
			Debug.Log("Broker log initLoader:" + item.Key);
			string key = item.Key;
			if (key != null)
			{
				// Keys must match exactly; an adType outside these four gets no loader.
				switch (key)
				{
					case "inter":
						mInterLoader = new InterstitialLoader(item.Value, mRoot);
						mInterLoader.Load();
						break;
					case "reward":
						mRewardLoader = new RewardVideoLoader(item.Value, mRoot);
						mRewardLoader.Load();
						break;
					case "banner":
						mBannerLoader = new BannerLoader(item.Value, mRoot);
						mBannerLoader.Load();
						break;
					case "native":
						mNativeLoader = new NativeLoader(item.Value, mRoot);
						mNativeLoader.Load();
						break;
				}
			}
		}
	}
	public void bucketAdType()
	{
		mAdTypeQueue = new Dictionary<string, SimplePriorityQueue<AdUnit>>();
		for (int i = 0; i < adConfig.unitIds.Count; i++)
		{
			SimplePriorityQueue<AdUnit> q;
			if (!mAdTypeQueue.ContainsKey(adConfig.unitIds[i].adType))
			{
				q = new SimplePriorityQueue<AdUnit>();
				mAdTypeQueue[adConfig.unitIds[i].adType] = q;
			}
			else
			{
				q = mAdTypeQueue[adConfig.unitIds[i].adType];
			}
			// Each unit is enqueued with its configured priority into its type's queue, and an
			// adType not seen before starts a new queue.
			q.Enqueue(adConfig.unitIds[i], adConfig.unitIds[i].priority);
		}
	}
	public SandwichLoader BannerLoader
    {
		get { return mBannerLoader;}
    }
	public SandwichLoader InterLoader
    {
		get { return mInterLoader;}
    }
	public SandwichLoader RewardLoader
    {
		get { return mRewardLoader;}
    }

	public SandwichLoader NativeLoader
    {
		get { return mNativeLoader;}
    }
}
