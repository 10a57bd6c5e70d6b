namespace Velberel.Data
{
    /// <summary>
    /// Factory Class to create data access controller according to database type
    /// </summary>
    public class DataAccessFactory
    {
        /// <summary>
        /// Creates data access according to database type
        /// </summary>
        /// <param name="type">database type</param>
        /// <returns>Returns the instance to the created database access object</returns>
        public static IDataAccess CreateDataAccess(DataAccessDbType type)
        {
            switch (type)
            {
                case DataAccessDbType.Oracle:
                    return new OracleDataAccess();
                case DataAccessDbType.SqlServer:
                    return new SqlServerDataAccess();
                default:
                    return new OracleDataAccess();
            }
        }
    }
}
