/*
 * Content settings for the premium build: everything unlocked, no ads and no in-app purchases.
 * OnUnlockAll is never raised, since nothing is left to unlock.
 */
using System;

namespace Common.ContentService
{
    public class PremiumContentService : IContentService
    {
        public event Action OnUnlockAll = () => { };

        public BuildType BuildType
        {
            get { return BuildType.Premium; }
        }

        public bool IsUnlockAll
        {
            get { return true; }
        }

        public bool AdsEnabled
        {
            get { return false; }
        }

        public bool InAppsEnabled
        {
            get { return false; }
        }
    }
}
