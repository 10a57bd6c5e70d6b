using System;
using Svg;
using System.Collections.Generic;

namespace Velberel.TrainTable.CD.UI {
    /// <summary>
    /// Type used to pass zoom information to subscribers of the Zoomtype events.
    /// </summary>
    public class ZoomEventArgs : EventArgs {
        //--------------//
        //-- Member variables--//
        //--------------//

        /// <summary>
        /// Value of the changed ZoomFactor
        /// </summary>
        private float _zoomFactor;

        //--------------//
        //-- Methodes  --//
        //--------------//

        /// <summary>
        /// Constructor for the ZoomEventArgs
        /// </summary>
        /// <param name="zoomFactor">The ZoomFactor for that Event</param>
        public ZoomEventArgs(float zoomFactor) {
            _zoomFactor = zoomFactor;
        }

        //--------------//
        //-- Properties--//
        //--------------//

        public float ZoomFactor {
            get { return _zoomFactor; }
            set { _zoomFactor = value; }
        }
    }

    /// <summary>
    /// Markup class for an Zoom Indicator with a string value and its floatvalue (zoom factor)
    /// </summary>
    public class ZoomIndicator {
        //--------------//
        //-- Membervariables--//
        //--------------//

        private string _sValue;
        private float _fValue;

        /// <summary>
        /// Value of the label that will be shown in tbZoomComboBox
        /// </summary>
        public string StringValue {
            get { return _sValue; }
            set { _sValue = value; }
        }

        /// <summary>
        /// Value for the ZoomFactor
        /// </summary>
        public float FloatValue {
            get { return _fValue; }
            set { _fValue = value; }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ZoomIndicator() {
            _sValue = String.Empty;
            _fValue = 0.0f;
        }

        /// <summary>
        /// Constructor for ZoomIndicator class
        /// </summary>
        /// <param name="sValue">string value</param>
        /// <param name="fValue">floatvalue for ZoomFactor</param>
        public ZoomIndicator(string sValue, float fValue) : this() {
            _sValue = sValue;
            _fValue = fValue;
        }

        /// <summary>
        /// Generates an List with ZoomIndicator Elements from 50% to 1000% zoom
        /// </summary>
        /// <returns>List with ZoomIndicator Elements</returns>
        public static List<ZoomIndicator> GenerateZoomList() {
            List<ZoomIndicator> list = new List<ZoomIndicator>();

            list.Add(new ZoomIndicator("  50%", 0.500f));
            list.Add(new ZoomIndicator("  75%", 0.750f));
            list.Add(new ZoomIndicator(" 100%", 1.000f));
            list.Add(new ZoomIndicator(" 125%", 1.250f));
            list.Add(new ZoomIndicator(" 150%", 1.500f));
            list.Add(new ZoomIndicator(" 175%", 1.750f));
            list.Add(new ZoomIndicator(" 200%", 2.000f));
            list.Add(new ZoomIndicator(" 225%", 2.250f));
            list.Add(new ZoomIndicator(" 250%", 2.500f));
            list.Add(new ZoomIndicator(" 275%", 2.750f));
            list.Add(new ZoomIndicator(" 300%", 3.000f));
            list.Add(new ZoomIndicator(" 350%", 3.500f));
            list.Add(new ZoomIndicator(" 400%", 4.000f));
            list.Add(new ZoomIndicator(" 450%", 4.500f));
            list.Add(new ZoomIndicator(" 500%", 5.000f));
            list.Add(new ZoomIndicator(" 600%", 6.000f));
            list.Add(new ZoomIndicator(" 700%", 7.000f));
            list.Add(new ZoomIndicator(" 1000%", 10.000f));

            return list;
        }

    }

    public enum AutoZoomBehavior {
        Increase = 0,
        Decrease = 1
    }
}
