using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Velberel.Data
{
    public class StoredProcedure : IStoredProcedure
    {
        private DataAccessManager _dataAccess;
        private string _name;
        private ArrayList _parameters;

        /// <summary>
        /// Gets or sets a value that represents the name of the procedure
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets a values that represents the array of IDataParameter used by the procedure
        /// </summary>
        public ArrayList Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Default constructor to define data access manager
        /// </summary>
        /// <param name="dataAccess">Data Access manager</param>
        public StoredProcedure(DataAccessManager dataAccess)
        {
            _dataAccess = dataAccess;
            _name = String.Empty;
            _parameters = new ArrayList();
        }

        /// <summary>
        /// Default constructor to define data access manager and procedure name
        /// </summary>
        /// <param name="dataAccess">Data Access manager</param>
        /// <param name="name">Name of the procedure</param>
        public StoredProcedure(DataAccessManager dataAccess, string name)
        {
            _dataAccess = dataAccess;
            _name = name;
            _parameters = new ArrayList();
        }


        /// <summary>
        /// Check parameters to be able to execute the procedure
        /// </summary>
        private void CheckDataAccess()
        {
            if (_dataAccess == null || !_dataAccess.IsOpenConnection())
            {
                if (_dataAccess == null || !_dataAccess.ReConnect())
                    throw new Exception(String.Format("Unable Execute StoredProcedure {0}: Connection closed or not exist",
                                                      _name));
            }

            if (String.IsNullOrEmpty(_name))
            {
                throw new Exception("Unable Execute StoredProcedure: Name not defined");
            }
        }

        /// <summary>
        /// Returns a IDataParameter array from the parameter types.
        /// </summary>
        /// <returns>Returns IDataParameter array witch represents the procedures parameters</returns>
        private IDataParameter[] GetParametersArray()
        {
            var parametersArray = new IDataParameter[_parameters.Count];
            for (int i = 0; i < _parameters.Count; i++)
            {
                parametersArray[i] = ((IDataParameter) _parameters[i]);
            }
            return parametersArray;
        }

        /// <summary>
        /// Executes the nonquery procedure
        /// </summary>
        /// <returns>Returns an int witch corresponds to the affected row count</returns>
        public int ExecuteNonQuery()
        {
            CheckDataAccess();
            try
            {
                return _dataAccess.ExecuteStoredProcedure(_name, GetParametersArray());
            }
            catch (Exception error)
            {
                throw new Exception("StoredProcedure: " + error.Message, error);
            }
        }

        /// <summary>
        /// Executes a scalar procedure
        /// </summary>
        /// <param name="retParameter">IDataParameter that represents the return value</param>
        /// <returns>Returns an object data that represents the scalar value</returns>
        public object ExecuteScalar(IDataParameter retParameter)
        {
            CheckDataAccess();
            try
            {
                return _dataAccess.ExecuteFunction(_name, retParameter, GetParametersArray());
            }
            catch (Exception error)
            {
                throw new Exception("StoredProcedure: " + error.Message, error);
            }
        }

        /// <summary>
        /// Executes the procedure
        /// </summary>
        /// <returns>Returns the results list from procedure</returns>
        public List<DataRecord> Execute()
        {
            CheckDataAccess();
            try
            {
                return _dataAccess.Execute(_name, GetParametersArray());
            }
            catch (Exception error)
            {
                throw new Exception("StoredProcedure: " + error.Message, error);
            }
        }

        public List<DataRecord> Execute(string cursorName)
        {
            CheckDataAccess();
            try
            {
                return _dataAccess.ExecuteCursor(_name, cursorName, GetParametersArray());
            }
            catch (Exception error)
            {
                throw new Exception("StoredProcedure: " + error.Message, error);
            }
        }

        /// <summary>
        /// Adds a parameter to the procedure
        /// </summary>
        /// <param name="parameter">Data parameter to be added</param>
        public void AddParameter(IDataParameter parameter)
        {
            _parameters.Add(parameter);
        }

        public void AddParameter(IDataParameter[] parameters)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                _parameters.Add(parameters[i]);
            }
        }

        public void ClearParameters()
        {
            _parameters.Clear();
        }

    }
}
