/*
 * Maps a GatewayType value to a newly built gateway bound to the given DataAccessManager, and
 * separately hands out the configuration-parameter gateway. Each call creates a new instance, so
 * callers share no gateway state. Every gateway here is built with its single-argument
 * constructor, so identity values such as fascicle, version and graphic version start unset and
 * must be filled by the caller before Insert or an update.
 */
using Velberel.Data;
using Velberel.TrainTable.Data.CommercialServices;
using Velberel.TrainTable.Data.Templates;

namespace Velberel.TrainTable.Data {
    /// <summary>
    /// Crea un oggetto di tipo Gateway in base al tipo GatewayType.
    /// </summary>
    public class GatewayFactory {
        /// <summary>
        /// Restituisce un oggetto di tipo Gateway a partire da GatewayType
        /// </summary>
        /// <param name="type">Tipo del gateway</param>
        /// <param name="dam">Data Access Manager</param>
        /// <returns>Un oggetto di tipo Gateway</returns>
        public static ParameterBaseGateway GetGateway(GatewayType type, DataAccessManager dam) {
            // Any value without a case falls to default and yields null, so callers must check the
            // result before using it.
            switch (type) {
                case GatewayType.Fascicle: return new FascicleGateway(dam);
                case GatewayType.Locality : return new LocalityTableGateway(dam);
                case GatewayType.Table: return new TableGateway(dam);
                case GatewayType.Train: return new TrainTableGateway(dam);
                case GatewayType.Time : return new TrainTimeGateway(dam);
                case GatewayType.TableGroup : return new TableGroupGateway(dam);
                case GatewayType.Symbol: return new SymbolSectionFasicleGateway(dam);
                case GatewayType.ClubEurostar: return new ClubEurostarGateway(dam);
                case GatewayType.ClubEurostarPageInfo: return new ClubEurostarPageInfoGateway(dam);
                case GatewayType.SymbolPageInfo: return new SymbolsPageInfoGateway(dam);
                case GatewayType.FinalSummaryPageInfo : return new FinalSummaryPageInfoGateway(dam);
                case GatewayType.InfoTravelPageInfo : return new InfoTravelPageInfoGateway(dam);
                case GatewayType.IntroductionPageInfo : return new IntroductionPageInfoGateway(dam);
                case GatewayType.StrikeServicesPageInfo : return new StrikeServicesPageInfoGateway(dam);
                case GatewayType.HowConsultTablePageInfo : return new HowConsultTablePageInfoGateway(dam);
                case GatewayType.WhereBuyTicketPageInfo : return new WhereBuyTicketPageInfoGateway(dam);
                case GatewayType.InfoTrainPageInfo : return new InfoTrainPageInfoGateway(dam);
                case GatewayType.FascicleIndexPageInfo : return new FascicleIndexPageInfoGateway(dam);
                case GatewayType.TablesIndexPageInfo : return new TablesIndexPageInfoGateway(dam);
                case GatewayType.UserPagePageInfo : return new UserPagePageInfoGateway(dam);
                // CommercialServices is served by RPPageInfoGateway, not by a class named after
                // the value.
                case GatewayType.CommercialServices : return new RPPageInfoGateway(dam);
                // Template and Simboli both produce a TemplateGateway, so the two values behave
                // the same here.
                case GatewayType.Template: return new TemplateGateway(dam);
                case GatewayType.Simboli: return new TemplateGateway(dam);
                default:
                        return null;
            }
        }
        /// <summary>
        /// Restituisce l'Iterator per la gestione dei parametri di configurazione di TuttoTreno..
        /// </summary>
        /// <param name="dam">Manager di connessione alla BD</param>
        /// <returns></returns>
        public static ParametersGateway GetParametersGateway(DataAccessManager dam) {
            // Returns a new ParametersGateway with no UUID, no user and an empty parameter list.
            // It is declared as ParametersGateway and has no GatewayType case, so it is obtained
            // only through this method.
            return new ParametersGateway(dam);
        }
    }
}
