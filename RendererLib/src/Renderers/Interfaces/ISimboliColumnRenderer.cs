/*
 * Renders a Simboli column into an AbstractGroup array, from a single width or from vertical sizes
 * plus the table box.
 */
using System.Drawing;
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Interfaces
{
    public interface ISimboliColumnRenderer
        : IGroupableRenderer
    {
        AbstractGroup[] Render(float width);
        
        AbstractGroup[] Render(float vWidth, float vHeight, RectangleF tableBox);
    }
}
