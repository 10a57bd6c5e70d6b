/*
 * Renders a locality header at a given width and height, optionally compressed.
 */
namespace RendererLib.Renderers.Interfaces
{
    public interface ILocalityHeaderRenderer
        : IGroupableRenderer
    {
        void Render(float width, float height, bool isCompressed);
    }
}
