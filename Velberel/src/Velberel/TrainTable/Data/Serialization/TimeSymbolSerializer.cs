/*
 * Converts symbol rows for train times to TimeSymbolInfo byte arrays and back, keeping the time
 * id, one symbol character and a font code. The font name goes through the context's FontTable by
 * case-insensitive match. An unknown or null font is written as 0 and read back as null, and a
 * null symbol round-trips through '\0'.
 */
using System;
using System.Collections.Generic;

using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TimeSymbolSerializer : DataRecordSerializer
    {
        public TimeSymbolSerializer(FascicleSerializerContext context) : base(context) { }

        #region IDataRecordSerializable Members

        public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.TimeSymbolInfo symbol;
            foreach (DataRecord row in records)
            {
                try
                {
                    symbol = new DataRecordStructure.TimeSymbolInfo();
                    // Rounded to the nearest Int32, with ties going to even; values outside that
                    // range throw.
                    symbol.idTrainTime = EncodeDecimalToInt32(row.GetField<decimal>("IDTRAINTIME"));
                    symbol.symbol = EncodeChar(row.GetField<string>("SYMBOL"));
                    symbol.fontClass = EncodeFont(row.GetField<string>("FONTCLASS"));
                    Data.Add(SerializationHelper.SerializeStruct(symbol));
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
            DataRecordStructure.TimeSymbolInfo symbol;
            DataRecord record;

            foreach (byte[] b in data)
            {
                symbol = SerializationHelper.DeserializeStruct<DataRecordStructure.TimeSymbolInfo>(b);
                record = new DataRecord();
                record.Add("IDTRAINTIME", DecodeDecimalFromInt32(symbol.idTrainTime));
                record.Add("SYMBOL", DecodeChar(symbol.symbol));
                // Returns the table's spelling of the font, which may differ in case from what was
                // written.
                record.Add("FONTCLASS", DecodeFont(symbol.fontClass));
                records.Add(record);
            }
            return records;
        }

        public override string GetElementName()
        {
            return "TIMESYMBOL";
        }

        #endregion
    }
}
