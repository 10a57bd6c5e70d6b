/*
 * Renders a Quadro's train time column at a default or given width, and CalculateWidth measures
 * that width for a Quadro.
 */
using Velberel.TrainTable.Model;

namespace RendererLib.Renderers.Interfaces
{
    public interface ITrainTimeColumnRenderer : IGroupableRenderer
    {
        void Render(Quadro table);

        void Render(Quadro table, float width);

        float CalculateWidth(Quadro table);
    }
}
