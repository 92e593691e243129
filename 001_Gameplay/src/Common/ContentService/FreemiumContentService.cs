/*
 * Content settings for the freemium build, where in-app purchases are always on and ads stay on
 * until the full version is owned. Unlock state is read from FullVersionInAppHandler on each
 * access rather than cached. Initialize subscribes to successful purchases and raises OnUnlockAll
 * only for the full-version product, and Dispose removes that handler. The event starts with an
 * empty handler, so raising it never meets a null delegate.
 */
using System;
using InAppPurchasing;
using Zenject;

namespace Common.ContentService
{
    public class FreemiumContentService : IDisposable, IInitializable, IContentService
    {
        [Inject] private readonly InAppController _inAppController;
        [Inject] private readonly FullVersionInAppHandler _fullVersionInAppHandler;

        public event Action OnUnlockAll = () => { };

        public BuildType BuildType
        {
            get { return BuildType.Freemium; }
        }

        public bool IsUnlockAll
        {
            get { return _fullVersionInAppHandler.IsUnlockAll; }
        }

        public bool AdsEnabled
        {
            get { return !IsUnlockAll; }
        }

        public bool InAppsEnabled
        {
            get { return true; }
        }

        public void Initialize()
        {
            _inAppController.OnPurchaseSuccesses += PurchaseSuccessesHandler;
        }

        public void Dispose()
        {
            _inAppController.OnPurchaseSuccesses -= PurchaseSuccessesHandler;
        }

        private void PurchaseSuccessesHandler(InAppProduct inAppProduct)
        {
            if (!_fullVersionInAppHandler.IsInAppFullVersion(inAppProduct))
            {
                return;
            }

            OnUnlockAll();
        }
    }
}
