// Stand-in for System.Data.OracleClient: a transaction that hands on to a PostgreSQL transaction (Npgsql).
using System.Data.Common;
using Npgsql;

namespace System.Data.OracleClient
{
    /// <summary>
    /// A transaction on an <see cref="OracleConnection"/>; its connection is null once it has ended.
    /// </summary>
    public sealed class OracleTransaction : DbTransaction
    {
        private OracleConnection _connection;
        private NpgsqlTransaction _transaction;

        internal OracleTransaction(OracleConnection connection, NpgsqlTransaction transaction)
        {
            _connection = connection;
            _transaction = transaction;
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return _transaction != null ? _transaction.IsolationLevel : IsolationLevel.Unspecified; }
        }

        public override void Commit()
        {
            Check();
            try
            {
                _transaction.Commit();
            }
            catch (NpgsqlException e)
            {
                throw new OracleException(e);
            }
            finally
            {
                End();
            }
        }

        public override void Rollback()
        {
            Check();
            try
            {
                _transaction.Rollback();
            }
            catch (NpgsqlException e)
            {
                throw new OracleException(e);
            }
            finally
            {
                End();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _transaction != null)
            {
                // A transaction that ends without a commit is rolled back.
                _transaction.Dispose();
                End();
            }
            base.Dispose(disposing);
        }

        private void Check()
        {
            if (_transaction == null)
            {
                throw new InvalidOperationException("The transaction has already ended.");
            }
        }

        private void End()
        {
            _connection.Transaction = null;
            _connection = null;
            _transaction = null;
        }
    }
}
