using System;
using Velberel.Data;
using System.Data.OracleClient;

namespace Velberel.TrainTable.Data {
    /// <summary>
    /// Gateway per l'editig dei titoli della colonna Clubi Eurostar.
    /// </summary>
    public class ClubEurostarPageInfoGateway : EditorialInfoGateway {
        #region Costruttori
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public ClubEurostarPageInfoGateway(DataAccessManager dam)
            : base(dam) {
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="dam">Manager di comunicazione</param>
        public ClubEurostarPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion) {
        }
        #endregion

        #region IParameterBaseGateway Members

        /// <summary>
        /// Inserisce informazioni editoriali sul "Titolo" della colonna Clubi Eurostar.
        /// </summary>
        /// <returns>Numero di righe inserite</returns>
        public override int Insert() {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBES_TITLE_INSERT");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(sp, "p_CLUBEUROSTARTITLE", PageTitle);
            return sp.ExecuteNonQuery();
        }

        public override int Delete() {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Aggiorna informazioni editoriali sul "Titolo" della colonna Clubi Eurostar.
        /// </summary>
        /// <returns>Numero di righe aggiornate</returns>
        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, string pageSymbolsTitle) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBES_TITLE_UPDATE");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(sp, "p_CLUBEUROSTARTITLE", pageSymbolsTitle);
            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Restituisce la lista dei record aventi l'Id in input.
        /// </summary>
        /// <param name="id">Id record da restituire.</param>
        /// <returns>Elenco dei Record aventi l'Id specificato.</returns>
        public override GatewayResult GetById(params decimal[] id) {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_CLUBESTITLE_FASC");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, id[0]);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, id[1]);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, id[2]);
            return ExecuteCursor(sp);
        }
        #endregion
        #region IParameterBaseGateway Members

        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity) {
            Update(this.IdFascicle, this.Version, this.GraphicVersion, this.PageTitle);
            return entity;
        }
  
        #endregion
    }
}
