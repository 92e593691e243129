/*
 * Wraps the Appodeal SDK behind IAdBehavior. Init registers this object as the SDK listener for
 * banner, interstitial, rewarded and non-skippable video ads and sets banner and caching options.
 * It starts the SDK only once IAskForConsent has a consent answer. Show and Hide turn AdType
 * values into SDK calls, and one shared flag keeps at most one banner on screen. Show also
 * remembers its tag for later reward reports, and SDK callbacks are turned back into AdType events
 * for subscribers.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Zenject;

namespace Advertisment
{
    public class AppodealAdBehavior : IBannerAdListener, IInterstitialAdListener, INonSkippableVideoAdListener, IPermissionGrantedListener, IRewardedVideoAdListener, IAdBehavior
    {
        #region Zenject

        /// <summary>
        /// Both collaborators are field-injected by Zenject, so Init must not run before injection
        /// has completed.
        /// </summary>
        [Inject]
        private readonly IDebugService _debugService;

        [Inject]
        private readonly IAskForConsent _askForConsent;

        #endregion

        #region behavior

        /// <summary>
        /// Every event starts with an empty handler, so raising it with no subscribers never throws
        /// a NullReferenceException.
        /// </summary>
        public event Action OnAdvertismentInit = () => { };
        public event Action<AdType> OnLoaded = adType => { };
        public event Action<AdType> OnFailedLoad = adType => { };
        public event Action<AdType> OnClosed = adType => { };
        public event Action<AdType> OnFinished = adType => { };
        public event Action<AdType> OnShowed = adType => { };
        public event Action<AdType> OnClicked = adType => { };
        public event OnRewardRecievedDelegate OnRewardRecieved = (amount, str) => { };

        #endregion

        #region settings

        /// <summary>
        /// Fixed to false; Init passes it to setSmartBanners.
        /// </summary>
        private bool IsSmartBanners
        {
            get { return false; }
        }

        /// <summary>
        /// Show subtracts this from the bottom banner's y position when DeviceInfo.IsIphoneX is
        /// true; otherwise it is 0 and the position is unchanged.
        /// </summary>
        public int IPhoneXBottomBannerOffset { get { return (DeviceInfo.IsIphoneX ? 195 : 0); } }
        /// <summary>
        /// Show adds this to the top banner's y position under the same condition.
        /// </summary>
        public int IPhoneXTopBannerOffset { get { return (DeviceInfo.IsIphoneX ? 110 : 0); } }

        /// <summary>
        /// Shared by both banner positions. It is set only when showBannerView succeeds and cleared
        /// by Hide of either banner, so a second banner request is refused until Hide runs.
        /// </summary>
        private bool _isBannerShowed = false;

        #endregion

        public void Init()
        {
            _debugService.Log("DEBUG_ADS", "AppodealAdBehavior initiating...");

            // Local flags fixed to false, so the SDK log level is None and test mode is off.
            bool logging = false;
            bool testing = false;

            Appodeal.setLogLevel(logging ? Appodeal.LogLevel.Verbose : Appodeal.LogLevel.None);
            Appodeal.setTesting(testing);

            // Listeners and options are set here, before initialize runs in ConcentCallback, so
            // they are in place when the SDK starts loading.
            Appodeal.setBannerCallbacks(this);
            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);
            Appodeal.setNonSkippableVideoCallbacks(this);
            Appodeal.disableWriteExternalStoragePermissionCheck();
            Appodeal.disableLocationPermissionCheck();

            Appodeal.setBannerAnimation(false);
            Appodeal.setSmartBanners(IsSmartBanners);

            // With auto caching on for Consts.AdsType the SDK reloads ads itself, and each load is
            // reported through the onXLoaded callbacks below.
            Appodeal.setAutoCache(Consts.AdsType, true);

            // If a stored answer exists, or asking is not needed at all, the SDK starts at once.
            // Otherwise initialization waits for OnConsentAnswer from the consent popup.
            if (_askForConsent.ConsentExists)
            {
                _debugService.Log("DEBUG_ADS", "AppodealAdBehavior concent exists");
                ConcentCallback(_askForConsent.ConsentResult);
            }
            else
            {
                _debugService.Log("DEBUG_ADS", "AppodealAdBehavior concent not exists, waiting...");
                _askForConsent.OnConsentAnswer += ConcentCallback;
            }
        }

        /// <summary>
        /// Unsubscribes itself first so a later answer cannot initialize the SDK a second time;
        /// removing a handler that was never added is a no-op. Networks in
        /// Consts.DisabledAdNetworks are disabled before initialize so they are left out of that
        /// start.
        /// </summary>
        private void ConcentCallback(bool hasConcent)
        {
            _debugService.Log("DEBUG_ADS", "AppodealAdBehavior Appodeal.initialize");
            _askForConsent.OnConsentAnswer -= ConcentCallback;

            Consts.DisabledAdNetworks.ForEach(Appodeal.disableNetwork);
            Appodeal.initialize(ServicesIds.AppodealApiKey, Consts.AdsType, hasConcent);
        }

        /// <summary>
        /// Asks the SDK whether an ad of the mapped kind is cached; types not matched by the switch
        /// return false.
        /// </summary>
        public bool IsAvailable(AdType adType)
        {
            switch (adType)
            {
                case AdType.Banner_top:
                case AdType.Banner_bottom:
                    return Appodeal.isLoaded(Appodeal.BANNER);
                case AdType.Interstitial:
                    return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
                case AdType.Nonskipable:
                    return Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO);
                case AdType.Rewarded:
                    return Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO);
            }

            return false;
        }

        /// <summary>
        /// Tag of the latest Show call, kept for onRewardedVideoFinished when the SDK reports no
        /// reward name. Every Show overwrites it, including banner calls.
        /// </summary>
        private string _cachedTag = String.Empty;

        /// <summary>
        /// Returns true only if the SDK accepted the request. Banner requests also return false
        /// while a banner is already shown.
        /// </summary>
        public bool Show(AdType adType, string tag = "")
        {
            _debugService.Log("DEBUG_ADS", string.Format("Show ad: {0}; tag: {1}", adType.ToString(), tag));

            _cachedTag = tag;
            switch (adType)
            {
                case AdType.Banner_bottom:

                    if (_isBannerShowed)
                        return false;

                    // Example: with Screen.height 1920, BannerOffset (0, 0) and IsIphoneX true, y
                    // is 1920 + 0 - 195 = 1725 and x is -2. A failed call leaves the flag false,
                    // so the banner can be requested again.
                    bool result = Appodeal.showBannerView(UnityEngine.Screen.height + Consts.BannerOffset.y - IPhoneXBottomBannerOffset, -2 + Consts.BannerOffset.x, "banner_view_placement");
                    _isBannerShowed = result;
                    return result;

                case AdType.Banner_top:

                    if (_isBannerShowed)                    
                        return false;

                    // The top banner measures y from BannerOffset.y and adds
                    // IPhoneXTopBannerOffset instead of subtracting it.
                    result = Appodeal.showBannerView(Consts.BannerOffset.y + IPhoneXTopBannerOffset, -2 + Consts.BannerOffset.x, "banner_view_placement");
                    _isBannerShowed = result;
                    return result;
                case AdType.Nonskipable:
                    return Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO, tag);
                case AdType.Rewarded:
                    return Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO, tag);
                case AdType.Interstitial:
                    return Appodeal.show(Appodeal.INTERSTITIAL, tag);
            }

            return false;
        }

        /// <summary>
        /// Both banner types call the same hideBannerView, so hiding either one clears the shared
        /// flag and lets the next banner Show proceed.
        /// </summary>
        public void Hide(AdType adType)
        {
            switch (adType)
            {
                case AdType.Banner_bottom:
                    Appodeal.hideBannerView();
                    _isBannerShowed = false;
                    break;
                case AdType.Banner_top:
                    Appodeal.hideBannerView();
                    _isBannerShowed = false;
                    break;
                case AdType.Nonskipable:
                    Appodeal.hide(Appodeal.NON_SKIPPABLE_VIDEO);
                    break;
                case AdType.Rewarded:
                    Appodeal.hide(Appodeal.NON_SKIPPABLE_VIDEO);
                    break;
                case AdType.Interstitial:
                    Appodeal.hide(Appodeal.INTERSTITIAL);
                    break;
            }
        }
        #region callbacks

        /// <summary>
        /// The callbacks below forward SDK notifications to the matching events; expired
        /// notifications are ignored.
        /// </summary>
        public void onInterstitialLoaded(bool isPrecache)
        {
            OnLoaded(AdType.Interstitial);
        }

        public void onInterstitialFailedToLoad()
        {
            OnFailedLoad(AdType.Interstitial);
        }

        public void onInterstitialShown()
        {
            OnShowed(AdType.Interstitial);
        }

        public void onInterstitialClosed()
        {
            OnClosed(AdType.Interstitial);
        }

        public void onInterstitialClicked()
        {
            OnClicked(AdType.Interstitial);
        }

        public void onInterstitialExpired()
        {
        }

        public void onBannerLoaded(bool isPrecache)
        {
            OnLoaded(AdType.Banner_bottom);
        }

        public void onBannerFailedToLoad()
        {
            OnFailedLoad(AdType.Banner_bottom);
        }

        public void onBannerShown()
        {
            OnShowed(AdType.Banner_bottom);
        }

        public void onBannerClicked()
        {
            OnClicked(AdType.Banner_bottom);
        }

        public void onBannerExpired()
        {
        }

        public void onRewardedVideoLoaded(bool precached)
        {
            OnLoaded(AdType.Rewarded);
        }

        public void onRewardedVideoFailedToLoad()
        {
            OnFailedLoad(AdType.Rewarded);
        }

        public void onRewardedVideoShown()
        {
            OnShowed(AdType.Rewarded);
        }

        /// <summary>
        /// Uses the SDK's reward name and falls back to the tag from the latest Show. The amount is
        /// truncated to int. Example: after Show(AdType.Rewarded, "chest"), a reward of 2.9 with an
        /// empty name raises OnRewardRecieved(2, "chest").
        /// </summary>
        public void onRewardedVideoFinished(double amount, string name)
        {
            string tag = name;
            if (String.IsNullOrEmpty(tag))
                tag = _cachedTag;

            OnRewardRecieved((int)amount, tag);
        }

        /// <summary>
        /// The finished flag is not passed on, so subscribers learn only that the ad closed.
        /// </summary>
        public void onRewardedVideoClosed(bool finished)
        {
            OnClosed(AdType.Rewarded);
        }

        public void onRewardedVideoExpired()
        {
        }

        public void onNonSkippableVideoLoaded(bool precached)
        {
            OnLoaded(AdType.Nonskipable);
        }

        public void onNonSkippableVideoFailedToLoad()
        {
            OnFailedLoad(AdType.Nonskipable);
        }

        public void onNonSkippableVideoShown()
        {
            OnShowed(AdType.Nonskipable);
        }

        /// <summary>
        /// Only the non-skippable video raises OnFinished.
        /// </summary>
        public void onNonSkippableVideoFinished()
        {
            OnFinished(AdType.Nonskipable);
        }

        public void onNonSkippableVideoClosed(bool finished)
        {
            OnClosed(AdType.Nonskipable);
        }

        public void onNonSkippableVideoExpired()
        {
        }

        /// <summary>
        /// Logs a result of 0 as granted and any other value as refused; nothing else reads it.
        /// </summary>
        public void writeExternalStorageResponse(int result)
        {
            UnityEngine.Debug.Log(result == 0
                ? "WRITE_EXTERNAL_STORAGE permission granted"
                : "WRITE_EXTERNAL_STORAGE permission grant refused");
        }

        public void accessCoarseLocationResponse(int result)
        {
            UnityEngine.Debug.Log(result == 0
                ? "ACCESS_COARSE_LOCATION permission granted"
                : "ACCESS_COARSE_LOCATION permission grant refused");
        }
        #endregion
    }
}
