/*
 * Static conversions between millimeters, hundredths of an inch, printer points and pixels. INC_CM
 * is the number of inches in a centimeter: for example, 100 hundredths (one inch) gives 10 divided
 * by 0.3937, which is 25.4 mm. Points are converted to hundredths of an inch by multiplying by
 * 100/72, and pixels assume 96 per inch, so 96 pixels give 25.4 mm.
 */
using System;

namespace ReportFramework.Engine.Abstraction.Utils
{
    public sealed class UnitConverter
    {
        public static float HundredthsInc2Millimeter(int hundredthsInc)
        {
            if (hundredthsInc == 0)
            {
                return 0;
            }
            return (float)((hundredthsInc / 10f) / INC_CM);
        }

        public static float PrinterPoint2Millimeter(float hundredthsInc)
        {
            if (hundredthsInc == 0)
            {
                return 0;
            }

            return ((float)((hundredthsInc * 100) / 72f) / 10) / INC_CM;
        }

        public static int Millimeter2HundredthsInc(float millimeter)
        {
            if (millimeter == 0)
            {
                return 0;
            }

            // Convert.ToInt32 rounds to the nearest integer and sends a midpoint to the even one;
            // 25.4 mm gives 100.
            return Convert.ToInt32(millimeter * 10d * INC_CM);
        }

        public static float PixelsToMillimeter(int pixel)
        {
            if (pixel == 0)
            {
                return 0;
            }
            return pixel * 25.4f / 96;
        }

        public static double PixelToInch(int pixel, int dpi)
        {
            // The number of inches is rounded to two decimals.
            return Math.Round((double)pixel / (double)dpi * 100d) / 100d;
        }

        public static double PixelToPoint(int pixel, int dpi)
        {
            return pixel * 72 / (double)dpi;
        }

        public static float PixelsToMillimeterF(float pixel)
        {
            if (pixel == 0)
            {
                return 0;
            }
            return pixel * 25.4f / 96;
        }

        public static float MillimetersToPixel(float millimeters)
        {
            // The factor is 96 divided by 25.4, the inverse of PixelsToMillimeterF.
            return millimeters * 3.7795277f;
        }

        private const float INC_CM = (0.39370078f);
    }

}
