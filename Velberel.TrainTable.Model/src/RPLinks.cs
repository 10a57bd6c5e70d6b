/*
 * A serializable report entity for train links that carries route, train number, origin and
 * destination with times, services, periodicity, terminal, direction and type. The MappingProperty
 * attribute on each property names its source column. The direction code drives the IsGoing and
 * IsReturn flags, and page setup makes the header font bold.
 */
using Velberel.Utils.Fonts;
using System.Drawing;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Entities.CommercialServices;

namespace Velberel.TrainTable.Model
{
    [System.Serializable]
    public class RPLinks : RPEntity
    {
        private decimal _route;
        private string _trainNumber;
        private string _origin;
        private string _destination;
        private string _originTime;
        private string _destinationTime;
        private string _services;
        private string _periodicity;
        private string _terminal;
        private char _direction;
        private char _type;

        /// <summary>
        /// The base is given RPType.Links, which marks this entity as the links kind.
        /// </summary>
        public RPLinks() : base(RPType.Links)
        { }

        #region Properties

        [MappingProperty("ROUTE")]
        public decimal Route
        {
            get { return _route; }
            set { _route = value; }
        }

        [MappingProperty("TRAINNUMBER")]
        public string TrainNumber
        {
            get { return _trainNumber; }
            set { _trainNumber = value; }
        }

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

        [MappingProperty("ORIGINTIME")]
        public string OriginTime
        {
            get { return _originTime; }
            set { _originTime = value; }
        }

        [MappingProperty("DESTINATIONTIME")]
        public string DestinationTime
        {
            get { return _destinationTime; }
            set { _destinationTime = value; }
        }

        [MappingProperty("SERVICES")]
        public string Services
        {
            get { return _services; }
            set { _services = value; }
        }

        [MappingProperty("PERIODICITY")]
        public string Periodicity
        {
            get { return _periodicity; }
            set { _periodicity = value; }
        }

        [MappingProperty("TERMINAL")]
        public string Terminal
        {
            get { return _terminal; }
            set { _terminal = value; }
        }

        /// <summary>
        /// Stored as a single character code that IsGoing and IsReturn test.
        /// </summary>
        [MappingProperty("DIRECTION")]
        public char Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        [MappingProperty("TYPE")]
        public char Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public bool IsGoing
        {
            // Only the code 'A' counts as going.
            get { return this._direction == 'A'; }
        }

        public bool IsReturn
        {
            // Only 'R' counts as return, so any other code makes both IsGoing and IsReturn false.
            get { return this._direction == 'R'; }
        }

        #endregion

        public override void InitializePageInfo(RPPageInfo rpPageInfo)
        {
            // The header font keeps its settings but is replaced by a bold variant that
            // FontManager supplies.
            rpPageInfo.HeaderFont = FontManager.Instance.GetFont(rpPageInfo.HeaderFont, FontStyle.Bold);
        }
    }
}
