/*
 * This train group header renderer forwards the JalteTixFascicleRenderer, the TrenoQuadro array
 * and the time column groups unchanged to TrainGroupHeaderRenderer.
 */
using FascicleRenderer.Renderers.Train;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction.Layouts;

namespace TalteVio.Renderers.Train
{
	public class JalteTixTrainGroupHeaderRenderer : TrainGroupHeaderRenderer
	{
		public JalteTixTrainGroupHeaderRenderer(JalteTixFascicleRenderer renderer, TrenoQuadro[] trainTables, AbstractGroup[] trainTimeCols) : 
			base(renderer, trainTables, trainTimeCols)
		{
		}
	}
}
