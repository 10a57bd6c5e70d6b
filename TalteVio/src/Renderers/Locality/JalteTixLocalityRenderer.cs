/*
 * Renders one TrenoLocalita entirely through LocalityRenderer, passing both constructor arguments
 * unchanged to the base class.
 */
using ReportFramework.Engine.Abstraction.Layouts;
using FascicleRenderer.Renderers.Locality;
using Velberel.TrainTable.Model;
using System.Windows.Forms;

namespace TalteVio.Renderers.Locality
{
	public class JalteTixLocalityRenderer : LocalityRenderer
	{
		public JalteTixLocalityRenderer(JalteTixFascicleRenderer renderer, TrenoLocalita locality) : 
			base(renderer, locality)
		{
		}
	}
}
