/*
 * Placement record for one word laid out by RtfLabel: its position, its row index, the RTF
 * alignment of its row and the label to draw.
 */
using System;
using ReportFramework.Engine.Abstraction.RtfParser.Core;
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.Abstraction.Utils
{
    [Serializable]
    public class AbstractRtfLabelCoordinate
    {
        public float X;
        public float Y;
        public int RowNumber;
        public TextJustify RtfAligment;
        public AbstractLabel LabelInfo;
    }
}
