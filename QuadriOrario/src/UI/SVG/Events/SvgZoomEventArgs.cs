/*
 * Event data holding one read-only PointF, set once by the constructor.
 */
using System;
using System.Drawing;

namespace Velberel.TrainTable.CD.UI.SVG.Events
{
	public class SvgZoomEventArgs : EventArgs
	{
		private PointF _point;

		public PointF Point 
		{
			get { return this._point; }
		}

		public SvgZoomEventArgs(PointF point) 
		{
			this._point = point;
		}
	}
}
