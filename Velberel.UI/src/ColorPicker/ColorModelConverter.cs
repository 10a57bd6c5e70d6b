/*
 * Converts colours between RGB, HSL and CMYK. Hue runs from 0 to 1 around the colour wheel (0 and
 * 1 are both red, 1/3 green, 2/3 blue); lightness is the largest of the three RGB parts, so pure
 * red is H 0, S 1, L 1. The RGB results are rounded to whole 0..255 values and are opaque.
 */
using System;
using System.Drawing;

namespace Velberel.UI.ColorPicker
{
    public static class ColorModelConverter
    {
        public static Color HSLToRGB(HSL hsl)
        {
            float h = (hsl.H % 1f) * 6f;
            if (h < 0f)
            {
                h += 6f;
            }
            int sector = (int)Math.Floor(h);
            float f = h - sector;
            float v = hsl.L;
            float p = v * (1f - hsl.S);
            float q = v * (1f - hsl.S * f);
            float t = v * (1f - hsl.S * (1f - f));

            switch (sector)
            {
                case 0: return FromUnit(v, t, p);
                case 1: return FromUnit(q, v, p);
                case 2: return FromUnit(p, v, t);
                case 3: return FromUnit(p, q, v);
                case 4: return FromUnit(t, p, v);
                default: return FromUnit(v, p, q);
            }
        }

        public static HSL RGBToHSL(Color rgb)
        {
            float r = rgb.R / 255f;
            float g = rgb.G / 255f;
            float b = rgb.B / 255f;
            float max = Math.Max(r, Math.Max(g, b));
            float delta = max - Math.Min(r, Math.Min(g, b));

            HSL hsl = new HSL();
            if (delta > 0f)
            {
                float h;
                if (max == r)
                    h = (g - b) / delta;
                else if (max == g)
                    h = 2f + (b - r) / delta;
                else
                    h = 4f + (r - g) / delta;

                h /= 6f;
                hsl.H = h < 0f ? h + 1f : h;
            }
            hsl.S = max > 0f ? delta / max : 0f;
            hsl.L = max;
            return hsl;
        }

        public static CMYK RGBToCMYK(Color rgb)
        {
            float r = rgb.R / 255f;
            float g = rgb.G / 255f;
            float b = rgb.B / 255f;
            float k = 1f - Math.Max(r, Math.Max(g, b));

            CMYK cmyk = new CMYK();
            cmyk.K = k;
            if (k < 1f)
            {
                cmyk.C = (1f - r - k) / (1f - k);
                cmyk.M = (1f - g - k) / (1f - k);
                cmyk.Y = (1f - b - k) / (1f - k);
            }
            return cmyk;
        }

        public static Color CMYKToRGB(CMYK cmyk)
        {
            return FromUnit((1f - cmyk.C) * (1f - cmyk.K), (1f - cmyk.M) * (1f - cmyk.K), (1f - cmyk.Y) * (1f - cmyk.K));
        }

        private static Color FromUnit(float r, float g, float b)
        {
            return Color.FromArgb(ToByte(r), ToByte(g), ToByte(b));
        }

        private static int ToByte(float value)
        {
            return Math.Max(0, Math.Min(255, (int)Math.Round(value * 255f)));
        }
    }
}
