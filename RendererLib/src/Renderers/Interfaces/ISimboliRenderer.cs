/*
 * Renders the Simboli entry at an index, with a subtitle flag and width limits.
 */
using Velberel.TrainTable.Model;

namespace RendererLib.Renderers.Interfaces
{
	public interface ISimboliRenderer : IGroupableRenderer
	{
        void Render(int index, bool stampaSottoTitolo, float maxWidthObject, float maxWidthColumnSymbol);
	}
}
