using System.Drawing;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;
using RendererLib.Renderers.Interfaces;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;

namespace FascicleRenderer.Renderers.Train {
	/// <summary>
	/// Renderer dell'intestazione del treno.
	/// </summary>
	public class TrainHeaderColumnRenderer : AbstractRenderer<FascicleRenderer>, ITrainHeaderColumnRenderer, IGroupableRenderer {
		#region Fields
		/// <summary>
		/// Treno renderizzato
		/// </summary>
		protected TrenoQuadro trainTable;
		#endregion

		#region Constructor
		/// <summary>
		/// Crea una nuova istanza di TrainHeaderColumnRenderer
		/// </summary>
		/// <param name="fascicleRenderer">Renderer chiamante</param>
		/// <param name="trainTable">Treno renderizzato</param>
		public TrainHeaderColumnRenderer(FascicleRenderer fascicleRenderer, TrenoQuadro trainTable)
			: base(fascicleRenderer) {
			this.trainTable = trainTable;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~TrainHeaderColumnRenderer() {
			this.trainTable = null;
		}
		#endregion

		/// <summary>
		/// Esegue il rendering del componente.
		/// </summary>
		/// <param name="maxWidth">Larghezza massima del renderer</param>
		/// <param name="maxHeight">Altezza massima del renderer</param>
		public virtual void Render(float maxWidth, float maxHeight) {
			// Componente renderizzato da mettere come sfondo dell'intestazione
			AbstractRectangle border = this.RenderHeaderBorder(maxWidth, maxHeight);

			// Componente renderizzato dell'intestazione
			AbstractGroup headerGroup = this.RenderHeaderGroup(maxWidth, maxHeight);

			headerGroup.Add(border);
			// IDCOMPONENTE nel trenotable (templatizzazione)
			headerGroup.ComponentCode = "T" + trainTable.Id.ToString();
			headerGroup.DrawBackgroundOnRender = true;
			this.AddComponent(headerGroup);
		}
		#region Protected
		/// <summary>
		/// Esegue il rendering dei campi da visualizzare
		/// nell'intestazione.
		/// </summary>
		/// <param name="width">Larghezza dell'intestazione</param>
		/// <param name="height">Altenzza dell'intestazione</param>
		/// <returns>Gruppo contenente l'intestazione renderizzata</returns>
		protected virtual AbstractGroup RenderHeaderGroup(float width, float height) {
			TrainHeaderRenderer headerRenderer = (TrainHeaderRenderer)FascicleRenderer.CreateTrainHeaderRenderer(this.trainTable);
			headerRenderer.Render(width, height);
			AbstractGroup result = headerRenderer.MakeGroup();

			result.Size = new SizeF(width, height);
			result.Location = new PointF(0, 0);
			result.Name = "TrainHeader";

			return result;
		}

		/// <summary>
		/// Esegue il rendering del bordo dell'intestazione.
		/// </summary>
		/// <param name="width">Larghezza dell'intestazione</param>
		/// <param name="height">Altenzza dell'intestazione</param>
		/// <returns>Rettangolo renderizzato</returns>
		protected virtual AbstractRectangle RenderHeaderBorder(float width, float height) {
			AbstractRectangle result = new AbstractRectangle();

			result.Name = "TrainHeaderBorder";
			result.Size = new SizeF(width, height);
			result.Location = new PointF(0, 0);

			return result;
		}
		#endregion

		#region Interfaces Implementation
		AbstractGroup IGroupableRenderer.MakeGroup() {
			return base.MakeGroup();
		}
		#endregion
	}
}
