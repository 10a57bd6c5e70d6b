using System;
using Velberel.Data;
using System.Data.OracleClient;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Gateway para la gestión de las propiedades de las localidades asociadas a un tren.
    /// Esta clase representa una tabla intermedia N:M que permite tener atributos propios.
    /// </summary>
    public class LocalityTableGateway : ParameterBaseGateway
    {
        #region Variables
        private int? _id;
        private int? _idTable;
        private int? _idLocality;
        private int? _idType;
        private int? _incremental;
        private bool? _separator;
        private bool? _isFirst;
        private string _tableref;
        private string _km;
        private bool? _kmVisible;
        private char _apSymbol;
        private string _apPosition;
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

        public int? IdLocality
        {
            get { return _idLocality; }
            set { _idLocality = value; }
        }

        public int? IdType
        {
            get { return _idType; }
            set { _idType = value; }
        }

        public int? Incremental
        {
            get { return _incremental; }
            set { _incremental = value; }
        }

        public bool? Separator
        {
            get { return _separator; }
            set { _separator = value; }
        }

        public bool? IsFirst
        {
            get { return _isFirst; }
            set { _isFirst = value; }
        }

        /// <summary>
        /// Representación de la nota de una estación en las tablas.
        /// </summary>
        public string TableRef
        {
            get { return _tableref; }
            set { _tableref = value; }
        }

        /// <summary>
        /// Valor del km de la estación.
        /// </summary>
        public string KmValue
        {
            get { return _km; }
            set { _km = value; }
        }

        /// <summary>
        /// Indica si el texto del km aparece en la tabla de trenes.
        /// </summary>
        public bool? KmVisible
        {
            get { return _kmVisible; }
            set { _kmVisible = value; }
        }

        /// <summary>
        /// Símbolo de apartadero, si procede.
        /// </summary>
        public char APSymbol
        {
            get { return _apSymbol; }
            set { _apSymbol = value; }
        }

        /// <summary>
        /// Número de apartadero en el que se para el tren, si procede.
        /// </summary>
        public string APPosition
        {
            get { return _apPosition; }
            set { _apPosition = value; }
        }

        public string ChangedUser
        {
            get { return _user; }
            set { _user = value; }
        }
        #endregion

        #region Constructores
        /// <summary>
        /// Crear una nueva instancia de LocalityTableGateway.
        /// </summary>
        /// <param name="dam">Administrador de acceso a los datos</param>
        public LocalityTableGateway(DataAccessManager dam) : base(dam)
        {
            _id = null;
            _idTable = null;
            _idLocality = null;
            _idType = null;
            _incremental = null;
            _separator = null;
            _isFirst = null;
            _tableref = null;
            _km = null;
            _kmVisible = null;
            _apPosition = null;
            _user = null;
        }
        #endregion

        #region Métodos heredados de Gateway
        /// <summary>
        /// Inserta los datos modificados del LocalityTable en la base de datos.
        /// </summary>
        /// <returns>Resultado de la ejecución del procedimiento almacenado.</returns>
        public override int Insert()
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_SP_TABLELOCALITY_INSERT");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTABLE", _idTable);
            AddStoredParameter(procedure, "p_IDLOCALITY", _idLocality);
            AddStoredParameter(procedure, "p_IDTABLELOCALITYTYPE", _idType);
            AddStoredParameter(procedure, "p_INCREMENTAL", _incremental);
            AddStoredParameterBool(procedure, "p_SEPARATOR", _separator);
            AddStoredParameterBool(procedure, "p_ISFIRST", _isFirst);
            AddStoredParameter(procedure, "p_TABLEREF", _tableref);
            AddStoredParameter(procedure, "p_KM", _km);
            AddStoredParameterBool(procedure, "p_KMVISIBLE", _kmVisible);
            AddStoredParameter(procedure, "p_APSYMBOL", _apSymbol);
            AddStoredParameter(procedure, "p_APPOSITION", _apPosition);
            AddStoredParameter(procedure, "p_LASTCHANGEDUSER", _user);
            AddStoredParameterDate(procedure, "p_LASTCHANGEDDATE", DateTime.Now);
            //Ejecutar el procedimiento almacenado
            return procedure.ExecuteNonQuery();
        }

        /// <summary>
        /// Elimina un registro de una LocalityTable correspondiente con este LocalityTable.
        /// </summary>
        public override int Delete()
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_SP_TABLELOCALITY_DELETE");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_ID", OracleType.Number, _id);
            //Ejecutar el procedimiento almacenado
            return procedure.ExecuteNonQuery();
        }


        /// <summary>
        /// Obtiene el LocalityTable a partir de su ID.
        /// </summary>
        /// <param name="id">ID de la LocalityTable.</param>
        /// <returns>Localidad con todos los datos correspondientes.</returns>
        public override GatewayResult GetById(params decimal[] id)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_TABLELOCALITY_BY_ID");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTABLELOCALITY", id[0]);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }


        /// <summary>
        /// Actualizar la visibilidad del atributo Km de una localidad.
        /// </summary>
        /// <param name="idLocality">El ID de la LocalityTable.</param>
        /// <param name="kmVisible">Indica si el Km de la LocalityTable es visible.</param>
        public int UpdateKm(decimal idLocality, bool kmVisible)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_SP_TABLELOCALITY_UPDATEKM");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_ID", idLocality);
            AddStoredParameterBool(procedure, "p_KMVISIBLE", kmVisible);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return procedure.ExecuteNonQuery();
        }


        /// <summary>
        /// Obtener los horarios de todos los trenes que pasan por esta localidad.
        /// </summary>
        /// <param name="idTableLocality">Registro de la LocalityTable específica</param>
        public GatewayResult GetTrainTimes(decimal idTableLocality)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_TRAINTIME_BY_LOC");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTABLELOCALITY", idTableLocality);
            //Ejecutar el procedimiento almacenado y retornar el resultado
            return ExecuteCursor(procedure);
        }


        /// <summary>
        /// Obtener los Símbolos de todos los trenes que pasan por esta localidad.
        /// </summary>
        /// <param name="idTableLocality">Registro de la LocalityTable específica</param>
        public GatewayResult GetSymbols(decimal idTableLocality)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_TABLELOCALITIES_SYM");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDTABLELOCALITY", idTableLocality);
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
            this.UpdateKm(entity.Id, this.KmVisible ?? true);
            return entity;
        }
        #endregion
    }
}
