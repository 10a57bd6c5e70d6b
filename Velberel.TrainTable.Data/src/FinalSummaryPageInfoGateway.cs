using System;
using System.Data.OracleClient;
using Velberel.Data;

namespace Velberel.TrainTable.Data {
    /// <summary>
    /// Gateway che gestisce i dati di una pagina informativa sul servizio.
    /// </summary>
    public class FinalSummaryPageInfoGateway : EditorialInfoGateway {
        #region Costruttori
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public FinalSummaryPageInfoGateway(DataAccessManager dam)
            : base(dam) {
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public FinalSummaryPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion) {
        }
        #endregion

        #region
        /// <summary>
        /// Inserisce informazioni editoriali per la pagina informativa su "Orari dei servizi commerciali".
        /// </summary>
        /// <returns></returns>
        public override int Insert() {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_FINALSUMMARY_INSERT");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(sp, "p_SUMMARYTITLE", PageTitle);
            AddStoredParameterBlob(sp, "p_SUMMARYTEXT", RTFText);
            AddStoredParameterBlob(sp, "p_SUMMARYWARNINGS", OptionalRTFText);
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
        /// Aggiorna informazioni editoriali per la pagina informativa su "Orari dei servizi commerciali".
        /// </summary>
        /// <returns></returns>
        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, string rtfText, string rtfWarningText) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_FINALSUMMARY_UPDATE");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(sp, "p_SUMMARYTITLE", PageTitle);
            AddStoredParameterBlob(sp, "p_SUMMARYTEXT", rtfText);
            AddStoredParameterBlob(sp, "p_SUMMARYWARNINGS", rtfWarningText);
            return sp.ExecuteNonQuery();
        }
        #endregion
        #region
        /// <summary>
        /// Restituisce la lista dei record aventi l'Id in input.
        /// </summary>
        /// <param name="id">Id record da restituire.</param>
        /// <returns>Elenco dei Record aventi l'Id specificato.</returns>
        public override GatewayResult GetById(params decimal[] id) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_FINALSUMMARY_FASC");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, id[0]);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, id[1]);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, id[2]);
            return ExecuteCursor(sp);
        }
        #endregion

        #region IParameterBaseGateway Members

        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity) {
            Update(this.IdFascicle, this.Version, this.GraphicVersion, this.RTFText, this.OptionalRTFText);
            return entity;
        }
        #endregion
    }
}
