using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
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
