/*
 * Train header column renderer tied to JalteTixFascicleRenderer, which adds nothing and keeps all
 * base behaviour.
 */
using FascicleRenderer.Renderers.Train;
using Velberel.TrainTable.Model;

namespace TalteVio.Renderers.Train
{
    public class JalteTixTrainHeaderColumnRenderer : TrainHeaderColumnRenderer
    {
        public JalteTixTrainHeaderColumnRenderer(JalteTixFascicleRenderer renderer, TrenoQuadro trainTable) : base(renderer, trainTable)
        {
        }
    }
}
