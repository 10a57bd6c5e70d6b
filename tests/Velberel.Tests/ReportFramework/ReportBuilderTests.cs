using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Actions;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.PDF;
using ReportFramework.Engine.SVG;
using ReportFramework.Engine.SysDrawing;
using Velberel.Utils.Fonts;
using Xunit;

namespace Velberel.Tests.ReportFramework
{
    /// <summary>
    /// The three builders draw the same report: labels, a line, rectangles, an image, a table and a group.
    /// </summary>
    public class ReportBuilderTests : IDisposable
    {
        private static readonly SizeF A4 = new SizeF(210, 297);
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "rf-" + Guid.NewGuid().ToString("N"));

        public ReportBuilderTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        internal static AbstractLabel Label(string text, float size)
        {
            return new AbstractLabel(text, new FontStyleInfo(FontManager.Instance.GetFont("Arial", size)));
        }

        private static AbstractComponent[] Report(bool withTable)
        {
            var components = new List<AbstractComponent>();
            var title = Label("Orario ferroviario", 14);
            title.Location = new PointF(10, 10);
            components.Add(title);
            components.Add(new AbstractLine(new SizeF(190, 0), AbstractLine.Orientation.Horizontal) { Location = new PointF(10, 20) });
            components.Add(new AbstractRectangle(50, 10, 0.5f) { Location = new PointF(10, 30), BackColor = Color.LightBlue });
            components.Add(new AbstractGradientRectangle(50, 10, 0.5f) { Location = new PointF(70, 30), BackColor1 = Color.Red, BackColor2 = Color.Yellow });
            components.Add(new AbstractImage(new Bitmap(40, 20)) { Location = new PointF(130, 30) });

            var group = new AbstractGroup { Location = new PointF(0, 50), Size = new SizeF(100, 20), ComponentCode = "G7" };
            var station = Label("Milano Centrale", 10);
            station.Location = new PointF(0, 5);
            station.ParentGroup = group;
            station.AddAction(new AbstractAction(AbstractActionType.HighlightNote, new List<string> { "n1", "n2" }, false));
            group.Add(station);
            components.Add(group);
            var framed = Label("Binario 3", 10);
            framed.Location = new PointF(150, 10);
            framed.LineDecorations = LineDecorations.Left_Right;
            components.Add(framed);

            if (withTable)
            {
                var table = new AbstractTable(0, 200, A4.Height) { Location = new PointF(10, 80), Width = 120 };
                table.AppendColumn("Treno").Width = 60;
                table.AppendColumn("Ora").Width = 60;
                var row = table.AppendRow();
                row.Add(table.Columns[0], Label("IC 601", 10));
                row.Add(table.Columns[1], Label("07:15", 10));
                row.BackColor = Color.LightYellow;
                table.CalculateSize(A4);
                components.Add(table);
            }
            return components.ToArray();
        }

        [Fact]
        public void PdfBuilderWritesAReadableReport()
        {
            string file = Path.Combine(_dir, "report.pdf");
            var builder = new PDFReportBuilder(A4, false);
            builder.BuildReport(1f, Report(true));
            builder.Save(file);

            var process = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            foreach (string expected in new[] { "Orario ferroviario", "Milano Centrale", "Treno", "IC 601", "07:15" })
            {
                Assert.Contains(expected, text);
            }
        }

        [Fact]
        public void PdfBuilderDrawsTimesNewRomanInLiberationSerif()
        {
            string file = Path.Combine(_dir, "times.pdf");
            var builder = new PDFReportBuilder(A4, false);
            builder.BuildReport(1f, new AbstractLabel("Orario", new FontStyleInfo(FontManager.Instance.GetFont("Times New Roman", 10))));
            builder.Save(file);

            var process = Process.Start(new ProcessStartInfo("pdffonts", "\"" + file + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
            string fonts = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Contains("Liberation Serif", fonts);
            Assert.DoesNotContain("Liberation Sans", fonts);
        }

        [Fact]
        public void BitmapBuilderDrawsOneImageAPage()
        {
            var builder = new SDReportBuilder(new SizeF(A4.Width * 2, A4.Height * 2), Color.White, false);
            AbstractComponent[] components = Report(true);
            builder.BuildReport(2f, components);
            Image[] images = builder.BuildImages();

            Bitmap page = Assert.Single(images) as Bitmap;
            builder.Save(Path.Combine(_dir, "page"), ImageFormat.Png);
            Assert.Equal(new[] { Path.Combine(_dir, "page_1.Png") }, builder.OutputFiles);
            Assert.True(File.Exists(builder.OutputFiles[0]));
            Assert.Equal(Color.LightBlue.ToArgb(), page.GetPixel(60, 70).ToArgb());
            Assert.True(page.GetPixel(60, 60).GetBrightness() < 0.4f && page.GetPixel(180, 60).GetBrightness() < 0.4f, "rectangle borders");
            AbstractComponent title = components[0];
            Assert.True(DarkPixels(page, new Rectangle((int)(title.X * 2 + title.Width), (int)title.Y * 2, (int)title.Width, (int)title.Height * 2)) > 20, "title drawn whole at the page scale");
            AbstractTableRow row = ((AbstractTable)components.Last()).Rows[0];
            Assert.True(DarkPixels(page, new Rectangle((int)row.X * 2 + 2, (int)row.Y * 2 + 2, 20, (int)row.Height - 2)) > 10, "row text over its background");
        }

        /// <summary>
        /// A dotted decoration with the dash pattern of the links page is drawn by the bitmap engine in dashes, not as one line.
        /// </summary>
        [Fact]
        public void BitmapBuilderDrawsADecorationInItsDashPattern()
        {
            var label = Label("Binario 3", 10);
            label.Location = new PointF(10, 10);
            label.Border = new Border(Border.All, 1f);
            label.LineDecorations = LineDecorations.Dotted;
            label.LineDecorationsPattern = new double[] { 4, 5, 4, 5 };
            var builder = new SDReportBuilder(new SizeF(A4.Width * 2, A4.Height * 2), Color.White, false);
            builder.BuildReport(2f, label);

            var page = (Bitmap)builder.BuildImages()[0];
            int dark = DarkPixels(page, new Rectangle(20, 20, (int)label.Width, 1));
            Assert.InRange(dark, 2, (int)label.Width * 2 / 3);
        }

        [Fact]
        public void SvgBuilderWritesTheViewerAttributes()
        {
            var builder = new SVGReportBuilder(A4, false);
            builder.BuildReport(1f, Report(false));
            string svg = Assert.Single(builder.SvgSource());

            var doc = new XmlDocument();
            doc.LoadXml(svg);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", "http://www.w3.org/2000/svg");
            XmlElement station = (XmlElement)doc.SelectSingleNode("//s:text[contains(., 'Milano Centrale')]", ns);
            Assert.Equal("1", station.GetAttribute("ac"));
            Assert.Equal("n1|n2|", station.GetAttribute("ap"));
            Assert.Equal("0", station.GetAttribute("x"));
            Assert.Equal("100;20;0;50", station.GetAttribute("bb"));
            Assert.NotNull(doc.SelectSingleNode("//s:text[contains(., 'Orario ferroviario')]", ns));
            Assert.Equal("#000000", ((XmlElement)doc.SelectSingleNode("//s:rect[starts-with(@fill, 'url(')]", ns)).GetAttribute("stroke"));
            Assert.Equal(new[] { "150", "190.23" }, doc.SelectNodes("//s:line[@x1=@x2]", ns).Cast<XmlElement>().Select(l => l.GetAttribute("x1")));
            Assert.StartsWith("data:image/png;base64,", ((XmlElement)doc.SelectSingleNode("//s:image", ns)).GetAttribute("href", "http://www.w3.org/1999/xlink"));
        }

        private static AbstractShape Shape(AbstractShape.ShapeType type, float x, float y, float width, float height, Color fill)
        {
            return new AbstractShape(type) { Location = new PointF(x, y), Size = new SizeF(width, height), Padding = 0.05f, FillColor1 = fill, FillColor2 = fill };
        }

        /// <summary>
        /// The shapes of the localities column and of the TalteVio localities header (band and arrow end pairs in one box),
        /// drawn by the three engines: each pixel (in mm) holds the fill of the shape that covers it, or the white page.
        /// </summary>
        [Fact]
        public void EachEngineDrawsTheLocalityShapes()
        {
            Func<AbstractComponent[]> shapes = () => new AbstractComponent[]
            {
                Shape(AbstractShape.ShapeType.CIRCLE, 10, 10, 10, 10, Color.Blue),
                Shape(AbstractShape.ShapeType.ARROW_UP, 30, 10, 10, 10, Color.Blue),
                Shape(AbstractShape.ShapeType.ARROW_LEFT, 50, 10, 10, 10, Color.Blue),
                Shape(AbstractShape.ShapeType.PaddedRight, 10, 30, 40, 8, Color.Gray),
                Shape(AbstractShape.ShapeType.ArrowEndRight, 10, 30, 40, 8, Color.Red),
                Shape(AbstractShape.ShapeType.PaddedLeft, 10, 45, 40, 8, Color.Gray),
                Shape(AbstractShape.ShapeType.ArrowEndLeft, 10, 45, 40, 8, Color.Red),
            };
            var expected = new Dictionary<PointF, Color>
            {
                { new PointF(15, 15), Color.Blue }, { new PointF(10.8f, 10.8f), Color.White },
                { new PointF(35, 18), Color.Blue }, { new PointF(31, 11), Color.White },
                { new PointF(55, 15), Color.Blue }, { new PointF(52, 11), Color.White },
                { new PointF(20, 34), Color.Gray }, { new PointF(47, 34), Color.Red }, { new PointF(49.5f, 30.5f), Color.White },
                { new PointF(40, 49), Color.Gray }, { new PointF(13, 49), Color.Red }, { new PointF(10.5f, 45.5f), Color.White },
            };

            var sd = new SDReportBuilder(new SizeF(A4.Width * 2, A4.Height * 2), Color.White, false);
            sd.BuildReport(2f, shapes());
            var bitmap = (Bitmap)sd.BuildImages()[0];

            string file = Path.Combine(_dir, "shapes.pdf");
            var pdf = new PDFReportBuilder(A4, false);
            pdf.BuildReport(1f, shapes());
            pdf.Save(file);
            Process.Start(new ProcessStartInfo("pdftoppm", "-r 50.8 -png -singlefile \"" + file + "\" \"" + Path.Combine(_dir, "shapes") + "\"") { UseShellExecute = false }).WaitForExit();
            var pdfPage = new Bitmap(Path.Combine(_dir, "shapes.png"));

            foreach (var pixel in expected)
            {
                foreach (Bitmap page in new[] { bitmap, pdfPage })
                {
                    Color actual = page.GetPixel((int)(pixel.Key.X * 2), (int)(pixel.Key.Y * 2));
                    Assert.True(Math.Abs(actual.R - pixel.Value.R) + Math.Abs(actual.G - pixel.Value.G) + Math.Abs(actual.B - pixel.Value.B) < 12,
                        string.Format("{0} at {1}: {2}", page == bitmap ? "bitmap" : "pdf", pixel.Key, actual));
                }
            }

            var svg = new SVGReportBuilder(A4, false);
            svg.BuildReport(1f, shapes());
            var doc = new XmlDocument();
            doc.LoadXml(Assert.Single(svg.SvgSource()));
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", "http://www.w3.org/2000/svg");
            XmlElement[] paths = doc.SelectNodes("//s:path", ns).Cast<XmlElement>().ToArray();
            Assert.Equal(7, paths.Length);
            Assert.Contains("C", paths[0].GetAttribute("d"));
            Assert.Equal("M44.95 30.05L49.95 34L44.95 37.95L44.95 30.05 Z", paths[4].GetAttribute("d"));
            Assert.Equal("M15.05 45.05L10.05 49L15.05 52.95L15.05 45.05 Z", paths[6].GetAttribute("d"));
            Assert.Equal(new[] { "#0000ff", "#0000ff", "#0000ff", "#808080", "#ff0000", "#808080", "#ff0000" }, paths.Select(p =>
            {
                string id = p.GetAttribute("fill").Substring("url(#".Length).TrimEnd(')');
                string style = ((XmlElement)doc.SelectSingleNode("//s:linearGradient[@id='" + id + "']/s:stop", ns)).GetAttribute("style");
                return style.Substring("stop-color:".Length, 7);
            }));
        }

        /// <summary>
        /// A board's next page draws a clone of the localities column: its shapes keep their fill.
        /// </summary>
        [Fact]
        public void AClonedShapeIsDrawnWithItsFill()
        {
            var sd = new SDReportBuilder(new SizeF(A4.Width * 2, A4.Height * 2), Color.White, false);
            sd.BuildReport(2f, (AbstractComponent)Shape(AbstractShape.ShapeType.CIRCLE, 10, 10, 10, 10, Color.Blue).Clone());
            Color actual = ((Bitmap)sd.BuildImages()[0]).GetPixel(30, 30);
            Assert.True(actual.B > 200 && actual.R < 50 && actual.G < 50, actual.ToString());
        }

        [Fact]
        public void AReportIsReadBackFromItsBytesAndNoOtherTypeIsMade()
        {
            List<AbstractComponent> components = Report(false).ToList();
            List<AbstractComponent> read = AbstractReportBuilder.DeserializeReport(AbstractReportBuilder.SerializeReport(components));
            Assert.Equal(components.Select(c => c.GetType()), read.Select(c => c.GetType()));
            Assert.Equal("Milano Centrale", ((AbstractLabel)((AbstractGroup)read[5]).Items[0]).Text);

            byte[] other;
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, new List<object> { new StringBuilder("Orario") });
                other = stream.ToArray();
            }
            Assert.Throws<SerializationException>(() => AbstractReportBuilder.DeserializeReport(other));
        }

        [Fact]
        public void ARowTakesAComponentByItsColumnNameAndAClonedRowMovesAlone()
        {
            var table = new AbstractTable(0, 200, A4.Height) { Width = 120 };
            table.AppendColumn("Treno", "Treno").Width = 60;
            table.AppendColumn("Ora", "Ora").Width = 60;
            AbstractTableRow row = table.AppendRow();
            AbstractLabel time = Label("07:15", 10);
            row.Add("Ora", time, 34);
            Assert.Same(time, row["Ora"].Component);

            var clone = (AbstractTableRow)row.Clone();
            float y = time.Y;
            clone.Move(0, A4.Height);
            Assert.Equal(y, time.Y);
            Assert.Equal(y + A4.Height, clone["Ora"].Component.Y);
        }

        internal static int DarkPixels(Bitmap bitmap, Rectangle area)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.4f)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
