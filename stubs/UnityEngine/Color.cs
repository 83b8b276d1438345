// Plain stand-in for the engine's Color, Color32, Gradient, GradientColorKey and GradientAlphaKey types (no Unity needed).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f, 1f);
        public static Color cyan => new Color(0f, 1f, 1f, 1f);
        public static Color magenta => new Color(1f, 0f, 1f, 1f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);

        public static Color Lerp(Color x, Color y, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }

        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
        public static Color operator *(Color c, float f) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
        public static Color operator *(float f, Color c) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
        /// <summary>
        /// Equal here when each channel differs by under 1e-5; Unity instead compares the squared
        /// length of the four-channel difference with about 1e-10, so four channels each off by
        /// 0.8e-5 match here (each 0.8e-5 &lt; 1e-5) but not in Unity (4 × 0.64e-10 = 2.56e-10).
        /// </summary>
        public static bool operator ==(Color x, Color y) =>
            MathF.Abs(x.r - y.r) < 1e-5f && MathF.Abs(x.g - y.g) < 1e-5f && MathF.Abs(x.b - y.b) < 1e-5f && MathF.Abs(x.a - y.a) < 1e-5f;
        public static bool operator !=(Color x, Color y) => !(x == y);

        public override bool Equals(object other) =>
            other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        static byte ToByte(float f) => (byte)MathF.Round(Mathf.Clamp01(f) * 255f);

        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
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

    public class Gradient
    {
        GradientColorKey[] ck = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] ak = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        /// <summary>
        /// The getters hand out the arrays the gradient itself uses, so writing into a returned
        /// array changes Evaluate here without any resorting; Unity's getters return copies.
        /// </summary>
        public GradientColorKey[] colorKeys { get => ck; set => ck = Sorted(value, k => k.time); }
        public GradientAlphaKey[] alphaKeys { get => ak; set => ak = Sorted(value, k => k.time); }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            int i, j;
            if (ck.Length > 0)
            {
                float f = Locate(ck, k => k.time, time, out i, out j);
                c = Color.Lerp(ck[i].color, ck[j].color, f);
            }
            c.a = 1f;
            if (ak.Length > 0)
            {
                float f = Locate(ak, k => k.time, time, out i, out j);
                c.a = Mathf.Lerp(ak[i].alpha, ak[j].alpha, f);
            }
            return c;
        }

        static T[] Sorted<T>(T[] keys, Func<T, float> time)
        {
            if (keys == null) return new T[0];
            T[] k = (T[])keys.Clone();
            Array.Sort(k, (p, q) => time(p).CompareTo(time(q)));
            return k;
        }

        // The keys on either side of t and the blend factor between them; clamped at both ends.
        static float Locate<T>(T[] k, Func<T, float> time, float t, out int i0, out int i1)
        {
            i0 = i1 = 0;
            if (t <= time(k[0])) return 0f;
            for (int i = 1; i < k.Length; i++)
            {
                if (t < time(k[i]))
                {
                    i0 = i - 1;
                    i1 = i;
                    return (t - time(k[i0])) / (time(k[i1]) - time(k[i0]));
                }
            }
            i0 = i1 = k.Length - 1;
            return 0f;
        }
    }
}
