/*
 * Content settings for the ad-only build: ads on, in-app purchases off, content never unlocked.
 * OnUnlockAll starts with an empty handler and is never raised here.
 */
using System;

namespace Common.ContentService
{
    public class AdsOnlyContentService : IContentService
    {
        public event Action OnUnlockAll = () => { };

        public BuildType BuildType
        {
            get { return BuildType.AdsOnly; }
        }

        public bool IsUnlockAll
        {
            get { return false; }
        }

        public bool AdsEnabled
        {
            get { return true; }
        }

        public bool InAppsEnabled
        {
            get { return false; }
        }
    }
}
