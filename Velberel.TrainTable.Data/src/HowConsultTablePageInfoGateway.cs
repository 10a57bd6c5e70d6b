using System;
using Velberel.Data;
using System.Data.OracleClient;

namespace Velberel.TrainTable.Data {
    /// <summary>
    /// Gateway che gestisce i dati del sommario di una pagina "Dove consultare".
    /// </summary>
    public class HowConsultTablePageInfoGateway : EditorialInfoGateway {
        #region Proprieta
        private string _textKmOrigin;
        /// <summary>
        /// Titolo per la colonna riservata ai Km the origine.
        /// </summary>
        public string TextKmOrigin {
            get { return _textKmOrigin; }
            set { _textKmOrigin = value; }
        }
        private string _textLocality;
        /// <summary>
        /// Titolo per la colonna riservata alle Localita.
        /// </summary>
        public string TextLocality {
            get { return _textLocality; }
            set { _textLocality = value; }
        }
        private string _textHeaderText;
        /// <summary>
        /// Testo riservato all'intestazione del treno.
        /// </summary>
        public string TextHeaderText {
            get { return _textHeaderText; }
            set { _textHeaderText = value; }
        }
        private string _textTableNumber;
        /// <summary>
        /// Testo riservato al numero di tavola.
        /// </summary>
        public string TextTableNumber {
            get { return _textTableNumber; }
            set { _textTableNumber = value; }
        }
        private string _textOcchiello;
        /// <summary>
        /// Testo per l'indicatore del treno.
        /// </summary>
        public string TextOcchiello {
            get { return _textOcchiello; }
            set { _textOcchiello = value; }
        }
        private string _textDestination;
        /// <summary>
        /// Testo destinazione di un treno.
        /// </summary>
        public string TextDestination {
            get { return _textDestination; }
            set { _textDestination = value; }
        }
        private string _textNote;
        /// <summary>
        /// Note del sommario, testo libero.
        /// </summary>
        public string TextNote {
            get { return _textNote; }
            set { _textNote = value; }
        }
        #endregion

        #region Costruttori
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public HowConsultTablePageInfoGateway(DataAccessManager dam)
            : base(dam) {
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public HowConsultTablePageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion) {
        }
        #endregion

        #region IParameterGateway Members

        /// <summary>
        /// Inserisce informazioni editoriali sulle tabelle "Dove consultare".
        /// </summary>
        /// <returns>Numero di righe inserite</returns>
        public override int Insert() {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CONSULTTABLE_INSERT");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(sp, "p_PAGETITLE", PageTitle);

            AddStoredParameterBlob(sp, "p_TEXTKMORIGIN", TextKmOrigin);
            AddStoredParameterBlob(sp, "p_TEXTLOCALITY", TextLocality);
            AddStoredParameterBlob(sp, "p_TEXTHEADERTRAIN", TextHeaderText);
            AddStoredParameterBlob(sp, "p_TEXTTABLENUMBER", TextTableNumber);
            AddStoredParameterBlob(sp, "p_TEXTOCCHIELLO", TextOcchiello);
            AddStoredParameterBlob(sp, "p_TEXTDESTINATION", TextDestination);
            AddStoredParameterBlob(sp, "p_TEXTNOTE", TextNote);
            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// NON CONSENTITO sulle il database.
        /// </summary>
        /// <returns></returns>
        public override int Delete() {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Aggiorna informazioni editoriali sulle tabelle "Dove consultare".
        /// </summary>
        /// <returns>Numero di righe aggiornate</returns>
        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, string pageTitle, string rtfText) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CONSULTTABLE_UPDATE");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(sp, "p_PAGETITLE", pageTitle);

            AddStoredParameterBlob(sp, "p_TEXTKMORIGIN", TextKmOrigin);
            AddStoredParameterBlob(sp, "p_TEXTLOCALITY", TextLocality);
            AddStoredParameterBlob(sp, "p_TEXTHEADERTRAIN", TextHeaderText);
            AddStoredParameterBlob(sp, "p_TEXTTABLENUMBER", TextTableNumber);
            AddStoredParameterBlob(sp, "p_TEXTOCCHIELLO", TextOcchiello);
            AddStoredParameterBlob(sp, "p_TEXTDESTINATION", TextDestination);
            AddStoredParameterBlob(sp, "p_TEXTNOTE", TextNote);
            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Restituisce la lista dei record aventi l'Id in input.
        /// </summary>
        /// <param name="id">Id record da restituire.</param>
        /// <returns>Elenco dei Record aventi l'Id specificato.</returns>
        public override GatewayResult GetById(params decimal[] id) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_CONSULTTABLE_FASC");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, id[0]);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, id[1]);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, id[2]);
            return ExecuteCursor(sp);
        }
        #endregion
        #region IParameterBaseGateway Members

        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity) {
            Update(this.IdFascicle, this.Version, this.GraphicVersion, this.PageTitle, this.RTFText);
            return entity;
        }

        #endregion

    }
}
