/*
 * Converts table rows to TableInfo byte arrays and back, storing TABLENAME and TABLENUMBER only as
 * indexes into the context's shared StringTable. Reading therefore needs the same string table
 * that was filled while writing. A null name or number is written as -1 and read back as null.
 */
using System;
using System.Collections.Generic;

using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class TableSerializer : DataRecordSerializer
    {
        public TableSerializer(FascicleSerializerContext context) : base(context) { }

        #region IDataRecordSerializable Members

        public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.TableInfo table;

            foreach (DataRecord row in records)
            {
                try
                {
                    table = new DataRecordStructure.TableInfo();
                    // Identical strings, across rows and across serializers sharing the context,
                    // get one StringTable index.
                    table.tableName = EncodeString(row.GetField<string>("TABLENAME"));
                    table.tableNumber = EncodeString(row.GetField<string>("TABLENUMBER"));
                    Data.Add(SerializationHelper.SerializeStruct(table));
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
            DataRecordStructure.TableInfo table;

            foreach (byte[] b in data)
            {
                record = new DataRecord();
                table = SerializationHelper.DeserializeStruct<DataRecordStructure.TableInfo>(b);
                // Each index is resolved against the current StringTable, so it must match the
                // table used when writing.
                record.Add("TABLENAME", DecodeString(table.tableName));
                record.Add("TABLENUMBER", DecodeString(table.tableNumber));
                records.Add(record);
            }
            return records;
        }

        public override string GetElementName()
        {
            return "TABLE";
        }

        #endregion
    }
}
