/*
 * Shared declarations for the gateway layer: an enum naming each kind of gateway, the identity and
 * audit fields a graphic entity carries, and a minimal insert and delete contract for a row
 * gateway.
 */
using System;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Members without an initializer count up from Fascicle = 0, so ClubEurostarPageInfo is 8 and
    /// Simboli is 22.
    /// </summary>
    public enum GatewayType
    {
        Fascicle, Locality, 
        Table, Train, Time, 
        TableGroup, 
        Symbol,
        ClubEurostar,
        ClubEurostarPageInfo,
        SymbolPageInfo,
        FinalSummaryPageInfo,
        InfoTravelPageInfo,
        IntroductionPageInfo,
        StrikeServicesPageInfo,
        HowConsultTablePageInfo,
        WhereBuyTicketPageInfo,
        InfoTrainPageInfo,
        FascicleIndexPageInfo,
        TablesIndexPageInfo,
        UserPagePageInfo,
        CommercialServices,
        Template,
        Simboli,
        // Names by which the editorial loader asks for the same gateways
        ClubEurostarPageInfoGateway = ClubEurostarPageInfo,
        /// <summary>
        /// Each alias has the same value as its target. For example, SimboloSezioneFascicolo equals
        /// Symbol (6) and differs from Simboli (22), and an alias and its target cannot both be
        /// case labels in one switch.
        /// </summary>
        SimboloSezioneFascicolo = Symbol,
        SymbolsPageInfoGateway = SymbolPageInfo,
        FinalSummaryPageInfoGateway = FinalSummaryPageInfo,
        InfoTravelPageInfoGateway = InfoTravelPageInfo,
        StrikeServicesPageInfoGateway = StrikeServicesPageInfo,
        HowConsultTablePageInfoGateway = HowConsultTablePageInfo,
        WhereBuyTicketPageInfoGateway = WhereBuyTicketPageInfo,
        InfoTrainPageInfoGateway = InfoTrainPageInfo,
        FascicleIndexPageInfoGateway = FascicleIndexPageInfo,
        TablesIndexPageInfoGateway = TablesIndexPageInfo,
        /// <summary>
        /// A member added after this line without a value would get 20, the same value as
        /// CommercialServices.
        /// </summary>
        UserPagePageInfoGateway = UserPagePageInfo
    }

    /// <summary>
    /// The gateways' PrepareCustomUpdate takes and returns this type.
    /// </summary>
    public interface IGraphicEntity
    {
        Decimal Id {
            get;
            set;
        }

        String User {
            get;
            set;
        }

        DateTime ModifiedDate {
            get;
            set;
        }

        byte[] PUUID {
            get;
            set;
        }
    }

    public interface IDataRowGateway
    {
        int Insert();
        int Delete();
    }
}
