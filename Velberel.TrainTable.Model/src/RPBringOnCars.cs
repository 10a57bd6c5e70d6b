/*
 * Holds one bring-on-cars entry. Its origin, destination, route, route type and type properties
 * are filled from the like-named database fields through the mapping attributes. RouteString gives
 * a display form of the route.
 */
using System;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class RPBringOnCars : RPEntity
    {
        private String _origin;
        private String _destination;
        private Decimal _route;
        private String _routeType;
        private Char _type;

        public RPBringOnCars() : base(RPType.BringOnCars)
        {
            // -1 marks that no route has been set, and RouteString tests for exactly this value.
            this._route = -1;
        }

        [MappingProperty("ORIGIN")]
        public String Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }
        [MappingProperty("DESTINATION")]
        public String Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }
        [MappingProperty("ROUTE")]
        public Decimal Route
        {
            get { return _route; }
            set { _route = value; }
        }
        public String RouteString
        {
            get
            {
                // For example a route of 12 gives "12", while -1 gives an empty string rather than
                // "-1".
                if (_route != -1) 
                {
                    return _route.ToString();
                } 
                return "";
            }
        }
        
        [MappingProperty("ROUTETYPE")]
        public String RouteType
        {
            get { return _routeType; }
            set { _routeType = value; }
        }
        [MappingProperty("TYPE")]
        public Char Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Adds nothing to the page info for this entry type.
        /// </summary>
        public override void InitializePageInfo(Entities.CommercialServices.RPPageInfo rpPageInfo)
        {
        }
    }
}
