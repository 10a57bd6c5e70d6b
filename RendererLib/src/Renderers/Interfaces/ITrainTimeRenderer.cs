/*
 * Renders one train time entry at a width, tagged with a train name letter.
 */
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Interfaces
{
    public interface ITrainTimeRenderer : IGroupableRenderer
    {
        void Render(float width, char trainNameLetter);
    }
}
