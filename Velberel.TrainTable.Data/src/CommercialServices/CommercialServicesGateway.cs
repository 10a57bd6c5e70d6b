/*
 * Fetches report data for one fascicle and version by calling Oracle stored functions through the
 * data access manager held by the base gateway. Every public method follows the same three steps:
 * create the procedure by name, add p_IDFASCICLE and p_VERSION, then return the GatewayResult from
 * ExecuteCursor. Several reports come as a general call plus a pair of filtered calls, and each
 * pair shares one _BY_TYPE function, differing only in the single character sent as p_TYPE. No
 * state is kept between calls, so the methods can be called in any order.
 */
using System;
using Velberel.Data;
using ReportFramework;
using System.Data.OracleClient;

namespace Velberel.TrainTable.Data.CommercialServices
{
    public class CommercialServicesGateway : BaseGateway
    {
        /// <summary>
        /// Only forwards the manager to BaseGateway; the _dam field used by every method below
        /// comes from there, so it must be set before any report call.
        /// </summary>
        public CommercialServicesGateway(DataAccessManager dam) : base(dam) { }

        /// <summary>
        /// The flag only chooses which function runs: PRV_FN_RP_INFOTRAIN_SD when true,
        /// PRV_FN_RP_INFOTRAIN otherwise. Both branches bind the same two parameters, so callers
        /// pass the same arguments either way.
        /// </summary>
        public GatewayResult GetInfoTrainReportData(decimal idfascicle, decimal version, bool onlyDirectServives)
        {
            // Starts as null, but both branches assign it before ExecuteCursor runs, so any new
            // branch added here must also assign it.
            IStoredProcedure procedure = null; 
            if (onlyDirectServives)
            {
                procedure = _dam.CreateStoredProcedure("PRV_FN_RP_INFOTRAIN_SD");
                AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
                AddStoredParameter(procedure, "p_VERSION", version);
            }
            else
            {
                procedure = _dam.CreateStoredProcedure("PRV_FN_RP_INFOTRAIN");
                AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
                AddStoredParameter(procedure, "p_VERSION", version);
            }
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetCouchetteReportData(decimal idfascicle, decimal version)
        {
            // This is the unfiltered couchette report. The two methods below call
            // PRV_FN_RP_COUCHETTE_BY_TYPE instead and add a third parameter.
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_COUCHETTE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetCouchetteReportDataNational(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_COUCHETTE_BY_TYPE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            // Unlike the decimal parameters, p_TYPE is bound with an explicit OracleType.Char and
            // a char literal. The 'N' here and the 'I' in the next method are the only difference
            // between the pair.
            AddStoredParameter(procedure, "p_TYPE", OracleType.Char, 'N');
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetCouchetteReportDataInternational(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_COUCHETTE_BY_TYPE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            AddStoredParameter(procedure, "p_TYPE", OracleType.Char, 'I');
            return ExecuteCursor(procedure);
        }

        /// <summary>
        /// Follows the same layout as the couchette calls: this unfiltered call, plus two methods
        /// that pass 'N' or 'I' to PRV_FN_RP_BRINGONCARS_BY_TYPE.
        /// </summary>
        public GatewayResult GetAccompanyngCarsReportData(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_BRINGONCARS");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetAccompanyngCarsReportDataNational(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_BRINGONCARS_BY_TYPE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            AddStoredParameter(procedure, "p_TYPE", OracleType.Char, 'N');
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetAccompanyngCarsReportDataInternational(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_BRINGONCARS_BY_TYPE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            AddStoredParameter(procedure, "p_TYPE", OracleType.Char, 'I');
            return ExecuteCursor(procedure);
        }

        /// <summary>
        /// Links use the same layout: an unfiltered call here, and 'N' and 'I' variants below
        /// against PRV_FN_RP_LINKS_BY_TYPE.
        /// </summary>
        public GatewayResult GetLinksReportData(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_LINKS");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetLinksReportDataNational(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_LINKS_BY_TYPE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            AddStoredParameter(procedure, "p_TYPE", OracleType.Char, 'N');
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetLinksReportDataInternational(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_LINKS_BY_TYPE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            AddStoredParameter(procedure, "p_TYPE", OracleType.Char, 'I');
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetGuaranteedTrainsReportData(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_GUARANTEED");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            return ExecuteCursor(procedure);
        }

        /// <summary>
        /// This pair uses different type letters from the others, 'W' here and 'H' below, against
        /// PRV_FN_RP_GUARANTEED_BY_TYPE. The letter goes to the database unchanged, so it cannot be
        /// swapped for one of the N/I letters.
        /// </summary>
        public GatewayResult GetGuaranteedTrainsReportDataWorkingDay(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_GUARANTEED_BY_TYPE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            AddStoredParameter(procedure, "p_TYPE", OracleType.Char, 'W');
            return ExecuteCursor(procedure);
        }

        public GatewayResult GetGuaranteedTrainsReportDataHolyDay(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_GUARANTEED_BY_TYPE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            AddStoredParameter(procedure, "p_TYPE", OracleType.Char, 'H');
            return ExecuteCursor(procedure);
        }

        /// <summary>
        /// Regional trains take only the two common parameters and have no typed variants.
        /// </summary>
        public GatewayResult GetRegionalTrainsReportData(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_REGIONALTRN");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            return ExecuteCursor(procedure);
        }

        /// <summary>
        /// The time-change report also has only the unfiltered form and binds just the two common
        /// parameters.
        /// </summary>
        public GatewayResult GetTrainTimeChangeReportData(decimal idfascicle, decimal version)
        {
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_RP_TIMECHANGE");
            AddStoredParameter(procedure, "p_IDFASCICLE", idfascicle);
            AddStoredParameter(procedure, "p_VERSION", version);
            return ExecuteCursor(procedure);
        }
    }
}
