/*
 * Report info for the System.Drawing back end: it exposes the page template as ReportObject and a
 * settable zoom factor that starts at 5.2.
 */
using System;
using ReportFramework.Engine.SysDrawing.Templates;

namespace ReportFramework.Engine.SysDrawing
{
	public class SDReportInfo : IReportInfo
	{
		#region [ --- Private data --- ]

		private SDReportTemplate _reportTemplate;
		private float            _zoomFactor = 5.2f;

		#endregion

		#region [ --- Constructors / Destructor --- ]
		
		public SDReportInfo(SDReportTemplate reportTemplate)
		{
			_reportTemplate = reportTemplate;
		}

		~SDReportInfo()
		{
			_reportTemplate = null;
		}

		#endregion

		#region [ --- Properties --- ]

		public float ZoomFactor
		{
			get { return _zoomFactor; }
			set { _zoomFactor = value; }
		}

		public object ReportObject
		{
			get { return _reportTemplate; }
		}

		public object CanvasObject
		{
			// Any read of CanvasObject throws NotImplementedException.
			get { throw new NotImplementedException(); }
		}

		#endregion
	}
}
