/*
 * Shows one banner, bottom or top, for builds that carry ads, and hides it when everything is
 * unlocked. Init checks the build type, unlock state, banner type and AdsEnabled, and it runs at
 * most once. It then shows the banner at once if AdvertismentController has finished its Init.
 * Otherwise it waits for that controller's OnLoaded event. HideBanners hides the banner and
 * removes both subscriptions that Init made.
 */
using UnityEngine;
using Zenject;

namespace Advertisment.Additional
{
    public class AdvertismentBannerController
    {
        [Inject]
        private readonly IDebugService _debugService;
        [Inject]
        private readonly Common.ContentService.IContentService _contentService;
        [Inject]
        private readonly AdvertismentController _advertismentController;

        /// <summary>
        /// Set by the first Init that passes every check and never cleared. It blocks a repeat
        /// Init, and it turns ShowBanners and HideBanners into no-ops until then.
        /// </summary>
        private bool _isInitialized;
        private AdType _bannerType;


        public void Init(AdType bannerType)
        {
            if (_contentService.BuildType == BuildType.Premium || _contentService.IsUnlockAll)
                return;

            if (bannerType != AdType.Banner && bannerType != AdType.Banner_top) return;
            if (!_contentService.AdsEnabled) return;

            if (_isInitialized) return;

            _debugService.Log("DEBUG_ADS", "AdvertismentBannerController init");
            _isInitialized = true;
            _bannerType = bannerType;

            // IsAvailable always reports true for the two banner types, so this branch depends
            // only on whether the controller's Init has run.
            if (_advertismentController.IsInitialized && _advertismentController.IsAvailable(_bannerType))
            {
                _debugService.Log("DEBUG_ADS", "AdvertismentBannerController already loaded");
                ShowBanners();
            }
            else // wait for inited main contoller. then show banners
            {
                _debugService.Log("DEBUG_ADS", "AdvertismentBannerController waiting for banner loading...");
                _advertismentController.OnLoaded += OnAdLoaded;
            }

            // Subscribed on both branches, so unlocking everything hides the banner even if it is
            // still waiting to load.
            _contentService.OnUnlockAll += HideBanners;
        }

        private void OnAdLoaded(AdType adType)
        {
            // Other load events are ignored. The handler unsubscribes itself after the first
            // match, so the banner is shown once from here.
            if (adType != AdType.Banner)
                return;
            _advertismentController.OnLoaded -= OnAdLoaded;
            ShowBanners();
        }

        public void ShowBanners()
        {
            if (!_isInitialized)
                return;

            _debugService.Log("DEBUG_ADS", "Show banners", Color.red);

            _advertismentController.ShowBanner(_bannerType);
        }

        public void HideBanners()
        {
            if (!_isInitialized)
                return;

            _debugService.Log("DEBUG_ADS", "Hide banners", Color.red);

            _advertismentController.Hide(_bannerType);
            // Removing a handler that was never added does nothing, so this is harmless when the
            // banner was shown straight away.
            _advertismentController.OnLoaded -= OnAdLoaded;

            _contentService.OnUnlockAll -= HideBanners;
        }
    }
}
