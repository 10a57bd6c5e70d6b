/*
 * Common contract for renderers that produce their output as an AbstractGroup.
 */
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Interfaces
{
    public interface IGroupableRenderer
    {
        AbstractGroup MakeGroup();
    }
}
