/*
 * This is a locality column renderer for JalteTixFascicleRenderer that passes the renderer and its
 * TrenoLocalita list unchanged to LocalityColumnRenderer.
 */
using ReportFramework.Engine.Abstraction.Layouts;
using FascicleRenderer.Renderers.Locality;
using Velberel.TrainTable.Model;
using System.Collections.Generic;

namespace TalteVio.Renderers.Locality
{
	public class JalteTixLocalityColumnRenderer : LocalityColumnRenderer
	{
		public JalteTixLocalityColumnRenderer(JalteTixFascicleRenderer renderer, List<TrenoLocalita> localities) : 
			base(renderer, localities)
		{
		}
	}
}
