/*
 * Stores the tables-index page settings for a fascicle: a page title, a table-number title and a
 * print order, keyed by fascicle id, version and graphic version. The rows are written and read
 * through stored procedures. GetIndex builds the index list through FascicleGateway. It first asks
 * for the tables grouped for this fascicle. If that returns nothing, it falls back to the tables
 * with localities, sorted by table number. In both paths only rows whose DIRID is 1 are kept.
 * PrepareCustomUpdate sends TableNumberTitle through Update.
 */
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using Velberel.Data;
using ReportFramework.Utils;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Gateway para la informacion de paginadas.
    /// </summary>
    public class TablesIndexPageInfoGateway : EditorialInfoGateway
    {
        #region Private Fields

        /// <summary>
        /// Sent as p_TABLENUMBER_TITLE by Insert, and passed to Update as an argument by
        /// PrepareCustomUpdate.
        /// </summary>
        private string _tableNumberTitle;
        /// <summary>
        /// Sent as p_PRINTORDER by both Insert and Update, always taken from this property.
        /// </summary>
        private string _printOrder;

        #endregion

        #region Public Properties

        public string TableNumberTitle { get { return _tableNumberTitle; } set { _tableNumberTitle = value; } }
        public string PrintOrder { get { return _printOrder; } set { _printOrder = value; } }

        #endregion

        public TablesIndexPageInfoGateway(DataAccessManager dam)
            : base(dam)
        {
        }

        public TablesIndexPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion)
        {
        }

        public override int Insert()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TABLESINDEX_INSERT");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(sp, "p_PAGETITLE", PageTitle);
            AddStoredParameter(sp, "p_TABLENUMBER_TITLE", TableNumberTitle);
            AddStoredParameter(sp, "p_PRINTORDER", PrintOrder);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Only the table-number title is an argument; PageTitle and PrintOrder are read from the
        /// gateway's state.
        /// </summary>
        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, string tableNumberTitle)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TABLESINDEX_UPDATE");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(sp, "p_PAGETITLE", PageTitle);
            AddStoredParameter(sp, "p_TABLENUMBER_TITLE", tableNumberTitle);
            AddStoredParameter(sp, "p_PRINTORDER", PrintOrder);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// id needs at least three values (fascicle id, version, graphic version); fewer values
        /// throw IndexOutOfRangeException.
        /// </summary>
        public override GatewayResult GetById(params decimal[] id)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TABLESINDEX_FASC");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, id[0]);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, id[1]);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, id[2]);

            return ExecuteCursor(sp);
        }

        public GatewayResult GetIndex(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            // Uses the same DataAccessManager as this gateway.
            FascicleGateway fascicleGateway = new FascicleGateway(_dam);

            GatewayResult result = fascicleGateway.GetTablesByGroup(idFascicle, version, graphicVersion);
            // Grouped tables take priority; the fallback runs only when the grouped query returns
            // no records.
            if (result.Length > 0)
            {
                // The grouped records keep the order in which GetTablesByGroup returned them. The
                // cast to decimal unboxes DIRID, so a DIRID that is not a decimal throws
                // InvalidCastException.
                return new GatewayResult(result.GetRecords().Where(x => (decimal)x["DIRID"] == 1).ToList());
            }
            // The fallback query receives only the fascicle id and version; graphicVersion is not
            // passed to it.
            var records = fascicleGateway.GetTablesWithLocalities(idFascicle, version).GetRecords().Where(x => (decimal)x["DIRID"] == 1).ToList();
            // Only the fallback path is reordered, by TABLENUMBER as a string using
            // NaturalSortComparer.
            records = records.OrderBy(item => (string)item["TABLENUMBER"], new NaturalSortComparer<string>()).ToList();

            return new GatewayResult(records);
        }

        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            // Reads the key and TableNumberTitle from the gateway's properties; entity is returned
            // unchanged.
            Update(IdFascicle, Version, GraphicVersion, TableNumberTitle);
            return entity;
        }
    }
}
