/*
 * Converts train time rows to TimeInfo byte arrays and back, keeping the time id, the train table
 * id and one short time code. TIMEVALUE text is stored either as minutes since 00.00 or as a
 * TimeValueTable code. It is read back in padded hh.mm form, so "9.5" is written as 9 * 60 + 5 =
 * 545 and returns as "09.05".
 */
using System;
using System.Collections.Generic;

using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TimeSerializer : DataRecordSerializer
    {
        public TimeSerializer(FascicleSerializerContext context) : base(context) { }

        #region IDataRecordSerializable Members

        public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.TimeInfo time;
            foreach (DataRecord row in records)
            {
                try
                {
                    time = new DataRecordStructure.TimeInfo();
                    time.idTrainTime = EncodeDecimalToInt32(row.GetField<decimal>("IDTRAINTIME"));
                    time.idTrainTable = EncodeDecimalToInt32(row.GetField<decimal>("IDTRAINTABLE"));
                    // TIMEVALUE is cast straight to string, so the column must hold text. A
                    // one-character value not found in TimeValueTable is stored as -32768.
                    time.time = EncodeTimeValue((string)row["TIMEVALUE"]);
                    Data.Add(SerializationHelper.SerializeStruct<DataRecordStructure.TimeInfo>(time));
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
            DataRecordStructure.TimeInfo time;
            DataRecord record;

            foreach (byte[] b in data)
            {
                try
                {
                    time = SerializationHelper.DeserializeStruct<DataRecordStructure.TimeInfo>(b);
                    record = new DataRecord();
                    record.Add("IDTRAINTIME", DecodeDecimalFromInt32(time.idTrainTime));
                    record.Add("IDTRAINTABLE", DecodeDecimalFromInt32(time.idTrainTable));
                    // Values of 0 or more come back as zero-padded hh.mm text, while negative
                    // values are looked up in TimeValueTable.
                    record.Add("TIMEVALUE", DecodeTimeValue(time.time));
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
            return "TIME";
        }

        #endregion
    }
}
