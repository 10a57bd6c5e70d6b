/*
 * Renders the symbols and index editorial pages of a fascicle. Each method builds a page renderer,
 * runs it from the fascicle renderer's CurrentPageNr, shows a warning if the renderer reports an
 * overflow, appends its pages to PageComponentList and advances the page counter. Later editorial
 * pages depend on that shared counter being advanced correctly here.
 */
using FascicleRenderer;
using Velberel.TrainTable.Model;
using System;
using System.Windows.Forms;
using TalteVio.Renderers.Index;
using TalteVio.Renderers.Symbols;
using ReportFramework.Engine.Abstraction.Layouts;
using System.Collections.Generic;

namespace TalteVio
{
	public class JalteTixEditorialPagesRenderer : EditorialPagesRenderer
	{
		public JalteTixEditorialPagesRenderer(bool initializeRenderers) :
			base(initializeRenderers)
		{
		}

		public JalteTixEditorialPagesRenderer(JalteTixFascicleRenderer renderer, bool initializeRenderers) :
			base(renderer, initializeRenderers)
		{
		}

		/// <summary>
		/// Maps template section names to page renderer types. The match is case-sensitive, so any
		/// other section, including "Symbols", yields null.
		/// </summary>
		public override Type GetRendererTypeByTemplateSection(string section)
		{
			switch (section)
			{
				case "symbols":
					return typeof(JalteTixSymbolsPageRenderer);

				case "index":
					return typeof(JalteTixFascicleIndexRenderer);

				default:
					return null;
			}
		}

		public override void RenderSymbolsPage(EditorialPageInfo pageInfo, object[] parameters)
		{
			try
			{
				// parameters[0] must be a List<SimboloSezioneFascicolo>, or the cast fails and the
				// catch below rethrows the error with the Italian prefix. An empty list renders
				// nothing and leaves the page number unchanged.
				List<SimboloSezioneFascicolo> symbols = (List<SimboloSezioneFascicolo>)parameters[0];
				if (symbols.Count > 0)
				{
					JalteTixSymbolsPageRenderer renderer = new JalteTixSymbolsPageRenderer((JalteTixFascicleRenderer)(object)fascicleRenderer, symbols, pageInfo);
					renderer.Render(fascicleRenderer.CurrentPageNr);
					// Each code maps to one warning: 'S' for symbol size, 'F' for section font
					// size, 'P' for too few pages for the content, and 'C' for a column count and
					// size that do not fit. Only one dialog can appear, because tipoIngombro holds
					// a single code.
					if (renderer.ingombro && renderer.tipoIngombro == 'S')
						MessageBox.Show("Attenzione: la DIMENSIONE del SIMBOLO impostata è troppo grande! Potrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					if (renderer.ingombro && renderer.tipoIngombro == 'F')
						MessageBox.Show("Attenzione: la DIMENSIONE del FONT SEZIONE è troppo grande! Potrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					if (renderer.ingombro && renderer.tipoIngombro == 'P')
						MessageBox.Show("Attenzione: il NUMERO di PAGINE impostato non è sufficiente per il contenuto della stampa e le opzioni dei FONT! \nPotrebbe esserci uno sforamento e verranno stampate più pagine di quelle indicate!", "", MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					if (renderer.ingombro && renderer.tipoIngombro == 'C')
						MessageBox.Show("Attenzione: NUMERO COLONNE e DIMENSIONE impostate non sono congruenti o sono superiore allo spazio disponibile! \nPotrebbe esserci una sovrapposizione o un comportamento anomalo!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Pages are added before the counter moves, and it moves by PageCount, so the
					// next editorial page starts right after these.
					fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
					fascicleRenderer.IncrementPageNumber(renderer.PageCount);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Errore in renderizzazione simboli a causa di:" + ex.Message, ex);
			}
		}

		public override void RenderFascicleIndex(EditorialPageInfo pageInfo, object[] parameters)
		{
			// Unlike the symbols page, an empty index list is still rendered and errors propagate
			// without being wrapped. 'I' warns about the index title font and 'L' about the
			// locality font.
			List<FascicleIndex> indexList = (List<FascicleIndex>)parameters[0];
			JalteTixFascicleIndexRenderer renderer = new JalteTixFascicleIndexRenderer((JalteTixFascicleRenderer)(object)fascicleRenderer, pageInfo, indexList);
			renderer.Render(fascicleRenderer.CurrentPageNr);
			if (renderer.ingombro && renderer.tipoIngombro == 'I')
				MessageBox.Show("Attenzione: la DIMENSIONE del FONT TITOLO INDICE impostata è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			if (renderer.ingombro && renderer.tipoIngombro == 'L')
				MessageBox.Show("Attenzione: la DIMENSIONE del FONT della SEZIONE LOCALITA' \nimpostata è troppo grande! Potrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
			fascicleRenderer.IncrementPageNumber(renderer.PageCount);
		
		}
	}
}
