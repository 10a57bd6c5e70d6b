/*
 * This train time column renderer passes one TrenoQuadro and the renderer unchanged to
 * TrainTimeColumnRenderer.
 */
using FascicleRenderer.Renderers.Train;
using Velberel.TrainTable.Model;

namespace TalteVio.Renderers.Train
{
	public class JalteTixTrainTimeColumnRenderer : TrainTimeColumnRenderer
	{
		public JalteTixTrainTimeColumnRenderer(JalteTixFascicleRenderer renderer, TrenoQuadro trainTable) : 
			base(renderer, trainTable)
		{
		}
	}
}
