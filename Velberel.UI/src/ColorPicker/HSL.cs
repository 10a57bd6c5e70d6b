/*
 * A colour as hue, saturation and lightness, each from 0 to 1. Lightness is the brightness of the
 * colour: with saturation and lightness at 1 the colour is the pure hue, as ColorSlider draws its
 * strip, and lightness 0 is black whatever the hue.
 */
namespace Velberel.UI.ColorPicker
{
    public struct HSL
    {
        public float H { get; set; }
        public float S { get; set; }
        public float L { get; set; }

        /// <summary>
        /// All three components at 0, which is black.
        /// </summary>
        public HSL Empty
        {
            get { return new HSL(); }
        }
    }
}
