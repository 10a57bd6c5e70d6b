/*
 * Splits an RTF string into separate documents at each "{\rtf1\" header and translates each one
 * with RtfTraductor into RTFElements. Consecutive documents are joined by a newline element.
 * RtfLabel then lays the combined elements out into per-label coordinates grouped by row. The
 * constructor builds the coordinates before it stores the geometry fields, and CloneWith reuses
 * the stored y1, y2, width, height and page height to lay out new text at a new position. The
 * height and row queries read only the computed coordinate list.
 */
using ReportFramework.Engine.Abstraction.Components;
using System.Collections.Generic;
using System.Linq;

using System.Drawing.Imaging;

using System;
using System.Windows.Forms;

using ReportFramework.Engine.Abstraction.RtfParser;

using RtfTraductor = ReportFramework.Engine.Abstraction.RtfParser.TraductorRtf;

namespace ReportFramework.Engine.Abstraction.Utils
{
    [Serializable]
    public class RtfHelper
    {
        #region Attributes

        /// <summary>
        /// Layout result, assigned only by BuildInternalRtf; each entry carries a RowNumber and the
        /// LabelInfo to draw there.
        /// </summary>
        private List<AbstractRtfLabelCoordinate> _coordinates; 
        public List<AbstractRtfLabelCoordinate> Coordinates { get { return _coordinates; } }
        private float _pageHeight;
        private float _y;
        /// <summary>
        /// Absolute position of first page
        /// </summary>
        private float _y1;
        /// <summary>
        /// Absulute position of rest of the pages
        /// </summary>
        private float _y2;
        private float _height;
        private float _width; public float Width { get { return _width; } }
        #endregion
        #region Constructor
        /// <summary>
        /// Passes zero for x, y, y1 and y2 and float.MaxValue for both height and page height, so
        /// only the width limits the layout.
        /// </summary>
        public RtfHelper(float width, string rtf)
            : this(0, 0, 0, width, float.MaxValue, float.MaxValue, rtf)
        {
        }
        public RtfHelper(float y, float y1, float y2, float width, float height, float pageHeight, string rtf)
            : this(0, y, y1, y2, width, height, pageHeight, rtf)
        {
        }
        public RtfHelper(float x, float y, float y1, float y2, float width, float height, float pageHeight, string rtf)
        {
            BuildInternalRtf(x, y, y1, y2, width, height, pageHeight, rtf);
            _pageHeight = pageHeight;
            _height = height;
            _width = width;
            _y1 = y1;
            _y2 = y2;
            _y = y;
        }
        #endregion
        #region Destructor
        ~RtfHelper()
        {
            _coordinates = null;
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Takes the tallest label in each row and adds them up. For example, row 0 with heights 10
        /// and 12 and row 1 with height 8 gives 12 + 8 = 20. An empty list gives 0.
        /// </summary>
        public float CalculateHeight()
        {
            return _coordinates
            .GroupBy(p => p.RowNumber, p => p.LabelInfo.Height)
            .Select(g => g.Max())
            .Sum();
        }
        /// <summary>
        /// Max throws InvalidOperationException when no coordinate has the given row number.
        /// </summary>
        public float CalculateHeight(int row)
        {
            return _coordinates
            .Where(p => p.RowNumber == row)
            .Select(p => p.LabelInfo.Height)
            .Max();
        }
        /// <summary>
        /// Assumes rows are numbered from 0, so a highest RowNumber of 2 reports 3 rows; throws on
        /// an empty coordinate list.
        /// </summary>
        public float CalculateNumberOfRows()
        {
            return _coordinates
            .Select(p => p.RowNumber)
            .Max() + 1;
        }
        /// <summary>
        /// Only the text and the x/y origin change; every other layout setting is carried over from
        /// this instance.
        /// </summary>
        public RtfHelper CloneWith(string rtf, float x, float y)
        {
            return new RtfHelper(x, y, _y1, _y2, _width, _height, _pageHeight, rtf);
        }
        private void BuildInternalRtf(float x, float y, float y1, float y2, float width, float height, float pageHeight, string rtf)
        {
	        // Split removes the header text itself, which is why it is added back in front of each
	        // piece below. "{\rtf1\a}{\rtf1\b}" becomes "a}" and "b}", which are then rebuilt as
	        // "{\rtf1\a}" and "{\rtf1\b}". RemoveEmptyEntries drops the empty piece that comes
	        // before a leading header.
	        string[] rtfStr = rtf.Split(new string[1] {@"{\rtf1\"}, StringSplitOptions.RemoveEmptyEntries);
            var rtfList = new List<RTFElement>();
            for (var index = 0; index < rtfStr.Length; index++)
            {
                var rtfTraductor = new RtfTraductor(false, @"{\rtf1\" + rtfStr[index]);
                rtfList.AddRange(rtfTraductor.Translate());
                // The newline goes only between pieces, never after the last one.
                if (index + 1 < rtfStr.Length)
                {
                    //Add line break between two mixed rtf
                    rtfList.Add(RTFElement.NewLine());
                }
            }
            var rtfLabel = new RtfLabel(x, y, y1, y2, width, height, pageHeight, rtfList.ToArray());
            _coordinates = rtfLabel.RecursiveCalculateCoord();
        }
        #endregion
    }
}
