/*
 * Database kinds accepted by the factory, which otherwise falls back to Oracle.
 */
namespace Velberel.Data
{
    public enum DataAccessDbType
    {
        Oracle,
        SqlServer
    } ;
}
