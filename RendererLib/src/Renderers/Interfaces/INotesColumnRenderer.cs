/*
 * Renders a notes column into an AbstractGroup array, from a single width or from vertical and
 * horizontal sizes plus the table box.
 */
using System.Drawing;
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Interfaces
{
    public interface INotesColumnRenderer
        : IGroupableRenderer
    {
        AbstractGroup[] Render(float width);

        AbstractGroup[] Render(float vWidth, float vHeight, float hWidth, float hHeight, RectangleF tableBox);
    }
}
