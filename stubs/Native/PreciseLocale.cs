// Stand-in for the PreciseLocale native plugin: the device region read from the machine's culture (LANG=de_DE gives "DE"; the invariant C locale gives "IV").
using System.Globalization;

public static class PreciseLocale
{
    public static string GetRegion()
    {
        return RegionInfo.CurrentRegion.TwoLetterISORegionName;
    }
}
