/*
 * Converts table-locality rows to TableLocalityInfo byte arrays and back. Writing keeps the row
 * id, the AP symbol character and the locality id. Reading swaps the locality id for the
 * locality's NAME, fetched from the context, so the returned rows have IDTABLELOCALITY, APSYMBOL
 * and NAME but no IDLOCALITY.
 */
using System;
using System.Collections.Generic;

using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TableLocalitySerializer : DataRecordSerializer
    {
        public TableLocalitySerializer(FascicleSerializerContext context) : base(context) { }

        #region IDataRecordSerializable Members

        public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.TableLocalityInfo tableLocality;
            foreach (DataRecord row in records)
            {
                try
                {
                    tableLocality = new DataRecordStructure.TableLocalityInfo();
                    // Decimal ids are rounded to Int32, and values outside that range throw.
                    tableLocality.idTableLocality = EncodeDecimalToInt32(row.GetField<decimal>("IDTABLELOCALITY"));
                    // A null APSYMBOL is stored as '\0' and read back as null.
                    tableLocality.apSymbol = EncodeChar(row.GetField<string>("APSYMBOL"));
                    tableLocality.idlocality = EncodeDecimalToInt32(row.GetField<decimal>("IDLOCALITY"));
                    Data.Add(SerializationHelper.SerializeStruct(tableLocality));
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
            DataRecordStructure.TableLocalityInfo tableLocality;
            DataRecordStructure.LocalityInfo locality;

            foreach (byte[] b in data)
            {
                record = new DataRecord();
                tableLocality = SerializationHelper.DeserializeStruct<DataRecordStructure.TableLocalityInfo>(b);
                record.Add("IDTABLELOCALITY", DecodeDecimalFromInt32(tableLocality.idTableLocality));
                record.Add("APSYMBOL", DecodeChar(tableLocality.apSymbol));

                // GetLocality must find this id, because its Name is read straight away; the
                // context's localities must be loaded before reading.
                locality = Context.GetLocality(tableLocality.idlocality);
                record.Add("NAME", locality.Name);
                records.Add(record);
            }
            return records;
        }

        public override string GetElementName()
        {
            // Names the XML element used by the XmlDocument overloads.
            return "TABLELOCALITY";
        }

        #endregion
    }
}
