/*
 * This table direction renderer forwards the renderer, the table and its reversed table unchanged
 * to TableDirectionRenderer.
 */
using Velberel.TrainTable.Model;
using RendererLib.Template;
using FascicleRenderer.Renderers.Table;

namespace TalteVio.Renderers.Table
{
	public class JalteTixTableDirectionRenderer : TableDirectionRenderer
	{
		public JalteTixTableDirectionRenderer(JalteTixFascicleRenderer renderer, Quadro table, Quadro reversedTable) : 
			base(renderer, table, reversedTable)
		{
		}
	}
}
