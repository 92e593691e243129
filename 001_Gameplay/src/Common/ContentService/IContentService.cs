/*
 * Reports the build type, the ads and in-app switches, the unlock-all state and its change event.
 */
using System;

namespace Common.ContentService
{
    public interface IContentService
    {
        event Action OnUnlockAll;

        BuildType BuildType { get; }
        bool IsUnlockAll { get; }
        bool AdsEnabled { get; }
        bool InAppsEnabled { get; }
    }
}
