/*
 * Ad back end keyed by AdType: Init, IsAvailable, Show with an optional tag that returns a bool,
 * and Hide, plus per-AdType events and a reward event carrying amount and name.
 */
using System;

namespace Advertisment
{
    public interface IAdBehavior
    {
        event Action OnAdvertismentInit;
        event Action<AdType> OnLoaded;
        event Action<AdType> OnFailedLoad;
        event Action<AdType> OnClosed;
        event Action<AdType> OnFinished;
        event Action<AdType> OnShowed;
        event Action<AdType> OnClicked;
        event OnRewardRecievedDelegate OnRewardRecieved;

        void Init();

        bool IsAvailable(AdType adType);

        bool Show(AdType adType, string tag = "");

        void Hide(AdType adType);
    }
}
