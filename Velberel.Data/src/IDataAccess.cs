using System.Data;

namespace Velberel.Data
{
    public interface IDataAccess
    {
        /// <summary>
        /// Create a connection
        /// <returns>An IDbConnection object representing a new connection.</returns>
        ///</summary>
        IDbConnection CreateConnection();

        /// <summary>
        /// Create a connection and assign the connection string
        /// </summary>
        /// <param name="cnString">Connection String to be assigned to the created connection</param>
        /// <returns>An IDbConnection object representing a new connection.</returns>
        IDbConnection CreateConnection(string cnString);

        /// <summary>
        /// Create an empty command
        /// </summary>
        /// <returns>An IDbCommand object representing a new command.</returns>
        IDbCommand CreateCommand();

        /// <summary>
        /// Create a command and assign the command text to it
        /// </summary>
        /// <param name="cmdText">The command text to be assigned to the created command</param>
        /// <returns>An IDbCommand object representing a new command.</returns>
        IDbCommand CreateCommand(string cmdText);

        /// <summary>
        /// Create a command, assign the command text and the connection to it
        /// </summary>
        /// <param name="cmdText">The command text to be assigned to the created command</param>
        /// <param name="cn">The connection to asssign to the created command</param>
        /// <returns>An IDbCommand object representing a new command.</returns>
        IDbCommand CreateCommand(string cmdText, IDbConnection cn);

        /// <summary>
        /// Create a command, assign the command text. the connection and the transaction to it
        /// </summary>
        /// <param name="cmdText">The command text to be assigned to the created command</param>
        /// <param name="cn">The connection to asssign to the created command</param>
        /// <param name="trans">The transaction to assign to the created command</param>
        /// <returns>An IDbCommand object representing a new command.</returns>
        IDbCommand CreateCommand(string cmdText, IDbConnection cn,
            IDbTransaction trans);

        /// <summary>
        /// Executes the command and creates an IDataReader object
        /// </summary>
        /// <param name="dbCmd">the IDbCommand to be executed</param>
        /// <returns>IDataReader object representing the underlying data reader.</returns>
        IDataReader CreateDataReader(IDbCommand dbCmd);

        /// <summary>
        /// Executes the command, assign a behavior for the data reader and creates an IDataReader object
        /// </summary>
        /// <param name="dbCmd">the IDbCommand to be executed</param>
        /// <param name="dbCmdBehavior">behaviors to assign to the data reader</param>
        /// <returns>IDataReader object representing the underlying data reader.</returns>
        IDataReader CreateDataReader(IDbCommand dbCmd, CommandBehavior dbCmdBehavior);

        /// <summary>
        /// Disposes IDbConnection object
        /// </summary>
        /// <param name="dbCon">IDbConnection to be disposed</param>
        void DisposeConnection(IDbConnection dbCon);

        /// <summary>
        /// Disposes IDbCommand object
        /// </summary>
        /// <param name="dbCmd">IDbCommand to be disposed</param>
        void DisposeCommand(IDbCommand dbCmd);

        /// <summary>
        /// Disposes IDataReader object
        /// </summary>
        /// <param name="dbRdr">IDataReader to be disposed</param>
        void DisposeDataReader(IDataReader dbRdr);
    }
}
