/*
 * One element of an SVG page as the viewer sees it: the element the Svg package parsed, with the
 * attributes that the report framework's SVG engine adds to it: "cc" (the component code, such as
 * N12 for a note or T4 for a train), "ac"/"ap" (its actions) and "bb" (the bounds of the group it
 * belongs to, as "width;height;x;y").
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Velberel.Svg
{
    public class SvgElement
    {
        public SvgElement(global::Svg.SvgElement element)
        {
            this.Element = element;
            this.ComponentCode = GetAttribute(element, "cc");
            this.Actions = SvgAction.Parse(GetAttribute(element, "ac"), GetAttribute(element, "ap"));

            string bounds = GetAttribute(element, "bb");
            if (!string.IsNullOrEmpty(bounds))
            {
                string[] values = bounds.Split(';');
                this.BackgroundBounds = new RectangleF(ParseUnit(values[2]), ParseUnit(values[3]), ParseUnit(values[0]), ParseUnit(values[1]));
            }
        }

        /// <summary>
        /// The element parsed by the Svg package.
        /// </summary>
        public global::Svg.SvgElement Element { get; private set; }

        public string ComponentCode { get; private set; }

        public List<SvgAction> Actions { get; private set; }

        /// <summary>
        /// The bounds of the element's group, empty when the element has none.
        /// </summary>
        public RectangleF BackgroundBounds { get; private set; }

        private static string GetAttribute(global::Svg.SvgElement element, string name)
        {
            string value;
            return element.CustomAttributes.TryGetValue(name, out value) ? value : null;
        }

        private static float ParseUnit(string value)
        {
            // the engine writes a number and its unit ("12.5", "3mm"), and nothing at all for zero
            string number = value.Trim().TrimEnd("abcdefghijklmnopqrstuvwxyz%".ToCharArray());
            return number.Length == 0 ? 0f : float.Parse(number, CultureInfo.InvariantCulture);
        }
    }
}
