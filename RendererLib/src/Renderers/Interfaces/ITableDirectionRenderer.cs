/*
 * Renders the table direction at a point, given as a PointF or as x and y, compressed or not.
 */
using System.Drawing;

namespace RendererLib.Renderers.Interfaces
{
    public interface ITableDirectionRenderer : IGroupableRenderer
    {
        void Render(PointF location, bool isCompressed);

        void Render(float x, float y, bool isCompressed);
    }
}
