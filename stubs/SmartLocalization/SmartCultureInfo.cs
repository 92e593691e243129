// Stand-in for SmartLocalization: the game only names the namespace (its texts come from its own Localization code), so it holds just the library's plain description of one language.
namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
        public string englishName;
        public string nativeName;
        public bool isRightToLeft;
    }
}
