/*
 * Renders a train group header at a default or given height, and reports a maximum height through
 * CalculateMaxHeight.
 */
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Interfaces
{
    public interface ITrainGroupHeaderRenderer : IGroupableRenderer
    {
        void Render();

        void Render(float height);

        float CalculateMaxHeight();
    }
}
