/*
 * Converts train rows to TrainInfo byte arrays and back. The train table id is kept as an Int32,
 * and the train number and name as indexes into the context's shared StringTable. A null number or
 * name is written as -1 and read back as null, and equal strings from any serializer using the
 * same context share one index.
 */
using System;
using System.Collections.Generic;

using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TrainSerializer : DataRecordSerializer
    {
        public TrainSerializer(FascicleSerializerContext context) : base(context) { }

        #region IDataRecordSerializable Members

        public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.TrainInfo train;

            foreach (DataRecord row in records)
            {
                try
                {
                    train = new DataRecordStructure.TrainInfo();
                    // The decimal id is rounded to the nearest Int32, with ties going to even, and
                    // overflow throws.
                    train.idTrainTable = EncodeDecimalToInt32(row.GetField<decimal>("IDTRAINTABLE"));
                    train.trainNumber = EncodeString(row.GetField<string>("TRAINNUMBER"));
                    train.trainName = EncodeString(row.GetField<string>("TRAINNAME"));
                    Data.Add(SerializationHelper.SerializeStruct(train));
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        public override List<DataRecord> DeSerialize(List<byte[]> data)
        {
            List<DataRecord> records = new List<DataRecord>();
            DataRecord record;
            DataRecordStructure.TrainInfo train;

            foreach (byte[] b in data)
            {
                try
                {
                    record = new DataRecord();
                    train = SerializationHelper.DeserializeStruct<DataRecordStructure.TrainInfo>(b);
                    record.Add("IDTRAINTABLE", DecodeDecimalFromInt32(train.idTrainTable));
                    // Indexes are looked up in the current StringTable, so it must be the table
                    // filled while writing, or one loaded to match it.
                    record.Add("TRAINNUMBER", DecodeString(train.trainNumber));
                    record.Add("TRAINNAME", DecodeString(train.trainName));
                    records.Add(record);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return records;
        }

        public override string GetElementName()
        {
            return "TRAIN";
        }

        #endregion
    }
}
