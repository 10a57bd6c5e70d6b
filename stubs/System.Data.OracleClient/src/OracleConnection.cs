// Stand-in for System.Data.OracleClient: a connection that hands on to a PostgreSQL connection (Npgsql).
// The Oracle keys of the connection string are read: "Data Source" in the form host[:port][/database],
// "User Id" and "Password".
using System.Data.Common;
using Npgsql;

namespace System.Data.OracleClient
{
    /// <summary>
    /// A connection to the database.
    /// </summary>
    public sealed class OracleConnection : DbConnection
    {
        private string _connectionString = string.Empty;
        private NpgsqlConnection _connection;

        public OracleConnection()
        {
        }

        /// <summary>
        /// The PostgreSQL connection this connection hands on to.
        /// </summary>
        internal NpgsqlConnection Inner
        {
            get { return _connection; }
        }

        /// <summary>
        /// The transaction running on this connection, if any.
        /// </summary>
        internal OracleTransaction Transaction { get; set; }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value ?? string.Empty; }
        }

        public override string Database
        {
            get { return _connection != null ? _connection.Database : string.Empty; }
        }

        public override string DataSource
        {
            get { return new DbConnectionStringBuilder { ConnectionString = _connectionString }.TryGetValue("Data Source", out object ds) ? (string)ds : string.Empty; }
        }

        public override string ServerVersion
        {
            get { return _connection != null ? _connection.ServerVersion : string.Empty; }
        }

        public override ConnectionState State
        {
            get { return _connection != null ? _connection.State : ConnectionState.Closed; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public override void Open()
        {
            if (State == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            try
            {
                _connection = new NpgsqlConnection(ToNpgsql(_connectionString));
                _connection.Open();
            }
            catch (Exception e) when (e is NpgsqlException || e is ArgumentException || e is FormatException)
            {
                _connection = null;
                throw new OracleException(e);
            }
        }

        public override void Close()
        {
            if (Transaction != null)
            {
                Transaction.Dispose();
            }
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is closed.");
            }
            if (Transaction != null)
            {
                throw new InvalidOperationException("A transaction is already running on this connection.");
            }
            Transaction = new OracleTransaction(this, _connection.BeginTransaction(
                isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel));
            return Transaction;
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Turns the Oracle connection string into Npgsql's.
        /// </summary>
        private static string ToNpgsql(string oracle)
        {
            var source = new DbConnectionStringBuilder { ConnectionString = oracle };
            var target = new NpgsqlConnectionStringBuilder();
            if (source.TryGetValue("Data Source", out object dataSource))
            {
                string ds = (string)dataSource;
                int slash = ds.IndexOf('/');
                if (slash >= 0)
                {
                    target.Database = ds.Substring(slash + 1);
                    ds = ds.Substring(0, slash);
                }
                int colon = ds.LastIndexOf(':');
                if (colon >= 0)
                {
                    target.Port = int.Parse(ds.Substring(colon + 1));
                    ds = ds.Substring(0, colon);
                }
                target.Host = ds;
            }
            if (source.TryGetValue("User Id", out object user))
            {
                target.Username = (string)user;
            }
            if (source.TryGetValue("Password", out object password))
            {
                target.Password = (string)password;
            }
            return target.ConnectionString;
        }
    }
}
