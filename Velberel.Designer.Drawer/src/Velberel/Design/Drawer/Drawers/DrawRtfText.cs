/*
 * A box of rich text (RTF) with a background colour and a border on one side. The text is drawn
 * run by run as ReportFramework's RTF reader gives it, wrapping at the right side of the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.RtfParser;
using ReportFramework.Engine.Abstraction.Utils;

namespace Velberel.Design.Drawer.Drawers
{
    public class DrawRtfText : DrawRectangle
    {
        #region fields
        private readonly string _rtf;
        private readonly Bordo _border;
        // Runs follow one another as measured, their trailing spaces included.
        private static readonly StringFormat RunFormat = new StringFormat(StringFormat.GenericTypographic)
        {
            FormatFlags = StringFormat.GenericTypographic.FormatFlags | StringFormatFlags.MeasureTrailingSpaces
        };
        #endregion

        #region constructors
        public DrawRtfText(IDrawObjectContainer container, RectangleF rect, Bordo border, string rtf)
            : base(container, rect.X, rect.Y, rect.Width, rect.Height)
        {
            InitializeName("Text");
            _border = border;
            _rtf = rtf;
            Sfondo = Color.White;
        }
        #endregion

        [Browsable(false)]
        public string Text
        {
            get { return _rtf; }
        }

        [Description("Il lato del bordo")]
        public Bordo Bordo
        {
            get { return _border; }
        }

        [Description("Il colore di sfondo")]
        public Color Sfondo { get; set; }

        public override void Draw(Graphics g)
        {
            var rect = Rect;
            using (var brush = new SolidBrush(Sfondo))
            {
                g.FillRectangle(brush, rect);
            }
            using (var pen = new Pen(Stroke, StrokeWidth))
            {
                switch (_border)
                {
                    case Bordo.Alto:
                        g.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top);
                        break;
                    case Bordo.Basso:
                        g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                        break;
                    case Bordo.Sinistra:
                        g.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom);
                        break;
                    case Bordo.Destra:
                        g.DrawLine(pen, rect.Right, rect.Top, rect.Right, rect.Bottom);
                        break;
                }
            }
            if (string.IsNullOrEmpty(_rtf))
            {
                return;
            }
            float x = rect.X, y = rect.Y, lineHeight = 0;
            foreach (var element in new TraductorRtf(false, _rtf).Translate())
            {
                if (element.IsNewLine())
                {
                    x = rect.X;
                    y += lineHeight;
                    lineHeight = 0;
                    continue;
                }
                // The reader's font sizes are millimetres.
                var font = new Font(element.FontItem.FontFamily, element.FontItem.Size, element.FontItem.Style, GraphicsUnit.Millimeter);
                var size = g.MeasureString(element.Text, font, PointF.Empty, RunFormat);
                if (x > rect.X && x + size.Width > rect.Right)
                {
                    x = rect.X;
                    y += lineHeight;
                    lineHeight = 0;
                }
                using (font)
                using (var brush = new SolidBrush(element.ForeColor.IsEmpty ? Stroke : element.ForeColor))
                {
                    g.DrawString(element.Text, font, brush, x, y, RunFormat);
                }
                x += size.Width;
                lineHeight = Math.Max(lineHeight, size.Height);
            }
        }

        public override AbstractGroup ToAbstractGroup(DrawObject obj)
        {
            var rect = Rect;
            var text = new AbstractRtf(_rtf);
            text.Location = new PointF(UnitConverter.PixelsToMillimeterF(rect.X), UnitConverter.PixelsToMillimeterF(rect.Y));
            var width = UnitConverter.PixelsToMillimeterF(rect.Width);
            text.Size = new SizeF(width, text.CalculateHeightForWidth(text.Y, 0, 0, width, float.MaxValue, float.MaxValue));
            var group = new AbstractGroup();
            group.Add(text);
            return group;
        }

        public override object Clone()
        {
            var clone = new DrawRtfText(ParentContainer, Rect, _border, _rtf);
            CopyTo(clone);
            clone.Sfondo = Sfondo;
            return clone;
        }
    }
}
