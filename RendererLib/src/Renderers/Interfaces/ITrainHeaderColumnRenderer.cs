/*
 * Renders a train header column sized by the given width and height.
 */
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Interfaces
{
    public interface ITrainHeaderColumnRenderer
        : IGroupableRenderer
    {
        void Render(float width, float height);
    }
}
