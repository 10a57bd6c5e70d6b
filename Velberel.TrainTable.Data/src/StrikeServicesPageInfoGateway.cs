/*
 * Stores and loads the strike-services text page for a fascicle, keyed by fascicle id, version and
 * graphic version. It does this through stored procedures on the DataAccessManager inherited from
 * EditorialInfoGateway. Insert takes the key, text and title from the gateway's state. Update
 * takes the key and text as arguments and the title from state. PrepareCustomUpdate sends the
 * current IdFascicle, Version, GraphicVersion and RTFText to Update. GetLayoutWeb and SetLayoutWeb
 * call the same two layout procedures as RPPageInfoGateway, with the same parameters and the same
 * int result.
 */
using System.Data;
using System.Data.OracleClient;
using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Gateway para la informacion de paginadas.
    /// </summary>
    public class StrikeServicesPageInfoGateway : EditorialInfoGateway
    {
        public StrikeServicesPageInfoGateway(DataAccessManager dam)
            : base(dam)
        {
        }

        public StrikeServicesPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion)
        {
        }

        public override int Insert()
        {
            // The RTF body goes through the blob helper and the title as a plain parameter; all
            // values come from the gateway's properties.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_STRIKESERVICES_INSERT");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameterBlob(sp, "p_STRIKESERVICES_TEXT", RTFText);
            AddStoredParameter(sp, "p_STRIKESERVICES_TITLE", PageTitle);
            
            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// rtfText comes from the caller, but the title is still read from PageTitle, so PageTitle
        /// must hold the intended title before Update runs.
        /// </summary>
        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, string rtfText)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_STRIKESERVICES_UPDATE");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameterBlob(sp, "p_STRIKESERVICES_TEXT", rtfText);
            AddStoredParameter(sp, "p_STRIKESERVICES_TITLE", PageTitle);

            return sp.ExecuteNonQuery();
        }

        public override GatewayResult GetById(params decimal[] id)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_STRIKESERVICES_FASC");

            // id needs at least three values (fascicle id, version, graphic version); any further
            // values are ignored.
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, id[0]);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, id[1]);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, id[2]);

            return ExecuteCursor(sp);
        }

        /// <summary>
        /// Valida Chequeo de Layout Web
        /// </summary>
        /// <param name="idFascicle"></param>
        /// <param name="version"></param>
        /// <param name="graphicVersion"></param>
        /// <returns></returns>
        public int GetLayoutWeb(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            // The fourth parameter is an output parameter, and its position is what the read at
            // index 3 depends on.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_RP_PAGEINFO_CHKLOWEB");
            OracleParameter p_idfascicle = new OracleParameter("pIDFASCICLE", OracleType.Number);
            p_idfascicle.Value = idFascicle;
            OracleParameter p_version = new OracleParameter("pVERSION", OracleType.Number);
            p_version.Value = version;
            OracleParameter p_graphicVersion = new OracleParameter("pGRAPHIC_VERSION", OracleType.Number);
            p_graphicVersion.Value = graphicVersion;
            OracleParameter resultOut = new OracleParameter("pRES", OracleType.Number);
            resultOut.Direction = ParameterDirection.Output;
            sp.AddParameter(p_idfascicle);
            sp.AddParameter(p_version);
            sp.AddParameter(p_graphicVersion);
            sp.AddParameter(resultOut);
            sp.ExecuteNonQuery();
            // A database null in pRES becomes empty text, which int.Parse rejects with
            // FormatException.
            System.Data.Common.DbParameter pf = (System.Data.Common.DbParameter)sp.Parameters[3];
            return int.Parse(pf.Value.ToString());
        }

        /// <summary>
        /// Activa Chequeo de Layout Web.
        /// </summary>
        /// <param name="idFascicle"></param>
        /// <param name="version"></param>
        /// <param name="graphicVersion"></param>
        /// <returns></returns>
        public int SetLayoutWeb(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            // Identical to GetLayoutWeb apart from the procedure name.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_RP_PAGEINFO_SETLOWEB");
            OracleParameter p_idfascicle = new OracleParameter("pIDFASCICLE", OracleType.Number);
            p_idfascicle.Value = idFascicle;
            OracleParameter p_version = new OracleParameter("pVERSION", OracleType.Number);
            p_version.Value = version;
            OracleParameter p_graphicVersion = new OracleParameter("pGRAPHIC_VERSION", OracleType.Number);
            p_graphicVersion.Value = graphicVersion;
            OracleParameter resultOut = new OracleParameter("pRES", OracleType.Number);
            resultOut.Direction = ParameterDirection.Output;
            sp.AddParameter(p_idfascicle);
            sp.AddParameter(p_version);
            sp.AddParameter(p_graphicVersion);
            sp.AddParameter(resultOut);
            sp.ExecuteNonQuery();
            System.Data.Common.DbParameter pf = (System.Data.Common.DbParameter)sp.Parameters[3];
            return int.Parse(pf.Value.ToString());
        }

        /// <summary>
        /// Actualiza el texto de la página activa.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            // Passes RTFText explicitly while Update reads PageTitle itself; entity is returned
            // unchanged.
            Update(IdFascicle, Version, GraphicVersion, RTFText);
            return entity;
        }
    }
}
