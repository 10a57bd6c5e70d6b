using RendererLib.Utils;
using System.Collections.Generic;
using Velberel.Utils;
using Velberel.TrainTable.Model;

namespace RendererLib.Utils
{
	internal class NoteSortComparer : IComparer<Note>
	{
		public int Compare(Note a, Note b)
		{
			// Se entrambe le note sono non simboliche
			if ((a.SymbolNote.IsNull()) && (b.SymbolNote.IsNull()))
			{
				//Le considera equivalenti
				return 0;
			}

			// Se solo una delle due e' non simbolica, la mette dopo quella simbolica
			if (a.SymbolNote.IsNull() != b.SymbolNote.IsNull())
			{
				return a.SymbolNote.IsNull() ? 1 : -1;
			}
			
			//Altrimenti ordina in base all'incremental
			return a.Incremental.CompareTo(b.Incremental);
		}
	}
}
