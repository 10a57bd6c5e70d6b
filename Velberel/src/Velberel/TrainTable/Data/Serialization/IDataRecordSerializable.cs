/*
 * Contract for encoding a list of DataRecords and decoding byte-array records back into
 * DataRecords.
 */
using System.Collections.Generic;
using Velberel.Data;

namespace Velberel.TrainTable.Data.Serialization
{
    public interface IDataRecordSerializable
    {
        void Serialize(List<DataRecord> records);
		List<DataRecord> DeSerialize(List<byte[]> data);
	}
}
