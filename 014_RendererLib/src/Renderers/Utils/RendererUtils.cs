namespace RendererLib.Renderers.Utils
{
}
