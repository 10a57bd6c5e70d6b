/*
 * Oracle implementation of IDataAccess: creates connections, commands and readers from
 * System.Data.OracleClient and disposes them. Connections are configured here but not opened; the
 * manager opens them. Each factory method catches only OracleException, disposes what it built,
 * and rethrows a plain Exception carrying just the message, so callers cannot catch
 * OracleException.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace Velberel.Data
{
    public class OracleDataAccess : IDataAccess
    {
        #region IDataAccess Members

        public IDbConnection CreateConnection()
        {
            return new OracleConnection();
        }

        public IDbConnection CreateConnection(string cnString)
        {
            IDbConnection connection = null;
            try
            {
                connection = CreateConnection();
                // Only stores the string; nothing is checked against the server until Open is
                // called.
                connection.ConnectionString = cnString;
            }
            catch (OracleException e)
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
            return new OracleCommand();
        }

        public IDbCommand CreateCommand(string cmdText)
        {
            return new OracleCommand(cmdText);
        }

        public IDbCommand CreateCommand(string cmdText, IDbConnection cn)
        {
            IDbCommand dbCmd = null;
            try
            {
                dbCmd = CreateCommand(cmdText);
                // A connection from another provider fails this cast with InvalidCastException,
                // which the OracleException handler does not catch. A null connection casts to
                // null and leaves the command unbound.
                dbCmd.Connection = (OracleConnection) cn;
            }
            catch (OracleException e)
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
                dbCmd = CreateCommand(cmdText, (OracleConnection) cn);
                // The manager passes null when no transaction has been begun, and the command then
                // runs in the connection's own autocommit mode.
                if (trans != null)
                {
                    dbCmd.Transaction = ((OracleTransaction) trans);
                }
            }
            catch (OracleException e)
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
                // The caller owns the reader and must close it; DataAccessManager.Execute closes
                // it after reading every row.
                dbRdr = dbCmd.ExecuteReader();
            }
            catch (OracleException e)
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
                // Passing CommandBehavior.CloseConnection makes closing the reader also close the
                // connection.
                dbRdr = dbCmd.ExecuteReader(dbCmdBehavior);
            }
            catch (OracleException e)
            {
                DisposeDataReader(dbRdr);
                throw new Exception(e.Message);
            }
            return dbRdr;
        }

        public void DisposeDataReader(IDataReader dbRdr)
        {
            // Readers that are already closed are skipped, so calling this after Close does
            // nothing.
            if ((dbRdr != null) && (dbRdr.IsClosed == false))
            {
                dbRdr.Dispose();
                dbRdr = null;
            }
        }

        #endregion
    }
}
