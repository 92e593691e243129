// Stand-in for UnityEngine.Color, Color32 and Gradient: RGBA values, their byte form, and colour ramps that Evaluate along their keys.
using System;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color red => new Color(1f, 0f, 0f);
        public static Color green => new Color(0f, 1f, 0f);
        public static Color blue => new Color(0f, 0f, 1f);
        public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f);
        public static Color cyan => new Color(0f, 1f, 1f);
        public static Color magenta => new Color(1f, 0f, 1f);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        private static byte ToByte(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255f);
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    // Keys are kept in time order; colour and alpha blend linearly between neighbouring keys.
    public class Gradient
    {
        private GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        private GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])_colorKeys.Clone();
            set { _colorKeys = (GradientColorKey[])value.Clone(); Array.Sort(_colorKeys, (x, y) => x.time.CompareTo(y.time)); }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])_alphaKeys.Clone();
            set { _alphaKeys = (GradientAlphaKey[])value.Clone(); Array.Sort(_alphaKeys, (x, y) => x.time.CompareTo(y.time)); }
        }

        public Color Evaluate(float time)
        {
            Color c = Blend(_colorKeys.Length, i => _colorKeys[i].time, i => _colorKeys[i].color, time);
            c.a = Blend(_alphaKeys.Length, i => _alphaKeys[i].time, i => new Color(0f, 0f, 0f, _alphaKeys[i].alpha), time).a;
            return c;
        }

        private static Color Blend(int count, Func<int, float> timeAt, Func<int, Color> colorAt, float time)
        {
            if (count == 0) return Color.white;
            if (time <= timeAt(0)) return colorAt(0);
            for (int i = 1; i < count; i++)
            {
                if (time <= timeAt(i))
                {
                    float span = timeAt(i) - timeAt(i - 1);
                    return Color.Lerp(colorAt(i - 1), colorAt(i), span > 0f ? (time - timeAt(i - 1)) / span : 1f);
                }
            }
            return colorAt(count - 1);
        }
    }
}
