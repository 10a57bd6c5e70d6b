/*
 * The drawn elements of one SVG page, in document order (the last one is on top). The page is the
 * SVG that the report framework's SVG engine writes; its texts carry their font in a "font"
 * attribute ("family, size, style=Bold"), which is read here into the font properties that the Svg
 * package draws with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Svg;

namespace Velberel.Svg.Drawer
{
    public class GraphicsList
    {
        private readonly List<DrawObject> _items = new List<DrawObject>();

        public GraphicsList(SvgDocument document)
        {
            this.Document = document;
            foreach (global::Svg.SvgElement element in document.Descendants())
            {
                SvgText text = element as SvgText;
                if (text != null)
                {
                    ReadFont(text);
                }
                if (element is SvgVisualElement)
                {
                    this._items.Add(new DrawObject(new Velberel.Svg.SvgElement(element)));
                }
            }
        }

        public SvgDocument Document { get; private set; }

        public IEnumerable<DrawObject> Items
        {
            get { return this._items; }
        }

        /// <summary>
        /// The size of the page in page units.
        /// </summary>
        public SizeF Size
        {
            get { return this.Document.GetDimensions(); }
        }

        public void Draw(Graphics g)
        {
            this.Document.Draw(g);
        }

        /// <summary>
        /// The topmost element with actions at the given page point, null when there is none.
        /// </summary>
        public DrawObject HitTestAction(PointF point)
        {
            return this._items.LastOrDefault(x => x.SVGElement.Actions.Count > 0 && x.HitTest(point));
        }

        private static void ReadFont(SvgText text)
        {
            if (text.FontSize.Value > 0 || string.IsNullOrEmpty(text.Font))
            {
                return;
            }
            string[] parts = text.Font.Split(new[] { ',' }, 3);
            if (parts.Length < 2)
            {
                return;
            }
            FontStyle style = parts.Length > 2 ? (FontStyle)Enum.Parse(typeof(FontStyle), parts[2].Replace("style=", "")) : FontStyle.Regular;
            text.FontFamily = parts[0].Trim();
            text.FontSize = new SvgUnit(float.Parse(parts[1], CultureInfo.InvariantCulture));
            text.FontWeight = (style & FontStyle.Bold) != 0 ? SvgFontWeight.Bold : SvgFontWeight.Normal;
            text.FontStyle = (style & FontStyle.Italic) != 0 ? SvgFontStyle.Italic : SvgFontStyle.Normal;
        }
    }
}
