/*
 * Fixed content settings for a freemium build: nothing is unlocked, and ads and in-app purchases
 * are both enabled.
 */
using System;
using Common.ContentService;

public class ContentService : IContentService
{
    public event Action OnUnlockAll;

    public BuildType BuildType => global::BuildType.Freemium;
    public bool IsUnlockAll => false;
    public bool AdsEnabled => true;
    public bool InAppsEnabled => true;
}
