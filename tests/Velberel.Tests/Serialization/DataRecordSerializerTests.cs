using System;
using System.Collections.Generic;
using System.IO;
using Velberel.Data;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Data.Serialization.Factory;
using Xunit;

namespace Velberel.Tests.Serialization
{
    public class DataRecordSerializerTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ser-" + Guid.NewGuid().ToString("N"));

        public DataRecordSerializerTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static DataRecord Row(params object[] pairs)
        {
            DataRecord r = new DataRecord();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                r.Add((string)pairs[i], pairs[i + 1]);
            }
            return r;
        }

        [Fact]
        public void WritesABoardAndReadsItBackThroughTheContextFolder()
        {
            FascicleSerializerContext writeContext = new FascicleSerializerContext { Folder = _dir, ZipFileName = null };
            SerializerFactory writer = new SerializerFactory(writeContext);
            writer.PrepareMasterXML();
            writer.SerializeInMasterXML(SerializerType.Time, new List<DataRecord>
            {
                Row("IDTRAINTIME", 7m, "IDTRAINTABLE", 3m, "TIMEVALUE", "08.15"),
                Row("IDTRAINTIME", 8m, "IDTRAINTABLE", 3m, "TIMEVALUE", "·")
            });
            writer.SerializeInMasterXML(SerializerType.Train, new List<DataRecord>
            {
                Row("IDTRAINTABLE", 3m, "TRAINNUMBER", "2104", "TRAINNAME", "Freccia")
            });
            writer.SerializeInMasterXML(SerializerType.TrainNote, new List<DataRecord>
            {
                Row("IDTRAINTABLE", 3m, "PUUID", new byte[] { 1, 2, 3 }, "IDNOTE", 11m, "CULTURE", "de-DE",
                    "SYMBOL", "ä", "FONTCLASS", "infotra2", "TEXTNOTE", "Nur werktags")
            });
            writer.SaveMasterXML(Path.Combine(_dir, "12_A_data.xml"));

            FascicleSerializerContext readContext = new FascicleSerializerContext { Folder = _dir, ZipFileName = null };
            readContext.StringTable = writeContext.StringTable;
            readContext.NoteTable = writeContext.NoteTable;
            SerializerFactory reader = new SerializerFactory(readContext);
            reader.LoadMasterXML(readContext.GetStreamForDeserialize("12_A_data.xml"));

            List<DataRecord> times = reader.DeSerializeFromMasterXML(SerializerType.Time);
            Assert.Equal(2, times.Count);
            Assert.Equal("08.15", times[0]["TIMEVALUE"]);
            Assert.Equal("·", times[1]["TIMEVALUE"]);
            Assert.Equal(3m, times[1]["IDTRAINTABLE"]);

            DataRecord train = Assert.Single(reader.DeSerializeFromMasterXML(SerializerType.Train));
            Assert.Equal("2104", train["TRAINNUMBER"]);
            Assert.Equal("Freccia", train["TRAINNAME"]);

            DataRecord note = Assert.Single(reader.DeSerializeFromMasterXML(SerializerType.TrainNote));
            Assert.Equal(new byte[] { 1, 2, 3 }, note["PUUID"]);
            Assert.Equal("de-DE", note["CULTURE"]);
            Assert.Equal("ä", note["SYMBOL"]);
            Assert.Equal("infotra2", note["FONTCLASS"]);
            Assert.Equal("Nur werktags", note["TEXTNOTE"]);

            Assert.Empty(reader.DeSerializeFromMasterXML(SerializerType.TimeNote));
        }

        [Fact]
        public void AnUnknownFontClassOrCultureComesBackEmpty()
        {
            FascicleSerializerContext context = new FascicleSerializerContext { Folder = _dir, ZipFileName = null };
            SerializerFactory factory = new SerializerFactory(context);
            DataRecordSerializer serializer = factory.Serialize(SerializerType.TimeSymbol, new List<DataRecord>
            {
                Row("IDTRAINTIME", 5m, "SYMBOL", "x", "FONTCLASS", "Wingdings")
            });

            DataRecord symbol = Assert.Single(factory.DeSerialize(SerializerType.TimeSymbol, serializer.Data));
            Assert.Equal("x", symbol["SYMBOL"]);
            Assert.Null(symbol["FONTCLASS"]);
        }
    }
}
