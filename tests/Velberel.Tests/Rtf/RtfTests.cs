using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.RtfParser;
using ReportFramework.Engine.Abstraction.RtfParser.Core;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.PDF;
using ReportFramework.Engine.SVG;
using ReportFramework.Engine.SysDrawing;
using ReportFramework.RTF;
using Velberel.Tests.ReportFramework;
using Velberel.Utils.Fonts;
using Xunit;

namespace Velberel.Tests.Rtf
{
    public class RtfTests
    {
        // Two paragraphs: Arial 10 pt with bold, italic and a tab; then centred, red Times 12 pt with an
        // accented word (\'e0), a \u character with its ANSI fallback, and a \* destination to skip.
        private const string TwoParagraphs =
            "{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}{\\f1\\froman Times New Roman;}}\r\n" +
            "{\\colortbl ;\\red255\\green0\\blue0;}{\\*\\generator Riched20;}\\viewkind4\\uc1\r\n" +
            "\\pard\\f0\\fs20 Prima riga con \\b grassetto\\b0  e \\i corsivo\\i0\\tab dopo\\par\r\n" +
            "\\pard\\qc\\cf1\\f1\\fs24 La citt\\'e0 costa 5\\u8364? al giorno\\par\r\n}";

        private static List<List<AbstractLabel>> Lines(AbstractGroup page)
        {
            return page.Items.OfType<AbstractGroup>()
                .Select(line => line.Items.OfType<AbstractLabel>().Where(l => l.Text.Trim().Length > 0).ToList())
                .Where(line => line.Count > 0)
                .ToList();
        }

        [Fact]
        public void RenderLaysOutTwoParagraphsWithTheirFontsAndText()
        {
            RTFRenderer renderer = new RTFRenderer(TwoParagraphs, new SizeF(150, 100), false);
            renderer.Render(1);

            AbstractGroup page = Assert.Single(renderer.Pages);
            List<List<AbstractLabel>> lines = Lines(page);
            Assert.Equal(2, lines.Count);

            List<AbstractLabel> first = lines[0];
            Assert.Equal(new[] { "Prima", "riga", "con", "grassetto", "e", "corsivo", "_", "dopo" }, first.Select(l => l.Text));
            Assert.Equal(FontStyle.Bold, first[3].Font.Style);
            Assert.Equal(FontStyle.Italic, first[5].Font.Style);
            Assert.Equal(FontStyle.Regular, first[0].Font.Style);
            Assert.Equal(FontManager.Instance.GetFont("Arial", 10f).Name, first[0].Font.Name);
            Assert.Equal(UnitConverter.PrinterPoint2Millimeter(10f), first[0].Font.Size, 3);
            // the tab is a transparent place holder between the runs around it
            Assert.Equal(Color.Transparent.ToArgb(), first[6].FontStyle.ForegroundColor.ToArgb());
            Assert.True(first[7].X > first[6].X && first[6].X > first[5].X);

            List<AbstractLabel> second = lines[1];
            Assert.Equal(new[] { "La", "città", "costa", "5€", "al", "giorno" }, second.Select(l => l.Text));
            Assert.Equal(FontManager.Instance.GetFont("Times New Roman", 12f).Name, second[1].Font.Name);
            Assert.Equal(UnitConverter.PrinterPoint2Millimeter(12f), second[1].Font.Size, 3);
            Assert.Equal(Color.Red.ToArgb(), second[1].FontStyle.ForegroundColor.ToArgb());
            Assert.True(second[0].X > 0, "a centred paragraph starts right of the margin");

            AbstractGroup[] rows = page.Items.OfType<AbstractGroup>().Where(g => g.Items.Count > 0).ToArray();
            Assert.True(rows[1].Y > rows[0].Y);
        }

        [Fact]
        public void ALongItalianWordIsHyphenatedAtTheDictionaryPointsInANarrowColumn()
        {
            const string word = "precipitevolissimevolmente";
            // the break points of hyph_it_IT: pre=ci=pi=te=vo=lis=si=me=vol=men=te
            int[] points = { 3, 5, 7, 9, 11, 14, 16, 18, 21, 24 };
            string rtf = "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\pard\\f0\\fs20 La parola " + word + "\\par}";

            RTFRenderer renderer = new RTFRenderer(rtf, new SizeF(25, 100), true);
            renderer.Render(1);

            List<string> pieces = Lines(renderer.Pages.Single()).SelectMany(l => l).Select(l => l.Text)
                .SkipWhile(t => t != "parola").Skip(1).ToList();
            Assert.True(pieces.Count > 1, string.Join("|", pieces));
            Assert.Equal(word, string.Concat(pieces.Select(p => p.TrimEnd('-'))));
            int at = 0;
            foreach (string piece in pieces.Take(pieces.Count - 1))
            {
                Assert.EndsWith("-", piece);
                at += piece.Length - 1;
                Assert.Contains(at, points);
            }
            foreach (AbstractGroup row in renderer.Pages.Single().Items.OfType<AbstractGroup>())
                Assert.All(row.Items.OfType<AbstractLabel>().Where(l => l.Text.EndsWith("-")), l => Assert.True(l.X + l.Width <= 25));
        }

        [Fact]
        public void TraductorRtfTranslatesRunsAndParagraphEnds()
        {
            List<RTFElement> elements = new TraductorRtf(false, TwoParagraphs).Translate();

            Assert.Equal(new[] { "Prima riga con ", "grassetto", " e ", "corsivo", " dopo", "\r\n", "La città costa 5€ al giorno", "\r\n" },
                elements.Select(e => e.Text));
            Assert.True(elements[1].FontItem.Bold);
            Assert.True(elements[3].FontItem.Italic);
            Assert.False(elements[0].FontItem.Bold || elements[0].FontItem.Italic);
            Assert.Equal(TextJustify.LeftAligned, elements[0].TextAlignment);
            Assert.Equal(TextJustify.Centered, elements[6].TextAlignment);
            Assert.Equal(Color.Red.ToArgb(), elements[6].ForeColor.ToArgb());
            Assert.Equal(UnitConverter.PrinterPoint2Millimeter(12f), elements[6].FontItem.Size, 3);
        }

        [Fact]
        public void TheLastParagraphIsLaidOutWithoutAParagraphEnd()
        {
            RTFRenderer renderer = new RTFRenderer("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\f0\\fs20 Binari\\par Binario tre}", new SizeF(150, 100), false);
            renderer.Render(1);

            Assert.Equal(new[] { "Binari", "Binario tre" }, Lines(Assert.Single(renderer.Pages)).Select(line => string.Join(" ", line.Select(l => l.Text))));
        }

        [Fact]
        public void AnRtfWithoutWordsHasNoHeight()
        {
            AbstractRtf rtf = new AbstractRtf("{\\rtf1\\ansi{\\fonttbl{\\f0 Arial;}}\\f0\\par}");
            rtf.CalculateSize(new SizeF(100, 100));

            Assert.Equal(0f, rtf.Height);
            Assert.Empty(rtf.RtfHelper.Coordinates);
        }

        [Fact]
        public void AbstractRtfIsDrawnAsTextByThePdfAndSvgEngines()
        {
            AbstractRtf rtf = new AbstractRtf(TwoParagraphs);
            rtf.Location = new PointF(10, 10);
            rtf.CalculateSize(new SizeF(150, 250));
            Assert.True(rtf.Height > 0);
            // the centred paragraph after the line break has as much room on its left as on its right
            List<AbstractRtfLabelCoordinate> centred = rtf.RtfHelper.Coordinates.Where(c => c.RtfAligment == TextJustify.Centered).ToList();
            Assert.Equal(6, centred.Count);
            Assert.Equal(centred[0].X, 150 - (centred[5].X + centred[5].LabelInfo.Width), 1);

            string file = Path.Combine(Path.GetTempPath(), "rtf-" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                PDFReportBuilder pdf = new PDFReportBuilder(new SizeF(210, 297), false);
                pdf.BuildReport(1f, rtf);
                pdf.Save(file);
                string text = PdfText(file);
                Assert.Contains("grassetto", text);
                Assert.Contains("città", text);
                Assert.Contains("giorno", text);
            }
            finally
            {
                File.Delete(file);
            }

            SVGReportBuilder svg = new SVGReportBuilder(new SizeF(210, 297), false);
            svg.BuildReport(1f, rtf);
            string source = string.Concat(svg.SvgSource());
            Assert.Contains("grassetto", source);
            Assert.Contains("città", source);
            Assert.Contains("giorno", source);
        }

        /// <summary>
        /// An RTF of a drawing, in a group placed on the second page, is drawn on that page by the PDF and bitmap engines.
        /// </summary>
        [Fact]
        public void AnRtfOfAGroupIsDrawnOnThePageOfItsGroup()
        {
            AbstractRtf rtf = new AbstractRtf("{\\rtf1\\ansi Binario tre\\par}") { Location = new PointF(10, 10) };
            rtf.Size = new SizeF(100, rtf.CalculateHeightForWidth(rtf.Y, 0, 0, 100, float.MaxValue, float.MaxValue));
            AbstractGroup group = new AbstractGroup { Location = new PointF(0, 297 + 20) };
            group.Add(rtf);

            string file = Path.Combine(Path.GetTempPath(), "rtf-" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                PDFReportBuilder pdf = new PDFReportBuilder(new SizeF(210, 297), false);
                pdf.BuildReport(1f, group);
                pdf.Save(file);
                Assert.Equal(new[] { "", "Binario tre" }, PdfText(file).Split('\f').Take(2).Select(page => page.Trim()));
            }
            finally
            {
                File.Delete(file);
            }

            SDReportBuilder sd = new SDReportBuilder(new SizeF(420, 594), Color.White, false);
            sd.BuildReport(2f, group);
            Image[] images = sd.BuildImages();
            Assert.Equal(2, images.Length);
            Assert.Equal(0, ReportBuilderTests.DarkPixels((Bitmap)images[0], new Rectangle(0, 0, 420, 594)));
            Assert.True(ReportBuilderTests.DarkPixels((Bitmap)images[1], new Rectangle(20, 60, 200, 20)) > 10);
        }

        private static string PdfText(string file)
        {
            ProcessStartInfo info = new ProcessStartInfo("pdftotext", "-enc UTF-8 \"" + file + "\" -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8
            };
            using (Process process = Process.Start(info))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }
    }
}
