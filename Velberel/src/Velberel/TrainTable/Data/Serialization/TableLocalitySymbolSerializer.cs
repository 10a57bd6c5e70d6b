/*
 * Converts symbol rows for table localities to DetailSymbolInfo byte arrays and back, keeping the
 * table-locality id, one symbol character and a font code. The row's IDTABLELOCALITY goes into the
 * struct's idReference field. The font name goes through the context's FontTable, so a font name
 * missing from that table is written as 0 and comes back as null.
 */
using System;
using System.Collections.Generic;

using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TableLocalitySymbolSerializer : DataRecordSerializer
    {
        public TableLocalitySymbolSerializer(FascicleSerializerContext context) : base(context) { }

        #region IDataRecordSerializable Members

        public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.DetailSymbolInfo symbol;

            foreach (DataRecord row in records)
            {
                try
                {
                    symbol = new DataRecordStructure.DetailSymbolInfo();
                    symbol.idReference = EncodeDecimalToInt32(row.GetField<decimal>("IDTABLELOCALITY"));
                    // SYMBOL must be null or a single character; a null symbol round-trips through
                    // '\0'.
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
            DataRecordStructure.DetailSymbolInfo symbol;
            DataRecord record;

            foreach (byte[] b in data)
            {
                // Rows come back in the same order as the byte arrays.
                symbol = SerializationHelper.DeserializeStruct<DataRecordStructure.DetailSymbolInfo>(b);
                record = new DataRecord();
                record.Add("IDTABLELOCALITY", DecodeDecimalFromInt32(symbol.idReference));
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
            return "TABLELOCALITYSYMBOL";
        }

        #endregion
    }
}
