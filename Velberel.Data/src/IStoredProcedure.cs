/*
 * A named procedure call whose parameters accumulate in order and go with every execution until
 * ClearParameters. Results arrive as a row count, a return value or rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Velberel.Data
{
    public interface IStoredProcedure
    {
        string Name { get; set; }
        ArrayList Parameters { get; }

        int ExecuteNonQuery();
        object ExecuteScalar(IDataParameter retParameter);

        List<DataRecord> Execute();
        List<DataRecord> Execute(string cursorName);

        void AddParameter(IDataParameter parameter);
        void AddParameter(IDataParameter[] parameters);

        void ClearParameters();
    }
}
