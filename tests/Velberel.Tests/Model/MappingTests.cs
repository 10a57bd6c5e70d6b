using System.Collections.Generic;
using System.Drawing;
using Velberel.Data;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Mapper;
using Velberel.Utils.Fonts;
using Xunit;

namespace Velberel.Tests.Model
{
    [Collection("Session")]
    public class MappingTests
    {
        private static readonly byte[] TablePuuid = { 1, 1, 1, 1 };
        private static readonly byte[] TrainPuuid = { 2, 2, 2, 2 };
        private static readonly byte[] LocalityPuuid = { 3, 3, 3, 3 };

        internal static DataRecord Row(params object[] pairs)
        {
            DataRecord r = new DataRecord();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                r.Add((string)pairs[i], pairs[i + 1]);
            }
            return r;
        }

        private static GatewayResult Result(params DataRecord[] rows)
        {
            return new GatewayResult(new List<DataRecord>(rows));
        }

        private static DataRecord Param(byte[] puuid, string name, string value)
        {
            return Row("PUUID", puuid, "PARAM", name, "PARAMVALUE", value);
        }

        [Fact]
        public void MapsABoardWhoseEntitiesTheRendererActivates()
        {
            Fascicolo fascicle = new Fascicolo { Type = "TLN", AllTableFont = FontManager.Instance.GetFont("Arial", 2.2f, FontStyle.Italic) };
            Session.Instance.CurrentFascicle = fascicle;
            GatewayResult parameters = Result(
                Param(TablePuuid, "TitleFontColor", "#FF0000"),
                Param(TrainPuuid, "NumberFontColor", "#0000FF"),
                Param(LocalityPuuid, "FontSize", "2.5"));

            Quadro table = EntityHelper.FillSingleEntity<Quadro>(Result(Row("IDTABLE", 12m, "TABLENAME", "Verona - Brennero",
                "TABLENUMBER", "10", "PRINTNUMBER", "10", "DIRDESCRIPTION", "Return", "KM", "0", "PUUID", TablePuuid)), parameters);
            table.Fill(parameters,
                Result(Row("IDTRAINTABLE", 3m, "TRAINNUMBER", "2104", "BOLDFORMAT", "1", "PUUID", TrainPuuid)),
                Result(Row("IDTABLELOCALITY", 5m, "NAME", "Bolzano/Bozen", "PUUID", LocalityPuuid)),
                Result());

            Assert.Equal("Verona - Brennero", table.Name);
            Assert.Equal(TableDirection.Return, table.TableDirection);
            Assert.Equal("10_R", table.PDFTableName);
            Assert.False(table.ShowKm);
            Assert.Equal(Color.Red.ToArgb(), table.TitleColor.ToArgb());
            // Defaults of the renderer's entity loader, taken from the current fascicle
            Assert.Equal(fascicle.AllTableFont, table.OriginFont);

            TrenoQuadro train = Assert.Single(table.TrainTables);
            Assert.Equal("2104", train.NumTrain);
            Assert.True(train.BoldFormat);
            Assert.Equal(fascicle.AllTableFont, train.TrainNumberFont);
            Assert.Equal(Color.Blue.ToArgb(), train.TrainNumberFontColor.ToArgb());

            TrenoLocalita locality = Assert.Single(table.Localities);
            Assert.Equal("Bolzano/Bozen", locality.Name);
            Assert.Equal(2.5f, locality.LocalityFont.Size);
            Assert.Equal(FontStyle.Italic, locality.LocalityFont.Style);
        }

        [Fact]
        public void MapsAPageFromItsRowAndOnlyItsOwnParameters()
        {
            GatewayResult parameters = Result(
                Param(TablePuuid, "PageNumber", "7"),
                Param(TablePuuid, "ShowPageNumber", "0"),
                Param(TablePuuid, "PageNumberType", "Roman"),
                Param(TablePuuid, "TitleFontSize", "4"),
                Param(TablePuuid, "TitleFontStyle", "Bold"),
                Param(TablePuuid, "TitleColor", "#112233"),
                Param(TablePuuid, "BorderBand", "1"),
                Param(TablePuuid, "BorderBandSize", "2"),
                Param(TrainPuuid, "CenterVertical", "1"));

            ClubEurostarPageInfo page = EntityHelper.FillSingleEntity<ClubEurostarPageInfo>(
                Result(Row("IDFASCICLE", 4m, "CLUBEUROSTAR_TITLE", "Club Eurostar", "PUUID", TablePuuid)), parameters);

            Assert.Equal("Club Eurostar", page.Title);
            Assert.Equal(4m, page.IdFascicle);
            Assert.Equal(7, page.PageNumber);
            Assert.False(page.ShowPageNumber);
            Assert.Equal(PageNumberType.Roman, page.PageNumberType);
            Assert.Equal(4f, page.TitleFont.Size);
            Assert.Equal(FontStyle.Bold, page.TitleFont.Style);
            Assert.Equal(Color.FromArgb(0x11, 0x22, 0x33).ToArgb(), page.TitleColor.ToArgb());
            Assert.True(page.BorderStyle.ForAll);
            Assert.Equal(2f, page.BorderStyle.Size);
            // A parameter of another entity does not reach this one
            Assert.False(page.CenterVertical);
        }
    }
}
