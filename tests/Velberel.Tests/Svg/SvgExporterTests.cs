using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Svg;
using Velberel.Svg.Export;
using Xunit;

namespace Velberel.Tests.Svg
{
    public class SvgExporterTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "svgx-" + Guid.NewGuid().ToString("N"));

        public SvgExporterTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// A 400 x 200 page: a green rectangle with a blue border, a red line and a text
        /// </summary>
        private static SvgDocument Page(string text, string fontAttributes)
        {
            return SvgDocument.FromSvg<SvgDocument>(
                "<svg width=\"400\" height=\"200\" version=\"1.1\" xmlns=\"http://www.w3.org/2000/svg\">" +
                "<rect x=\"20\" y=\"20\" width=\"100\" height=\"60\" fill=\"#00ff00\" stroke=\"#0000ff\" stroke-width=\"2\"/>" +
                "<g><line x1=\"150\" y1=\"20\" x2=\"350\" y2=\"180\" stroke=\"#ff0000\" stroke-width=\"4\"/></g>" +
                "<text x=\"20\" y=\"150\" " + fontAttributes + " fill=\"#000000\">" + text + "</text>" +
                "</svg>");
        }

        private static string Run(string file, string args)
        {
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        private static bool Near(Bitmap bmp, float x, float y, Func<Color, bool> match)
        {
            float scale = bmp.Width / 400f;
            int px = (int)(x * scale), py = (int)(y * scale);
            for (int i = px - 3; i <= px + 3; i++)
                for (int j = py - 3; j <= py + 3; j++)
                    if (match(bmp.GetPixel(i, j))) return true;
            return false;
        }

        /// <summary>
        /// The rectangle's fill and border, the line and the text's ink are on the picture of the page
        /// </summary>
        private static void AssertShapesAndText(Bitmap bmp)
        {
            Assert.True(Near(bmp, 70, 50, c => c.G > 200 && c.R < 60 && c.B < 60), "rectangle fill");
            Assert.True(Near(bmp, 70, 80, c => c.B > 200 && c.R < 60 && c.G < 60), "rectangle border");
            Assert.True(Near(bmp, 250, 100, c => c.R > 200 && c.G < 60 && c.B < 60), "line");
            Assert.True(Enumerable.Range(20, 60).Any(x => Near(bmp, x, 143, c => c.R < 80 && c.G < 80 && c.B < 80)), "text");
        }

        [Fact]
        public void ExportsLinesRectanglesAndTextToPdfAndImages()
        {
            // the second page writes its font as the report framework's SVG engine does
            var exporter = new SvgExporter(new[]
            {
                Page("Milano Centrale", "font-family=\"Liberation Sans\" font-size=\"20\" font-weight=\"bold\""),
                Page("Roma Termini", "font=\"Liberation Sans, 20, style=Bold\"")
            });
            string pdf = Path.Combine(_dir, "pages.pdf");
            exporter.ExportToPDF(pdf);

            string[] text = Run("pdftotext", "\"" + pdf + "\" -").Split('\f');
            Assert.Contains("Milano Centrale", text[0]);
            Assert.Contains("Roma Termini", text[1]);
            Run("pdftoppm", "-png -r 72 \"" + pdf + "\" \"" + Path.Combine(_dir, "page") + "\"");
            foreach (string png in new[] { "page-1.png", "page-2.png" })
            {
                using (var bmp = new Bitmap(Path.Combine(_dir, png)))
                {
                    AssertShapesAndText(bmp);
                }
            }

            Image[] images = exporter.ExportToImages();
            Assert.Equal(2, images.Length);
            foreach (Image image in images)
            {
                AssertShapesAndText((Bitmap)image);
            }
        }

        [Fact]
        public void ExportsTheGivenPageRange()
        {
            SvgDocument[] pages = { Page("Uno", "font-size=\"20\""), Page("Due", "font-size=\"20\""), Page("Tre", "font-size=\"20\"") };

            string pdf = Path.Combine(_dir, "one.pdf");
            new SvgExporter(pages, 1, 1).ExportToPDF(pdf);
            Assert.Equal("Due", Run("pdftotext", "\"" + pdf + "\" -").Trim('\f', '\n', ' '));

            pdf = Path.Combine(_dir, "last.pdf");
            new SvgExporter(pages, 1, 9).ExportToPDF(pdf);
            Assert.Equal(new[] { "Due", "Tre" }, Run("pdftotext", "\"" + pdf + "\" -").Split('\f').Select(t => t.Trim()).Where(t => t.Length > 0));
        }
    }
}
