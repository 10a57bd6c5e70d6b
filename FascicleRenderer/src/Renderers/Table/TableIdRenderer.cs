/*
 * Renders a table's identifier: the printed table number as a label at the top-left of the given
 * box. For an AV fascicle that has title bands enabled, it also renders a coloured title band. The
 * band's position and height come from extended attributes of the left or right page template, and
 * the band is then widened by the fascicle's bleed (abundance) settings. The renderer's reported
 * size covers only the number, never the band.
 */
using System.Collections.Generic;
using System.Drawing;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using RendererLib.Renderers;
using RendererLib.Renderers.Interfaces;
using RendererLib.Renderers.Utils;
using RendererLib.Template;

using RendererLib.Utils;

namespace FascicleRenderer.Renderers.Table
{
	public class TableIdRenderer : AbstractRenderer<FascicleRenderer>, ITableIdRenderer, IGroupableRenderer
	{
		#region Constructors and Destructors
		public TableIdRenderer(FascicleRenderer fascicleRenderer,
			Quadro table)
			: base(fascicleRenderer)
		{
			_table = table;
		}

		/// <summary>
		/// Drops the reference to the table when the finalizer runs.
		/// </summary>
		~TableIdRenderer()
		{
			_table = null;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The band is added first and then the number's items; Size is taken from the number
		/// group, so the band never enlarges the reported size.
		/// </summary>
		public virtual void Render(RectangleF box)
		{
			AbstractGroup table = RenderTableNumber(box);
			AbstractComponent titleBand = RenderTitleBand(box);

			AddComponent(titleBand);
			AddComponents(table.Items);

			Size = table.Size;
		}

		public virtual void Render(float x, float y, float width, float height)
		{
			Render(new RectangleF(x, y, width, height));
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Places a single label with the table number at the box origin; the group's size equals
		/// the label's size.
		/// </summary>
		protected virtual AbstractGroup RenderTableNumber(RectangleF box)
		{
			AbstractGroup result = new AbstractGroup();

			// render table number
			AbstractLabel number = new AbstractLabel(_table.PrintTableNumber.ToString());
			number.FontStyle = new FontStyleInfo(_table.NumberFont);
			number.FontStyle.ForegroundColor = _table.NumberColor;

			// set component position
			number.Location = new PointF(box.X, box.Y);
			result.Add(number);

			// set box size
			result.Size = number.Size;

			return result;
		}

		/// <summary>
		/// Returns null unless the fascicle prints title bands and is AV type. The template is
		/// chosen by whether the current page is a left page, and that same flag is passed to the
		/// band factory.
		/// </summary>
		protected virtual AbstractComponent RenderTitleBand(RectangleF box)
		{
			AbstractComponent titleBand = null;

			if((FascicleRenderer.Fascicolo.PrintTitleBand) && FascicleRenderer.Fascicolo.IsAVType)
			{
				bool pageLeft = FascicleRenderer.IsPageLeft(FascicleRenderer.CurrentPageNr);
				List<TemplateObject> pageTemplateObjs = FascicleRenderer.GetTemplateObjects(pageLeft);
				// The colour comes from the renderer's current table, not from the _table field.
				Color color = FascicleRenderer.CurrentTable.TitleBgColor;
				float height = TemplateObj.EvalExtendedAttributes(pageTemplateObjs, "heightband");

				float width = FascicleRenderer.Fascicolo.Width;
				float x = TemplateObj.EvalExtendedAttributes(pageTemplateObjs, "xband");
				float y = TemplateObj.EvalExtendedAttributes(pageTemplateObjs, "yband");

				RectangleF initialBand = new RectangleF(x, y, width, height);
				// The band is computed against the full fascicle page size, and its adjusted
				// rectangle replaces x, y, width and height.
				RectangleF band = CrossHairUtils.AddAbundance(initialBand, new SizeF(FascicleRenderer.Fascicolo.Width, FascicleRenderer.Fascicolo.Height), FascicleRenderer.Fascicolo.Abundance, FascicleRenderer.Fascicolo.AbundanceHorizontal);

				height = band.Height;
				width = band.Width;
				x = band.X;
				y = band.Y;

				Border border = new Border(16);
				// When the table asks for a band border, the default border is replaced by one
				// that uses the table's band border size.
				if(_table.BorderBand)
				{
					border = new Border(15, _table.BorderBandSize);
				}

				titleBand = RenderComponentUtils.CreateAVBandByFascicle(FascicleRenderer.Fascicolo, new PointF(x, y), new SizeF(width, height), color, border, pageLeft);
			}
			return titleBand;
		}

		#endregion

		#region IGroupableRenderer Members

		/// <summary>
		/// Explicit interface implementation that simply exposes the base class grouping.
		/// </summary>
		AbstractGroup IGroupableRenderer.MakeGroup()
		{
			return base.MakeGroup();
		}

		#endregion

		#region Protected Fields
		/// <summary>
		/// The table supplied at construction, whose number, fonts and band flags drive rendering.
		/// </summary>
		protected Quadro _table;

		#endregion
	}
}
