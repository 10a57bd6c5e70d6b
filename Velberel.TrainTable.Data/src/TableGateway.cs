using System;
using System.Data.OracleClient;
using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Gateway que maneja parametros para las tablas.
    /// </summary>
    public class TableGateway : ParameterBaseGateway
    {
        #region Private Fields

        private decimal? _id;
        private decimal? _idFascicle;
        private decimal? _fascicleVersion;
        private string _name;
        private string _number;
        private decimal? _incremental;
        private decimal? _idDirection;
        private bool? _km;
        private bool? _showLocSymbols;
        private char _symbol;
        private string _fontClass;
        private bool? _showOrigin;
        private bool? _showDestination;
        private string _notePosition;
        private string _user;

        #endregion

        #region Public Properties

        public decimal? Id { get { return _id; } set { _id = value; } }
        public decimal? IdFascicle { get { return _idFascicle; } set { _idFascicle = value; } }
        public decimal? FascicleVersion { get { return _fascicleVersion; } set { _fascicleVersion = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public string Number { get { return _number; } set { _number = value; } }
        public decimal? Incremental { get { return _incremental; } set { _incremental = value; } }
        public decimal? IdDirection { get { return _idDirection; } set { _idDirection = value; } }
        public bool? Km { get { return _km; } set { _km = value; } }
        public bool? ShowLocalitySymbols { get { return _showLocSymbols; } set { _showLocSymbols = value; } }
        public char Symbol { get { return _symbol; } set { _symbol = value; } }
        public string FontClass { get { return _fontClass; } set { _fontClass = value; } }
        public bool? ShowOrigin { get { return _showOrigin; } set { _showOrigin = value; } }
        public bool? ShowDestination { get { return _showDestination; } set { _showDestination = value; } }
        public string NotePosition { get { return _notePosition; } set { _notePosition = value; } }
        public string ChangedUser { get { return _user; } set { _user = value; } }

        #endregion

        public TableGateway(DataAccessManager dam)
            : base(dam)
        {
            _id = null;
            _idFascicle = null;
            _fascicleVersion = null;
            _name = null;
            _number = null;
            _incremental = null;
            _idDirection = null;
            _km = null;
            _fontClass = null;
            _showOrigin = null;
            _showDestination = null;
            _notePosition = null;
            _user = null;
        }

        /// <summary>
        /// Inserta los datos de inicializacion de la tabla.
        /// </summary>
        /// <returns></returns>
        public override int Insert()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TABLE_INSERT");

            AddStoredParameter(sp, "p_IDFASCILE", _idFascicle);
            AddStoredParameter(sp, "p_FASCICLEVERSION", _fascicleVersion);
            AddStoredParameter(sp, "p_TABLENAME", _name);
            AddStoredParameter(sp, "p_TABLENUMBER", _number);
            AddStoredParameter(sp, "p_INCREMENTAL", _incremental);
            AddStoredParameter(sp, "p_IDDIRECTION", _idDirection);
            AddStoredParameterBool(sp, "p_KM", _km);
            AddStoredParameterBool(sp, "p_SHOWLOCSYMBOLS", _showLocSymbols);
            AddStoredParameter(sp, "p_SYMBOL", _symbol);
            AddStoredParameter(sp, "p_FONTCLASS", _fontClass);
            AddStoredParameterBool(sp, "p_SHOWORIGIN", _showOrigin);
            AddStoredParameterBool(sp, "p_SHOWDESTINATION", _showDestination);
            AddStoredParameter(sp, "p_NOTEPOSITION", _notePosition);
            AddStoredParameter(sp, "p_LASTCHANGEDUSER", _user);
            AddStoredParameterDate(sp, "p_LASTCHANGEDDATE", DateTime.Now);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Borra los datos deinicialziacion de la tabla.
        /// </summary>
        /// <returns></returns>
        public override int Delete()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TABLE_DELETE");

            AddStoredParameter(sp, "p_ID", OracleType.Number, _id);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Actualiza los datos de inicializacion de la tabla.
        /// </summary>
        /// <returns></returns>
        public int Update(decimal idTable, bool showKm, bool showOrigin, bool showDestination, string notePosition, bool showLocalitySymbols)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TABLE_UPDATE");

            AddStoredParameter(sp, "p_ID", idTable);
            AddStoredParameterBool(sp, "p_SHOWKM", showKm);
            AddStoredParameterBool(sp, "p_SHOWORIGIN", showOrigin);
            AddStoredParameterBool(sp, "p_SHOWDESTINATION", showDestination);
            AddStoredParameterBool(sp, "p_SHOWLOCSYMBOLS", showLocalitySymbols);
            AddStoredParameter(sp, "p_NOTEPOSITION", notePosition);
            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Trae los datos de inicializacion de una tabla.
        /// </summary>
        /// <returns></returns>
        public override GatewayResult GetById(params decimal[] id)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES_BY_ID");

            AddStoredParameter(sp, "p_IDTABLE", OracleType.Number, id[0]);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Trae los datos de inicializacion de una tabla.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public GatewayResult GetByName(string name)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES_BY_NAME");

            AddStoredParameter(sp, "p_NAME", OracleType.VarChar, name);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Trae los datos de inizializacion de una tabla por el numero de la misma.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public GatewayResult GetByNumber(string number)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES_BY_NUMBER");

            AddStoredParameter(sp, "p_NUMBER", OracleType.VarChar, number);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Trae la info de las tablas de un grupo.
        /// </summary>
        /// <param name="idGroup"></param>
        /// <returns></returns>
        public GatewayResult GetByTableGroup(decimal idGroup)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES_BY_GROUP");

            AddStoredParameter(sp, "p_IDTABLEGROUP", OracleType.VarChar, idGroup);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Obtiene info de la tabla para hacer el cambio del tipo de compresion (paginas intermedias)
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public GatewayResult GetCompressionInfo(string name, decimal idfascicle, decimal version)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_COMPRESS_INFO");

            AddStoredParameter(sp, "p_NUMBER", OracleType.VarChar, name);
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idfascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Obtiene los trenes de una tabla.
        /// </summary>
        /// <param name="idFascicle"></param>
        /// <param name="version"></param>
        /// <param name="graphicVersion"></param>
        /// <param name="idTable"></param>
        /// <param name="printTrainName"></param>
        /// <returns></returns>
        public GatewayResult GetTrains(decimal idFascicle, decimal version, decimal graphicVersion, decimal idTable, bool printTrainName)
        {
            decimal name = 0;
            if (printTrainName)
            {
                name = 1;
            }

            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLETRAINS");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(sp, "p_IDTABLE", idTable);
            AddStoredParameter(sp, "p_TRAINNAME", OracleType.Number, name);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Obtiene las localidades de una tabla.
        /// </summary>
        /// <param name="idTable"></param>
        /// <returns></returns>
        public GatewayResult GetLocalities(decimal idTable)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLELOCALITIES");

            AddStoredParameter(sp, "p_IDTABLE", idTable);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Obtiene las notas dentro de una tabla.
        /// </summary>
        /// <param name="idTable"></param>
        /// <returns></returns>
        public GatewayResult GetNotes(decimal idTable)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_NOTETABLE");

            AddStoredParameter(sp, "p_IDTABLE", idTable);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Actualiza el punto de origen, de destino o informacion extra de la tabla.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            Update(entity.Id, _km.GetValueOrDefault(true), 
                             _showOrigin.GetValueOrDefault(true),
                             _showDestination.GetValueOrDefault(true),
                             _notePosition,
                             _showLocSymbols.GetValueOrDefault(true));                       

            return entity;
        }


        /// <summary>
        /// Obtiene los simbolos de la tabla para el capítulo de Simbologia.
        /// </summary>
        /// <param name="idTable"></param>
        /// <returns></returns>
        public GatewayResult GetLocalitySymbols(decimal idTable)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLELOCALITIES_S_T");

            AddStoredParameter(sp, "p_IDTABLE", idTable);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Determina si la tabla no tiene trenes (vacía)
        /// </summary>
        /// <param name="id">Id de la tabla</param>
        /// <returns>True si la tabla esta vacía</returns>
        public bool IsEmpty(decimal id)
        {
            string sql = String.Format("SELECT COUNT(*) AS TRAINS FROM PRV_TRAINTABLE WHERE IDTABLE = {0}", id);
            var res = this._dam.Execute(sql);
            decimal trains = res[0].GetField<decimal>("TRAINS");

            return (trains == 0);
        }

    }
}
