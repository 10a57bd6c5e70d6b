/*
 * Base for serializers that turn lists of DataRecord rows into lists of byte arrays and back; each
 * subclass picks the struct layout and the columns. Serialize(records) appends one byte array per
 * row to Data. Serialize() or Save then write Data as XML, while Load or DeSerialize(XmlDocument)
 * read byte arrays back for DeSerialize(data) to rebuild the rows. Strings, cultures, fonts, notes
 * and time values are not stored inline. They are stored as codes into tables held by the shared
 * FascicleSerializerContext, so writing and reading must see the same table contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

using Velberel.Utils.Serialization;
using Velberel.Data;

namespace Velberel.TrainTable.Data.Serialization
{
    public abstract class DataRecordSerializer : IDataRecordSerializable
    {
        /// <summary>
        /// Byte arrays for the rows. Serialize(records) only appends, so calling it twice on one
        /// instance keeps both batches, and Load replaces the whole list.
        /// </summary>
        protected List<byte[]> _data;
        protected FascicleSerializerContext _context;
        /// <summary>
        /// Element name used only by Save and Load. The XmlDocument overloads use GetElementName()
        /// instead, so a file written by Save is read back with Load.
        /// </summary>
        protected string _elementName = "DATA";

        public DataRecordSerializer(FascicleSerializerContext context)
        {
            _data = new List<byte[]>();
            _context = context;
        }

        public FascicleSerializerContext Context
        {
            get { return _context; }
        }

        public List<byte[]> Data
        {
            get { return _data; }
        }

        public abstract string GetElementName();
        public abstract void Serialize(List<DataRecord> records);
        /// <summary>
        /// Rebuilds rows from byte arrays by decoding through the context tables, so those tables
        /// must be filled before this runs.
        /// </summary>
        public abstract List<DataRecord> DeSerialize(List<byte[]> data);

        public virtual XmlDocument Serialize()
        {
            if (_data == null)
            {
                throw new Exception("data is null, must be serialize datarecord before save on file");
            }
            return SerializationHelper.XmlCustomSerialize(_data, GetElementName());
        }

        /// <summary>
        /// Returns the byte arrays without storing them in Data.
        /// </summary>
        public virtual List<byte[]> DeSerialize(XmlDocument xmlDoc)
        {
            return SerializationHelper.XMLCustomDeSerialize(xmlDoc, GetElementName());
        }

        public virtual void Save(string fileName)
        {
            if (_data == null)
            {
                throw new Exception("data is null, must be serialize datarecord before save on file");
            }
            SerializationHelper.XMLCustomSerialize(_data, fileName, _elementName);
        }

        public virtual void Load(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
            {
                throw new Exception(String.Format("file to deserialize {0} not exist", fileName));
            }
            _data = SerializationHelper.XMLCustomDeSerialize(fileName, _elementName);
        }

        /// <summary>
        /// Records the note text under its id in the context's NoteTable, skipping it when Contains
        /// finds an equal entry. Rows that share a note therefore add it once, and readers later
        /// fetch the text by id.
        /// </summary>
        protected void AddNoteToTable(int idNote, string text)
        {
            var newNote = new DataRecordStructure.NoteInfo()
            {
                idNote = idNote,
                text = text
            };

            if (!Context.NoteTable.Contains(newNote))
            {
                Context.NoteTable.Add(newNote);
            }
        }

        /// <summary>
        /// Adds a parameter entry, with the id bytes held as Base64 text, unless ParametersTable
        /// already contains an equal entry.
        /// </summary>
        protected void AddParameterToTable(byte[] puuid, string param, string paramValue)
        {
            var newParam = new DataRecordStructure.ParamInfo()
            {
                PUUID = Convert.ToBase64String(puuid),
                param = param,
                paramValue = paramValue
            };

            if (!Context.ParametersTable.Contains(newParam))
            {
                Context.ParametersTable.Add(newParam);
            }
        }

        #region Encode/Decode

        /// <summary>
        /// Convert.ToInt32 rounds a fractional decimal to the nearest integer, with ties going to
        /// even (2.5 gives 2, 3.5 gives 4). It throws OverflowException outside the Int32 range.
        /// </summary>
        protected int EncodeDecimalToInt32(decimal value)
        {
            return Convert.ToInt32(value);
        }

        protected decimal DecodeDecimalFromInt32(int value)
        {
            return Convert.ToDecimal(value);
        }

        /// <summary>
        /// Rounds the same way as EncodeDecimalToInt32, but throws for values outside -32768 to
        /// 32767.
        /// </summary>
        protected short EncodeDecimalToInt16(decimal value)
        {
            return Convert.ToInt16(value);
        }

        protected decimal DecodeDecimalFromInt16(short value)
        {
            return Convert.ToDecimal(value);
        }

        /// <summary>
        /// Null and DBNull both encode as 0, the same as a real zero. Other values go through their
        /// TypeConverter when it supports Byte, and through Convert.ToByte otherwise.
        /// </summary>
        protected byte EncodeByte(object obj)
        {
            if (obj == null || obj == DBNull.Value)
            {
                return 0;
            }
            TypeConverter converter = TypeDescriptor.GetConverter(obj);
            if (converter.CanConvertTo(typeof(Byte)))
            {
                return (byte)converter.ConvertTo(obj, typeof(Byte));
            }
            return Convert.ToByte(obj);
        }

        /// <summary>
        /// Null becomes '\0', which DecodeChar maps back to null. Convert.ToChar accepts only a
        /// string of exactly one character, so longer or empty text throws.
        /// </summary>
        protected char EncodeChar(string character)
        {
            if (character == null)
            {
                return '\0';
            }
            return Convert.ToChar(character);
        }

        protected string DecodeChar(char character)
        {
            if (character == '\0')
            {
                return null;
            }
            return Convert.ToString(character);
        }

        /// <summary>
        /// Returns the string's index in the shared StringTable, appending the string first if it
        /// is absent; null encodes as -1. With a table of "A","B", encoding "C" appends it and
        /// returns 2, and encoding "A" again returns 0.
        /// </summary>
        protected int EncodeString(string str)
        {
            if (str == null)
            {
                return -1;
            }

            if (Context.StringTable.Contains(str))
            {
                return Context.StringTable.IndexOf(str);
            }
            Context.StringTable.Add(str);
            return Context.StringTable.Count - 1;
        }

        protected string DecodeString(int code)
        {
            if (code == -1)
            {
                return null;
            }
            // The code is used directly as an index, so a code that does not fit the current
            // StringTable throws.
            return Context.StringTable[code];
        }

        /// <summary>
        /// Returns the first CultureTable key whose name matches case-insensitively. Null and names
        /// missing from the table both give 0, which DecodeCulture turns into null.
        /// </summary>
        protected byte EncodeCulture(string p)
        {
            if (p == null)
            {
                return 0;
            }
            else
            {
                foreach (var pair in Context.CultureTable)
                {
                    if (pair.Value.ToLower().Equals(p.ToLower()))
                    {
                        return pair.Key;
                    }
                }
            }
            return 0;
        }

        protected string DecodeCulture(byte c)
        {
            if (c == 0)
            {
                return null;
            }
            // An unknown code also yields null rather than an error.
            if (Context.CultureTable.Keys.Contains(c))
            {
                return Context.CultureTable[c];
            }
            return null;
        }

        /// <summary>
        /// Matches the same way as EncodeCulture, but against FontTable. An unmatched font is
        /// written as 0 and read back as null.
        /// </summary>
        protected byte EncodeFont(string p)
        {
            if (p == null)
            {
                return 0;
            }
            else
            {
                foreach (var pair in Context.FontTable)
                {
                    if (pair.Value.ToLower().Equals(p.ToLower()))
                    {
                        return pair.Key;
                    }
                }
            }
            return 0;
        }

        protected string DecodeFont(byte f)
        {
            if (f == 0)
            {
                return null;
            }
            if (Context.FontTable.Keys.Contains(f))
            {
                return Context.FontTable[f];
            }
            return null;
        }

        /// <summary>
        /// the value can be a time string of type 00.00 or a single-character value of the time value table.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected short EncodeTimeValue(string value)
        {
            // Text longer than one character is taken as hours.minutes, so "08.30" gives 8 * 60 +
            // 30 = 510 minutes. Text without a dot leaves time[1] missing and throws. The short
            // cast is unchecked by default, so totals above 32767 wrap.
            if (value.Length > 1)
            {
                string[] time = value.Split('.');
                return (short)(int.Parse(time[0]) * 60 + int.Parse(time[1]));
            }
            else
            {
                // A single character, or empty text, is looked up case-insensitively among the
                // TimeValueTable names.
                foreach (var pair in Context.TimeValueTable)
                {
                    if (pair.Value.ToLower().Equals(value.ToLower()))
                    {
                        return pair.Key;
                    }
                }
            }
            // Returned when no table entry matches. The value is negative, so DecodeTimeValue
            // sends it to the table instead of formatting it as minutes.
            return -32768;
        }

        protected string DecodeTimeValue(short time)
        {
            // Values of 0 or more are always read as minutes, so only negative TimeValueTable keys
            // can be recovered. For example, 510 splits into 8 and 30 and formats as "08.30".
            if (time >= 0)
            {
                int h = time / 60;
                int m = time % 60;
                return string.Format("{0:00}.{1:00}", h, m);
            }
            // Negative codes are read from TimeValueTable by key.
            return Context.TimeValueTable[time];
        }

        #endregion
    }
}
