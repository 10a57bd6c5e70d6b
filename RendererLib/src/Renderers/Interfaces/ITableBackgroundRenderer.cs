/*
 * Renders a table background sized by the given width and height.
 */
namespace RendererLib.Renderers.Interfaces
{
    public interface ITableBackgroundRenderer : IGroupableRenderer
    {
        void Render(float width, float height);
    }
}
