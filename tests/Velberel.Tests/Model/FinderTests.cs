using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FascicleRenderer.Infos;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Data.Serialization.DataRecordStructure;
using Velberel.TrainTable.Data.Serialization.Infos;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Finder;
using Velberel.TrainTable.Model.Serialization;
using Xunit;

namespace Velberel.Tests.Model
{
    public class FinderTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "finder-" + Guid.NewGuid().ToString("N"));

        public FinderTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static TableFinderInfo Board(string number, string direction, string name, params string[] localities)
        {
            return new TableFinderInfo { TableNumber = number, TableDirection = direction, TableName = name, ExportDate = DateTime.Today, Localities = localities };
        }

        /// <summary>
        /// Writes the CD data the way the export closes it (tables and zip) and opens a finder on the zip.
        /// </summary>
        private TableFinder WriteAndOpen()
        {
            FascicleSerializer writer = new FascicleSerializer(_dir);
            writer.Context.ZipFileName = "cd.zip";
            string[] names = { "Verona Porta Nuova", "Trento", "Bolzano/Bozen", "Brennero/Brenner", "Merano/Meran", "Bologna Centrale" };
            for (int i = 0; i < names.Length; i++)
            {
                writer.Context.LocalityTable.Add(new LocalityInfo { idLocality = i + 1, Name = names[i], odName = names[i], traffic = '1' });
            }
            writer.Context.TableFinderInfoTable.Add(Board("10", "R", "Brennero - Verona", "Brennero/Brenner", "Bolzano/Bozen", "Trento", "Verona Porta Nuova"));
            writer.Context.TableFinderInfoTable.Add(Board("100", "A", "Bologna - Verona", "Bologna Centrale", "Verona Porta Nuova"));
            writer.Context.TableFinderInfoTable.Add(Board("10", "A", "Verona - Brennero", "Verona Porta Nuova", "Trento", "Bolzano/Bozen", "Brennero/Brenner"));
            writer.Context.TableFinderInfoTable.Add(Board("9", "A", "Bolzano - Merano", "Bolzano/Bozen", "Merano/Meran"));
            writer.CloseSerializer();

            return new TableFinder(new FascicleSerializerContext { Folder = _dir, ZipFileName = "cd.zip" });
        }

        [Fact]
        public void FindsBoardsByStationNumberAndDirectionAndSuggestsStations()
        {
            TableFinder finder = WriteAndOpen();

            Assert.Equal(new[] { "9_A", "10_A", "10_R", "100_A" }, finder.FindAll().Select(x => x.TableNumberAndDirection));

            // Two stations: each narrows the boards found for the one before; "bolzano" matches by substring
            Assert.Equal(new[] { "10_A", "10_R" }, finder.FindByLocalities("trento", "bolzano").Select(x => x.TableNumberAndDirection));
            // A station no name holds is searched word by word
            Assert.Equal(new[] { "9_A" }, finder.FindByLocalities("Meran Stadt").Select(x => x.TableNumberAndDirection));

            // "10" finds its two directions, not board 100
            Assert.Equal(new[] { "10_A", "10_R" }, finder.FindByTableNumber("10").Select(x => x.TableNumberAndDirection));
            Assert.Equal("Brennero - Verona", finder.FindByTableNumber("10", "r").TableName);
            Assert.Null(finder.FindByTableNumber("9", "R"));

            // Names that start with the word come first, then those that hold it
            Assert.Equal(new[] { "Trento", "Bologna Centrale" }, finder.SuggestLocalities("TR"));
            Assert.Equal(new[] { "Bologna Centrale", "Bolzano/Bozen", "Trento" }, finder.SuggestLocalities(new List<string> { "bo", "tren" }));
            Assert.Equal(6, finder.SuggestLocalities().Count);
            Assert.True(finder.ExistlLocalityName("TRENTO"));
            Assert.False(finder.ExistLocalityNamePart("Trento"));
            Assert.True(finder.ExistLocalityNamePart("bo"));
        }

        private static TrenoQuadro Train(string number, params string[] times)
        {
            return new TrenoQuadro { NumTrain = number, TrainTimes = times.Select(t => new Orario { Value = t }).ToList() };
        }

        private static TrainTableFinder BoardOfTwoPages()
        {
            Quadro table = new Quadro();
            table.Localities.AddRange(new[] { "Verona Porta Nuova", "Trento", "Bolzano" }.Select(n => new TrenoLocalita { Name = n }));
            table.TrainTables.Add(Train("2104", "07.30", "08.25", "09.00"));
            table.TrainTables.Add(Train("10", "05.40", "06.35", "07.10"));
            table.TrainTables.Add(Train("2104", "16.30", "17.25", "18.00"));
            table.TrainTables.Add(Train("33", "21.15", "|", "22.40"));
            table.TrainTables.Add(Train("9", "12.00", "12.55", "13.30"));

            TableRendererInfo info = new TableRendererInfo { Pages = 2 };
            info.PageInfo.Add(new PageRendererInfo { Page = 1, TrainColumnWidth = new float[2] });
            info.PageInfo.Add(new PageRendererInfo { Page = 2, TrainColumnWidth = new float[3] });
            return new TrainTableFinder(info, table);
        }

        [Fact]
        public void FindsTheTrainsPageAndTheNextTrainAtAStation()
        {
            TrainTableFinder finder = BoardOfTwoPages();

            Assert.Equal(new[] { "9", "10", "33", "2104", "2104 corsa 2" }, finder.GetTrainList());
            Assert.Equal(0, finder.SearchTrain("10").Value.Key);
            KeyValuePair<int, TrenoQuadro> second = finder.SearchTrain("2104 corsa 2").Value;
            Assert.Equal(1, second.Key);
            Assert.Equal("16.30", second.Value.TrainTimes[0].Value);
            Assert.Null(finder.SearchTrain("2105"));

            bool nextDay;
            var found = finder.SearchTrainTime("bolzano", "10:00", out nextDay).Value;
            Assert.Equal(2, found.Key);
            Assert.Equal("9", found.Value.Value.NumTrain);
            Assert.Equal(1, found.Value.Key);
            Assert.False(nextDay);

            // The passing train at Trento ("|") is no time: after 21:00 nothing leaves Trento that day
            found = finder.SearchTrainTime("Trento", "21:00", out nextDay).Value;
            Assert.True(nextDay);
            Assert.Equal("10", found.Value.Value.NumTrain);
            Assert.Equal(0, found.Value.Key);

            Assert.Null(finder.SearchTrainTime("Merano", "08:00", out nextDay));
        }

        [Fact]
        public void TheNextTrainAtAStationIsTheRunThatLeavesThenOnItsOwnPage()
        {
            bool nextDay;
            var found = BoardOfTwoPages().SearchTrainTime("Verona Porta Nuova", "16:00", out nextDay).Value;

            // "2104" runs twice: the second run, on page 2, leaves Verona at 16.30
            Assert.Equal(1, found.Value.Key);
            Assert.Equal("16.30", found.Value.Value.TrainTimes[0].Value);
        }
    }
}
