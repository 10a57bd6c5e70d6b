/*
 * Stores and reads one page of paged editorial text through Oracle stored procedures. Each page is
 * keyed by fascicle id, version, graphic version, a type number and a group number. The procedures
 * run on the DataAccessManager held by EditorialInfoGateway. Insert takes the whole key from the
 * gateway's properties, while Update takes it as arguments. Both send the inherited PageTitle and
 * RTFText. PrepareCustomUpdate passes the gateway's current properties to Update, so RPType and
 * RPGroup must be set before an update runs. GetLayoutWeb and SetLayoutWeb each call a procedure
 * with the three-part key and return its numeric output parameter as an int.
 */
using System.Data;
using System.Data.OracleClient;
using Velberel.Data;

namespace Velberel.TrainTable.Data.CommercialServices
{
    /// <summary>
    /// Gateway para la informacion de paginadas.
    /// </summary>
    public class RPPageInfoGateway : EditorialInfoGateway
    {
        #region Private Fields

        /// <summary>
        /// Sent as p_RPTYPE by Insert and by PrepareCustomUpdate; it stays zero if never assigned,
        /// and that zero is sent as the type.
        /// </summary>
        private decimal _rpType;
        private decimal _rpGroup;

        #endregion

        #region Public Properties

        public decimal RPType { get { return _rpType; } set { _rpType = value; } }
        public decimal RPGroup { get { return _rpGroup; } set { _rpGroup = value; } }

        #endregion

        public RPPageInfoGateway(DataAccessManager dam)
            : base(dam)
        {
        }

        /// <summary>
        /// Passes the three key parts to the base constructor, which the single-argument
        /// constructor does not do.
        /// </summary>
        public RPPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion)
        {
        }

        public override int Insert()
        {
            // Reads the key from the gateway's own properties and sends RTFText through the blob
            // helper; the result is whatever ExecuteNonQuery reports.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_RP_PAGEINFO_INSERT");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(sp, "p_RPTYPE", OracleType.Number, RPType);
            AddStoredParameter(sp, "p_RPGROUP", OracleType.Number, RPGroup);
            AddStoredParameter(sp, "p_PAGETITLE", PageTitle);
            AddStoredParameterBlob(sp, "p_PAGETEXT", RTFText);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Unlike Insert, the five key values come from the arguments, but PageTitle and RTFText
        /// still come from the gateway's state.
        /// </summary>
        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, decimal rpType, decimal rpGroup)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_RP_PAGEINFO_UPDATE");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(sp, "p_RPTYPE", rpType);
            AddStoredParameter(sp, "p_RPGROUP", rpGroup);
            AddStoredParameter(sp, "p_PAGETITLE", PageTitle);
            AddStoredParameterBlob(sp, "p_PAGETEXT", RTFText);

            return sp.ExecuteNonQuery();
        }

        public override GatewayResult GetById(params decimal[] key)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_RP_GETPAGEINFO");

            // key must hold at least five values in this order: fascicle id, version, graphic
            // version, type and group. Fewer values throw IndexOutOfRangeException before the
            // cursor is executed.
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, key[0]);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, key[1]);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, key[2]);
            AddStoredParameter(sp, "p_RPTYPE", OracleType.Number, key[3]);
            AddStoredParameter(sp, "p_RPGROUP", key[4]);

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
            // Builds the OracleParameter objects by hand so the fourth one, pRES, can be marked as
            // an output parameter.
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
            // Index 3 is pRES because it was added fourth. Its value is turned into text and
            // parsed, so a database null comes back as empty text and int.Parse throws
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
            // Uses the same parameter layout and result reading as GetLayoutWeb, but calls a
            // different procedure.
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
            // Writes the gateway's current properties rather than the data in entity, and returns
            // entity unchanged.
            Update(IdFascicle, Version, GraphicVersion, RPType, RPGroup);
            return entity;
        }
    }
}
