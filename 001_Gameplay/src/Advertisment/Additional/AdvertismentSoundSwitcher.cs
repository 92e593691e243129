/*
 * Mutes all game audio while a non-banner ad is on screen. It listens to AdvertismentController's
 * OnShowed and OnClosed, setting the global AudioListener volume to 0 on show and to 1 on close.
 * Zenject calls Initialize and Dispose through the installer's interface binding, so the
 * subscriptions follow the container's lifetime.
 */
using System;
using UnityEngine;
using Zenject;

namespace Advertisment.Additional
{
    public sealed class AdvertismentSoundSwitcher : IInitializable, IDisposable
    {
        [Inject]
        private readonly IDebugService _debugService;
        [Inject]
        private readonly AdvertismentController _advertismentController;

        public void Initialize()
        {
            _advertismentController.OnClosed += OnClosedHandler;
            _advertismentController.OnShowed += OnShowedHandler;
        }

        public void Dispose()
        {
            _advertismentController.OnClosed -= OnClosedHandler;
            _advertismentController.OnShowed -= OnShowedHandler;
        }

        private void OnClosedHandler(AdType ad)
        {
            // Banners stay up during play, so they must not touch the sound.
            if (ad == AdType.Banner || ad == AdType.Banner_top)
                return;

            SetGameSound(true);
        }

        private void OnShowedHandler(AdType ad)
        {
            if (ad == AdType.Banner || ad == AdType.Banner_top)
                return;

            SetGameSound(false);
        }

        private void SetGameSound(bool isEnabled)
        {
            _debugService.Log("DEBUG_ADS", $"AdvertismentSoundSwitcher SetGameSound = {isEnabled}");
            // Closing always restores full volume, not the level that was set before muting.
            AudioListener.volume = isEnabled ? 1f : 0f;
        }
    }
}
