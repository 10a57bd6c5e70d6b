/*
 * Draws the identity area of a table: the printed table number and an optional title band. The
 * number is measured in the table's number font and centred in the given box. The band fills the
 * box with the title background colour only when the fascicle enables it, and otherwise yields
 * null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FascicleRenderer.Renderers.Table;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;

namespace TalteVio.Renderers.Table
{
    public class JalteTixTableIdRenderer : TableIdRenderer
    {
        public JalteTixTableIdRenderer(JalteTixFascicleRenderer renderer, Quadro table)
            : base(renderer, table)
        {
        }

        protected override AbstractGroup RenderTableNumber(RectangleF box)
        {
            var group = new AbstractGroup();

            var label = new AbstractLabel(_table.PrintTableNumber.ToString())
            {
                FontStyle = new FontStyleInfo(_table.NumberFont)
                {
                    ForegroundColor = _table.NumberColor
                },
                UseGradient = true
            };
            // The label is sized from the measured text, so the centring below uses the real text
            // extent.
            label.Size = TextUtils.MeasureWord(label.Font, label.Text);
            label.Location = new PointF(0, 0);
            group.Add(label);

            group.Size = label.Size;

            // Centres the group in the box. For example, box X 10 and width 60 with a group width
            // of 20 give X = 10 + (30 - 10) = 30.
            group.Location = new PointF(box.X + (box.Width / 2 - group.Width / 2),
                                    box.Y + (box.Height / 2 - group.Height / 2));

            // The positioned group is wrapped in an outer group, so its centring offset is kept as
            // a child location.
            return new AbstractGroup(new List<AbstractComponent> { group });
        }

        protected override AbstractComponent RenderTitleBand(RectangleF box)
        {
            if (FascicleRenderer.Fascicolo.PrintTitleBand)
            {
                var col = _table.TitleBgColor;
                // Both gradient colours are the same, so the band is a solid fill.
                var shapePair = new AbstractGradientRectangle
                {
                    Location = box.Location,
                    Size = box.Size,
                    Border = Border.No,
                    BackColor1 = col,
                    BackColor2 = col
                };

                return shapePair;
            }
            // Null means no band is drawn when PrintTitleBand is off.
            return null;
        }
    }
}
