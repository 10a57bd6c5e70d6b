using System;
using System.Collections.Generic;
using System.IO;
using RendererLib.Template;
using RendererLib.Template.ExprEvaluator;
using Velberel.TrainTable.Model;
using Xunit;

namespace Velberel.Tests.Renderer
{
    /// <summary>
    /// A page template is parsed and the positions of its objects are evaluated for a page.
    /// </summary>
    public class TemplateTests : IDisposable
    {
        private const string Template =
            "<template>" +
            "  <item id=\"Notes\" type=\"Notes\" x=\"Table.X+Table.Width+3\" y=\"Logo.Y+Logo.heightband+2\" />" +
            "  <item id=\"Table\" type=\"Table\" x=\"10\" y=\"17\" max-width=\"130\" />" +
            "  <item id=\"Logo\" type=\"Image\" x=\"5\" y=\"4\" width=\"20\" height=\"8\" heightband=\"12\" />" +
            "  <symbolsPage type=\"Page\" x=\"10\" y=\"20\" />" +
            "  <symbolsText type=\"Rectangle\" x=\"Table.X\" y=\"20\" max-width=\"10+-5\" />" +
            "</template>";

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tpl-" + Guid.NewGuid().ToString("N"));

        public TemplateTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ParsedTemplateIsEvaluatedForAPage()
        {
            TemplateParser parser = new TemplateParser();
            parser.ParseString(Template);

            List<TemplateObject> page = parser.ObjectList;
            Assert.Equal(3, page.Count);
            Assert.True(page.IndexOf(TemplateObject.FindById(page, "Table")) < page.IndexOf(TemplateObject.FindById(page, "Notes")));

            TemplateObject table = TemplateObject.FindById(page, "Table");
            table.Width = 120;
            TemplateObject notes = TemplateObject.FindById(page, "Notes");
            Assert.Equal(TemplateObject.ObjectType.Notes, notes.GetObjectType());
            Assert.Equal(133f, notes.EvaluateX(page));
            // the band height is the Logo's extra attribute, not one of Notes
            Assert.Equal(18f, notes.EvaluateY(page));
            Assert.Equal(130f, table.EvalExtendedAttributesSafe(page, "max-width"));

            List<TemplateObject> symbols = parser.ObjectPageList[TemplateParser.SYMBOLS_SECTION];
            TemplateObject text = TemplateObject.FindByType(symbols, TemplateObject.ObjectType.Rectangle);
            Assert.Equal(10f, text.EvaluateX(symbols));
            Assert.Equal(5f, text.EvalExtendedAttributes(symbols, "max-width"));

            TemplatePageRepository repository = new TemplatePageRepository(parser.ObjectPageList, parser.ObjectPageList);
            Assert.True(repository.ExistPageTemplate(TemplateParser.SYMBOLS_SECTION, false));
            Assert.False(repository.ExistPageTemplate(TemplateParser.INTRODUCTION_SECTION, true));
        }

        [Fact]
        public void AnObjectIsLevelledAfterTheObjectsThatItsPositionNames()
        {
            TemplateObject page = new TemplateObject("symbolsPage") { XExpr = "10" };
            TemplateObject table = new TemplateObject("item") { Id = "Table", XExpr = "10" };
            TemplateObject notes = new TemplateObject("item") { Id = "Notes", XExpr = "Table.X+3" };
            TemplateObject notesExtra = new TemplateObject("item") { Id = "NotesExtra", YExpr = "Notes.Y+2" };

            // an object without an id is named by no position
            Assert.Equal(2, notesExtra.GetLevel(new List<TemplateObject> { page, table, notes, notesExtra }));
        }

        [Theory]
        [InlineData("10+-5", "5")]
        [InlineData("3*-2+1", "-5")]
        [InlineData("10-5+3", "8")]
        [InlineData("2*(3+4)-1", "13")]
        [InlineData("10+(0-5)", "5")]
        public void ExpressionsKeepTheSignOfAnOperand(string expression, string result)
        {
            Assert.Equal(result, Tokener.Parse(expression).Evaluate(new Dictionary<string, string>()));
        }

        [Fact]
        public void EditorialTemplateIsReadFromTheFileOfItsPageSide()
        {
            File.WriteAllText(Path.Combine(_dir, "t-Left.xml"), "<template><symbolsPage id=\"LeftPage\" type=\"Page\" /></template>");
            File.WriteAllText(Path.Combine(_dir, "t-Right.xml"), "<template><symbolsPage id=\"RightPage\" type=\"Page\" /></template>");
            SymbolsPageInfo rightPage = new SymbolsPageInfo();
            rightPage.PagePosition = PagePosition.Right;
            SymbolsPageInfo leftPage = new SymbolsPageInfo();
            leftPage.PagePosition = PagePosition.Left;

            FileTemplates templates = new FileTemplates(_dir);

            Assert.Equal("RightPage", templates.GetTemplateByEditorialPageInfo(rightPage, "Test")[0].Id);
            Assert.Equal("LeftPage", templates.GetTemplateByEditorialPageInfo(leftPage, "Test")[0].Id);
        }

        [Fact]
        public void MissingTemplateFileIsReported()
        {
            FileTemplates templates = new FileTemplates(_dir);

            Assert.Throws<FileNotFoundException>(() => templates.BaseTemplatePath("Test"));
        }

        private class FileTemplates : BaseFascicleTemplates
        {
            private readonly string _dir;

            public FileTemplates(string dir)
            {
                _dir = dir;
            }

            public override string GetTemplateFolder()
            {
                return _dir;
            }

            public string BaseTemplatePath(string type)
            {
                return base.GetTemplatePathByFascicleType(type, true);
            }

            public override string GetTemplatePathByFascicleType(string type, bool isLeft)
            {
                return Path.Combine(_dir, isLeft ? "t-Left.xml" : "t-Right.xml");
            }
        }
    }
}
