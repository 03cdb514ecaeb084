/*
 * Base class for the per-ad-type loaders. It owns a LoadScheduler built from a priority queue of
 * ad units and receives its load, failure, open, close and reward events. Loaded brokers wait in a
 * ready queue ordered by unit priority. Callers call Load, then either poll IsLoaded or wait for
 * OnAdReady, and then call Show, which takes one broker off the queue and shows it. mState sums up
 * readiness or the last failure reason, and the timing fields feed the show-interval and
 * ready-delay statistics. Load does nothing until a subclass has called initScheduler.
 */
using Priority_Queue;
using UnityEngine;

public abstract class SandwichLoader
{
	public event System.EventHandler<System.EventArgs> OnAdLoaded;

	public event System.EventHandler<System.EventArgs> OnAdOpening;

	public event System.EventHandler<System.EventArgs> OnAdClosed;

	public event System.EventHandler<System.EventArgs> OnAdLeavingApplication;

	public event System.EventHandler<System.EventArgs> OnAdRewarded;

	/// <summary>
	/// Raised only when the ready queue goes from empty to one broker, with this loader as the
	/// sender. OnAdLoaded, by contrast, fires on every load with the broker as the sender.
	/// </summary>
	public event System.EventHandler<System.EventArgs> OnAdReady;
	public event System.EventHandler<System.EventArgs> OnAdRewardSkiped;
	public enum AdState
	{
		Uninit,
		notReady,
		Ready,
		NetError,
		Timeout,
		NoFill,
		Loadfrequently,
	}
	public enum AdType
	{
		Banner,
		Inter,
		Reward,
		Native
	}
	protected AdType mAdType;
	protected AdState mState;
	/// <summary>
	/// Stays true until the first ready transition, so the statistics can tell the first ready
	/// delay apart from later ones.
	/// </summary>
	protected bool mFirstLoaded = true;
	protected SimplePriorityQueue<AdUnit> mUnitQueue;
	/// <summary>
	/// Holds loaded brokers waiting to be shown, keyed by AdUnit.priority. It is also the lock
	/// object around enqueue and dequeue.
	/// </summary>
	protected SimplePriorityQueue<ADBroker> mReadyQueue;
	protected LoadScheduler mLoadScheduler;
	protected ADBroker mShowADBroker;
	/// <summary>
	/// Realtime of the previous show. A value of 0 means nothing has been shown yet, so the first
	/// logged interval is 0.
	/// </summary>
	protected double mLastShowTime;
	//广告失效时间，开始记时就代表着广告失效
	protected double mFailureTime;
	protected GameObject mRoot;
	public SandwichLoader(SimplePriorityQueue<AdUnit> units, GameObject root, int maxInstance = 2)
	{
		mState = AdState.Uninit;
		mUnitQueue = units;
		mRoot = root;
		//初始化广告失效时间
		mFailureTime = Time.realtimeSinceStartup;
	}
	public string adState
	{
		get { return mState.ToString(); }
	}
	/// <summary>
	/// Creates the ready queue and the LoadScheduler and routes the scheduler's events to the
	/// handlers below. Until this runs, Load does nothing and mReadyQueue is null.
	/// </summary>
	protected void initScheduler()
	{
		mReadyQueue = new SimplePriorityQueue<ADBroker>();
		mLoadScheduler = new LoadScheduler(mUnitQueue, mRoot);
		mLoadScheduler.OnAdLoaded += HandleAdLoaded;
		mLoadScheduler.OnAdFailedToLoad += HandleAdFailedToLoad;
		mLoadScheduler.OnAdOpening += HandleAdOpened;
		mLoadScheduler.OnAdClosed += HandleAdClosed;
		mLoadScheduler.OnAdRewarded += HandleRewarded;
		mLoadScheduler.OnAdRewardSkiped += HandleRewardSkiped;
		mLoadScheduler.OnAdLeavingApplication += HandleAdLeftApplication;

	}
	public string ReadyPlatform
	{
		get
		{
			if (mReadyQueue != null && mReadyQueue.Count > 0)
			{
				// Reports the platform of the broker that the next Show would take, or "unknown"
				// when nothing is ready.
				return mReadyQueue.First.AdUnit.adPlatform;
			}
			return "unknown";
		}
	}
	protected void setAdType(AdType type)
	{
		mAdType = type;
	}
	//绑定广告事件
	protected void AddEventLinster(ADBroker broker)
	{
		DebugUtils.DebugLog("Broker log AddEventLinster:" + broker.AdUnit);
		broker.OnAdOpening += HandleAdOpened;
		broker.OnAdClosed += HandleAdClosed;
		broker.OnAdRewarded += HandleRewarded;
		broker.OnAdRewardSkiped += HandleRewardSkiped;
		broker.OnAdLeavingApplication += HandleAdLeftApplication;
	}
	//Remove分别ADBroker中事件绑定
	protected void RemoveEventLinster(ADBroker broker)
	{
		Debug.Log("Broker log RemoveEventLinster:" + broker.AdUnit);
		broker.OnAdOpening -= HandleAdOpened;
		broker.OnAdClosed -= HandleAdClosed;
		broker.OnAdRewarded -= HandleRewarded;
		broker.OnAdRewardSkiped -= HandleRewardSkiped;
		broker.OnAdLeavingApplication -= HandleAdLeftApplication;
	}
	//监听单位发出的事件并处理
	protected void HandleAdLoaded(object sender, System.EventArgs args)
	{
		ADBroker broker = (ADBroker)sender;
		mState = AdState.Ready;
		DebugUtils.DebugLog("Broker log SandwichLoader HandleAdLoaded:" + mReadyQueue.Count + " ad:" + broker.AdUnit);
		lock (mReadyQueue)
		{
			// Enqueued before OnAdReady fires, so a listener that calls Show or IsLoaded inside
			// OnAdReady finds this broker ready.
			mReadyQueue.Enqueue(broker, broker.AdUnit.priority);
			// Only the change from an empty queue to one broker counts as becoming ready. Example:
			// if the queue emptied on a close at 100s and this load arrives at 112s, 12 seconds
			// are logged and OnAdReady fires; a second load then enqueues without firing it again.
			if (mReadyQueue.Count == 1)
			{
				//统计广告加载失败时间
				StatisticsController.Instance.LogAdFailureTime(mAdType.ToString(), Time.realtimeSinceStartup - mFailureTime, mFirstLoaded);
				DebugUtils.DebugLog("Broker log  register FailureTime:" + (Time.realtimeSinceStartup - mFailureTime) + " ad:" + broker.AdUnit);
				mFirstLoaded = false;
				if (OnAdReady != null)
				{
					OnAdReady(this, args);
				}
			}
		}
		if (OnAdLoaded != null)
		{
			OnAdLoaded(sender, args);
		}
	}
	//广告加载失败事件
	//1.no ad config error 2. ad network error or timeout
	protected void HandleAdFailedToLoad(object sender, FailedEventArgs args)
	{
		DebugUtils.DebugLog("Broker log SandwichLoader HandleAdFailedToLoad:" + args.Message);
		// A failure changes mState only while nothing is ready, so an existing Ready state is
		// kept. Messages are matched without regard to case and in this order, so a message
		// containing both "no fill" and "timeout" becomes NoFill, and anything unmatched becomes
		// NetError.
		if (mReadyQueue.Count == 0)
		{
			if (args.Message.ToLower().Contains("no fill"))
			{
				mState = AdState.NoFill;
			}
			else if (args.Message.ToLower().Contains("timeout"))
			{
				mState = AdState.Timeout;
			}
			else if (args.Message.ToLower().Contains("too frequently"))
			{
				mState = AdState.Loadfrequently;
			}
			else
			{
				mState = AdState.NetError;
			}
		}
	}
	//广告打开
	protected void HandleAdOpened(object sender, System.EventArgs args)
	{
		if (OnAdOpening != null)
		{
			OnAdOpening(sender, args);
		}
	}
	//广告关闭
	protected void HandleAdClosed(object sender, System.EventArgs args)
	{
		var broker = (ADBroker)sender;
		DebugUtils.DebugLog("Broker log   HandleAdClosed:" + broker.AdUnit);

		if (OnAdClosed != null)
		{
			OnAdClosed(sender, args);
		}
		// Restarts the ready-delay clock only when the queue is empty after the close, so
		// HandleAdLoaded measures from this moment to the next ready broker.
		if (mReadyQueue.Count == 0)
		{
			//广告关闭记时
			mFailureTime = Time.realtimeSinceStartup;
		}
	}
	//ad应用退到后台
	protected void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		var broker = (ADBroker)sender;
		DebugUtils.DebugLog("Broker log   HandleAdLeftApplication:" + broker.AdUnit);
		if (OnAdLeavingApplication != null)
		{
			OnAdLeavingApplication(sender, args);
		}
	}
	//中断抛出事件
	protected void HandleRewardSkiped(object sender, System.EventArgs args)
	{
		ADBroker broker = (ADBroker)sender;
		if (OnAdRewardSkiped != null)
		{
			OnAdRewardSkiped(sender, args);
		}
	}
	//播放完成抛出事件
	protected void HandleRewarded(object sender, System.EventArgs args)
	{
		ADBroker broker = (ADBroker)sender;
		if (OnAdRewarded != null)
		{
			OnAdRewarded(sender, args);
		}
		DebugUtils.DebugLog("Broker log   HandleRewarded:" + broker.AdUnit);
	}
	//加载广告，调用下一层的loader
	public virtual void Load()
	{
		if (mLoadScheduler != null)
		{
			mLoadScheduler.load();
		}
	}
	public bool IsLoaded()
	{
		return mReadyQueue.Count > 0;
	}
	//广告隐藏
	public virtual void Hide()
	{
		DebugUtils.DebugLog("Broker log SandwichLoader  Hide");
		if (mShowADBroker != null)
		{
			mShowADBroker.Hide();
			// Detaches this loader from the shown broker, so that broker's later open, close and
			// reward events are no longer forwarded.
			RemoveEventLinster(mShowADBroker);
		}
	}
	//广告展示  native
	public virtual void Show(GameObject template)
	{
		DebugUtils.DebugLog("Broker log " + mAdType + " Show native:" + mReadyQueue.Count);
		lock (mReadyQueue)
		{
			if (mReadyQueue.Count > 0)
			{
				mShowADBroker = mReadyQueue.Dequeue();
				// Logs the interval since the previous show. Example: a last show at 50s and a
				// show now at 80s give 30; the first show logs 0.
				StatisticsController.Instance.LogAdShow(mShowADBroker.AdUnit, mLastShowTime > 0 ? Time.realtimeSinceStartup - mLastShowTime : 0);
				mLastShowTime = Time.realtimeSinceStartup;
				mShowADBroker.Show(template);
				// Once the last ready broker has been taken, the state drops to notReady until
				// another load arrives.
				if (mReadyQueue.Count == 0)
				{
					mState = AdState.notReady;
				}
			}
		}
	}
	//广告展示
	public virtual AdUnit Show()
	{
		DebugUtils.DebugLog("Broker log " + mAdType + " Show:" + mReadyQueue.Count);
		AdUnit unit = null;
		lock (mReadyQueue)
		{
			if (mReadyQueue.Count > 0)
			{
				mShowADBroker = mReadyQueue.Dequeue();
				unit = mShowADBroker.AdUnit;
				mShowADBroker.Show();
				if (mReadyQueue.Count == 0)
				{
					mState = AdState.notReady;
				}
				StatisticsController.Instance.LogAdShow(unit, mLastShowTime > 0 ? Time.realtimeSinceStartup - mLastShowTime : 0);
				mLastShowTime = Time.realtimeSinceStartup;
			}
		}
		return unit;
	}
}
