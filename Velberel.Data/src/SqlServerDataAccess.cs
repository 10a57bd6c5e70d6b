/*
 * SQL Server counterpart of the Oracle access class, built on System.Data.SqlClient with the same
 * behavior. Connections are created but not opened. A SqlException from any step becomes a plain
 * Exception holding only the message, after the partly built object is disposed.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Velberel.Data
{
    public class SqlServerDataAccess : IDataAccess
    {
        #region IDataAccess Members

        public IDbConnection CreateConnection()
        {
            return new SqlConnection();
        }

        public IDbConnection CreateConnection(string cnString)
        {
            IDbConnection connection = null;
            try
            {
                connection = CreateConnection();
                // A string built by DataAccessManager.Connect(sid, userId, password) uses the Data
                // Source, User Id and Password keys, which SqlConnection also accepts.
                connection.ConnectionString = cnString;
            }
            catch (SqlException e)
            {
                DisposeConnection(connection);
                throw new Exception(e.Message);
            }
            return connection;
        }

        public void DisposeConnection(IDbConnection cn)
        {
            if (cn != null)
            {
                cn.Dispose();
                cn = null;
            }
        }

        public IDbCommand CreateCommand()
        {
            return new SqlCommand();
        }

        public IDbCommand CreateCommand(string cmdText)
        {
            return new SqlCommand(cmdText);
        }

        public IDbCommand CreateCommand(string cmdText, IDbConnection cn)
        {
            IDbCommand dbCmd = null;
            try
            {
                dbCmd = CreateCommand(cmdText);
                // A connection from another provider throws InvalidCastException, which escapes
                // the SqlException handler unchanged.
                dbCmd.Connection = (SqlConnection) cn;
            }
            catch (SqlException e)
            {
                DisposeCommand(dbCmd);
                throw new Exception(e.Message);
            }
            return dbCmd;
        }

        public IDbCommand CreateCommand(string cmdText, IDbConnection cn,
            IDbTransaction trans)
        {
            IDbCommand dbCmd = null;
            try
            {
                dbCmd = CreateCommand(cmdText, (SqlConnection) cn);
                // SqlClient refuses to run a command on a connection with a pending transaction
                // unless the command carries that transaction. The manager's current transaction
                // must therefore reach this point.
                if (trans != null)
                {
                    dbCmd.Transaction = ((SqlTransaction) trans);
                }
            }
            catch (SqlException e)
            {
                DisposeCommand(dbCmd);
                throw new Exception(e.Message);
            }
            return dbCmd;
        }

        public void DisposeCommand(IDbCommand dbCmd)
        {
            if (dbCmd != null)
            {
                dbCmd.Dispose();
                dbCmd = null;
            }
        }

        public IDataReader CreateDataReader(IDbCommand dbCmd)
        {
            IDataReader dbRdr = null;
            try
            {
                // The caller must close the reader before running another command on the same
                // connection, unless multiple active result sets are enabled.
                dbRdr = dbCmd.ExecuteReader();
            }
            catch (SqlException e)
            {
                DisposeDataReader(dbRdr);
                throw new Exception(e.Message);
            }
            return dbRdr;
        }

        public IDataReader CreateDataReader(IDbCommand dbCmd, CommandBehavior dbCmdBehavior)
        {
            IDataReader dbRdr = null;
            try
            {
                // Behavior flags such as SequentialAccess or CloseConnection pass straight to
                // SqlCommand.ExecuteReader.
                dbRdr = dbCmd.ExecuteReader(dbCmdBehavior);
            }
            catch (SqlException e)
            {
                DisposeDataReader(dbRdr);
                throw new Exception(e.Message);
            }
            return dbRdr;
        }

        public void DisposeDataReader(IDataReader dbRdr)
        {
            // Only readers that are still open are disposed; null and closed readers are left
            // alone.
            if ((dbRdr != null) && (dbRdr.IsClosed == false))
            {
                dbRdr.Dispose();
                dbRdr = null;
            }
        }

        #endregion
    }
}
