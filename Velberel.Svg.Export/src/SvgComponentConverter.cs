/*
 * Maps single SVG elements onto report-framework components: lines, rectangles and text become
 * AbstractLine, AbstractRectangle and AbstractLabel. Colors come from the element's paint server,
 * and text fonts are resolved through FontManager. CreateGroupPage then wraps one page's converted
 * components into a sized, positioned group. Coordinates and sizes are read straight from the SVG
 * length values, so they stay in the SVG document's units.
 */
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using Velberel.Utils.Fonts;
using Svg;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Velberel.Svg.Export
{
    public static class SvgComponentConverter
    {
        public static AbstractGroup CreateGroupPage(PointF location, SizeF pageSize, List<AbstractComponent> components)
        {
            AbstractGroup page = new AbstractGroup(components);
            page.Size = pageSize;
            page.Location = location;
            return page;
        }

        /// <summary>
        /// Reduces a paint server to one color. A plain color server gives its color. A gradient
        /// gives its first stop's color, which is found by recursing because a stop's color is
        /// itself a paint server. Any other server, or null, gives black.
        /// </summary>
        private static Color GetColorFromSvgPaintServer(SvgPaintServer paintServer)
        {
            if (paintServer is SvgColourServer)
            {
                return ((SvgColourServer)paintServer).Colour;
            }
            if (paintServer is SvgGradientServer)
            {
                return GetColorFromSvgPaintServer(((SvgGradientServer)paintServer).Stops[0].StopColor);
            }
            return Color.Black;
        }

        public static AbstractLine ConvertSvgLine(SvgLine svg)
        {
            AbstractLine line = new AbstractLine();
            // The line is marked diagonal, and its start and end points are taken as they are
            // given in the SVG.
            line.Direction = AbstractLine.Orientation.DIAGONAL;
            line.Location = new PointF(svg.StartX.Value, svg.StartY.Value);
            line.EndPoint = new PointF(svg.EndX.Value, svg.EndY.Value);
            line.Border = new Border(15, svg.StrokeWidth.Value, GetColorFromSvgPaintServer(svg.Stroke));
            return line;
        }
        public static AbstractRectangle ConvertSvgRectangle(SvgRectangle svg)
        {
            AbstractRectangle rectangle = new AbstractRectangle();
            rectangle.Location = new PointF(svg.X.Value, svg.Y.Value);
            rectangle.Size = new SizeF(svg.Width.Value, svg.Height.Value);
            rectangle.BackColor = GetColorFromSvgPaintServer(svg.Fill);
            // With a stroke, the border takes the SVG stroke width and color. Without one, the
            // border is built from the code alone, with no width or color.
            if (svg.Stroke != null)
            {
                rectangle.Border = new Border(16, svg.StrokeWidth.Value, GetColorFromSvgPaintServer(svg.Stroke));
            }
            else
            {
                rectangle.Border = new Border(15);
            }
            return rectangle;
        }
        public static AbstractLabel ConvertSvgText(SvgText svg)
        {
            AbstractLabel text = new AbstractLabel();
            Font font = GetFont(svg);
            // SVG places a text's y at the baseline, so the label is moved up by one font size.
            // For example, y 100 with a 12-point font puts the label at y 88. Only the first x and
            // y values are used.
            text.Location = new PointF(svg.X[0].Value, svg.Y[0].Value - font.Size);
            text.FontStyle.Font = font;
            text.FontStyle.ForegroundColor = GetColorFromSvgPaintServer(svg.Fill);
            // A null SVG text becomes an empty label instead of a null one.
            text.Text = svg.Text ?? string.Empty;
            return text;
        }

        /// <summary>
        /// The font of a text: font-family, font-size, font-weight and font-style, or else the "font" attribute
        /// as the report framework's SVG engine writes it ("family, size, style=..."), in which no size is found
        /// when it is read as a CSS font shorthand
        /// </summary>
        private static Font GetFont(SvgText svg)
        {
            // A positive font-size means the separate font attributes are set. Bold and italic map
            // to their FontStyle flags, which are combined with OR.
            if (svg.FontSize.Value > 0)
            {
                return FontManager.Instance.GetFont(svg.FontFamily, svg.FontSize.Value,
                    (svg.FontWeight == SvgFontWeight.Bold ? FontStyle.Bold : FontStyle.Regular) |
                    (svg.FontStyle == SvgFontStyle.Italic ? FontStyle.Italic : FontStyle.Regular));
            }
            // The split is limited to three parts, so the style part may keep its own commas. For
            // example, "Arial, 10, style=Bold, Italic" gives "Arial", " 10" and " style=Bold,
            // Italic". Enum.Parse accepts that comma list as combined flags.
            string[] parts = svg.Font.Split(new[] { ',' }, 3);
            return FontManager.Instance.GetFont(parts[0].Trim(), float.Parse(parts[1], CultureInfo.InvariantCulture),
                parts.Length > 2 ? (FontStyle)Enum.Parse(typeof(FontStyle), parts[2].Replace("style=", "")) : FontStyle.Regular);
        }
    }
}
