using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Velberel.Data;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.Templates;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Entities.Templates;
using Velberel.TrainTable.Model.HaCon;
using Velberel.TrainTable.Model.Loader;
using Velberel.TrainTable.Model.Mapper;
using Xunit;

namespace Velberel.Tests.Database
{
    /// <summary>
    /// The publishing side's jobs on the sample fascicle of examples/Publish/sample.sql, through the project's own
    /// classes as they join: TSFAccessManager -> DataAccessManager -> gateways -> loaders.
    /// </summary>
    [Collection("Session")]
    public class PublishingDataTests
    {
        private static TSFAccessManager Dam
        {
            get
            {
                Assert.True(TSFAccessManager.Instance.ConnectToShell());
                return TSFAccessManager.Instance;
            }
        }

        private static Fascicolo LoadSample()
        {
            Fascicolo fascicle = Dam.GetFascicleLoader().GetById(1m, 1m);
            fascicle.Fill(Dam);
            Session.Instance.CurrentFascicle = fascicle;
            return fascicle;
        }

        [Fact]
        public void LoadsTheSampleFascicleWithItsBoardsTrainsTimesNotesAndSymbols()
        {
            Fascicolo fascicle = LoadSample();
            FascicleLoader loader = Dam.GetFascicleLoader();
            var tables = new List<Quadro>();
            Quadro table;
            while ((table = loader.LoadNextTable(fascicle)) != null)
            {
                tables.Add(table);
            }

            Assert.Equal("Milano - Venezia", fascicle.Name);
            Assert.Equal("Q%TNUM%%TDIR%", fascicle.PDFTableNameFormat);
            Assert.Equal(new[] { "1 A", "1 R", "2 A", "2 R" },
                tables.Select(t => t.Number + (t.TableDirection == TableDirection.Going ? " A" : " R")).ToArray());

            Quadro first = tables[0];
            Assert.Equal("MI-VR", first.TableUserCode);
            Assert.Equal(new[] { "Milano Centrale", "Brescia", "Verona Porta Nuova" }, first.Localities.Select(l => l.Name).ToArray());
            Assert.Equal(new[] { "2085", "9701", "37" }, first.TrainTables.Select(t => t.NumTrain).ToArray());
            TrenoQuadro regional = first.TrainTables[0];
            Assert.Equal(new[] { "06.05", "07.02", "07.45" }, regional.TrainTimes.Select(t => t.Value).ToArray());
            Assert.Equal("Regionale Veloce", regional.Type);
            Assert.Equal("Non circola la domenica", Assert.Single(regional.Notes).TextNote);
            Assert.Equal("de-DE", Assert.Single(first.TrainTables[2].Notes).CultureNote);
            Assert.Equal(new[] { "x", ">", "I", "j" }, regional.Services.Select(s => s.Symbol));
            Orario brescia = regional.TrainTimes[1];
            Assert.Equal("s", Assert.Single(brescia.Symbols).Symbol);
            Assert.Contains(brescia.Notes, n => n.TextNote == "Ferma solo per salire");
            Assert.Contains(first.Notes, n => n.TextNote == "Prenotazione obbligatoria");

            // filled again, as on a repeated print run, the fascicle keeps one copy of each locality symbol
            int localitySymbols = fascicle.LocalitySymbols.Count;
            Assert.NotEqual(0, localitySymbols);
            fascicle.Fill(Dam);
            Assert.Equal(localitySymbols, fascicle.LocalitySymbols.Count);
        }

        [Fact]
        public void SavesATemplateAPageInfoAndATrainTimeThroughTheGateways()
        {
            Fascicolo fascicle = LoadSample();
            Dam.BeginTransaction();
            try
            {
                var templates = (TemplateGateway)Dam.GetGateway(GatewayType.Template);
                templates.Insert("Prova");
                GatewayResult found = templates.GetByName("Prova");
                Assert.True(found.MoveNext());
                Template template = EntityHelper.FillSingleEntity<Template>(found, Dam, fascicle.GraphicVersion);
                template.TemplateDescription = "Pagina di prova";
                template.Update(templates, fascicle.GraphicVersion);
                found = templates.GetByName("Prova");
                Assert.True(found.MoveNext());
                Assert.Equal("Pagina di prova", found.GetData("DESCRIPTION"));
                templates.Id = template.Id;
                templates.Delete();
                Assert.Equal(0, templates.GetByName("Prova").Length);

                var editorial = new EditorialInfoLoader(Dam, fascicle);
                IntroductionPageInfo intro = editorial.GetIntroductionPageInfo();
                intro.Title = "Benvenuti";
                intro.TitleColor = Color.DarkGreen;
                intro.Update(Dam.GetGateway(GatewayType.IntroductionPageInfo), fascicle.GraphicVersion);
                intro = editorial.GetIntroductionPageInfo();
                Assert.Equal("Benvenuti", intro.Title);
                Assert.Equal(Color.DarkGreen.ToArgb(), intro.TitleColor.ToArgb());

                var times = (TrainTimeGateway)Dam.GetGateway(GatewayType.Time);
                times.IdTableLocality = 13;
                times.IdTrainTable = 102;
                times.TimeValue = "09.14";
                times.Insert();
                List<DataRecord> added = Dam.GetFascicleLoader().LoadAllTrainTimesOfTable(1m)
                    .Where(r => (decimal)r["IDTABLELOCALITY"] == 13m && (decimal)r["IDTRAINTABLE"] == 102m).ToList();
                Assert.Equal(new[] { "09.12", "09.14" }, added.Select(r => (string)r["TIMEVALUE"]).OrderBy(v => v).ToArray());
                times.Id = (int)added.Max(r => (decimal)r["IDTRAINTIME"]);
                times.Delete();
                Assert.Equal(9, Dam.GetFascicleLoader().LoadAllTrainTimesOfTable(1m).Count);
            }
            finally
            {
                Dam.Rollback();
            }
        }

        [Fact]
        public void LoadsTheEditorialPagesAndTheCommercialServices()
        {
            Fascicolo fascicle = LoadSample();
            var editorial = new EditorialInfoLoader(Dam, fascicle);
            var commercial = new CommercialServicesLoader(Dam, fascicle);

            IntroductionPageInfo intro = editorial.GetIntroductionPageInfo();
            Assert.Equal("Introduzione", intro.Title);
            Assert.Equal(@"{\rtf1\ansi Benvenuti a bordo.\par}", intro.Text);
            Assert.Equal(Color.DarkRed.ToArgb(), intro.TitleColor.ToArgb());
            Assert.Equal(new[] { "R", "F", "E", "b", "x", "c", "s", ">", "I", "j" }, editorial.LoadSymbols().Select(s => s.Symbol).ToArray());
            Assert.Equal(2, editorial.LoadClubEurostar().Count);
            Assert.Equal(new[] { "1", "2" }, editorial.LoadTablesIndex().Select(t => t.TableNumber).ToArray());
            Assert.Equal("Avvisi ai viaggiatori", Assert.Single(editorial.GetAllUserPagePageInfo()).Title);

            Assert.Equal("Treni con cuccette", commercial.GetRpPageInfoByType(1m, 0m).Title);
            Assert.Equal("1901", Assert.Single(commercial.LoadRPCouchetteData(RPGroup.National)).TrainNumber);
            Assert.Equal("2210", Assert.Single(commercial.LoadRPGuaranteedTrains(RPGroup.HolyDay)).TrainNumber);
        }

        [Fact]
        public void TheWebLayoutFlagIsReadAndSetThroughOutputParameters()
        {
            Fascicolo fascicle = LoadSample();
            var editorial = new EditorialInfoLoader(Dam, fascicle);
            Dam.BeginTransaction();
            try
            {
                Assert.Equal(0, editorial.GetLayoutWeb());
                Assert.Equal(1, editorial.SetLayoutWeb());
                Assert.Equal(1, editorial.GetLayoutWeb());
            }
            finally
            {
                Dam.Rollback();
            }
        }

        [Fact]
        public void WritesTheHaConIndexesOfTheSampleFascicle()
        {
            Fascicolo fascicle = LoadSample();
            string folder = Path.Combine(Path.GetTempPath(), "hacon-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                HaConGenerator.GenerateTablesFileIndex(fascicle, folder);
                HaConGenerator.GenerateLocalitiesFileIndex(fascicle, folder);

                Assert.Equal(new[]
                {
                    "1_A|Milano - Brescia - Verona|Q1A.PDF",
                    "1_R|Verona - Brescia - Milano|Q1R.PDF",
                    "2_A|Verona - Vicenza - Padova - Venezia|Q2A.PDF",
                    "2_R|Venezia - Padova - Vicenza - Verona|Q2R.PDF"
                }, File.ReadAllLines(Path.Combine(folder, "tables.txt")));
                Assert.Equal(new[] { "Brescia", "Milano Centrale", "Padova", "Venezia Santa Lucia", "Verona Porta Nuova", "Vicenza" },
                    File.ReadAllLines(Path.Combine(folder, "bahnhof_tables.txt")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
