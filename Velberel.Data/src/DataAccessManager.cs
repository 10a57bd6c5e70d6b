using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Linq;

namespace Velberel.Data
{
    /// <summary>
    /// Base class for Oracle data access. Its methods provide nice layer above Oracle database.
    /// </summary>
    public class DataAccessManager
    {
        /// <summary>
        /// Store the database connection object
        /// </summary>
        protected IDbConnection _connection;
        /// <summary>
        /// Store the database transaction object
        /// </summary>
        protected IDbTransaction _transaction;
        /// <summary>
        /// Access Manages inv Database
        /// </summary>
        protected IDataAccess _dataAccess;

        protected string _connectionString = string.Empty;

        /// <summary>
        /// Constructor create Oracle Access Manager
        /// </summary>
        public DataAccessManager()
        {
            _dataAccess = DataAccessFactory.CreateDataAccess(DataAccessDbType.Oracle);
        }

        /// <summary>
        /// Constructor create Access Manager
        /// </summary>
        /// <param name="dbType">database type</param>
        public DataAccessManager(DataAccessDbType dbType)
        {
            _dataAccess = DataAccessFactory.CreateDataAccess(dbType);
        }

        /// <summary>
        /// Drops the connection reference; the connection releases its own native resources
        /// </summary>
        ~DataAccessManager()
        {
            _connection = null;
        }

        /// <summary>
        /// Disposes the object
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Opens a connection to Database
        /// <exception type="Exception">Throws this exception type if an error occurs.</exception>
        /// <returns>True is returns.</returns>
        /// </summary>
        public virtual bool Connect(string sid, string userId, string password)
        {
            try
            {
                var builder = new DbConnectionStringBuilder();
                builder["Data Source"] = sid;
                builder["User Id"] = userId;
                builder["Password"] = password;
                _connectionString = builder.ConnectionString;
                _connection = _dataAccess.CreateConnection(_connectionString);
                _connection.Open();
            }
            catch (Exception e)
            {
                throw new Exception("Unable to open connection:", e);
            }
            return (_connection.State == ConnectionState.Open);
        }

        public virtual bool Connect(string conString)
        {
            try
            {
                _connectionString = conString;
                _connection = _dataAccess.CreateConnection(_connectionString);
                _connection.Open();
            }
            catch (Exception e)
            {
                throw new Exception("Unable to open connection:", e);
            }
            return (_connection.State == ConnectionState.Open);
        }

        public virtual bool ReConnect()
        {
            try
            {
                _connection.ConnectionString = _connectionString;
                _connection.Open();
            }
            catch (Exception e)
            {
                throw new Exception("Unable to open connection:", e);
            }
            return (_connection.State == ConnectionState.Open);
        }

        /// <summary>
        /// Closes the connection to the database.
        /// <exception type="Exception">Throws this exception type if an error occurs.</exception>
        /// </summary>
        public virtual void Disconnect()
        {
            if ((_connection != null) && (_connection.State != ConnectionState.Closed))
            {
                EndTransaction();
                _dataAccess.DisposeConnection(_connection);
            }
        }

        /// <summary>
        /// Identifies if the connection is open.
        /// </summary>
        /// <returns>True if connection is open, False if not.</returns>
        public virtual bool IsOpenConnection()
        {
            if (_connection != null && _connection.State == ConnectionState.Open)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Begin the Transaction, if there is an open connection to the database.
        /// <exception type="Exception">Throws this exception type if an error occurs.</exception>
        /// </summary>
        public virtual IDbTransaction BeginTransaction()
        {
            if (IsOpenConnection() && IsOpenTransaction() == false)
            {
                _transaction = _connection.BeginTransaction();
                return _transaction;
            }
            return null;
        }

        /// <summary>
        /// End the Transaction.
        /// </summary>
        public virtual void EndTransaction()
        {
            if (IsOpenTransaction())
            {
                _transaction.Dispose();
                _transaction = null;
            }
        }

        /// <summary>
        /// Commit the changes to the database.
        /// </summary>
        /// <returns>True if there was an open transaction and the changes were committed, False if there isn't an open transaction.</returns>
        public virtual bool Commit()
        {
            if (IsOpenTransaction())
            {
                _transaction.Commit();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the transaction to its state before the beginning of the transaction.
        /// </summary>
        /// <returns>True if there was an open transaction and the rollback was performed, False if there isn't an open transaction.</returns>
        public virtual bool Rollback()
        {
            if (IsOpenTransaction())
            {
                _transaction.Rollback();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Identifies if there is an open transaction.
        /// </summary>
        /// <returns>True if there is an open transaction, False if there isn't an open transaction.</returns>
        public virtual bool IsOpenTransaction()
        {
            return (_transaction != null && _transaction.Connection != null);
        }

        #region Private Methods

        /// <summary>
        /// Executes an command statment.
        /// </summary>
        /// <param name="cmd">IDbCommand interface source command.</param>
        /// <returns>A List of <DataRecord> objects containing a list of column values for selected rows.</returns>
        private List<DataRecord> Execute(IDbCommand cmd)
        {
            var record = new List<DataRecord>();
            IDataReader reader = _dataAccess.CreateDataReader(cmd);
            while (reader.Read())
            {
                var data = new DataRecord();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    data.Add(reader.GetName(i), reader[i]);
                }
                record.Add(data);
            }
            reader.Close();
            return record;
        }

        /// <summary>
        /// Attachs the parameters to the command coming from the database layer.
        /// </summary>
        /// <param name="cmd">IDbCommand interface source command to attach parameters.</param>
        /// <param name="parameters">Data parameter to be attached.</param>
        private void AttachParameters(IDbCommand cmd,
            IDataParameter[] parameters)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                cmd.Parameters.Add(parameters[i]);
            }
        }

        #endregion

        #region Public Methods

        public List<DataRecord> Execute(string query, IDataParameter[] parameters)
        {
            IDbCommand cmd = null;
            try
            {
                cmd = _dataAccess.CreateCommand(query, _connection, _transaction);
                AttachParameters(cmd, parameters);

                cmd.CommandType = CommandType.Text;
                return Execute(cmd);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                _dataAccess.DisposeCommand(cmd);
            }
        }

        /// <summary>
        /// Executes an command statment.
        /// </summary>
        /// <param name="query">Command statment </param>
        /// <returns>A List of <DataRecord> objects containing a list of column values for selected rows.</returns>
        public List<DataRecord> Execute(string query)
        {
            IDbCommand cmd = null;
            try
            {
                cmd = _dataAccess.CreateCommand(query, _connection, _transaction);
                cmd.CommandType = CommandType.Text;
                return Execute(cmd);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                _dataAccess.DisposeCommand(cmd);
            }
        }

        /// <summary>
        /// Executes an command statment with no return
        /// </summary>
        /// <param name="query">Command statment </param>
        /// <param name="parameters">Data parameters to be attached to the command.</param>
        /// <returns>Number of records affected</returns>
        public int ExecuteNonQuery(string query, IDataParameter[] parameters)
        {
            IDbCommand cmd = null;
            try
            {
                cmd = _dataAccess.CreateCommand(query, _connection, _transaction);
                AttachParameters(cmd, parameters);

                cmd.CommandType = CommandType.Text;
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                _dataAccess.DisposeCommand(cmd);
            }
        }

        /// <summary>
        /// Executes an command statment calling a function that return a value.
        /// </summary>
        /// <param name="cmd">IDbCommand interface command to be executed.</param>
        /// <param name="returnParameter">Data parameter that will be returned.</param>
        /// <returns>The return parameter value.</returns>
        private object ExecuteFunction(IDbCommand cmd, IDataParameter returnParameter)
        {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(returnParameter);
            cmd.ExecuteNonQuery();
            return returnParameter.Value;
        }

        /// <summary>
        /// Executes an command statment calling a function that return a value.
        /// </summary>
        /// <param name="query">Command statment </param>
        /// <param name="returnParameter">Data parameter that will be returned.</param>
        /// <param name="parameters">Data parameters to be attached to the command.</param>
        /// <returns>The return parameter value.</returns>
        public object ExecuteFunction(string query, IDataParameter returnParameter,
            IDataParameter[] parameters)
        {
            IDbCommand cmd = _dataAccess.CreateCommand(query, _connection, _transaction);
            try
            {
                AttachParameters(cmd, parameters);
                return ExecuteFunction(cmd, returnParameter);
            }
            finally
            {
                _dataAccess.DisposeCommand(cmd);
            }
        }

        /// <summary>
        /// Executes an command statment calling a procedure.
        /// </summary>
        /// <param name="query">Command statment</param>
        /// <param name="parameters">Data parameters to be attached to the command.</param>
        /// <returns>Number of records affected</returns>
        public int ExecuteStoredProcedure(string query, IDataParameter[] parameters)
        {
            IDbCommand cmd = _dataAccess.CreateCommand(query, _connection, _transaction);
            try
            {
                AttachParameters(cmd, parameters);
                cmd.CommandType = CommandType.StoredProcedure;
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                _dataAccess.DisposeCommand(cmd);
            }
        }

        /// <summary>
        /// Executes an command statment calling a stored procedure returning an Oracle REFCURSOR in PL/SQL
        /// </summary>
        /// <param name="query">Command statment</param>
        /// <param name="cursorName">The name of the parameter which returns the REFCURSOR output.</param>
        /// <param name="parameters">Data parameters to be attached to the command.</param>
        /// <returns>A List of <DataRecord> objects containing a list of column values for selected rows.</returns>
        public List<DataRecord> ExecuteCursor(string query, string cursorName, IDataParameter[] parameters)
        {
            IDbCommand cmd = _dataAccess.CreateCommand(query, _connection, _transaction);
            cmd.CommandType = CommandType.StoredProcedure;
            IDataParameter retParam = new OracleParameter(cursorName, OracleType.Cursor);
            retParam.Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.Add(retParam);
            try
            {
                AttachParameters(cmd, parameters);
                return Execute(cmd);
            }
            finally
            {
                _dataAccess.DisposeCommand(cmd);
            }
        }

        /// <summary>
        /// Executes an command statment calling a stored procedure returning an Oracle REFCURSOR in PL/SQL
        /// </summary>
        /// <param name="query">Command statment</param>
        /// <param name="cursorName">The name of the parameter which returns the REFCURSOR output.</param>
        /// <returns>A List of <DataRecord> objects containing a list of column values for selected rows.</returns>
        public List<DataRecord> ExecuteCursor(string query, string cursorName)
        {
            IDbCommand cmd = _dataAccess.CreateCommand(query, _connection, _transaction);
            cmd.CommandType = CommandType.StoredProcedure;
            IDataParameter retParam = new OracleParameter(cursorName, OracleType.Cursor);
            retParam.Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.Add(retParam);
            try
            {
                return Execute(cmd);
            }
            finally
            {
                _dataAccess.DisposeCommand(cmd);
            }
        }

        /// <summary>
        /// Create Stored Procedure Class used to execute procedures
        /// </summary>
        /// <returns>Returns an instance to procedure object</returns>
        public IStoredProcedure CreateStoredProcedure()
        {
            return new StoredProcedure(this);
        }

        /// <summary>
        /// Create Stored Procedure Class used to execute procedures
        /// </summary>
        /// <param name="name">Name of the procedure to be created</param>
        /// <returns>Returns an instance to procedure object</returns>
        public IStoredProcedure CreateStoredProcedure(string name)
        {
            return new StoredProcedure(this, name);
        }

        #endregion


    }
}
