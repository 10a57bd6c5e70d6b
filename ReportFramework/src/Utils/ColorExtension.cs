/*
 * Converts a Color to an HTML hex string; Transparent goes through ColorTranslator.
 */
using System;
using System.Drawing;

namespace ReportFramework.Utils
{
    public static class ColorExtension
    {
        public static string ToHex(this Color color)
        {
            if (color == Color.Transparent)
                return ColorTranslator.ToHtml(color);

            // Alpha is dropped; for example, R=255, G=8, B=0 gives "#ff0800".
            return String.Format("#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
        }
         
    }
}
