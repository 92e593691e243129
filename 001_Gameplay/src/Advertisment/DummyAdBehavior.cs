/*
 * An IAdBehavior that needs no ad network. It reports every ad type as available and completes
 * each non-banner show synchronously inside Show. For example, Show(Rewarded, "x") raises
 * OnShowed(Rewarded), then OnRewardRecieved(0, "x"), then OnClosed(Rewarded), and returns true.
 */
using System;
using UnityEngine;

namespace Advertisment
{
    public class DummyAdBehavior : IAdBehavior
    {
        /// <summary>
        /// Empty default handlers let every event be raised without a null check.
        /// </summary>
        public event Action OnAdvertismentInit = () => { };

        public event Action<AdType> OnLoaded = (AdType adType) => { };
        public event Action<AdType> OnFailedLoad = (AdType adType) => { };

        public event Action<AdType> OnClosed = (AdType adType) => { };
        public event Action<AdType> OnFinished = (AdType adType) => { };
        public event Action<AdType> OnShowed = (AdType adType) => { };
        public event Action<AdType> OnClicked = (AdType adType) => { };

        public event OnRewardRecievedDelegate OnRewardRecieved = (int amount, string name) => { };

        public void Init()
        {
        }

        public bool IsAvailable(AdType adType)
        {
            return true;
        }


        public bool Show(AdType adType, string tag = "")
        {
            // Banners raise no events, while every other type shows and closes immediately.
            if (adType != AdType.Banner && adType != AdType.Banner_top)
            {
                OnShowed(adType);
            }
            if (adType == AdType.Rewarded)
            {
                OnRewardRecieved(0, tag);
            }
            if (adType != AdType.Banner && adType != AdType.Banner_top)
            {
                OnClosed(adType);
            }
            return true;
        }

        public void Hide(AdType adType)
        {
        }
    }
}
