/*
 * A colour as cyan, magenta, yellow and black (key) parts, each from 0 to 1.
 */
namespace Velberel.UI.ColorPicker
{
    public struct CMYK
    {
        public float C { get; set; }
        public float M { get; set; }
        public float Y { get; set; }
        public float K { get; set; }
    }
}
