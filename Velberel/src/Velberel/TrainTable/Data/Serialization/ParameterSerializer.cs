/*
 * Writes parameter rows into the context's ParametersTable rather than into byte records, and Save
 * and Load move that whole table to and from an XML file. DeSerialize instead treats each byte
 * array as a packed ParamInfo and rebuilds the PUUID, PARAM and PARAMVALUE fields. Because
 * Serialize only ever adds to the shared table, calling it again keeps the earlier entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.Data;
using Velberel.Utils.Serialization;

namespace Velberel.TrainTable.Data.Serialization
{
    public class ParameterSerializer : DataRecordSerializer
    {
        public ParameterSerializer(FascicleSerializerContext context)
            : base(context)
        { }

		public override void Serialize(List<DataRecord> records)
        {
            DataRecordStructure.ParamInfo info;
            
            foreach (DataRecord record in records)
            {
                info = new DataRecordStructure.ParamInfo();
                // The raw PUUID bytes are kept as Base64 text so they fit a string field;
                // DeSerialize turns them back into bytes with FromBase64String.
                info.PUUID = Convert.ToBase64String((byte[])record["PUUID"]);
                info.param = record.GetField<string>("PARAM");
                info.paramValue = record.GetField<string>("PARAMVALUE");

                // puo' capitare di avere piu' volte lo stesso parametro senza valore,
                // questo evita di avere duplicati
                if (!Context.ParametersTable.Contains(info))
                {
                    Context.ParametersTable.Add(info);
                }
            }
        }
		
		public override List<DataRecord> DeSerialize(List<byte[]> data)
        {
            List<DataRecord> records = new List<DataRecord>();
            DataRecord record;
            
			DataRecordStructure.ParamInfo info;

			foreach (byte[] item in data)
            {
                record = new DataRecord();
                info = SerializationHelper.DeserializeStruct<DataRecordStructure.ParamInfo>(item);
                record.Add("PUUID", Convert.FromBase64String(info.PUUID));
                record.Add("PARAM", info.param);
                record.Add("PARAMVALUE", info.paramValue);
                records.Add(record);
            }
            return records;
        }

		public override void Save(string fileName)
		{
            SerializationHelper.XMLSerialize<List<DataRecordStructure.ParamInfo>>(Context.ParametersTable, fileName);      
		
		}

		public override void Load(string fileName)
		{
            // Replaces the shared table itself, so other users of the context see the loaded
            // parameters from then on.
            Context.ParametersTable = SerializationHelper.XMLDeSerialize<List<DataRecordStructure.ParamInfo>>(fileName);
		
		}
		
        public override string GetElementName()
        {
            return "PARAMS";
        }
    }
}
