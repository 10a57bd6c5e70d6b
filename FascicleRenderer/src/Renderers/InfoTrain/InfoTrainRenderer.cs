/*
 * Builds the train info section: an optional info page followed by the train list pages. The info
 * page has a coloured bottom band, the free RTF text from the page info and an image below that
 * text. The layout comes from the "infotrain" template for the left or right page. If that
 * template is missing, nothing is added at all, not even the list. Each finished page is placed at
 * startPage times the fascicle height. PageNumber is incremented for every page added, so list
 * pages continue the numbering after the info page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;
using RendererLib.Renderers.RTF;
using RendererLib.Renderers.Utils;
using RendererLib.Template;
using RendererLib.Utils;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.RTF;

namespace FascicleRenderer.Renderers.InfoTrain {
	/// <summary>
	/// Renderer dedicato al rendering della pagina delle info treni.
	/// </summary>
	public class InfoTrainRenderer : RTFPageRenderer<FascicleRenderer> {

		#region Fields
		private List<RPInfoTrain> _rpData;
		private InfoTrainPageInfo _infoTrainPageInfo;
		#endregion

		#region Constructor
		/// <summary>
		/// Crea un'istanza di InfoTrainRenderer
		/// </summary>
		/// <param name="fascicleRenderer">FascicleRenderer chiamante</param>
		/// <param name="rpData">Dati dei treni da elencare</param>
		/// <param name="pageInfo">Informazioni della pagina da renderizzare</param>
		public InfoTrainRenderer(FascicleRenderer fascicleRenderer, List<RPInfoTrain> rpData, EditorialPageInfo pageInfo)
			: base(fascicleRenderer, pageInfo) {
			this._rpData = rpData;
			// The page info passed in must really be an InfoTrainPageInfo, otherwise this cast
			// throws.
			this._infoTrainPageInfo = (InfoTrainPageInfo)pageInfo;
		}
		#endregion

		/// <summary>
		/// Esegue il rendering del componente.
		/// Renderizza la pagina delle info treni e le pagine dell'elenco treni.
		/// </summary>
		public override void Render(uint startPage) {
			AbstractGroup page = new AbstractGroup();

			if (!FascicleRenderer.TemplatePageRepository.ExistPageTemplate("infotrain", pageInfo.IsLeftPage)) {
				return;
			}

			// Area di testo definita nel template
			List<TemplateObject> templates = FascicleRenderer.TemplatePageRepository.GetTemplate("infotrain", pageInfo.IsLeftPage);
			// The RTF object's max-width, max-height and evaluated position define the text area
			// that every later element is measured against.
			TemplateObject textObject = TemplateObject.FindByType(templates, TemplateObject.ObjectType.RTF);
			float rtfMaxWidth = textObject.EvalExtendedAttributes(templates, "max-width");
			float rtfMaxHeight = textObject.EvalExtendedAttributes(templates, "max-height");
			float X = textObject.EvaluateX(templates);
			float Y = textObject.EvaluateY(templates);
			RectangleF textArea = new RectangleF(X, Y, rtfMaxWidth, rtfMaxHeight);

			// --- BANDA INFERIORE ---
			RectangleF bandRects = new RectangleF(new PointF(0, FascicleRenderer.Fascicolo.Height - 26), new SizeF(FascicleRenderer.Fascicolo.Width, 26));

			// The band covers the full page width and the bottom 26 units of the page height.
			AbstractComponent rects = RenderComponentUtils.CreateRectangleByPageInfo(FascicleRenderer.Fascicolo,
				pageInfo, bandRects, pageInfo.BandColor, pageInfo.BorderStyle, FadeDirection.ColorToWhiteTopDown);

			CrossHairUtils.AddAbundance(rects, FascicleRenderer.Fascicolo.Size, FascicleRenderer.Fascicolo.Abundance, FascicleRenderer.Fascicolo.AbundanceHorizontal);
			page.Add(rects);

			// Render del testo libero
			RTFRenderer textRenderer = new RTFRenderer(pageInfo.Text, new SizeF(rtfMaxWidth, rtfMaxHeight), pageInfo.EnableSpelling);
			textRenderer.Render(1);
			// Only the first page produced by the RTF renderer is placed; any overflow text is
			// dropped, which is why the height check follows.
			AbstractGroup textPage = textRenderer.CalculatePages(0)[0];
			textPage.Location = new PointF(X, Y);
			page.AddRange(new AbstractComponent[] { textPage });

			// Example: template Y 40 and text height 300 give 340, which is over a max height of
			// 320, so the modal warning appears and blocks rendering until confirmed.
			if (textPage.Height + textPage.Y > rtfMaxHeight) {
				MessageBox.Show("Attenzione il SOTTO_TITOLO è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

			//Trovo la path del template dei treni
			string folder = Path.GetDirectoryName(typeof(TemplateObject).Assembly.Location);
			string imagesFolder = Path.Combine(Path.Combine(folder, "FascicleTemplate"), "Images");

			Image d;
			// With no background image in the page info, a default PNG is loaded from
			// FascicleTemplate/Images beside the assembly that contains TemplateObject.
			if (_infoTrainPageInfo.BckImg == null)
				d = Image.FromFile(Path.Combine(imagesFolder, "MediaLungaPercorr.png"));
			else
				d = (Image)_infoTrainPageInfo.BckImg;

			AbstractImage imgInfotrain = new AbstractImage(d);
			imgInfotrain.Location = new PointF(33, textPage.Y + textPage.Height + 2);
			// The image sits 2 units below the text and fills the rest of the area less 10; for
			// example, an area of 320 with text of 200 gives an image height of 110.
			imgInfotrain.NewSize = new SizeF(textArea.Width, textArea.Height - textPage.Height - 10);
			page.Add(imgInfotrain);

			if (_infoTrainPageInfo.PrintInfoPage) {
				// A clone is used so that the ShowPageNumber override affects only this page's
				// footer and not the list pages.
				InfoTrainPageInfo pageInfo2 = (InfoTrainPageInfo)_infoTrainPageInfo.Clone();
				pageInfo2.ShowPageNumber = _infoTrainPageInfo.PrintPageNumberOnFirstPage;
				//Add footer
				page.Add(FascicleRenderer.RenderEditorialPage(pageInfo2, "infotrain"));
				// Example: startPage 3 with a page height of 842 places this page at Y 2526.
				page.Location = new PointF(0, startPage * FascicleRenderer.Fascicolo.Height);
				pages.Add(page);

				pageInfo.PageNumber++;
				// Advancing startPage makes the list pages start right after the info page.
				startPage++;
			}

			if (_infoTrainPageInfo.PrintTrainList && _rpData.Count > 0) {
				InfoTrainDataRenderer infotraineditionrenderer = new InfoTrainDataRenderer(FascicleRenderer, _rpData, _infoTrainPageInfo);
				infotraineditionrenderer.Render(startPage);
				int i;
				for (i = 0; i < infotraineditionrenderer.Pages.Count; i++) {
					pages.Add(new AbstractGroup());
					pages.Last().Add(infotraineditionrenderer.Pages[i]);
					// List pages get the "commercialservice" footer built from the unmodified page
					// info.
					pages.Last().Add(FascicleRenderer.RenderEditorialPage(_infoTrainPageInfo, "commercialservice"));

					pages.Last().Location = new PointF(0, (startPage + i) * FascicleRenderer.Fascicolo.Height);

					pageInfo.PageNumber++;
				}
			}
		}
	}
}
