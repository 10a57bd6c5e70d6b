using System.Collections.Generic;
using System.Drawing;
using RendererLib.Renderers.Utils;
using RendererLib.Utils;
using ReportFramework.Engine.Abstraction.Utils;
using Velberel.Utils.Fonts;
using Xunit;

namespace Velberel.Tests.Renderer
{
    /// <summary>
    /// The texts of a page: its number in Roman numerals and a title split in lines.
    /// </summary>
    public class PageTextTests
    {
        [Theory]
        [InlineData(2024u, "MMXXIV")]
        [InlineData(49u, "XLIX")]
        [InlineData(0u, "0")]
        public void PageNumberIsWrittenInRomanNumerals(uint number, string roman)
        {
            Assert.Equal(roman, new RomanNumberConverter(number).ToRoman());
        }

        [Fact]
        public void TitleIsSplitInLinesThatFit()
        {
            Font font = FontManager.Instance.GetFont("Arial", 3f, FontStyle.Regular);
            string[] words = { "Roma", "Firenze", "Bologna" };
            float twoWords = font.MeasureStringWidth("Roma Firenze");

            Assert.Equal(new List<string> { "Roma Firenze Bologna" }, RenderTextUtils.SplitInLines(font, 1000f, words));
            Assert.Equal(new List<string> { "Roma Firenze", "Bologna" }, RenderTextUtils.SplitInLines(font, twoWords + 0.1f, words));
            // a word wider than the line stands alone on its line, and the words after it are split again
            Assert.Equal(new List<string> { "Roma", "Firenze", "Bologna" }, RenderTextUtils.SplitInLines(font, font.MeasureStringWidth("Firenze") - 0.1f, words));
        }
    }
}
