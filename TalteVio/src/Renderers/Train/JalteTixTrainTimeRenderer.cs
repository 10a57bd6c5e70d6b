/*
 * Train time renderer tied to JalteTixFascicleRenderer, which passes the train table, time and
 * time components straight to the base renderer and adds nothing.
 */
using FascicleRenderer.Renderers.Train;
using Velberel.TrainTable.Model;
using RendererLib.Renderers.Times;
namespace TalteVio.Renderers.Train
{
    public class JalteTixTrainTimeRenderer : TrainTimeRenderer
    {
        public JalteTixTrainTimeRenderer(JalteTixFascicleRenderer renderer, TrenoQuadro trainTable, Orario time, TimeComponents timeComponents) : base(renderer, trainTable, time, timeComponents)
        {
        }
    }
}
