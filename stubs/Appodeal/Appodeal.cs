// Stand-in for the Appodeal Unity plugin (AppodealAds.Unity.Api.Appodeal): an ad service that has the ad types it was initialized with loaded; a shown interstitial or video reports shown, finished and closed to its listener on the next engine frame; banners record shown/hidden.
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int BANNER = 4;
        // Rewarded and non-skippable video share this one value: a video is reported to the
        // rewarded listener when one is set, else to the non-skippable listener.
        public const int NON_SKIPPABLE_VIDEO = 128;

        public enum LogLevel
        {
            None,
            Debug,
            Verbose
        }

        private static IBannerAdListener bannerListener;
        private static IInterstitialAdListener interstitialListener;
        private static IRewardedVideoAdListener rewardedListener;
        private static INonSkippableVideoAdListener nonSkippableListener;

        private static int initializedTypes;
        private static bool bannerShown;

        public static bool IsInitialized { get; private set; }
        public static bool HasConsent { get; private set; }

        // Settings a real ad network would use; this stand-in has none to apply.
        public static void setLogLevel(LogLevel level) { }
        public static void setTesting(bool test) { }
        public static void setBannerAnimation(bool animate) { }
        public static void setSmartBanners(bool value) { }
        public static void disableWriteExternalStoragePermissionCheck() { }
        public static void disableLocationPermissionCheck() { }
        public static void disableNetwork(string network) { }
        public static void setAutoCache(int adTypes, bool autoCache) { }

        public static void setBannerCallbacks(IBannerAdListener listener) { bannerListener = listener; }
        public static void setInterstitialCallbacks(IInterstitialAdListener listener) { interstitialListener = listener; }
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { rewardedListener = listener; }
        public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener) { nonSkippableListener = listener; }

        public static void initialize(string appKey, int adTypes, bool hasConsent)
        {
            IsInitialized = true;
            initializedTypes = adTypes;
            HasConsent = hasConsent;
            Console.WriteLine("[Ad] initialize consent=" + hasConsent);
            // The loaded callbacks always arrive on the next frame, with isPrecache false, no
            // network request and no failure callback; the real SDK loads ads over the network
            // over time and can report a failure to load.
            AdCallbackRunner.Post(() =>
            {
                if (interstitialListener != null && (adTypes & INTERSTITIAL) != 0)
                    interstitialListener.onInterstitialLoaded(false);
                if (bannerListener != null && (adTypes & BANNER) != 0)
                    bannerListener.onBannerLoaded(false);
                if ((adTypes & NON_SKIPPABLE_VIDEO) == 0)
                    return;
                if (rewardedListener != null)
                    rewardedListener.onRewardedVideoLoaded(false);
                else if (nonSkippableListener != null)
                    nonSkippableListener.onNonSkippableVideoLoaded(false);
            });
        }

        /// <summary>
        /// This is true for any type passed to initialize as soon as initialize has run, a frame
        /// before the loaded callbacks; the real SDK returns true only once an ad of that type has
        /// been cached.
        /// </summary>
        public static bool isLoaded(int adTypes)
        {
            return IsInitialized && (initializedTypes & adTypes) != 0;
        }

        public static bool show(int adTypes, string placement)
        {
            if (!isLoaded(adTypes))
                return false;
            if ((adTypes & NON_SKIPPABLE_VIDEO) != 0)
            {
                Console.WriteLine(ShowLine("video", placement));
                AdCallbackRunner.Post(() =>
                {
                    if (rewardedListener != null)
                    {
                        rewardedListener.onRewardedVideoShown();
                        // The reward is always amount 1 with an empty name, where the real SDK
                        // passes the amount and currency name set for the placement. Shown,
                        // finished and closed all arrive in the same frame, rather than as a user
                        // watches and closes the ad.
                        rewardedListener.onRewardedVideoFinished(1, string.Empty);
                        rewardedListener.onRewardedVideoClosed(true);
                    }
                    else if (nonSkippableListener != null)
                    {
                        nonSkippableListener.onNonSkippableVideoShown();
                        nonSkippableListener.onNonSkippableVideoFinished();
                        nonSkippableListener.onNonSkippableVideoClosed(true);
                    }
                });
                return true;
            }
            if ((adTypes & INTERSTITIAL) != 0)
            {
                Console.WriteLine(ShowLine("interstitial", placement));
                AdCallbackRunner.Post(() =>
                {
                    if (interstitialListener != null)
                    {
                        interstitialListener.onInterstitialShown();
                        interstitialListener.onInterstitialClosed();
                    }
                });
                return true;
            }
            return false;
        }

        private static string ShowLine(string type, string placement)
        {
            return "[Ad] show " + type + (string.IsNullOrEmpty(placement) ? string.Empty : " (" + placement + ")");
        }

        public static bool showBannerView(int y, int x, string placement)
        {
            if (!isLoaded(BANNER))
                return false;
            bannerShown = true;
            Console.WriteLine("[Ad] show banner at " + x + "," + y);
            AdCallbackRunner.Post(() =>
            {
                if (bannerListener != null)
                    bannerListener.onBannerShown();
            });
            return true;
        }

        public static void hideBannerView()
        {
            if (bannerShown)
                Console.WriteLine("[Ad] hide banner");
            bannerShown = false;
        }

        // A full-screen ad closes itself within a frame, so only a banner is left to hide.
        public static void hide(int adTypes)
        {
            if ((adTypes & BANNER) != 0)
                hideBannerView();
        }
    }

    // Runs the ad callbacks on the engine frame after they were posted.
    public class AdCallbackRunner : MonoBehaviour
    {
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static AdCallbackRunner runner;

        public static void Post(Action callback)
        {
            pending.Enqueue(callback);
            if (runner == null)
            {
                var go = new GameObject("[AppodealCallbacks]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<AdCallbackRunner>();
            }
        }

        private void Update()
        {
            for (int count = pending.Count; count > 0; count--)
                pending.Dequeue()();
        }
    }
}
