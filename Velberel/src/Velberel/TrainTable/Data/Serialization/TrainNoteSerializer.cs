/*
 * Converts notes attached to trains into DetailNoteInfo byte arrays and back. It uses the same
 * codes as the time notes, but is keyed by IDTRAINTABLE, which goes into the idReference field.
 * Culture and font names become table codes, PUUID bytes become a Base64 string held in
 * StringTable, and the note text is kept once in the context's NoteTable under its id. Reading
 * reverses each step and fills TEXTNOTE from GetNote, so the string and note tables must hold what
 * was written.
 */
using System;
using System.Collections.Generic;

using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TrainNoteSerializer : DataRecordSerializer
    {
        public TrainNoteSerializer(FascicleSerializerContext context) : base(context) { }

        #region IDataRecordSerializable Members

        public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.DetailNoteInfo trainNote;
            foreach (DataRecord row in records)
            {
                try
                {
                    trainNote = new DataRecordStructure.DetailNoteInfo();
                    trainNote.idReference = EncodeDecimalToInt32(row.GetField<decimal>("IDTRAINTABLE"));
                    trainNote.puuid = EncodeString(Convert.ToBase64String((byte[])row["PUUID"]));
                    trainNote.idNote = EncodeDecimalToInt32(row.GetField<decimal>("IDNOTE"));
                    // A culture name not found in CultureTable is written as 0 and read back as
                    // null.
                    trainNote.culture = EncodeCulture((string)row["CULTURE"]);
                    trainNote.symbol = EncodeChar(row.GetField<string>("SYMBOL"));
                    trainNote.fontClass = EncodeFont(row.GetField<string>("FONTCLASS"));

                    // Only the note id travels in the struct; the text goes to NoteTable once for
                    // each distinct id and text pair.
                    AddNoteToTable(trainNote.idNote, (string)row["TEXTNOTE"]);

                    Data.Add(SerializationHelper.SerializeStruct(trainNote));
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
            DataRecordStructure.DetailNoteInfo trainNote;
            DataRecord record;
            DataRecordStructure.NoteInfo note;

            foreach (byte[] b in data)
            {
                trainNote = SerializationHelper.DeserializeStruct<DataRecordStructure.DetailNoteInfo>(b);
                record = new DataRecord();
                record.Add("IDTRAINTABLE", DecodeDecimalFromInt32(trainNote.idReference));
                record.Add("IDNOTE", DecodeDecimalFromInt32(trainNote.idNote));
                record.Add("CULTURE", DecodeCulture(trainNote.culture));
                // Fetches the Base64 string by index and turns it back into the original PUUID
                // bytes.
                record.Add("PUUID", Convert.FromBase64String(DecodeString(trainNote.puuid)));

                record.Add("SYMBOL", DecodeChar(trainNote.symbol));
                record.Add("FONTCLASS", DecodeFont(trainNote.fontClass));
                // GetNote must find this id, because its text is read immediately.
                note = Context.GetNote(trainNote.idNote);
                record.Add("TEXTNOTE", note.text);
                records.Add(record);
            }

            return records;
        }

        public override string GetElementName()
        {
            return "TRAINNOTE";
        }

        #endregion
    }
}
