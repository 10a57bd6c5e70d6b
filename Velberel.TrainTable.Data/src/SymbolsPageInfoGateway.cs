/*
 * Saves and reads a symbols page title per fascicle id, version and graphic version using stored
 * procedures; there is no text body. PrepareCustomUpdate passes PageTitle to Update, so the title
 * must be set on the gateway before an update.
 */
using System.Data.OracleClient;
using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    public class SymbolsPageInfoGateway : EditorialInfoGateway
    {
        public SymbolsPageInfoGateway(DataAccessManager dam)
            : base(dam)
        {
        }

        public SymbolsPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion)
        {
        }

        public override int Insert()
        {
            // Sends only the key and PageTitle; no blob parameter is involved.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_SYMBOLSTITLE_INSERT");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(sp, "p_PAGESYMBOLSTITLE", PageTitle);
            return sp.ExecuteNonQuery();
        }

        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, string pageSymbolsTitle)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_SYMBOLSTITLE_UPDATE");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(sp, "p_PAGESYMBOLSTITLE", pageSymbolsTitle);
           
            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// id needs at least three values (fascicle id, version, graphic version); fewer values
        /// throw IndexOutOfRangeException.
        /// </summary>
        public override GatewayResult GetById(params decimal[] id)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLSTITLE_FASC");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, id[0]);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, id[1]);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, id[2]);


            return ExecuteCursor(sp);
        }

        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            // The key comes from the inherited properties and the title from PageTitle; entity is
            // returned unchanged.
            Update(IdFascicle, Version, GraphicVersion, PageTitle);

            return entity;
        }
    }
}
