/*
 * Renders a table identifier inside a box, given either as a RectangleF or as position and size.
 */
using System.Drawing;
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Interfaces
{
	public interface ITableIdRenderer : IGroupableRenderer
	{
        void Render(RectangleF box);

        void Render(float x, float y, float width, float height);
	}
}
