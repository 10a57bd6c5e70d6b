/*
 * Packs each table note row into a DetailNoteInfo struct through the base class encode helpers and
 * appends its bytes to Data. The note text is not stored in the struct; it goes to the context's
 * note table, keyed by note id, through AddNoteToTable. Decoding unpacks each struct field by
 * field and finds the text again by that id, so the context's note table must hold every
 * referenced note before DeSerialize runs.
 */
using System;
using System.Collections.Generic;
using Velberel.Data;
using Velberel.TrainTable.Data.Serialization.Infos;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TableNoteSerializer : DataRecordSerializer
    {
        public TableNoteSerializer(FascicleSerializerContext context)
            : base(context)
        { }

		public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.DetailNoteInfo info;

            foreach (DataRecord record in records)
            {
                try
                {
                    info = new DataRecordStructure.DetailNoteInfo();
                    // The table id is kept in the shared idReference field as a 32-bit value and
                    // read back as a decimal by DecodeDecimalFromInt32.
                    info.idReference = EncodeDecimalToInt32(record.GetField<decimal>("IDTABLE"));
                    // PUUID bytes become Base64 text before string encoding; DeSerialize decodes
                    // the string and then the Base64, in reverse order.
                    info.puuid = EncodeString(Convert.ToBase64String((byte[])record["PUUID"]));
                    info.idNote = EncodeDecimalToInt32(record.GetField<decimal>("IDNOTE"));
                    info.culture = EncodeCulture((string)record["CULTURE"]);
                    info.symbol = EncodeChar(record.GetField<string>("SYMBOL"));
                    info.fontClass = EncodeFont(record.GetField<string>("FONTCLASS"));
                    // The text is registered under the encoded note id, the same id DeSerialize
                    // later passes to GetNote.
                    AddNoteToTable(info.idNote, (string)record["TEXTNOTE"]);
                    this.Data.Add(
                        SerializationHelper.SerializeStruct<DataRecordStructure.DetailNoteInfo>(info)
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
            DataRecord record;
            
			DataRecordStructure.DetailNoteInfo dinfo;
            DataRecordStructure.NoteInfo ninfo;

			foreach (byte[] item in data)
            {
                record = new DataRecord();
                dinfo = SerializationHelper.DeserializeStruct<DataRecordStructure.DetailNoteInfo>(item);
                record.Add("IDTABLE", DecodeDecimalFromInt32(dinfo.idReference));
                record.Add("PUUID", Convert.FromBase64String(DecodeString(dinfo.puuid)));
                record.Add("IDNOTE", DecodeDecimalFromInt32(dinfo.idNote));
                record.Add("CULTURE", DecodeCulture(dinfo.culture));
                record.Add("SYMBOL", DecodeChar(dinfo.symbol));
                record.Add("FONTCLASS", DecodeFont(dinfo.fontClass));
                // GetNote uses Single, so a note id missing from the context, or present more than
                // once, throws instead of leaving TEXTNOTE empty.
                ninfo = Context.GetNote(dinfo.idNote);
                record.Add("TEXTNOTE", ninfo.text);
                records.Add(record);
            }
            return records;
        }
		
        public override string GetElementName()
        {
            return "TABLENOTE";
        }
    }
}
