using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FascicleRenderer.CD.Renderer;
using FascicleRenderer.Infos;
using FascicleRenderer.Renderers.Notes;
using RendererLib.Launcher;
using RendererLib.Renderers;
using RendererLib.Renderers.Notes;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Activators;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Loader;
using Velberel.Utils.Fonts;
using Xunit;

namespace Velberel.Tests.Plugins
{
    /// <summary>
    /// The plug-ins' entity defaults, a long symbols page, a note's width and the pieces of a board for the program's viewer.
    /// </summary>
    [Collection("Session")]
    public class PlugInTests
    {
        private class BoxlessPieces : SVGTableRenderer
        {
            public BoxlessPieces() : base(null, null, null)
            {
            }

            public void RemoveBoxes(AbstractComponent comp)
            {
                RemoveRectangleComponent(comp);
            }
        }

        [Fact]
        public void BoardsOfATalteVioFascicleTakeItsEntityDefaults()
        {
            // FascicleLayout-TalteVio names TalteVio.dll in the settings
            Fascicolo fascicle = new Fascicolo { Type = "TalteVio", AllTableFont = FontManager.Instance.GetFont("Arial", 2.2f, FontStyle.Italic) };
            Session.Instance.CurrentFascicle = fascicle;

            Quadro table = (Quadro)ObjectActivator.CreateInstance(typeof(Quadro));

            Assert.Equal(Color.White.ToArgb(), table.TitleColor.ToArgb());
            Assert.Equal(Color.FromArgb(0xdb, 0xdb, 0xdb).ToArgb(), table.OddRowColor.ToArgb());
            Assert.Equal(fascicle.AllTableFont, table.OriginFont);
            Assert.True(table.ShowLocalitySymbols);
        }

        [Fact]
        public void ACompressedBoardListsTheReturnStationsInTheOrderOfTheGoingOnes()
        {
            Session.Instance.CurrentFascicle = new Fascicolo { Type = "TLN", AllTableFont = FontManager.Instance.GetFont("Arial", 2.2f, FontStyle.Italic) };
            Quadro going = new Quadro();
            going.Localities.AddRange(new[] { "Milano", "Brescia", "Verona", "Padova" }.Select(n => new TrenoLocalita { Name = n }));
            Quadro back = new Quadro();
            back.Localities.AddRange(new[] { "Verona", "Milano" }.Select(n => new TrenoLocalita { Name = n }));

            Assert.True(FascicleUtil.CompressionMerge(going, back));

            // Brescia goes in before Verona; Padova, which only the going board has, goes in at the end
            Assert.Equal(new[] { "Milano", "Brescia", "Verona", "Padova" }, back.Localities.Select(l => l.Name));
        }

        [Fact]
        public void TalteVioCountsEveryPageOfALongSymbolsPage()
        {
            Fascicolo fascicle = new Fascicolo { Type = "TalteVio" };
            Session.Instance.CurrentFascicle = fascicle;
            IRendererLauncher launcher = new RendererLoader("TalteVio.dll", true).LoadLauncher();
            BaseFascicleRenderer renderer = launcher.LoadFascicleRenderer();
            renderer.Initialize(fascicle, launcher.LoadFascicleTemplates());
            SymbolsPageInfo pageInfo = new SymbolsPageInfo { Pages = 2 };
            List<SimboloSezioneFascicolo> symbols = Enumerable.Range(0, 60)
                .Select(i => new SimboloSezioneFascicolo("s", "Arial", "Servizio numero " + i) { SectionDescription = "Servizi" }).ToList();
            symbols.ForEach(symbol => symbol.CreateRTFDescription(pageInfo.SymbolFont));

            ((FascicleRenderer.EditorialPagesRenderer)launcher.LoadEditorialPagesRenderer(renderer, false)).RenderSymbolsPage(pageInfo, new object[] { symbols });

            Assert.Equal(2, renderer.PageComponentList.Count);
            Assert.Equal(2u, renderer.CurrentPageNr);
        }

        [Fact]
        public void ANoteEndsAfterItsLastWord()
        {
            Note note = new Note { TextNote = "Prenotazione obbligatoria" };
            note.SymbolNote.Symbol = "*";
            RenderData data = new RenderData { Lines = new List<string> { note.TextNote }, Note = note, AlignToSymbol = true, TypeNote = NoteType.Table };
            IRendererLauncher launcher = new RendererLoader("FascicleRenderer.dll", true).LoadLauncher();
            NoteRenderer renderer = new NoteRenderer((FascicleRenderer.FascicleRenderer)launcher.LoadFascicleRenderer(), data);

            renderer.Render();

            // the symbol, then the words: the note is as wide as they are, and the space after the last word
            AbstractGroup group = renderer.MakeGroup();
            float right = group.Items.Max(item => item.X + item.Width);
            Assert.InRange(group.Width, right, right + 0.5f);
        }

        [Fact]
        public void ViewerPiecesOfABoardCarryItsNumberAndTheSelectedTime()
        {
            TSFAccessManager dam = TSFAccessManager.Instance;
            dam.ConnectToShell();
            FascicleLoader loader = dam.GetFascicleLoader();
            Fascicolo fascicle = loader.GetById(1, 1);
            Session.Instance.CurrentFascicle = fascicle;
            fascicle.Fill(dam);
            Quadro table = loader.LoadNextTable(fascicle);
            IRendererLauncher launcher = new RendererLoader(fascicle.GetRendererLibrary(dam), true).LoadLauncher();
            FascicleRenderer.FascicleRenderer renderer = (FascicleRenderer.FascicleRenderer)launcher.LoadFascicleRenderer();
            renderer.Initialize(fascicle, launcher.LoadFascicleTemplates());
            TableRendererInfo info = new TableRendererInfo { Pages = 1 };
            info.PageInfo.Add(new PageRendererInfo { LocalityColumnWidth = 30, TrainHeaderHeight = 10, TrainColumnWidth = new float[] { 15, 15, 15 }, TableWidth = 75, TableHeight = 30 });
            SVGTableRenderer pieces = new SVGTableRenderer(renderer, table, info);

            string header;
            pieces.RenderHeaderImage(0, out header, 1f);
            Assert.Contains(">1</text>", header);

            string column, origin, destination;
            pieces.SelectedTrain = table.TrainTables[0];
            pieces.SelectedTrainTimeStation = 1;
            pieces.RenderTrainTimesColumn(0, table.TrainTables[0], 0, out column, out origin, out destination, 1f);
            Assert.Contains(">07.02</text>", column);
            Assert.Contains("#ac0002", column.ToLowerInvariant());

            // a piece is drawn without its boxes, also where two of them stand side by side
            AbstractGroup piece = new AbstractGroup();
            piece.Add(new AbstractRectangle(20, 5, 0.5f));
            piece.Add(new AbstractRectangle(20, 5, 0.5f));
            piece.Add(new AbstractLine(new SizeF(20, 0), AbstractLine.Orientation.Horizontal));
            new BoxlessPieces().RemoveBoxes(piece);
            Assert.IsType<AbstractLine>(Assert.Single(piece.Items));
        }
    }
}
