/*
 * Overrides two parts of table rendering: the table's print name as a label rotated by -90, and an
 * optional title band in the table's title background colour.
 */
using FascicleRenderer.Renderers.Table;
using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;

using RendererLib.Renderers;

namespace TalteVio.Renderers.Table
{
	public class JalteTixTableDescriptionRenderer : TableDescriptionRenderer
	{
		public JalteTixTableDescriptionRenderer(JalteTixFascicleRenderer renderer, Quadro table) : 
			base(renderer, table)
		{
		}

		protected override AbstractGroup RenderTableDescription(System.Drawing.RectangleF box)
		{
			AbstractGroup group = new AbstractGroup();

			AbstractLabel label = new AbstractLabel(_table.PrintName, new FontStyleInfo(_table.TitleFont));
			label.FontStyle.ForegroundColor = _table.TitleColor;
			
			if (!string.IsNullOrEmpty(_table.PrintName))
			{
				// The label is centred using the height of its first character. With box X 100,
				// width 40 and a 12-high character, it sits at X 114, 5 units above the box
				// bottom. An empty name is added unpositioned.
				float descriptionSize = TextUtils.MeasureWord(label.Font, label.Text[0].ToString()).Height;
				label.Location = new System.Drawing.PointF(box.X + (box.Width / 2.0F - descriptionSize / 2.0F), box.Y + box.Height - 5);
				label.UseGradient = true;
				label.RotationAngle = -90;
			}
			
			group.Add(label);

			return group;
		}

		protected override AbstractComponent RenderTitleBand(System.Drawing.RectangleF box)
		{
			// Both gradient colours are the same, so the band is a solid fill. Null is returned
			// when PrintTitleBand is off.
			if (base.FascicleRenderer.Fascicolo.PrintTitleBand)
			{
				System.Drawing.Color color = _table.TitleBgColor;

				AbstractGradientRectangle rectangle = new AbstractGradientRectangle();
				rectangle.Location = box.Location;
				rectangle.Size = box.Size;
				rectangle.Border = Border.No;
				rectangle.BackColor1 = color;
				rectangle.BackColor2 = color;

				return rectangle;
			}
			else
			{
				return null;
			}
		}
	}
}
