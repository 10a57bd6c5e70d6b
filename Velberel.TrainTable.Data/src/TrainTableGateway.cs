using System;
using System.Data.OracleClient;
using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Gateway para gestionar las instancias de la clase TrainTable.
    /// </summary>
    public class TrainTableGateway : ParameterBaseGateway
    {
        #region Variables
        private int? _id;
        private int? _idTable;
        private int? _idTrain;
        private string _name;
        private string _number;
        private char? _symbol;
        private string _fontClass;
        private string _periodicity;
        private int? _origin;
        private int? _destination;
        private string _user;
        #endregion

        #region Propiedades
        public int? Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int? IdTable
        {
            get { return _idTable; }
            set { _idTable = value; }
        }

        public int? IdTrain
        {
            get { return _idTrain; }
            set { _idTrain = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public char? Symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }

        public string FontClass
        {
            get { return _fontClass; }
            set { _fontClass = value; }
        }

        public string Periodicity
        {
            get { return _periodicity; }
            set { _periodicity = value; }
        }

        public int? Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        public int? Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        public string ChangedUser
        {
            get { return _user; }
            set { _user = value; }
        }
        #endregion

        #region Constructores
        /// <summary>
        /// Crear una nueva instancia de TrainTableGateway.
        /// </summary>
        /// <param name="dam">Administrador de acceso a los datos</param>
        public TrainTableGateway(DataAccessManager dam) : base(dam)
        {
            _id = null;
            _idTable = null;
            _idTrain = null;
            _name = null;
            _number = null;
            _symbol = null;
            _fontClass = null;
            _periodicity = null;
            _origin = null;
            _destination = null;
            _user = null;
        }
        #endregion

        #region Métodos Heredados de Data_Gateway
        public override int Insert()
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_SP_TRAINTABLE_INSERT");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTABLE", _idTable);
            AddStoredParameter(procedure, "p_IDTRAIN", _idTrain);
            AddStoredParameter(procedure, "p_TRAINNUMBER", _number);
            AddStoredParameter(procedure, "p_TRAINNAME", _name);
            AddStoredParameter(procedure, "p_SYMBOL", _symbol);
            AddStoredParameter(procedure, "p_FONTCLASS", _fontClass);
            AddStoredParameter(procedure, "p_PERIODICITY", _periodicity);
            AddStoredParameter(procedure, "p_ORIGIN", _origin);
            AddStoredParameter(procedure, "p_DESTINATION", _destination);
            AddStoredParameter(procedure, "p_LASTCHANGEDUSER", _user);
            AddStoredParameterDate(procedure, "p_LASTCHANGEDDATE", DateTime.Now);
            //Ejecutar el procedimiento almacenado
            return procedure.ExecuteNonQuery();
        }


        public override int Delete()
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_SP_TRAINTABLE_DELETE");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_ID", OracleType.Number, this.Id);
            //Ejecutar el procedimiento almacenado
            return procedure.ExecuteNonQuery();
        }


        public override GatewayResult GetById(params decimal[] id)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_TABLETRAINS_BY_ID");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTRAINTABLE", OracleType.Number, id[0]);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Devuelve los TrainTime de un tren de la tabla.
        /// </summary>
        /// <param name="idTrainTable">Datos del tren de la tabla</param>
        public GatewayResult GetTrainTimes(decimal idTrainTable)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_TRAINTIME_BY_TRAIN");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTRAINTABLE", idTrainTable);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }


        /// <summary>
        /// Devuelve las TrainTimeS de una tabla determinada.
        /// </summary>
        /// <param name="idTable">ID de la tabla</param>
        public GatewayResult GetTrainTimesByTable(decimal idTable)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_TRAINTIME_BY_TABLE");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTABLE", idTable);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }


        /// <summary>
        /// Devuelve las notas de un tren de la tabla.
        /// </summary>
        /// <param name="idTrainTable">Datos del tren de la tabla</param>
        public GatewayResult GetNotes(decimal idTrainTable)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_NOTETRAIN");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTRAINTABLE", idTrainTable);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }


        /// <summary>
        /// Devuelve las notas de los trenes de una tabla determinada.
        /// </summary>
        /// <param name="idTable">ID de la tabla</param>
        public GatewayResult GetNotesByTable(decimal idTable)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_NOTETRAIN_BY_TABLE");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTABLE", idTable);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }


        /// <summary>
        /// Devuelve los Symbols del tren.
        /// </summary>
        /// <param name="idTrainTable">Datos del tren de la tabla</param>
        public GatewayResult GetSymbols(decimal idTrainTable)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_TABLETRAINS_SYM");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTRAINTABLE", idTrainTable);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }


        /// <summary>
        /// Devuelve los Symbols de los trenes de una tabla.
        /// </summary>
        /// <param name="idFascicle">ID del fascículo</param>
        /// <param name="version">Versión del fascículo</param>
        /// <param name="graphicVersion">Versión gráfica del fascículo</param>
        /// <param name="idTable">ID de la tabla</param>
        public GatewayResult GetSymbolsByTable(decimal idFascicle, decimal version, decimal graphicVersion, decimal idTable)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_TRAINS_SYM_BY_TABLE");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(procedure, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(procedure, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(procedure, "p_IDTABLE", idTable);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }


        /// <summary>
        /// Obtiene las localidades asociadas a un tren.
        /// </summary>
        /// <param name="idTrainTable">Datos del tren de la tabla</param>
        public GatewayResult GetLocalities(decimal idTrainTable)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_LOCALITIES_BY_TRAIN");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTRAIN", idTrainTable);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }

        /// <summary>
        /// Prepara los datos de un entity de forma que sea posible actualizarlo en la BBDD a través de una gateway
        /// </summary>
        /// <param name="entity">Entity a preparar</param>
        /// <returns>Entity preparado para su actualización</returns>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            return entity;
        }
        #endregion
    }
}
