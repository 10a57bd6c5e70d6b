/*
 * This train header renderer forwards one TrenoQuadro and the JalteTixFascicleRenderer unchanged
 * to TrainHeaderRenderer.
 */
using FascicleRenderer.Renderers.Train;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction.Layouts;

namespace TalteVio.Renderers.Train
{
	public class JalteTixTrainHeaderRenderer : TrainHeaderRenderer
	{
		public JalteTixTrainHeaderRenderer(JalteTixFascicleRenderer renderer, TrenoQuadro trainTable) : 
			base(renderer, trainTable)
		{
		}
	}
}
