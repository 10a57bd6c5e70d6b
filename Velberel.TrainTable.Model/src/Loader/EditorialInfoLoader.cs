/*
 * Reads the editorial pages of one fascicle. For each page type it gets a gateway from
 * GatewayFactory and builds either the single page-info entity or a list of its rows. Most queries
 * use the fascicle's Id, Version and GraphicVersion. The fascicle index uses only Id and Version,
 * and a single user page is looked up by its own id. Single entities go through GetEntity, which
 * returns a new instance when no row exists, so callers get a default object instead of null. The
 * two layout methods call the strike-services gateway directly and wrap any failure with the
 * fascicle key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.Data;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model.Activators;
using Velberel.TrainTable.Model.Mapper;

namespace Velberel.TrainTable.Model.Loader
{
    public class EditorialInfoLoader
    {
        /// <summary>
        /// The same access manager is handed to every gateway and to the entity filling in
        /// EntityHelper.
        /// </summary>
        private DataAccessManager _dam;
        /// <summary>
        /// Only the reference is kept. Id, Version and GraphicVersion are read again on each call.
        /// </summary>
        private Fascicolo _fascicle;

        public EditorialInfoLoader(DataAccessManager dam, Fascicolo fasc)
        {
            _dam = dam;
            _fascicle = fasc;
        }

        /// <summary>
        /// Reads only the first row of the result and ignores any further rows. With no rows,
        /// ObjectActivator creates a fresh instance of T instead.
        /// </summary>
        private T GetEntity<T>(EditorialInfoGateway gateway)
        {
            GatewayResult res = gateway.GetById(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            if (res.Length > 0)
            {
                // Moves onto the first row before filling, because FillSingleEntity reads from the
                // current row.
                res.MoveNext();
                return EntityHelper.FillSingleEntity<T>(res, _dam, _fascicle.GraphicVersion);
            }
            else
                return (T)ObjectActivator.CreateInstance(typeof(T));
        }

        #region ClubEurostar entities

        public List<ClubEurostar> LoadClubEurostar()
        {
            List<ClubEurostar> list = new List<ClubEurostar>();

            // Each gateway is chosen by its GatewayType and then cast to the concrete gateway
            // class its query needs.
            ClubEurostarGateway gateway = GatewayFactory.GetGateway(GatewayType.ClubEurostar, _dam) as ClubEurostarGateway;

            GatewayResult res = gateway.GetByFascicle(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            EntityHelper.FillList<ClubEurostar>(list, res);
            return list;
        }

        public ClubEurostarPageInfo GetClubEurostartPageInfo()
        {
            ClubEurostarPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.ClubEurostarPageInfoGateway, _dam) as ClubEurostarPageInfoGateway;

            return GetEntity<ClubEurostarPageInfo>(gateway);
        }

        #endregion

        #region Symbols entities

        public List<SimboloSezioneFascicolo> LoadSymbols()
        {
            List<SimboloSezioneFascicolo> list = new List<SimboloSezioneFascicolo>();

            SymbolSectionFasicleGateway gateway = GatewayFactory.GetGateway(GatewayType.SimboloSezioneFascicolo, _dam) as SymbolSectionFasicleGateway;

            // Symbols use GetToPrintByFascicle, a different query from GetByFascicle used for the
            // other lists.
            GatewayResult res = gateway.GetToPrintByFascicle(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            EntityHelper.FillList<SimboloSezioneFascicolo>(list, res);
            return list;
        }

        public SymbolsPageInfo GetSymbolsPageInfo()
        {
            SymbolsPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.SymbolsPageInfoGateway, _dam) as SymbolsPageInfoGateway;

            return GetEntity<SymbolsPageInfo>(gateway);
        }

        #endregion

        #region FinalSummary entities

        public FinalSummaryPageInfo GetFinalSummaryPageInfo()
        {
            FinalSummaryPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.FinalSummaryPageInfoGateway, _dam) as FinalSummaryPageInfoGateway;

            return GetEntity<FinalSummaryPageInfo>(gateway);
        }

        #endregion

        #region Introduction entities

        public IntroductionPageInfo GetIntroductionPageInfo()
        {
            IntroductionPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.IntroductionPageInfo, _dam) as IntroductionPageInfoGateway;

            return GetEntity<IntroductionPageInfo>(gateway);
        }

        #endregion

        #region InfoTravel entities

        public InfoTravelPageInfo GetInfoTravelPageInfo()
        {
            InfoTravelPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.InfoTravelPageInfoGateway, _dam) as InfoTravelPageInfoGateway;

            return GetEntity<InfoTravelPageInfo>(gateway);
        }

        #endregion

        #region StrikeServices entities

        public StrikeServicesPageInfo GetStrikeServicesPageInfo()
        {
            StrikeServicesPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.StrikeServicesPageInfoGateway, _dam) as StrikeServicesPageInfoGateway;

            return GetEntity<StrikeServicesPageInfo>(gateway);
        }

        #endregion

        #region HowConsultTable entities

        public HowConsultTablePageInfo GetHowConsultTablePageInfo()
        {
            HowConsultTablePageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.HowConsultTablePageInfoGateway, _dam) as HowConsultTablePageInfoGateway;

            return GetEntity<HowConsultTablePageInfo>(gateway);
        }

        #endregion

        #region WhereBuyTicket entities

        public List<WhereBuyTicketRow> LoadWhereBuyTicketRows()
        {
            List<WhereBuyTicketRow> list = new List<WhereBuyTicketRow>();

            WhereBuyTicketPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.WhereBuyTicketPageInfoGateway, _dam) as WhereBuyTicketPageInfoGateway;

            GatewayResult res = gateway.GetRows(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            EntityHelper.FillList<WhereBuyTicketRow>(list, res);
            // The sorted copy only sets the order in which Fill runs; the returned list keeps the
            // gateway's order. For example, rows with Incremental 3, 1, 2 are filled as 1, 2, 3
            // but returned as 3, 1, 2.
            foreach (var wbt in list.OrderBy(x => x.Incremental).ToList())
                wbt.Fill(_dam);
            return list;
        }

        public WhereBuyTicketPageInfo GetWhereBuyTicketPageInfo()
        {
            WhereBuyTicketPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.WhereBuyTicketPageInfoGateway, _dam) as WhereBuyTicketPageInfoGateway;

            return GetEntity<WhereBuyTicketPageInfo>(gateway);
        }

        #endregion

        #region InfoTrain entities

        public InfoTrainPageInfo GetInfoTrainPageInfo()
        {
            InfoTrainPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.InfoTrainPageInfoGateway, _dam) as InfoTrainPageInfoGateway;

            return GetEntity<InfoTrainPageInfo>(gateway);
        }

        #endregion

        #region FascicleIndex entities

        public List<FascicleIndex> LoadFascicleIndex()
        {
            List<FascicleIndex> list = new List<FascicleIndex>();

            FascicleIndexPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.FascicleIndexPageInfoGateway, _dam) as FascicleIndexPageInfoGateway;

            // The index query is keyed by Id and Version only; GraphicVersion is not passed.
            GatewayResult res = gateway.GetIndex(_fascicle.Id, _fascicle.Version);
            EntityHelper.FillList<FascicleIndex>(list, res);
            return list;
        }

        public FascicleIndexPageInfo GetFascicleIndexPageInfo()
        {
            FascicleIndexPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.FascicleIndexPageInfoGateway, _dam) as FascicleIndexPageInfoGateway;

            return GetEntity<FascicleIndexPageInfo>(gateway);
        }

        #endregion

        #region TablesIndex entities

        public List<TableIndex> LoadTablesIndex()
        {
            List<TableIndex> list = new List<TableIndex>();

            TablesIndexPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.TablesIndexPageInfoGateway, _dam) as TablesIndexPageInfoGateway;

            GatewayResult res = gateway.GetIndex(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            EntityHelper.FillList<TableIndex>(list, res);
            return list;
        }

        public TablesIndexPageInfo GetTablesIndexPageInfo()
        {
            TablesIndexPageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.TablesIndexPageInfoGateway, _dam) as TablesIndexPageInfoGateway;

            return GetEntity<TablesIndexPageInfo>(gateway);
        }
        #endregion

        #region UserPage entities

        public UserPagePageInfo GetUserPagePageInfo(decimal userPageId)
        {
            UserPagePageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.UserPagePageInfoGateway, _dam) as UserPagePageInfoGateway;

            // Looked up by the user page id alone, not by fascicle. The fascicle's graphic version
            // is still passed when filling the entity.
            GatewayResult res = gateway.GetById(userPageId); ;
            if (res.Length > 0)
            {
                res.MoveNext();
                return EntityHelper.FillSingleEntity<UserPagePageInfo>(res, _dam, _fascicle.GraphicVersion);
            }
            else
                return (UserPagePageInfo)ObjectActivator.CreateInstance(typeof(UserPagePageInfo));
        }

        public List<UserPagePageInfo> GetAllUserPagePageInfo()
        {
            List<UserPagePageInfo> list = new List<UserPagePageInfo>();
            UserPagePageInfoGateway gateway = GatewayFactory.GetGateway(GatewayType.UserPagePageInfoGateway, _dam) as UserPagePageInfoGateway;

            GatewayResult res = gateway.GetByFascicle(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            // Uses FillListAndParams, which also receives the access manager and graphic version,
            // unlike the FillList calls used for the other lists.
            EntityHelper.FillListAndParams<UserPagePageInfo>(list, res, _dam, _fascicle.GraphicVersion);
            return list;
        }

        #endregion

        #region Web services
        public int GetLayoutWeb()
        {
            // The initial -1 is returned only if the gateway itself returns it, because any
            // exception is rethrown rather than swallowed.
            int layout = -1;
            try
            {
                // Builds the gateway directly with the access manager instead of going through
                // GatewayFactory.
                StrikeServicesPageInfoGateway gateway = new StrikeServicesPageInfoGateway(_dam);
                layout = gateway.GetLayoutWeb(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            }
            catch (Exception ex)
            {
                // The new message adds the fascicle key, for example "GetLayoutWeb 12/3/1 error:
                // ...", and the original exception is kept as the inner exception.
                throw new Exception(string.Format("GetLayoutWeb {0}/{1}/{2} error: {3}", new object[] { _fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion, ex.Message }), ex);
            }
            return layout;
        }
        public int SetLayoutWeb()
        {
            int layout = -1;
            try
            {
                StrikeServicesPageInfoGateway gateway = new StrikeServicesPageInfoGateway(_dam);
                // Follows the same pattern as GetLayoutWeb and returns whatever value the
                // gateway's SetLayoutWeb gives back.
                layout = gateway.SetLayoutWeb(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetLayoutWeb {0}/{1}/{2} error: {3}", new object[] { _fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion, ex.Message }), ex);
            }
            return layout;
        }
        #endregion
    }
}
