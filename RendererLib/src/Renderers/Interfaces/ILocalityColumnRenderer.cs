/*
 * Renders a locality column for a Quadro, alone or paired with a reversed Quadro.
 */
using Velberel.TrainTable.Model;

namespace RendererLib.Renderers.Interfaces
{
    public interface ILocalityColumnRenderer : IGroupableRenderer
    {
        void Render(Quadro table);

        void Render(Quadro table, Quadro reversedTable);
    }
}
