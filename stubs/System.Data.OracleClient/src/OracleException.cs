// Stand-in for System.Data.OracleClient: the error that the provider raises, carrying PostgreSQL's message.
using System.Data.Common;

namespace System.Data.OracleClient
{
    /// <summary>
    /// The error raised when the database reports a failure.
    /// </summary>
    [Serializable]
    public sealed class OracleException : DbException
    {
        internal OracleException(Exception inner)
            : base(inner.Message, inner)
        {
        }
    }
}
