/*
 * Static conversions between millimetres and hundredths of an inch, printer points, and pixels at
 * 96 per inch; a zero input returns 0 directly.
 */
using System;

namespace ReportFramework.Utils
{
    public static class UnitConvert
    {
        private const float INC_CM = 0.39370078f;

        /// <summary>
        /// Example: 100 → 10 → divided by INC_CM gives about 25.4.
        /// </summary>
        public static float HundredthsInc2Millimeter(int hundredthsInc)
        {
            if (hundredthsInc == 0)
            {
                return 0;
            }
            return hundredthsInc / 10.0f / INC_CM;
        }

        public static float PrinterPoint2Millimeter(float hundredthsInc)
        {
            if (hundredthsInc == 0)
            {
                return 0;
            }
            // Example: 72 → 100 → 10 → divided by INC_CM gives about 25.4.
            return hundredthsInc * 100.0f / 72.0f / 10.0f / INC_CM;
        }

        public static float Millimeter2PrinterPoint(float millimeter)
        {
            if (millimeter == 0)
            {
                return 0;
            }

            return (float)(millimeter * 10 * 0.3937007784843445 * 72 / 100);
        }

        public static int Millimeter2HundredthsInc(float millimeter)
        {
            if (millimeter == 0)
            {
                return 0;
            }

            // Example: 25.4 gives about 100; Convert.ToInt32 rounds to the nearest integer, with
            // ties to even.
            return Convert.ToInt32(millimeter * 10 * 0.3937007784843445);
        }

        public static float PixelsToMillimeter(int pixel)
        {
            if (pixel == 0)
            {
                return 0;
            }
            // Example: 96 pixels give 25.4.
            return (float)((float)pixel * 25.4f / 96.0f);
        }
    }
}
