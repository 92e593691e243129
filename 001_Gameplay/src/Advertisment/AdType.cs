namespace Advertisment
{
    public enum AdType
    {
        Undefined,
        Banner,
        // The bottom banner is the default banner.
        Banner_bottom = Banner,
        Banner_top,
        Interstitial,
        Nonskipable,
        Rewarded
    }
}
