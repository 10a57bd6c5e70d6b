/*
 * Database access manager that uses an Oracle data access layer and picks its connection source
 * from the ConnectionMode app setting. In SHELL mode it holds a shell connection object and takes
 * the connection string from it. In CONNECTIONSTRING mode it reads the connection string, user and
 * password from app settings. Once connected, it is passed to the fascicle loaders and gateways it
 * creates.
 */
using Velberel.Data;
using System;
using System.Configuration;
using IvushellConnection;
using Velberel.TrainTable.Model.Loader;
using Velberel.TrainTable.Data;

namespace Velberel.TrainTable.Model
{
  public class TSFAccessManager : DataAccessManager
  {
    protected const string CONNECTION_SHELL = "SHELL";
    protected const string CONNECTION_STRING = "CONNECTIONSTRING";

    /// <summary>
    /// The nested class delays creating the shared instance until Instance is first read, and type
    /// initialization by the runtime runs that creation once.
    /// </summary>
    private class Nested
    {
      internal static readonly TSFAccessManager instance = new TSFAccessManager();
    }

    /// <summary>
    /// Representa el singleton de TSFAccesManager
    /// </summary>
    public static TSFAccessManager Instance => Nested.instance;

    private IvushellConnection.IvushellConnection _shell;

    public IvushellConnection.IvushellConnection ShellIstance => _shell;

    public TSFAccessManager()
    {
      base._dataAccess = DataAccessFactory.CreateDataAccess(DataAccessDbType.Oracle);
      string connectionMode = ConfigurationManager.AppSettings["ConnectionMode"];
      // Matching is case-insensitive through ToUpper; any mode other than SHELL leaves the shell
      // null.
      switch (connectionMode.ToUpper())
      {
        case CONNECTION_SHELL:
          _shell = IvushellConnection.IvushellConnection.GetInstance();
          break;
        case CONNECTION_STRING:
        default:
          _shell = null;
          break;
      }
    }

    public bool ConnectToShell()
    {
      try
      {
        // An already open connection is reused, so repeated calls do not reconnect.
        if (this.IsOpenConnection())
        {
          return true;
        }

        string connectionMode = ConfigurationManager.AppSettings["ConnectionMode"];
        switch (connectionMode.ToUpper())
        {
          case CONNECTION_STRING:
            string connectionString = ConfigurationManager.AppSettings["DEVConnectionString"];
            string user = ConfigurationManager.AppSettings["DEVConnectionUser"];
            string pwd = ConfigurationManager.AppSettings["DEVConnectionPwd"];

            return Connect(connectionString, user, pwd);
          // Any mode other than CONNECTIONSTRING, including SHELL, takes the connection string
          // from the shell object created in the constructor.
          default:
            return Connect(_shell.GetConnectionString());
        }
      }
      catch (Exception ex)
      {
        // Failures are rethrown with a prefixed message, and the original exception is kept as the
        // inner exception.
        throw new Exception("TSFAccessManager shell connection failed: " + ex.Message, ex);
      }
    }

    public FascicleLoader GetFascicleLoader()
    {
      // Each call returns a new loader bound to this manager.
      return new FascicleLoader(this);
    }

    public ParameterBaseGateway GetGateway(GatewayType type)
    {
      return GatewayFactory.GetGateway(type, this);
    }

    public ParametersGateway GetParametersGateway()
    {
      return GatewayFactory.GetParametersGateway(this);
    }
  }
}
