/*
 * Reads and writes single train-time entries through named stored procedures; each entry links a
 * train to a table locality with a time string and two display symbols. Callers fill the public
 * properties, then Insert sends them as one row stamped with the current time, while Delete uses
 * only Id. GetById and the note and symbol readers take their keys as arguments and return a
 * GatewayResult cursor, so they do not depend on the instance's properties.
 */
using System;
using Velberel.Data;
using System.Data.OracleClient;
namespace Velberel.TrainTable.Data {
    /// <summary>
    /// Gateway per la tabella TRAINTIME.
    /// </summary>
    public class TrainTimeGateway : ParameterBaseGateway {
        #region Campi Privati (e relativi metodi publici)
        /// <summary>
        /// Nullable so that a fresh gateway can mark the key as not yet known; the constructor sets
        /// it, and the other nullable and string fields, to null.
        /// </summary>
        private int? _id;
        /// <summary>
        /// Chiave primaria della tabella
        /// </summary>
        public int? Id {
            get { return _id; }
            set { _id = value; }
        }
        private int? _idTableLocality;
        /// <summary>
        /// Chiave esterna riferimento alla tabella TABLELOCALITY.
        /// </summary>
        public int? IdTableLocality {
            get { return _idTableLocality; }
            set { _idTableLocality = value; }
        }
        private int? _idTrainTable;
        /// <summary>
        /// Chiave esterna riferimento alla tabella TRAINTABLE.
        /// </summary>
        public int? IdTrainTable {
            get { return _idTrainTable; }
            set { _idTrainTable = value; }
        }
        private string _timeValue;
        /// <summary>
        /// Valore dell'orario.
        /// </summary>
        public string TimeValue {
            get { return _timeValue; }
            set { _timeValue = value; }
        }
        /// <summary>
        /// The constructor does not reset this field, so it keeps the char default '\0' until set,
        /// and Insert sends whatever value it holds.
        /// </summary>
        private char _periodSymbol;
        /// <summary>
        /// Simbolo che viene riportato davanti all'orario.
        /// </summary>
        public char PeriodSymbol {
            get { return _periodSymbol; }
            set { _periodSymbol = value; }
        }
        private string _periodFontClass;
        /// <summary>
        /// Chiave per l'accesso alla STYLESET per il simbolo di periodo.
        /// SUBTITLE/TTG_PERIODICITY
        /// </summary>
        public string PeriodFontClass {
            get { return _periodFontClass; }
            set { _periodFontClass = value; }
        }
        private char _stopSymbol;
        /// <summary>
        /// Simbolo che viene riportato sotto all'orario.
        /// </summary>
        public char StopSymbol {
            get { return _stopSymbol; }
            set { _stopSymbol = value; }
        }
        private string _stopFontClass;
        /// <summary>
        /// Chiave per l'accesso alla STYLESET per il simbolo di fermata.
        /// SUBTITLE/TTG_PERIODICITYFOOTER
        /// </summary>
        public string StopFontClass {
            get { return _stopFontClass; }
            set { _stopFontClass = value; }
        }
        /// <summary>
        /// Bound as the last-changed user. The constructor leaves it null, and Insert binds it
        /// without any fallback.
        /// </summary>
        private string _user;
        /// <summary>
        /// Nome del utente che ha effettuato l'operazione.
        /// </summary>
        public string ChangedUser {
            get { return _user; }
            set { _user = value; }
        }
        #endregion

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public TrainTimeGateway(DataAccessManager dam) : base (dam) {
            _id = null;
            _idTableLocality = null;
            _idTrainTable = null;
            _timeValue = null;
            _stopFontClass = null;
            _periodFontClass = null;
            _user = null;
        }

        /// <summary>
        /// Binds every field except Id, so the new row's key is not taken from this object. The
        /// change date is DateTime.Now, the local clock of the calling machine, not a value the
        /// caller supplies. Returns the procedure's affected-row count.
        /// </summary>
        public override int Insert() {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TRAINTIME_INSERT");
            AddStoredParameter(sp, "p_IDTABLELOCALITY", _idTableLocality);
            AddStoredParameter(sp, "p_IDTRAINTABLE", _idTrainTable);
            AddStoredParameter(sp, "p_TIMEVALUE", _timeValue);
            AddStoredParameter(sp, "p_PERIODSYMBOL", _periodSymbol);
            AddStoredParameter(sp, "p_PERIODFONTCLASS", _periodFontClass);
            AddStoredParameter(sp, "p_STOPSYMBOL", _stopSymbol);
            AddStoredParameter(sp, "p_STOPFONTCLASS", _stopFontClass);
            AddStoredParameter(sp, "p_LASTCHANGEDUSER", _user);
            AddStoredParameterDate(sp, "p_LASTCHANGEDDATE", DateTime.Now);
            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes by Id alone and ignores the other properties, so Id must be set before calling.
        /// </summary>
        public override int Delete() {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TRAINTIME_DELETE");
            AddStoredParameter(sp, "p_ID", OracleType.Number, this.Id);
            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads only id[0] and ignores any further elements; an empty array makes the indexer
        /// throw IndexOutOfRangeException.
        /// </summary>
        public override GatewayResult GetById(params decimal[] id) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TRAINTIME_BY_ID");
            AddStoredParameter(sp, "p_IDTRAINTIME", OracleType.Number, id[0]);
            return ExecuteCursor(sp);
        }

        /// <summary>
        /// The three note readers differ only in scope: one train time, every time of a train, or
        /// every time of a table. Each takes a single key.
        /// </summary>
        public GatewayResult GetNotes(decimal idTrainTime) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_NOTETRAINTIME");
            AddStoredParameter(sp, "p_IDTRAINTIME", idTrainTime);
            return ExecuteCursor(sp);
        }
        public GatewayResult GetNotesByTrain(decimal idTrain) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_NOTETIME_BY_TRAIN");
            AddStoredParameter(sp, "p_IDTRAINTABLE", idTrain);
            return ExecuteCursor(sp);
        }
        public GatewayResult GetNotesByTable(decimal idTable) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_NOTETIME_BY_TABLE");
            AddStoredParameter(sp, "p_IDTABLE", idTable);
            return ExecuteCursor(sp);
        }
        /// <summary>
        /// Symbols can be read for one train time, or through GetSymbolsByTable for all times of a
        /// table in a single call.
        /// </summary>
        public GatewayResult GetSymbols(decimal idTrainTime) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TRAINTIME_SYM");
            AddStoredParameter(sp, "p_IDTRAINTIME", idTrainTime);
            return ExecuteCursor(sp);
        }
        public GatewayResult GetSymbolsByTable(decimal idTable) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TIME_SYM_BY_TABLE");
            AddStoredParameter(sp, "p_IDTABLE", idTable);
            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Does no database work and returns the same entity unchanged, unlike the page-info
        /// gateways, which call their own Update here.
        /// </summary>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity) {
            return entity;
        }
    }
}
