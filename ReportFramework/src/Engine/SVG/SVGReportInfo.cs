/*
 * Holds the SVG report template and a zoom factor that drawers read through IReportInfo.
 * ReportObject returns the template, and CanvasObject throws on every read.
 */
using System;
using System.Windows.Forms;
using ReportFramework.Engine.SVG.Templates;

namespace ReportFramework.Engine.SVG
{
    public class SVGReportInfo : IReportInfo
    {
        #region Private Fields

        private SVGReportTemplate _reportTemplate;
        /// <summary>
        /// The value 5.2 applies until a builder assigns ZoomFactor. The SysDrawing builder's list
        /// overload passes the same 5.2.
        /// </summary>
        private float _zoomFactor = 5.2f;

        #endregion

        #region Public Constructors

        public SVGReportInfo(SVGReportTemplate reportTemplate)
        {
            this._reportTemplate = reportTemplate;
        }

        #endregion

        #region Destructor

        ~SVGReportInfo()
        {
            _reportTemplate = null;
        }

        #endregion

        #region Public Properties

        public float ZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; }
        }

        public object ReportObject { get { return _reportTemplate; } }

        public object CanvasObject { get { throw new NotImplementedException(); } }

        #endregion
    }
}
