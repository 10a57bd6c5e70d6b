using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Velberel.Data;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Data.Serialization.Factory;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Serialization;
using Velberel.Utils.Fonts;
using Xunit;

namespace Velberel.Tests.Model
{
    [Collection("Session")]
    public class FascicleSerializerTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fascicle-" + Guid.NewGuid().ToString("N"));

        public FascicleSerializerTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void WritesTheFascicleAndReadsItBackWithSharedFonts()
        {
            Fascicolo fascicle = new Fascicolo
            {
                Name = "Alta Velocità",
                Type = "AV",
                StartDate = new DateTime(2024, 12, 15),
                EndDate = new DateTime(2025, 6, 14),
                FascicleMargins = new Margins(5, 6, 7, 8),
                TableTitleFont = new Font("Arial", 3.1f, FontStyle.Bold)
            };
            fascicle.LocalitySymbols.Add(new Simbolo("a", new Font("Arial", 2f)));
            new FascicleSerializer(_dir).SerializeFascicle(fascicle);
            Assert.True(File.Exists(Path.Combine(_dir, FascicleSerializer.FASCICLE_FILENAME)));

            Fascicolo read = new FascicleSerializer(_dir).DeSerializeFascicle();

            Assert.Equal("Alta Velocità", read.Name);
            Assert.Equal("AV", read.Type);
            Assert.Equal(new DateTime(2025, 6, 14), read.EndDate);
            Assert.Equal(7, read.FascicleMargins.Top);
            Assert.Equal("a", read.LocalitySymbols[0].Symbol);
            Assert.Equal(FontManager.Instance.GetFont("Arial", 3.1f, FontStyle.Bold), read.TableTitleFont);
            Assert.Equal(FontManager.Instance.GetFont("Arial", 2f, FontStyle.Regular), read.LocalitySymbols[0].Font);
        }

        [Fact]
        public void ReadsABoardsTitleFromItsDataFile()
        {
            // GetTableTitle reads the folder of the settings, as the program does
            FascicleSerializerContext context = new FascicleSerializerContext();
            string board = "T" + Guid.NewGuid().ToString("N") + "_A";
            string[] files = { "noteTable.xml", "localityTable.xml", "stringTable.xml", "tableFinder.xml", board + "_data.xml" };
            SerializerFactory factory = new SerializerFactory(context);
            factory.PrepareMasterXML();
            DataRecord row = new DataRecord();
            row.Add("TABLENAME", "Verona - Brennero");
            row.Add("TABLENUMBER", "10");
            factory.SerializeInMasterXML(SerializerType.Table, new List<DataRecord> { row });
            factory.SaveMasterXML(context.GetFullFilePathForSerialize(files[4]));
            Velberel.Utils.Serialization.SerializationHelper.XMLSerialize(context.NoteTable, context.GetFullFilePathForSerialize(files[0]));
            Velberel.Utils.Serialization.SerializationHelper.XMLSerialize(context.LocalityTable, context.GetFullFilePathForSerialize(files[1]));
            Velberel.Utils.Serialization.SerializationHelper.XMLSerialize(context.StringTable, context.GetFullFilePathForSerialize(files[2]));
            Velberel.Utils.Serialization.SerializationHelper.XMLSerialize(context.TableFinderInfoTable, context.GetFullFilePathForSerialize(files[3]));
            try
            {
                Assert.Equal("Verona - Brennero", new FascicleSerializer().GetTableTitle(board));
            }
            finally
            {
                foreach (string file in files)
                {
                    File.Delete(context.GetFullFilePathForSerialize(file));
                }
            }
        }
    }
}
