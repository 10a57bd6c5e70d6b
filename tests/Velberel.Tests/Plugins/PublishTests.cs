using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FascicleRenderer.Infos;
using RendererLib.Launcher;
using RendererLib.Renderers;
using ReportFramework.Engine.PDF;
using Svg;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using Velberel.TrainTable.Model.Finder;
using Velberel.TrainTable.Model.Loader;
using Velberel.TrainTable.Data.Serialization.Infos;
using Velberel.TrainTable.Model.Serialization;
using Velberel.Utils.Serialization;
using Xunit;

namespace Velberel.Tests.Plugins
{
    /// <summary>
    /// The renderer plug-ins as their host, the publishing example (examples/Publish), loads them, on the sample
    /// fascicle of the database that Velberel.TrainTable.Data/sql/setup.sh loads.
    /// </summary>
    [Collection("Session")]
    public class PublishTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "publish-" + Guid.NewGuid().ToString("N"));

        public PublishTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The text of each page of a PDF, as pdftotext lays it out.
        /// </summary>
        internal static string[] PdfPages(string pdf)
        {
            string text = Poppler("pdftotext", "-layout \"" + pdf + "\" -");
            return text.Split('\f').Take(text.Split('\f').Length - 1).ToArray();
        }

        private static string Poppler(string tool, string arguments)
        {
            var info = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        /// <summary>
        /// The words of a page of a PDF with their top and bottom in millimetres, as pdftotext -bbox gives them.
        /// </summary>
        private static List<(string Text, double Top, double Bottom)> Words(string pdf, int page)
        {
            string html = Poppler("pdftotext", "-bbox -f " + page + " -l " + page + " \"" + pdf + "\" -");
            Func<Group, double> mm = g => double.Parse(g.Value, CultureInfo.InvariantCulture) * 25.4 / 72;
            return Regex.Matches(html, "yMin=\"([\\d.]+)\" xMax=\"[\\d.]+\" yMax=\"([\\d.]+)\">([^<]*)<").Cast<Match>()
                .Select(m => (m.Groups[3].Value, mm(m.Groups[1]), mm(m.Groups[2]))).ToList();
        }

        private static string[] Lines(string page)
        {
            return page.Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();
        }

        private static string BoardPage(string[] pages, string name)
        {
            return pages.Single(page => page.Contains(name) && page.Contains("Km"));
        }

        private string PublishPdf()
        {
            string pdf = Path.Combine(_dir, "sample.pdf");
            Assert.Equal(0, Publish.Program.Main(new[] { "1", "1", "pdf", pdf }));
            return pdf;
        }

        /// <summary>
        /// Renders pages of the sample fascicle through its plug-in's editorial pages renderer to a PDF.
        /// </summary>
        private string RenderEditorialPdf(Action<FascicleRenderer.EditorialPagesRenderer> render)
        {
            TSFAccessManager dam = TSFAccessManager.Instance;
            dam.ConnectToShell();
            Fascicolo fascicle = dam.GetFascicleLoader().GetById(1, 1);
            Session.Instance.CurrentFascicle = fascicle;
            IRendererLauncher launcher = new RendererLoader(fascicle.GetRendererLibrary(dam), true).LoadLauncher();
            BaseFascicleRenderer renderer = launcher.LoadFascicleRenderer();
            renderer.Initialize(fascicle, launcher.LoadFascicleTemplates());
            render((FascicleRenderer.EditorialPagesRenderer)launcher.LoadEditorialPagesRenderer(renderer, false));
            string pdf = Path.Combine(_dir, "editorial.pdf");
            using (PDFReportBuilder builder = new PDFReportBuilder(fascicle.Size, false))
            {
                builder.BuildReport(renderer.PageComponentList);
                builder.Save(pdf);
            }
            return pdf;
        }

        [Fact]
        public void FascicleRendererPrintsEachBoardWithItsStationsTrainsTimesNotesAndPageNumber()
        {
            string pdf = PublishPdf();
            string[] pages = PdfPages(pdf);

            string board = BoardPage(pages, "Milano - Brescia - Verona");
            foreach (string text in new[] { "Milano Centrale", "Brescia", "Verona Porta Nuova", "2085", "9701", "37", "2090", "9712",
                "06.05", "07.02", "10.55", "17.15", "21.00", "Prenotazione obbligatoria", "Ferma solo per salire", "Kurswagen nach München Hbf" })
            {
                Assert.Contains(text, board);
            }
            // the return trains read upwards, each time on its station's row (2090)
            Assert.Matches(@"Milano Centrale .*18\.55", board);
            Assert.Matches(@"Brescia .*18\.00", board);
            Assert.Matches(@"Verona Porta Nuova .*17\.15", board);
            // a note of a train of each direction stands once
            Assert.Single(Lines(board), line => line.Contains("Non circola la domenica"));
            // the return board is printed beside the going one, after the first page number of the sample (3)
            Assert.Equal("3", Lines(board).Last());
            // the plug-in's images: the category image of 2085 and 2090 (R, 90 px wide) and the bar, restaurant and
            // accessibility images of 2085 (64 px), on that page
            int page = Array.IndexOf(pages, board) + 1;
            string[] images = Lines(Poppler("pdfimages", "-list -f " + page + " -l " + page + " \"" + pdf + "\"")).Skip(2).ToArray();
            Assert.Equal(new[] { "90", "64", "64", "64", "90" }, images.Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[3]));

            board = BoardPage(pages, "Verona - Vicenza - Padova - Venezia");
            foreach (string text in new[] { "Vicenza", "Padova", "Venezia Santa Lucia", "2210", "2215", "07.50", "09.10", "19.45" })
            {
                Assert.Contains(text, board);
            }
            Assert.Equal("4", Lines(board).Last());
        }

        [Fact]
        public void EditorialPagesStandEachOnItsPageBeforeAndAfterTheBoards()
        {
            string pdf = PublishPdf();
            string[] pages = PdfPages(pdf);

            string[][] expected =
            {
                new[] { "Introduzione", "Benvenuti a bordo." },
                new[] { "Come si consulta un quadro" },
                new[] { "Legenda dei simboli", "Regionale", "Frecciarossa", "Servizio", "Coincidenza" },
                new[] { "FrecciaClub", "Sala FrecciaClub, binario 21" },
                new[] { "Dove acquistare il biglietto", "Biglietteria di stazione" },
                new[] { "Indice delle località", "Brescia, 1", "Verona Porta Nuova, 1, 2" },
                new[] { "Indice dei quadri", "Milano - Brescia - Verona", "Verona - Vicenza - Padova -" },
                null,
                null,
                new[] { "Servizi a bordo", "Bar" },
                new[] { "Servizi a bordo", "9701", "FRECCIAROSSA", "Milano - Verona - Venezia" },
                new[] { "Servizi garantiti in caso di sciopero", "Sono garantiti i treni indicati." },
                new[] { "Informazioni di viaggio", "Biglietti in stazione" },
                new[] { "Avvisi ai viaggiatori", "Lavori" },
                new[] { "Riepilogo", "Orari validi dal 15 dicembre", "Gli orari possono" },
            };
            Assert.Equal(expected.Length, pages.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                if (expected[i] != null)
                {
                    Assert.Equal(expected[i][0], Lines(pages[i])[0]);
                    foreach (string text in expected[i].Skip(1))
                    {
                        Assert.Contains(text, pages[i]);
                    }
                }
            }

            // symbols, clubs, where to buy: no line starts within one above it; the symbols' descriptions at the symbol
            // font's 2.8 mm; the where-to-buy rows from the template's y (20 mm) to above the bottom band (26 of 144 mm)
            for (int page = 3; page <= 5; page++)
            {
                var words = Words(pdf, page);
                Assert.DoesNotContain(words, b => words.Any(a => b.Top > a.Top + 0.5 && b.Top < a.Bottom));
            }
            var regionale = Words(pdf, 3).First(word => word.Text == "Regionale");
            Assert.InRange(regionale.Bottom - regionale.Top, 2.8, 3.4);
            var rows = Words(pdf, 5);
            Assert.InRange(rows.First(word => word.Text == "Biglietteria").Top, 20, 24);
            Assert.InRange(rows.First(word => word.Text == "vettore").Bottom, 20, 118);
        }

        [Fact]
        public void CommercialServicePagesShowEachTheirTitleAndRows()
        {
            string pdf = Path.Combine(_dir, "services.pdf");
            Assert.Equal(0, Publish.Program.Main(new[] { "1", "1", "services", pdf }));

            string[] pages = PdfPages(pdf);
            Assert.Equal(new[] { "Treni con cuccette", "Auto al seguito", "Treni garantiti", "Collegamenti", "Treni regionali", "Variazioni di orario" },
                pages.Select(page => Lines(page)[0]));
            Assert.Contains("40237", pages[0]);
            Assert.Contains("Düsseldorf Hbf", pages[1]);
            Assert.Contains("07.45", pages[2]);
            Assert.Contains("9712", pages[3]);
            Assert.Contains("Ferma a Padova e Vicenza", pages[4]);
            Assert.Contains("Parte alle 07.40", pages[5]);
        }

        [Fact]
        public void ClubsFillAColumnBeforeTheNext()
        {
            List<ClubEurostar> clubs = Enumerable.Range(1, 6).Select(i => new ClubEurostar(i, "Stazione" + i, "Sala al binario " + i)).ToList();
            string pdf = RenderEditorialPdf(editorial => editorial.RenderClubEurostarPage(new ClubEurostarPageInfo { Title = "FrecciaClub" }, new object[] { clubs }));

            var words = Words(pdf, 1);
            List<double> tops = clubs.Select(club => words.First(word => word.Text == club.Locality).Top).ToList();
            Assert.Equal(tops.OrderBy(top => top), tops);
        }

        [Fact]
        public void RegionalTrainsShowTheirLineUnderEachRegion()
        {
            List<RPRegionalTrains> trains = new[] { "Lombardia", "Veneto" }.Select(region => new RPRegionalTrains
                { TrainNumber = "2085", Region = region, Line = "Milano - Venezia", Origin = "Milano Centrale", Destination = "Venezia Santa Lucia", OriginTime = "06.05" }).ToList();
            string pdf = RenderEditorialPdf(editorial => editorial.RenderRPRegionalTrains(new RPPageInfo((decimal)RPType.RegionalTrains, (decimal)RPGroup.Bretagne) { Title = "Treni regionali" }, new object[] { trains }));

            Assert.Equal(2, Lines(Assert.Single(PdfPages(pdf))).Count(line => line.Contains("Milano - Venezia")));
        }

        [Fact]
        public void TalteVioLaysOutTheSameFascicle()
        {
            TSFAccessManager dam = TSFAccessManager.Instance;
            dam.ConnectToShell();
            FascicleLoader loader = dam.GetFascicleLoader();
            Fascicolo fascicle = loader.GetById(1, 1);
            Session.Instance.CurrentFascicle = fascicle;
            IRendererLauncher launcher = new RendererLoader("TalteVio.dll", true).LoadLauncher();
            string pdf = Path.Combine(_dir, "taltevio.pdf");

            Publish.Program.RenderPdf(dam, loader, fascicle, launcher, pdf);

            string[] pages = PdfPages(pdf);
            Assert.Equal(15, pages.Length);
            // the board's name stands in a band along the side, the notes under the board
            string board = BoardPage(pages, "Milano - Brescia - Verona");
            string[] lines = Lines(board);
            Assert.Contains("2085", lines.First(line => line.Contains("9701")));
            Assert.True(Array.FindIndex(lines, line => line.Contains("Prenotazione obbligatoria")) > Array.FindIndex(lines, line => line.Contains("Verona Porta Nuova")));
            // the editorial titles stand in the band too, at the foot of the page's text
            Assert.Equal("Introduzione", Lines(pages[0])[1]);
        }

        [Fact]
        public void TalteVioCentresEachBoardOnItsOwnPage()
        {
            TSFAccessManager dam = TSFAccessManager.Instance;
            dam.ConnectToShell();
            FascicleLoader loader = dam.GetFascicleLoader();
            Fascicolo fascicle = loader.GetById(1, 1);
            Session.Instance.CurrentFascicle = fascicle;
            fascicle.Fill(dam);
            List<Quadro> tables = new List<Quadro>();
            for (Quadro table = loader.LoadNextTable(fascicle); table != null; table = loader.LoadNextTable(fascicle))
            {
                tables.Add(table);
            }
            fascicle.SetTables(tables);
            IRendererLauncher launcher = new RendererLoader("TalteVio.dll", true).LoadLauncher();
            BaseFascicleRenderer renderer = launcher.LoadFascicleRenderer();
            renderer.CenterImage = true;

            var pages = renderer.Render(fascicle, launcher.LoadFascicleTemplates(), launcher.LoadEditorialPagesRenderer(renderer, true));

            // page i of the fascicle lies within its own page, not over the first one
            Assert.Equal(Enumerable.Range(0, pages.Count), pages.Select(page => (int)(page.Y / fascicle.Height)));
        }

        [Fact]
        public void CdExportIsReadBackByTheProgramsReaders()
        {
            Assert.Equal(0, Publish.Program.Main(new[] { "1", "1", "cd", _dir, "hacon", _dir }));

            FascicleSerializer serializer = new FascicleSerializer(_dir);
            Assert.Equal("Milano - Venezia", serializer.DeSerializeFascicle().Name);
            // the program finds a board by number and direction in the finder's table
            List<TableFinderInfo> finder = SerializationHelper.XMLDeSerialize<List<TableFinderInfo>>(serializer.Context.GetStreamForDeserialize(FascicleSerializer.TABLEFINDER_FILENAME));
            Assert.Equal(4, finder.Count);
            string board = finder[0].TableNumberAndDirection;
            Assert.Equal(new[] { "Milano Centrale", "Brescia", "Verona Porta Nuova" }, finder[0].Localities);

            TableRendererInfo info = serializer.DeSerializeTableInfo(board);
            Assert.Equal(1, info.Pages);
            Assert.Equal(3, info.PageInfo[0].TrainColumnWidth.Length);
            TableDeserializer reader = new TableDeserializer(_dir);
            reader.OpenDeSerializer();
            Assert.Equal("Milano - Brescia - Verona", reader.GetTableTitle(board));
            // the board is made through the activator of the fascicle's plug-in, which sets its defaults
            Quadro table = reader.DeSerializeTable(board);
            Assert.True(table.ShowLocalitySymbols);
            // its trains and stations, as the program's train finder reads them: a train's page, the next train at a station
            TrainTableFinder trains = new TrainTableFinder(info, table);
            Assert.Equal(new[] { "37", "2085", "9701" }, trains.GetTrainList());
            bool nextDay;
            KeyValuePair<int, TrenoQuadro> next = trains.SearchTrainTime("Brescia", "09:00", out nextDay).Value.Value;
            Assert.Equal("37", next.Value.NumTrain);
            Assert.Equal("10.14", next.Value.TrainTimes[1].Value);
            string page = Assert.Single(reader.DeSerializeTableSVG(board));
            Assert.Contains("Milano Centrale", page);
            Assert.Contains(">2085<", page);
            // the viewer gives the page the SVG's own size: the board lies within it
            SvgDocument svg = SvgDocument.FromSvg<SvgDocument>(page);
            Assert.InRange(svg.Bounds.Right, info.PageInfo[0].TableWidth, svg.GetDimensions().Width);

            Assert.StartsWith(board + "|Milano - Brescia - Verona|", File.ReadAllLines(Path.Combine(_dir, "tables.txt"))[0]);
            Assert.Contains("Venezia Santa Lucia", File.ReadAllLines(Path.Combine(_dir, "bahnhof_tables.txt")));
        }

        [Fact]
        public void HaconStepWritesTheBoardPdfsThatTablesTxtNames()
        {
            Assert.Equal(0, Publish.Program.Main(new[] { "1", "1", "cd", Path.Combine(_dir, "Data"), "hacon", _dir }));

            Assert.Equal(new[] { "Q1A.PDF", "Q1R.PDF", "Q2A.PDF", "Q2R.PDF" },
                File.ReadAllLines(Path.Combine(_dir, "tables.txt")).Select(line => line.Split('|')[2]).Where(pdf => File.Exists(Path.Combine(_dir, pdf))));
            string board = Assert.Single(PdfPages(Path.Combine(_dir, "Q1A.PDF")));
            foreach (string text in new[] { "Milano - Brescia - Verona", "Milano Centrale", "Brescia", "Verona Porta Nuova", "2085", "06.05", "07.02", "10.55" })
            {
                Assert.Contains(text, board);
            }
        }
    }
}
