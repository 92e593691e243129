// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, TextAnchor): each frame's OnGUI pass keeps what it drew (label texts, button captions)
// for the host's screen; a tap on a drawn button (by caption, a repeated one numbered: MAX, MAX#2) makes that button report a click in the next pass.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            alignment = other.alignment;
            normal.textColor = other.normal.textColor;
        }

        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
        public GUIStyle button { get; } = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();

        // What the last whole pass drew.
        public static IReadOnlyList<string> Texts { get; private set; } = new List<string>();
        public static IReadOnlyList<string> Buttons { get; private set; } = new List<string>();

        private static List<string> s_texts = new List<string>(), s_buttons = new List<string>(), s_captions = new List<string>();
        private static string s_tapped, s_clicked;

        public static void Tap(string caption) => s_tapped = caption;

        internal static void BeginPass()
        {
            s_texts = new List<string>();
            s_buttons = new List<string>();
            s_captions = new List<string>();
            s_clicked = s_tapped;
            s_tapped = null;
        }

        internal static void EndPass()
        {
            Texts = s_texts;
            Buttons = s_buttons;
            s_clicked = null;
        }

        public static void Label(Rect position, string text, GUIStyle style) => s_texts.Add(text);
        public static void Box(Rect position, string text) => s_texts.Add(text);

        // Reports the click once, to the button with the tapped caption (#n for the n-th of a repeated caption).
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            s_captions.Add(text);
            var n = s_captions.Count(c => c == text);
            var name = n > 1 ? text + "#" + n : text;
            s_buttons.Add(name);
            if (name != s_clicked)
                return false;
            s_clicked = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
    }
}
