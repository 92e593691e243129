// Stand-in for ArabicSupport's ArabicFixer: the console host shows text as logical-order Unicode, so letters are left unshaped and in order; only the two options act (tashkeel marks dropped unless shown, digits turned to Arabic-Indic ones on request).
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            if (str == null)
                return null;
            var result = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                if (!showTashkeel && (c >= '\u064B' && c <= '\u065F' || c == '\u0670'))
                    continue;
                if (useHinduNumbers && c >= '0' && c <= '9')
                    result.Append((char)('\u0660' + (c - '0')));
                else
                    result.Append(c);
            }
            return result.ToString();
        }
    }
}
