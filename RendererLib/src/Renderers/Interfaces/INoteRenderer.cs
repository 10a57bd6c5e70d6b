/*
 * Renders a note with no arguments and inherits MakeGroup from IGroupableRenderer.
 */
namespace RendererLib.Renderers.Interfaces
{
    public interface INoteRenderer
        : IGroupableRenderer
    {
        void Render();
    }
}
