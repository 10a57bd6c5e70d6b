/*
 * Holds one couchette row for a report: origin, destination, train number, last station, symbol,
 * font class and service. Each is a string tagged with the key it is mapped from. The constructor
 * fixes the entity kind as RPType.Couchette for the base class, and InitializePageInfo leaves the
 * RPPageInfo it is given untouched.
 */
using System;
using ReportFramework.Utils;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Entities.CommercialServices;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class RPCouchette : RPEntity
    {
        /// <summary>
        /// Passing RPType.Couchette to RPEntity is how this entity's kind is set, since nothing
        /// here assigns it otherwise.
        /// </summary>
        public RPCouchette()
            : base(RPType.Couchette)
        { }

        #region Properties
        [MappingProperty("ORIGIN")]
        public string Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        [MappingProperty("DESTINATION")]
        public string Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        [MappingProperty("TRAINNUMBER")]
        public string TrainNumber
        {
            get { return _trainNumber; }
            set { _trainNumber = value; }
        }

        [MappingProperty("LASTSTATION")]
        public string LastStation
        {
            get { return _lastStation; }
            set { _lastStation = value; }
        }

        [MappingProperty("SYMBOL")]
        public string Symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }
        [MappingProperty("FONTCLASS")]
        public string FontClass
        {
            get { return _fontclass; }
            set { _fontclass = value; }
        }

        /// <summary>
        /// The mapping key here is SERCIVE, which differs from the property name Service.
        /// </summary>
        [MappingProperty("SERCIVE")]
        public string Service
        {
            get { return _service; }
            set { _service = value; }
        }


        #endregion

        #region Private Variables
        private string _origin;
        private string _destination;
        private string _trainNumber;
        private string _lastStation;
        private string _symbol;
        private string _fontclass;
        private string _service;
        #endregion


        public override void InitializePageInfo(RPPageInfo rpPageInfo)
        {
        }
    }
}
