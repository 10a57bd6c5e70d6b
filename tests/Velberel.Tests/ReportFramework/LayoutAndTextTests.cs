using System.Drawing;
using System.IO;
using System.Linq;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.PDF;
using ReportFramework.Engine.PDF.Utils;
using ReportFramework.Engine.SVG;
using ReportFramework.Engine.SysDrawing;
using Xunit;

namespace Velberel.Tests.ReportFramework
{
    /// <summary>
    /// The rules the builders rest on: box and grid layouts, label size and wrap, drawer lookup.
    /// </summary>
    public class LayoutAndTextTests
    {
        private static AbstractLabel Label(string text)
        {
            return ReportBuilderTests.Label(text, 10);
        }

        [Fact]
        public void BoxLayoutsPlaceTheirItemsSideBySideAndStacked()
        {
            var hbox = new AbstractHBoxLayout { Location = new PointF(10, 20) };
            hbox.Add(Label("Roma"));
            hbox.AddSpacing(5);
            hbox.Add(Label("Napoli Centrale"), 4);
            hbox.CalculateSize(new SizeF(90, 0));

            Assert.Equal(new SizeF(90, Label("Napoli Centrale").Height), hbox.Size);
            Assert.Equal(new[] { 10f, 52f, 70f }, hbox.Items.Select(i => i.Component.X));
            Assert.Equal(new[] { 30f, 5f, 30f }, hbox.Items.Select(i => i.Component.Width));

            var vbox = new AbstractVBoxLayout { Location = new PointF(0, 100) };
            vbox.Add(Label("Roma"));
            vbox.Add(Label("Napoli"));
            vbox.CalculateSize(new SizeF(50, 0));
            float line = Label("Roma").Height;
            Assert.Equal(new[] { 100f, 100f + line }, vbox.Items.Select(i => i.Component.Y));
            Assert.Equal(2 * line, vbox.Height, 3);
        }

        [Fact]
        public void GridLayoutSizesItsCellsAndClonesThem()
        {
            var grid = new AbstractGridLayout { Location = new PointF(5, 10), HorizontalSpacing = 2, VerticalSpacing = 1, UniformItemWidth = true, Width = 42 };
            grid.Add(Label("A"), 0, 0);
            grid.Add(Label("B"), 0, 1);
            grid.Add(Label("wide"), 1, 0, 1, 2, 96);
            grid.CalculateSize(new SizeF(42, 0));

            float line = Label("A").Height;
            Assert.Equal(3, grid.Items.Count);
            Assert.Equal(new PointF(5, 10), grid.ItemAt(0, 0).Component.Location);
            Assert.Equal(new PointF(27, 10), grid.ItemAt(0, 1).Component.Location);
            Assert.Equal(new PointF(5, 11 + line), grid.ItemAt(1, 0).Component.Location);
            Assert.Equal(42f, grid.ItemAt(1, 0).Component.Width);
            Assert.Equal(2 * line + 1, grid.Height, 3);

            var clone = (AbstractGridLayout)grid.Clone();
            Assert.Equal(2, clone.RowCount);
            Assert.NotSame(grid.ItemAt(0, 1).Component, clone.ItemAt(0, 1).Component);
            Assert.Equal("B", ((AbstractLabel)clone.ItemAt(0, 1).Component).Text);
        }

        [Fact]
        public void LabelsMeasureThemselvesAndWrapOnTheirWidth()
        {
            var label = new AbstractLabel("Orario dei treni in partenza");
            float serifWidth = label.Width;
            Assert.True(serifWidth > 0);
            label.FontStyle = new global::ReportFramework.Engine.Abstraction.Styles.FontStyleInfo(Velberel.Utils.Fonts.FontManager.Instance.GetFont("Arial", 20));
            Assert.True(label.Width > serifWidth, "resized for its new font");

            var given = Label("Orario") ;
            given.Size = new SizeF(12, 3);
            given.Text = "Orario dei treni";
            Assert.Equal(new SizeF(12, 3), given.Size);
            Assert.Equal(3f, given.CalculateHeightForWidth(5));

            var wrapped = Label("Orario dei treni in partenza da Milano");
            float oneLine = wrapped.Height;
            wrapped.WordWrap = true;
            string[] lines = wrapped.GetWrapText(45).Split('\n');
            Assert.True(lines.Length > 1);
            Assert.All(lines, l => Assert.True(TextUtils.MeasureStringWidth(wrapped.Font, l) <= 46));
            Assert.Equal("Orario dei treni in partenza da Milano", string.Join(" ", lines));
            Assert.Equal(lines.Length * oneLine, wrapped.CalculateHeightForWidth(45), 2);
            wrapped.PaddingF = new PaddingF(1, 2, 0, 0);
            Assert.Equal(lines.Length * oneLine + 3, wrapped.CalculateHeightForWidth(45), 2);
        }

        [Fact]
        public void AWrappedLabelKeepsAFirstWordWiderThanItsWidth()
        {
            TextUtils.errorIngombro = true; // the one warning box on a too large font counts as shown
            var label = Label("Frecciabianca IC");
            label.WordWrap = true;
            Assert.Equal(new[] { "Frecciabianca", "IC" }, label.GetWrapText(TextUtils.MeasureStringWidth(label.Font, "Frecciabianca") / 2).Split('\n'));
        }

        [Theory]
        [InlineData("Arial", true, false, "LiberationSans-Bold.ttf")]
        [InlineData("Century Gothic", false, false, "DejaVuSans.ttf")]
        [InlineData("DejaVu Serif", false, true, "DejaVuSerif-Italic.ttf")]
        [InlineData("infotra1", false, true, "LiberationSans-Italic.ttf")]
        public void FontResolverMapsAFamilyToItsFontFile(string family, bool bold, bool italic, string file)
        {
            var info = new PdfFontResolver().ResolveTypeface(family, bold, italic);
            Assert.Equal(file, Path.GetFileName(info.FaceName));
            Assert.False(info.MustSimulateBold || info.MustSimulateItalic);
        }

        [Fact]
        public void EveryEngineFindsTheDrawersOfALayoutWithASpacer()
        {
            var hbox = new AbstractHBoxLayout();
            hbox.Add(Label("Roma"));
            hbox.AddStretch();
            hbox.CalculateSize(new SizeF(100, 0));
            var group = new AbstractGroup();
            group.Add(new AbstractSpacer(3));

            var pdf = new PDFReportBuilder(new SizeF(210, 297), false);
            pdf.BuildReport(1f, hbox, group);
            using (var stream = new MemoryStream())
            {
                pdf.Save(stream);
                Assert.True(stream.Length > 0);
            }
            var sd = new SDReportBuilder(new SizeF(210, 297), false);
            sd.BuildReport(1f, hbox, group);
            Assert.Single(sd.BuildImages());
            var svg = new SVGReportBuilder(new SizeF(210, 297), false);
            svg.BuildReport(1f, group, new AbstractPageBreak());
            Assert.Single(svg.SvgSource());
        }
    }
}
