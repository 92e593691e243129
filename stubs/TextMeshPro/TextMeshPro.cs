// Stand-in for TextMeshPro (TMPro): a text component holding its text, color, font size and visible character count; only the members the game calls.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public float fontSize = 36f;
        public int maxVisibleCharacters = 99999;
        public bool isRightToLeftText;

        public float alpha
        {
            get => color.a;
            set => color = new Color(color.r, color.g, color.b, value);
        }

        // Size of the laid-out text in world units, with every glyph half an em wide, lines 1.2 em apart
        // and an em of fontSize / 10 units (rich-text tags take no room; no wrapping).
        public float renderedWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in Lines()) longest = Math.Max(longest, line.Length);
                return longest * 0.5f * fontSize / 10f;
            }
        }

        public float renderedHeight => string.IsNullOrEmpty(text) ? 0f : Lines().Length * 1.2f * fontSize / 10f;

        string[] Lines() => Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty).Split('\n');
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
