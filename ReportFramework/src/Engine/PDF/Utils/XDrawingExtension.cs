/*
 * The conversions from System.Drawing types that the GDI build of PDFsharp has and its core
 * build lacks: colours, points, sizes and images.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;

namespace ReportFramework.Engine.PDF.Utils
{
    public static class XDrawingExtension
    {
        public static XColor ToXColor(this Color color)
        {
            return XColor.FromArgb(color.ToArgb());
        }

        public static XPoint ToXPoint(this PointF point)
        {
            return new XPoint(point.X, point.Y);
        }

        public static PointF ToPointF(this XPoint point)
        {
            return new PointF((float)point.X, (float)point.Y);
        }

        public static XSize ToXSize(this SizeF size)
        {
            return new XSize(size.Width, size.Height);
        }

        public static SizeF ToSizeF(this XSize size)
        {
            return new SizeF((float)size.Width, (float)size.Height);
        }

        public static XImage ToXImage(this Image image)
        {
            MemoryStream stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        /// <summary>
        /// The path of the points and point types of a GraphicsPath (its PathData)
        /// </summary>
        public static XGraphicsPath ToXGraphicsPath(PointF[] points, byte[] types)
        {
            XGraphicsPath path = new XGraphicsPath();
            path.FillMode = XFillMode.Alternate;
            for (int i = 0; i < points.Length; i++)
            {
                PathPointType type = (PathPointType)(types[i] & (byte)PathPointType.PathTypeMask);
                if (type == PathPointType.Start)
                {
                    path.StartFigure();
                }
                else if (type == PathPointType.Bezier && i + 2 < points.Length)
                {
                    path.AddBezier(points[i - 1].ToXPoint(), points[i].ToXPoint(), points[i + 1].ToXPoint(), points[i + 2].ToXPoint());
                    i += 2;
                }
                else
                {
                    path.AddLine(points[i - 1].ToXPoint(), points[i].ToXPoint());
                }
                if ((types[i] & (byte)PathPointType.CloseSubpath) != 0)
                {
                    path.CloseFigure();
                }
            }
            return path;
        }
    }
}
