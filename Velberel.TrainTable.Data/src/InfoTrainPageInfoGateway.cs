using System;
using Velberel.Data;
using System.Data.OracleClient;


namespace Velberel.TrainTable.Data {
    /// <summary>
    /// Gateway per l'editing delle informazioni editoriali sui "Servizi informazione" (negli orari).
    /// </summary>
    public class InfoTrainPageInfoGateway : EditorialInfoGateway {
        #region Costruttori
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public InfoTrainPageInfoGateway(DataAccessManager dam)
            : base(dam) {
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public InfoTrainPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion) {
        }
        #endregion

        #region
        /// <summary>
        /// Inserisce informazioni editoriali per la pagina informativa su "Servizi di Info corrente".
        /// </summary>
        /// <returns></returns>
        public override int Insert() {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_INFOSERVICES_INSERT");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(sp, "p_PAGETITLE", PageTitle);
            AddStoredParameterBlob(sp, "p_TEXT", RTFText);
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
        /// Aggiorna informazioni editoriali per la pagina informativa su "Servizi di Info corrente".
        /// </summary>
        /// <returns></returns>
        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, string pageTitle, string rtfText) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_INFOSERVICES_UPDATE");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(sp, "p_PAGETITLE", pageTitle);
            AddStoredParameterBlob(sp, "p_TEXT", rtfText);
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
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_INFOSERVICES_FASC");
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
