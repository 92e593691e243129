/*
 * Wraps the injected IAdBehavior and re-raises its events to the rest of the game. Initialize
 * subscribes to every behavior event and then starts a connection check. That check retries every
 * five seconds until it succeeds and then calls Init, which initializes the behavior and sets
 * IsInitialized. Each behavior callback is logged and re-raised through
 * UnityThreadHelper.Dispatcher. Show honours the content service's AdsEnabled flag, ShowForced
 * skips that check, and banners go through ShowBanner and Hide.
 */
using System;
using UnityEngine;
using Zenject;
using Common.ContentService;

public class AdvertismentController : MonoBehaviour, IDisposable, IInitializable
{
	[Inject]
	private readonly IDebugService _debugService;
	[Inject]
	private readonly Advertisment.IAdBehavior _adBehavior;
	[Inject]
	private readonly IInternetConnection _internetConnection;
	[Inject]
	private readonly IContentService _contentService;

	private readonly SerializedPrefsBool _adsDisabledPrefs = new SerializedPrefsBool(StringExtensions.EncryptToBase64("IS_ADS_DISABLED"), false);

	public bool IsInitialized { get; private set; }

	/// <summary>
	/// Empty default handlers let each event be raised without a null check, even with no
	/// subscribers.
	/// </summary>
	public event Action OnAdvertismentInit = () => { };

	public event Action<Advertisment.AdType> OnLoaded = (Advertisment.AdType adType) => { };
	public event Action<Advertisment.AdType> OnFailedLoad = (Advertisment.AdType adType) => { };

	public event Action<Advertisment.AdType> OnClosed = (Advertisment.AdType adType) => { };
	public event Action<Advertisment.AdType> OnFinished = (Advertisment.AdType adType) => { };
	public event Action<Advertisment.AdType> OnShowed = (Advertisment.AdType adType) => { };
	public event Action<Advertisment.AdType> OnClicked = (Advertisment.AdType adType) => { };

	public event Advertisment.OnRewardRecievedDelegate OnRewardRecieved = (int amount, string str) => { };

	public void Initialize ()
	{
		// Called before the handlers are subscribed, because every handler below goes through
		// UnityThreadHelper.Dispatcher.
		UnityThreadHelper.EnsureHelper ();


		_adBehavior.OnAdvertismentInit += AdvertismentInitHandler;
		_adBehavior.OnClicked += Clickedhandler;
		_adBehavior.OnClosed += ClosedHandler;
		_adBehavior.OnFailedLoad += FailedLoadHandler;
		_adBehavior.OnFinished += FinishedHandler;
		_adBehavior.OnLoaded += LoadedHandler;
		_adBehavior.OnShowed += ShowedHandler;
		_adBehavior.OnRewardRecieved += RewardRecievedHandler;

		// Runs after the subscriptions, so events the behavior raises during its Init are already
		// forwarded.
		CheckInternetConnectionYield();
	}

	public void Dispose()
	{
		_adBehavior.OnAdvertismentInit -= AdvertismentInitHandler;
		_adBehavior.OnClicked -= Clickedhandler;
		_adBehavior.OnClosed -= ClosedHandler;
		_adBehavior.OnFailedLoad -= FailedLoadHandler;
		_adBehavior.OnFinished -= FinishedHandler;
		_adBehavior.OnLoaded -= LoadedHandler;
		_adBehavior.OnShowed -= ShowedHandler;
		_adBehavior.OnRewardRecieved -= RewardRecievedHandler;
	}

	private void CheckInternetConnectionYield()
	{
		// MonoBehaviour.Invoke finds the method by its name, so renaming this method would stop
		// the retry. Each failed check schedules exactly one new check five seconds later.
		_internetConnection.CheckConnection(() => Init(), () => { Invoke("CheckInternetConnectionYield", 5); }, LostInternetMessage.none);
	}

	public void Init()
	{
		DebugMessage("AdvertismentController start initiating...");
		_adBehavior.Init();
		// Set only after the behavior's Init returns. AdvertismentBannerController reads this flag
		// to choose between showing now and waiting for OnLoaded.
		IsInitialized = true;
		OnAdvertismentInit();
	}

	private bool CheckAdBehavior()
	{
		return _adBehavior != null;
	}

	public bool IsAvailable(Advertisment.AdType adType)
	{
		// Banner types skip the behavior's availability check. Any other type needs a behavior
		// that reports it available.
		if (adType == Advertisment.AdType.Banner_top || adType == Advertisment.AdType.Banner) return true;
		return CheckAdBehavior() && _adBehavior.IsAvailable(adType);
	}

	public bool Show(Advertisment.AdType adType, string tag = "")
	{
		// Returns false without reaching the behavior when ads are disabled.
		if (!_contentService.AdsEnabled)
			return false;

		return ShowForced(adType, tag);
	}

	public bool ShowForced(Advertisment.AdType adType, string tag = "")
	{
		// A bottom banner is refused here, so it has to go through ShowBanner. A false result also
		// covers a missing behavior or an unavailable ad.
		if (adType == Advertisment.AdType.Banner) return false;
		if (!CheckAdBehavior() || !IsAvailable(adType)) return false;
		return _adBehavior.Show(adType, tag);
	}

	public bool ShowBanner(Advertisment.AdType adType)
	{
		// Only the two banner types pass, and no availability check is made. The behavior is shown
		// with an empty tag, and its result is returned.
		if (adType != Advertisment.AdType.Banner && adType != Advertisment.AdType.Banner_top) return false;
		if (!_contentService.AdsEnabled) return false;
		if (!CheckAdBehavior()) return false;
		return _adBehavior.Show(adType, string.Empty);
	}

	public void Hide(Advertisment.AdType adType)
	{
		if (!CheckAdBehavior()) return;
		_adBehavior.Hide(adType);
	}
	private void AdvertismentInitHandler()
	{
		// The log and the re-raise run inside the dispatched callback. Every handler below follows
		// this pattern and passes its arguments through unchanged.
		UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				DebugMessage("On initiated");
				OnAdvertismentInit();
			});
	}

	private void LoadedHandler(Advertisment.AdType adType)
	{
		UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				DebugMessage($"On loaded: {adType}");
				OnLoaded(adType);
			});
	}

	private void FailedLoadHandler(Advertisment.AdType adType)
	{
		UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				DebugMessage($"On failed load: {adType}");
				OnFailedLoad(adType);
			});
	}

	private void ClosedHandler(Advertisment.AdType adType)
	{
		UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				DebugMessage($"On closed: {adType}");
				OnClosed(adType);
			});
	}

	private void FinishedHandler(Advertisment.AdType adType)
	{
		UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				DebugMessage($"On finished: {adType}");
				OnFinished(adType);
			});
	}

	private void ShowedHandler(Advertisment.AdType adType)
	{
		UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				DebugMessage($"On showed: {adType}");
				OnShowed(adType);
			});
	}

	private void Clickedhandler(Advertisment.AdType adType)
	{
		UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				DebugMessage($"On click: {adType}");
				OnClicked(adType);
			});
	}

	private void RewardRecievedHandler(int amount, string tag)
	{
		UnityThreadHelper.Dispatcher.Dispatch(() =>
			{
				DebugMessage($"On reward: {tag}");
				OnRewardRecieved(amount, tag);
			});
	}

	/// <summary>
	/// Every log line here goes to the DEBUG_ADS channel, which the banner controller and the sound
	/// switcher also use.
	/// </summary>
	public void DebugMessage(string message)
	{
		_debugService.Log("DEBUG_ADS", message);
	}
}
