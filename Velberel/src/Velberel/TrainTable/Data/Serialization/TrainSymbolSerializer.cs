/*
 * Packs each train symbol row, made of a train table id, symbol character, font class and a
 * running number, into a DetailSymbolInfo struct and appends its bytes to Data. DeSerialize
 * unpacks each struct and rebuilds the same four fields with the matching decode helpers. Unlike
 * the note serializer, nothing here reads from or adds to the context's tables.
 */
using System;
using System.Collections.Generic;
using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TrainSymbolSerializer : DataRecordSerializer
    {
        public TrainSymbolSerializer(FascicleSerializerContext context)
            : base(context)
        { }

		public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.DetailSymbolInfo info;
            
            foreach (DataRecord record in records)
            {
                try
                {
                    info = new DataRecordStructure.DetailSymbolInfo();
                    // IDTRAINTABLE goes into the shared idReference field as a 32-bit value.
                    info.idReference = EncodeDecimalToInt32(record.GetField<decimal>("IDTRAINTABLE"));
                    info.symbol = EncodeChar(record.GetField<string>("SYMBOL"));
                    info.fontClass = EncodeFont(record.GetField<string>("FONTCLASS"));
                    // INCREMENTAL is kept in a 16-bit field, unlike the 32-bit id, so it is read
                    // back with the Int16 decoder.
                    info.incremental = EncodeDecimalToInt16(record.GetField<decimal>("INCREMENTAL"));
                    this.Data.Add(
                        SerializationHelper.SerializeStruct<DataRecordStructure.DetailSymbolInfo>(info)
                        );
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }
		
		public override List<Velberel.Data.DataRecord> DeSerialize(List<byte[]> data)
        {
            List<DataRecord> records = new List<DataRecord>();
            
			DataRecordStructure.DetailSymbolInfo sinfo;
            DataRecord record;

			foreach (byte[] item in data)
            {
                // Each byte array must hold one DetailSymbolInfo exactly as SerializeStruct wrote
                // it; the fields are then decoded into a new record under the same names Serialize
                // read them from.
                sinfo = SerializationHelper.DeserializeStruct<DataRecordStructure.DetailSymbolInfo>(item);
                record = new DataRecord();
                record.Add("IDTRAINTABLE", DecodeDecimalFromInt32(sinfo.idReference));
                record.Add("SYMBOL", DecodeChar(sinfo.symbol));
                record.Add("FONTCLASS", DecodeFont(sinfo.fontClass));
                record.Add("INCREMENTAL", DecodeDecimalFromInt16(sinfo.incremental));
                records.Add(record);
            }
            return records;
        }
		
        public override string GetElementName()
        {
            return "TRAINSYMBOL";
        }
    }
}
