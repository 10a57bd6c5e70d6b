/*
 * Loads commercial-service report data for one fascicle. Each method builds a fresh gateway over
 * the shared DataAccessManager, queries by the fascicle's Id and Version, and maps the
 * GatewayResult rows into a typed list through EntityHelper.FillList. Page info and the layout
 * calls also pass GraphicVersion. The manager and fascicle are fixed at construction and read by
 * every method, so one instance serves one fascicle. Overloads taking an RPGroup pick a narrower
 * query per group, and groups a method does not handle give an empty list.
 */
using System;
using System.Collections.Generic;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.CommercialServices;
using Velberel.Data;
using Velberel.TrainTable.Model.Mapper;

namespace Velberel.TrainTable.Model.Loader
{
    public class CommercialServicesLoader
    {
        /// <summary>
        /// Handed to every gateway and to EntityHelper; this class neither opens nor disposes it.
        /// </summary>
        private DataAccessManager _dam;
        /// <summary>
        /// Fascicolo interessato.
        /// </summary>
        private Fascicolo _fascicle;

        /// <summary>
        /// Both arguments are stored unchecked; a null fascicle only shows up later, as a
        /// NullReferenceException when a method reads its Id.
        /// </summary>
        public CommercialServicesLoader(DataAccessManager dam, Fascicolo fasc)
        {
            _dam = dam;
            _fascicle = fasc;
        }

        /// <summary>
        /// Looks up the page info for a type/group pair in this fascicle's graphic version. When
        /// rows come back, the first row is mapped through FillSingleEntity; with no rows, a new
        /// RPPageInfo is built through ObjectActivator with type and group passed in, so the caller
        /// gets a default instead of a failed lookup.
        /// </summary>
        public RPPageInfo GetRpPageInfoByType(decimal type, decimal group)
        {
            RPPageInfoGateway rpg = new RPPageInfoGateway(_dam);
            GatewayResult res = rpg.GetById(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion, type, group);
            // Length is the number of rows returned; zero selects the activated default in the
            // else branch.
            if (res.Length > 0)
            {
                // Positions the result on its first row before FillSingleEntity reads from it.
                res.MoveNext();
                return EntityHelper.FillSingleEntity<RPPageInfo>(res, _dam, _fascicle.GraphicVersion);
            }
            else
                return (RPPageInfo)Activators.ObjectActivator.CreateInstance(typeof(RPPageInfo), type, group);
        }
        
        /// <summary>
        /// Metodo usato per caricare logicamente le informazioni di un <see cref="RPInfoTrain"/>
        /// </summary>
        /// <param name="onlyDirectServices">decide se caricare solo le tratte o tutti i treni per le informazioni sull'orario</param>
        /// <returns>lista ordinata delle informazioni treno</returns>
        public List<RPInfoTrain> LoadRPInfoTrainData(bool onlyDirectServices)
        {
            // Starts empty and FillList appends the mapped rows, so a query with no rows returns
            // an empty list rather than null.
            List<RPInfoTrain> list = new List<RPInfoTrain>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            // The flag is forwarded unchanged to the gateway, which alone decides the row set;
            // GraphicVersion plays no part in this query.
            GatewayResult result = gateway.GetInfoTrainReportData(_fascicle.Id, _fascicle.Version, onlyDirectServices);
            EntityHelper.FillList<RPInfoTrain>(list, result);

            return list;
        }

        /// <summary>
        /// Unfiltered couchette report; runs the same query as the RPGroup.All case of the overload
        /// below.
        /// </summary>
        public List<RPCouchette> LoadRPCouchetteData()
        {
            List<RPCouchette> list = new List<RPCouchette>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            GatewayResult result = gateway.GetCouchetteReportData(_fascicle.Id, _fascicle.Version);
            EntityHelper.FillList<RPCouchette>(list, result);

            return list;
        }

        /// <summary>
        /// Chooses the query by group: All, International and National each have their own gateway
        /// call. Any other RPGroup, such as WorkingDay or HolyDay, matches no case, so the method
        /// runs no query and returns an empty list.
        /// </summary>
        public List<RPCouchette> LoadRPCouchetteData(RPGroup group)
        {
            // Assigned and consumed inside each case, so it is never read unassigned.
            GatewayResult result;

            List<RPCouchette> list = new List<RPCouchette>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            switch (group)
            {
                case RPGroup.All:
                    result = gateway.GetCouchetteReportData(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPCouchette>(list, result);
                    break;
                case RPGroup.International:
                    result = gateway.GetCouchetteReportDataInternational(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPCouchette>(list, result);
                    break;
                case RPGroup.National:
                    result = gateway.GetCouchetteReportDataNational(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPCouchette>(list, result);
                    break;
            }

            return list;
        }

        /// <summary>
        /// Unfiltered guaranteed-train report; equal to passing RPGroup.All to the overload below.
        /// </summary>
        public List<RPGuaranteedTrains> LoadRPGuaranteedTrains()
        {
            List<RPGuaranteedTrains> list = new List<RPGuaranteedTrains>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            GatewayResult result = gateway.GetGuaranteedTrainsReportData(_fascicle.Id, _fascicle.Version);
            EntityHelper.FillList<RPGuaranteedTrains>(list, result);

            return list;
        }

        /// <summary>
        /// Splits guaranteed trains by day type, not by national scope: only All, HolyDay and
        /// WorkingDay are handled, so National or International fall through and give an empty
        /// list.
        /// </summary>
        public List<RPGuaranteedTrains> LoadRPGuaranteedTrains(RPGroup group)
        {
            GatewayResult result;

            List<RPGuaranteedTrains> list = new List<RPGuaranteedTrains>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            switch (group)
            {
                case RPGroup.All:
                    result = gateway.GetGuaranteedTrainsReportData(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPGuaranteedTrains>(list, result);
                    break;
                case RPGroup.HolyDay:
                    result = gateway.GetGuaranteedTrainsReportDataHolyDay(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPGuaranteedTrains>(list, result);
                    break;
                case RPGroup.WorkingDay:
                    result = gateway.GetGuaranteedTrainsReportDataWorkingDay(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPGuaranteedTrains>(list, result);
                    break;
            }

            return list;
        }

        /// <summary>
        /// Unfiltered links report; same query as the All case of LoadRPLinks(RPGroup).
        /// </summary>
        public List<RPLinks> LoadRPLinks()
        {
            List<RPLinks> list = new List<RPLinks>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            GatewayResult result = gateway.GetLinksReportData(_fascicle.Id, _fascicle.Version);
            EntityHelper.FillList<RPLinks>(list, result);

            return list;
        }

        /// <summary>
        /// Handles All, International and National only; every other group returns an empty list
        /// without calling the database.
        /// </summary>
        public List<RPLinks> LoadRPLinks(RPGroup group)
        {
            GatewayResult result;

            List<RPLinks> list = new List<RPLinks>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            switch (group)
            {
                case RPGroup.All:
                    result = gateway.GetLinksReportData(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPLinks>(list, result);
                    break;
                case RPGroup.International:
                    result = gateway.GetLinksReportDataInternational(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPLinks>(list, result);
                    break;
                case RPGroup.National:
                    result = gateway.GetLinksReportDataNational(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPLinks>(list, result);
                    break;
            }

            return list;
        }

        /// <summary>
        /// Accompanied-cars report for the whole fascicle; same query as the All case below.
        /// </summary>
        public List<RPBringOnCars> LoadRPBringOnCarsData()
        {
            List<RPBringOnCars> list = new List<RPBringOnCars>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            GatewayResult result = gateway.GetAccompanyngCarsReportData(_fascicle.Id, _fascicle.Version);
            EntityHelper.FillList<RPBringOnCars>(list, result);

            return list;
        }

        /// <summary>
        /// Same group handling as the couchette and links overloads: All, International and
        /// National, with an empty list for anything else.
        /// </summary>
        public List<RPBringOnCars> LoadRPBringOnCarsData(RPGroup group)
        {
            GatewayResult result;

            List<RPBringOnCars> list = new List<RPBringOnCars>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            switch (group)
            {
                case RPGroup.All:
                    result = gateway.GetAccompanyngCarsReportData(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPBringOnCars>(list, result);
                    break;
                case RPGroup.International:
                    result = gateway.GetAccompanyngCarsReportDataInternational(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPBringOnCars>(list, result);
                    break;
                case RPGroup.National:
                    result = gateway.GetAccompanyngCarsReportDataNational(_fascicle.Id, _fascicle.Version);
                    EntityHelper.FillList<RPBringOnCars>(list, result);
                    break;
            }

            return list;
        }

        /// <summary>
        /// Has no RPGroup overload, so it always reads the whole fascicle by Id and Version.
        /// </summary>
        public List<RPRegionalTrains> LoadRPRegionalTrains()
        {
            List<RPRegionalTrains> list = new List<RPRegionalTrains>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            GatewayResult result = gateway.GetRegionalTrainsReportData(_fascicle.Id, _fascicle.Version);
            EntityHelper.FillList<RPRegionalTrains>(list, result);

            return list;
        }

        /// <summary>
        /// Like LoadRPRegionalTrains, this reads the whole fascicle with no group filter.
        /// </summary>
        public List<RPTrainTimeChange> LoadRPTrainTimeChange()
        {
            List<RPTrainTimeChange> list = new List<RPTrainTimeChange>();

            CommercialServicesGateway gateway = new CommercialServicesGateway(_dam);
            GatewayResult result = gateway.GetTrainTimeChangeReportData(_fascicle.Id, _fascicle.Version);
            EntityHelper.FillList<RPTrainTimeChange>(list, result);

            return list;
        }

        /// <summary>
        /// Ottiene il tipo di layout del grafico, può essere obliquo o normale
        /// </summary>
        public int GetLayoutWeb()
        {
            // The -1 is replaced by the gateway value whenever the call returns; on failure the
            // method leaves through the exception below, so -1 is not returned from a failed call.
            int res = -1 ;

            try
            {
                RPPageInfoGateway rpg = new RPPageInfoGateway(_dam);
                res = rpg.GetLayoutWeb(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            }
            catch (Exception ex)
            {
                // Wraps any gateway failure and keeps the original as InnerException; the message
                // shows the fascicle Id and the original message.
                throw new Exception(
                    string.Format("GetLayoutWeb {0} error: {3}", _fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion, ex.Message), ex);
            }
            
            return res;
        }
        
        /// <summary>
        /// Imposta il tipo di layout del grafico
        /// </summary>
        public int SetLayoutWeb()
        {
            // Same pattern as GetLayoutWeb: the starting value is overwritten by the gateway
            // result or bypassed by the thrown exception.
            int res = -1;

            try
            {
                RPPageInfoGateway rpg = new RPPageInfoGateway(_dam);
                // Uses the same Id, Version and GraphicVersion key as GetLayoutWeb and passes the
                // gateway's int back unchanged.
                res = rpg.SetLayoutWeb(_fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion);
            }
            catch (Exception ex)
            {
                // Wrapped the same way as in GetLayoutWeb, with this method's name at the start of
                // the message.
                throw new Exception(
                    string.Format("SetLayoutWeb {0} error: {3}", _fascicle.Id, _fascicle.Version, _fascicle.GraphicVersion, ex.Message), ex);
            }
            
            return res;
        }
    }
}
