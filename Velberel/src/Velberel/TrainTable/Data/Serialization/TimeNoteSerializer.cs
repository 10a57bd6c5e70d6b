/*
 * Converts notes attached to train times into TimeNoteInfo byte arrays and back. Each row keeps
 * its ids, culture, symbol and font as codes. The PUUID bytes become Base64 text stored as a
 * StringTable index, and the note text is placed in the context's NoteTable under IDNOTE. Reading
 * rebuilds the PUUID bytes from that string and fetches the text with GetNote, so the string and
 * note tables must be filled before DeSerialize runs.
 */
using System;
using System.Collections.Generic;

using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TimeNoteSerializer : DataRecordSerializer
    {
        public TimeNoteSerializer(FascicleSerializerContext context) : base(context) { }

        #region IDataRecordSerializable Members

        public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.TimeNoteInfo timeNote;
            foreach (DataRecord row in records)
            {
                try
                {
                    timeNote = new DataRecordStructure.TimeNoteInfo();
                    // The IDTRAINTIME column is written into the struct field idTrainTable and
                    // read back from it as IDTRAINTIME.
                    timeNote.idTrainTable = EncodeDecimalToInt32(row.GetField<decimal>("IDTRAINTIME"));
                    // Base64 text is never null, so this index is never -1 for a stored row.
                    timeNote.puuid = EncodeString(Convert.ToBase64String((byte[])row["PUUID"]));
                    timeNote.idNote = EncodeDecimalToInt32(row.GetField<decimal>("IDNOTE"));
                    timeNote.culture = EncodeCulture((string)row["CULTURE"]);
                    timeNote.symbol = EncodeChar(row.GetField<string>("SYMBOL"));
                    timeNote.fontClass = EncodeFont(row.GetField<string>("FONTCLASS"));

                    // The text itself is not in the struct; it goes to NoteTable keyed by the note
                    // id, so rows with the same id and text add a single entry.
                    AddNoteToTable(timeNote.idNote, (string)row["TEXTNOTE"]);

                    Data.Add(SerializationHelper.SerializeStruct(timeNote));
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
            DataRecordStructure.TimeNoteInfo timeNote;
            DataRecord record;
            DataRecordStructure.NoteInfo note;

            foreach (byte[] b in data)
            {
                timeNote = SerializationHelper.DeserializeStruct<DataRecordStructure.TimeNoteInfo>(b);
                record = new DataRecord();
                record.Add("IDTRAINTIME", DecodeDecimalFromInt32(timeNote.idTrainTable));
                record.Add("IDNOTE", DecodeDecimalFromInt32(timeNote.idNote));
                record.Add("CULTURE", DecodeCulture(timeNote.culture));
                // Fetches the Base64 string by index and turns it back into the original PUUID
                // bytes.
                record.Add("PUUID", Convert.FromBase64String(DecodeString(timeNote.puuid)));

                record.Add("SYMBOL", DecodeChar(timeNote.symbol));
                record.Add("FONTCLASS", DecodeFont(timeNote.fontClass));
                // GetNote must find this id, because its text is read immediately.
                note = Context.GetNote(timeNote.idNote);
                record.Add("TEXTNOTE", note.text);

                records.Add(record);
            }

            return records;
        }

        public override string GetElementName()
        {
            return "TIMENOTE";
        }

        #endregion
    }
}
