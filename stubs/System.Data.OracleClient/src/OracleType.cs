// Stand-in for System.Data.OracleClient (the framework's Oracle client, which needs Oracle's native client):
// the Oracle types that the callers name.
namespace System.Data.OracleClient
{
    /// <summary>
    /// Oracle data types of a parameter.
    /// </summary>
    public enum OracleType
    {
        Blob,
        Char,
        Cursor,
        Number,
        Raw,
        VarChar
    }
}
