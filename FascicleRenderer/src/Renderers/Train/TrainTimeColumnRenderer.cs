using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;
using RendererLib.Renderers.Times;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Utils;
using RendererLib.Renderers.Interfaces;

namespace FascicleRenderer.Renderers.Train
{
	/// <summary>
	/// Implementa il renderer per il quadro del singolo treno.
	/// </summary>
	public class TrainTimeColumnRenderer : AbstractRenderer<FascicleRenderer>, ITrainTimeColumnRenderer, IGroupableRenderer
	{
		#region Constants
		/// <summary>
		/// Nome del componente AbstractGroup che contiene le celle di 
		/// rappresentazione dei passaggi dei treni.
		/// </summary>
		public const string TIMEGROUP_COMPONENT_NAME = "TimeCells";

		/// <summary>
		/// Nome del componente AbstractGroup che contiene il bordo delle celle di 
		/// rappresentazione dei passaggi dei treni.
		/// </summary>
		public const string TIMEBORDERGROUP_COMPONENT_NAME = "BorderTimeCells";

		/// <summary>
		/// Nome del componente AbstractGroup relativo all'origine treno.
		/// </summary>
		public const string ORIGINGROUP_COMPONENT_NAME = "OriginGroup";

		/// <summary>
		/// Nome del componente AbstractGroup relativo alla destinazione treno.
		/// </summary>
		public const string DESTINATIONGROUP_COMPONENT_NAME = "DestinationGroup";

		/// <summary>
		/// Nome del componente AbstractGroup relativo alla compagnia.
		/// </summary>
		public const string COMPANYGROUP_COMPONENT_NAME = "CompanyGroup";
		#endregion
		#region Fields
		/// <summary>
		/// Treno renderizzato
		/// </summary>
		protected TrenoQuadro trainTable;
		#endregion

		#region Constructor
		/// <summary>
		/// Crea una istanza di TrainTimeColumnRenderer.
		/// </summary>
		/// <param name="fascicleRenderer">Renderer chiamante</param>
		/// <param name="trainTable">Treno renderizzato</param>
		public TrainTimeColumnRenderer(FascicleRenderer fascicleRenderer, TrenoQuadro trainTable)
			: base(fascicleRenderer) {
			this.trainTable = trainTable;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~TrainTimeColumnRenderer() {
			this.trainTable = null;
		}
		#endregion

		/// <summary>
		/// Esegue il calcolo della larghezza del renderer.
		/// </summary>
		/// <param name="table">Quadro orari in cui la colonna è contenuta</param>
		/// <returns>Larghezza calcolata</returns>
		public virtual float CalculateWidth(Quadro table) {
			TimeComponents timeComponents = new TimeComponents();
			float maxWidth = 0;
			float companyWidth = CalculateCompanyCellWidth(table);
			float destWidth = CalculateDestinationCellWidth();
			float originWidth = CalculateOriginCellWidth();

			maxWidth = 0.1F + Math.Max(companyWidth, Math.Max(originWidth, destWidth));

			this.trainTable.TrainTimes.ForEach(time =>
				TrainTimeRenderer.SetupTimeComponents(timeComponents, this.trainTable, time));

			this.trainTable.TrainTimes.ForEach(time => {
				SizeF size = TrainTimeRenderer.CalculateSize(timeComponents, this.trainTable, time);
				if (maxWidth < size.Width)
					maxWidth = size.Width;
			});

			// Calcolo della colonna simbolo treno
			AbstractLabel symbolLabel = new AbstractLabel(trainTable.SymbolTrain.Symbol);
			// Impostazione dello stile a partire dal font definito sulle proprietà
			symbolLabel.FontStyle = new FontStyleInfo(trainTable.SymbolTrain.Font);
			// Calcolo dell'ingombro del simbolo di circolazione
			symbolLabel.Size = TextUtils.MeasureWord(symbolLabel.Font, symbolLabel.Text);
			float symbolLabelWidth = symbolLabel.Size.Width + 0.6F;
			// Criterio di dimensionamento in base al testo più ampio
			if (maxWidth < symbolLabelWidth)
				maxWidth = symbolLabelWidth;

			// Imposto il minimo criterio di dimensionamento legato ai singoli e all'amp a/v
			if (this.FascicleRenderer.Fascicolo.IsAVType) {
				float minimumWidth = this.FascicleRenderer.Fascicolo.GetColumnMinimumWidth();
				maxWidth = (maxWidth <= minimumWidth) ? minimumWidth : maxWidth;
			}

			return maxWidth;
		}
		/// <summary>
		/// Esegue il rendering del componente.
		/// Questo tipo di rendering effettua il dimensionamento automatico
		/// in base alle impostazioni del quadro orari in cui il treno è contenuto.
		/// </summary>
		/// <param name="table">Quadro orari che contiene il treno</param>
		public virtual void Render(Quadro table) {
			this.Render(table, CalculateWidth(table));
		}
		/// <summary>
		/// Esegue il rendering del componente.
		/// </summary>
		/// <param name="table">Quadro orari in cui il treno è contenuto</param>
		/// <param name="maxWidth">Larghezza del componente renderizzato</param>
		public virtual void Render(Quadro table, float maxWidth) {
			TimeComponents timeComponents = new TimeComponents();
			float cellsFullHeight = 0;
			float companyHeight = 0;
			float cellHeight = 0;
			float offset = 0;

			this.CalculateDestinationCellWidth();
			this.CalculateOriginCellWidth();

			this.trainTable.TrainTimes.ForEach(time =>
				TrainTimeRenderer.SetupTimeComponents(timeComponents, this.trainTable, time));

			this.CalculateTimesSize(timeComponents, ref cellsFullHeight, ref cellHeight);
			AbstractComponent[] cellList = this.CreateTrainTimeCells(timeComponents, maxWidth, cellHeight, this.CreateTrainNameLabel());
			AbstractComponent companyCell = this.RenderCompanyCell(table, maxWidth, companyHeight);
			companyHeight += companyCell.Height;
			AbstractComponent originCell = this.RenderOriginCell(table, maxWidth, companyHeight);
			companyHeight += originCell.Height;

			AbstractComponent trainTimeColumn = this.RenderTrainTimes(maxWidth, cellsFullHeight, companyHeight, cellList);
			offset += companyHeight + trainTimeColumn.Height;

			AbstractComponent destinationCell = this.RenderDestinationCell(table, maxWidth, offset);
			offset += destinationCell.Height;

			// Aggiungo il componente relativo alla compagnia
			base.AddComponent(companyCell);
			// Aggiungo il componente relativo all'origine
			base.AddComponent(originCell);
			// Aggiungo le tratte degli orari
			base.AddComponent(trainTimeColumn);
			// Aggiungo il componente relativo alla destinazione
			base.AddComponent(destinationCell);
			// Assegno dimensioni al gruppo
			base.Size = new SizeF(maxWidth, offset);

			TextUtils.ClearMeasureCache();
		}
		/// <summary>
		/// Ottiene il riferimento al treno renderizzato
		/// </summary>
		public TrenoQuadro TrainTable {
			get { return this.trainTable; }
		}
		#region Protected
		/// <summary>
		/// Crea un array di caratteri contenente il nome
		/// del treno disposto in modo tale che la parola venga posizionata
		/// al centro dell'array della cella del quadro orari.
		/// </summary>
		protected virtual char[] CreateTrainNameLabel() {
			char[] result = new char[trainTable.TrainTimes.Count];
			if (!String.IsNullOrEmpty(trainTable.NameTrain) && trainTable.TrainTimes.Count > 0) {
				if (trainTable.NameTrain.Length <= result.Length) {
					int charIndex = result.Length / 2 - trainTable.NameTrain.Length / 2;

					// Dispongo i caratteri nella posizione definita
					for (int i = 0; i < trainTable.NameTrain.Length; i++)
						result[i + charIndex] = trainTable.NameTrain[i];
				}
				else {
					int testPosition = -1;
					for (int i = 0; i < trainTable.TrainTimes.Count; i++) {
						Orario time = trainTable.TrainTimes[i];
						if (!time.Intersection && time.IsTime()) {
							testPosition = i;
							break;
						}
					}

					result[Math.Max(0, testPosition)] = 'M';
				}
			}
			return result;
		}

		/// <summary>
		/// Calcola la larghezza della cella relativa alla compagnia
		/// </summary>
		/// <returns>Larghezza calcolata</returns>
		protected virtual float CalculateCompanyCellWidth(Quadro table) {
			return TextUtils.MeasureStringWidth(table.CompanyFont, trainTable.Company);
		}

		/// <summary>
		/// Esegue il rendering della compagnia.
		/// </summary>
		/// <param name="table">Quadro orari a cui appartiene</param>
		/// <param name="width">Larghezza della cella</param>
		/// <param name="y">Posizione Y della cella</param>
		/// <returns>Componente renderizzato</returns>
		protected virtual AbstractComponent RenderCompanyCell(Quadro table, float width, float y) {
			AbstractGroup result = new AbstractGroup();

			if (table.ShowCompany && FascicleRenderer.Fascicolo.ShowCompany) {
				// Compagnia
				float labelHeight = TextUtils.MeasureStringHeight(table.CompanyFont);
				result = this.RenderLocalityGroup(width, labelHeight, table.CompanyFont, table.CompanyFontColor, trainTable.Company);
				result.Location = new PointF(0, y);
			}

			result.Name = COMPANYGROUP_COMPONENT_NAME;
			return result;
		}

		/// <summary>
		/// Determina la larghezza della cella relativa all'origine
		/// </summary>
		/// <returns>Larghezza calcolata</returns>
		protected virtual float CalculateOriginCellWidth() {
			return TextUtils.MeasureStringWidth(trainTable.OriginFont, trainTable.ODOrigin);
		}
		/// <summary>
		/// Determina la larghezza della cella relativa alla destinazione
		/// </summary>
		/// <returns>Larghezza calcolata</returns>
		protected virtual float CalculateDestinationCellWidth() {
			return TextUtils.MeasureStringWidth(trainTable.DestinationFont, trainTable.ODDestination);
		}

		/// <summary>
		/// Crea un gruppo contenente una località, la località viene posizionata
		/// al centro del gruppo.
		/// </summary>
		/// <param name="width">larghezza del gruppo</param>
		/// <param name="height">altezza del gruppo</param>
		/// <param name="font">Font del testo</param>
		/// <param name="color">Colore del testo</param>
		/// <param name="locality">Testo della località</param>
		/// <returns>Gruppo renderizzato</returns>
		protected virtual AbstractGroup RenderLocalityGroup(float width, float height, Font font, Color color, string locality) {
			AbstractGroup result = new AbstractGroup();
			result.Name = TIMEGROUP_COMPONENT_NAME;

			// Aggiungo l'etichetta
			AbstractLabel label = new AbstractLabel(locality);
			label.FontStyle = new FontStyleInfo(font);
			label.FontStyle.ForegroundColor = color;

			// La centro nello spazio a disposizione
			label.Location = new PointF(width / 2 - label.Width / 2, 0);
			result.Add(label);

			// Aggiungo il bordo e lo sfondo del gruppo
			AbstractRectangle background = new AbstractRectangle();
			background.Size = new SizeF(width, height);
			background.Location = new PointF(0, 0);
			background.IsBackgroundRectangle = true;
			result.Add(background);

			result.Size = new SizeF(width, height);
			result.ComponentCode = "T" + trainTable.Id.ToString();
			result.DrawBackgroundOnRender = true;

			return result;
		}

		/// <summary>
		/// Esegue il rendering della destinazione.
		/// </summary>
		/// <param name="table">Quadro orari a cui appartiene</param>
		/// <param name="width">Larghezza della cella</param>
		/// <param name="y">Posizione Y della cella</param>
		/// <returns>Componente renderizzato</returns>
		protected virtual AbstractComponent RenderDestinationCell(Quadro table, float width, float y) {
			AbstractGroup result = new AbstractGroup();

			if (table.ShowDestination && FascicleRenderer.Fascicolo.ShowDestination) {
				// Testo destinazione
				float labelHeight = TextUtils.MeasureStringHeight(table.DestinationFont);
				result = this.RenderLocalityGroup(width, labelHeight, trainTable.DestinationFont, table.DestinationFontColor, trainTable.ODDestination);
				result.Location = new PointF(0, y);
			}

			result.Name = DESTINATIONGROUP_COMPONENT_NAME;
			return result;
		}
		/// <summary>
		/// Esegue il rendering dell'origine.
		/// </summary>
		/// <param name="table">Quadro orari a cui appartiene</param>
		/// <param name="width">Larghezza della cella</param>
		/// <param name="y">Posizione Y della cella</param>
		/// <returns>Componente renderizzato</returns>
		protected virtual AbstractComponent RenderOriginCell(Quadro table, float width, float y) {
			AbstractGroup result = new AbstractGroup();

			// Se è abilitata la stampa dell'origine del treno
			if (table.ShowOrigin && FascicleRenderer.Fascicolo.ShowOrigin) {
				// Testo origine
				float labelHeight = TextUtils.MeasureStringHeight(table.OriginFont);
				result = this.RenderLocalityGroup(width, labelHeight, trainTable.OriginFont, table.OriginFontColor, trainTable.ODOrigin);
				result.Location = new PointF(0, y);
			}

			result.Name = ORIGINGROUP_COMPONENT_NAME;
			return result;
		}
		/// <summary>
		/// Esegue il calcolo della dimensione delle celle del treno.
		/// </summary>
		/// <param name="timeComponents">Componenti di rendering del testo e dell'icona</param>
		/// <param name="cellsFullHeight">Altezza dell'intera colonna</param>
		/// <param name="cellHeight">Altezza delle singole celle</param>
		protected virtual void CalculateTimesSize(TimeComponents timeComponents, ref float cellsFullHeight, ref float cellHeight) {
			foreach (Orario time in this.trainTable.TrainTimes) {
				SizeF cellSize = TrainTimeRenderer.CalculateSize(timeComponents, this.trainTable, time);

				if (cellHeight < cellSize.Height) {
					cellHeight = cellSize.Height;
				}
				cellsFullHeight = cellsFullHeight + cellSize.Height;
			}
			cellsFullHeight = cellHeight * this.trainTable.TrainTimes.Count;
		}
		/// <summary>
		/// Crea le celle delle tratte degli orari
		/// </summary>
		/// <param name="timeComponents">Componenti per il rendering dell'orario</param>
		/// <param name="cellWidth">Larghezza delle celle</param>
		/// <param name="cellHeight">Altezza delle celle</param>
		/// <param name="trainName">Parte del nome del treno associata alla tratta</param>
		/// <returns>Celle renderizzate</returns>
		protected virtual AbstractComponent[] CreateTrainTimeCells(TimeComponents timeComponents, float cellWidth, float cellHeight, char[] trainName) {
			AbstractComponent[] cellList = new AbstractComponent[trainTable.TrainTimes.Count];

			// Indipendentemente dal tipo di rendering di die progressivi o di codice,
			// è necessario scorrere tutti i treni, per poter determinare gli eventuali
			// progressivi intermedi
			Parallel<Orario> parallel = new Parallel<Orario>(true);
			parallel.ForeachWithResults<AbstractComponent>(trainTable.TrainTimes, cellList,
					(index, time, cells) => {
						TrainTimeRenderer ttRender = (TrainTimeRenderer)FascicleRenderer.CreateTrainTimeRenderer(trainTable, time, timeComponents);
						ttRender.Render(cellWidth, trainName[index]);
						AbstractGroup timeGroup = ttRender.MakeGroup();
						timeGroup.Location = new PointF(0, index * cellHeight);
						timeGroup.Size = new SizeF(cellWidth, cellHeight);

						if (time.IsValidTime()) {
							// IDCOMPONENTE nel trenotable (templatizzazione)
							AbstractComponent trainTime = timeGroup.FindByName("TimeLabel");
							trainTime.ComponentCode = "O" + time.Id.ToString();
							trainTime.ParentGroup = timeGroup;
						}

						cells[index] = timeGroup;
					});

			return cellList;
		}

		/// <summary>
		/// Renderizza le time di un treno.
		/// </summary>
		/// <param name="columnWidth">Larghezza della colonna</param>
		/// <param name="columnHeight">Altezza della colonna</param>
		/// <param name="y">Posizione Y</param>
		/// <param name="cellList">Celle da renderizzare</param>
		/// <returns>Gruppo renderizzato</returns>
		protected virtual AbstractComponent RenderTrainTimes(float columnWidth, float columnHeight, float y, AbstractComponent[] cellList) {

			AbstractRectangle border = this.RenderColumnBorder(columnWidth, columnHeight);
			AbstractGroup trainGroup = new AbstractGroup();
			trainGroup.Location = new PointF(0, y);
			trainGroup.Name = TIMEGROUP_COMPONENT_NAME;
			trainGroup.Size = new SizeF(columnWidth, columnHeight);
			trainGroup.AddRange(cellList);
			trainGroup.Add(border);

			// IDCOMPONENTE nel trenotable (templatizzazione)
			trainGroup.ComponentCode = "T" + trainTable.Id.ToString();
			trainGroup.DrawBackgroundOnRender = true;
			return trainGroup;
		}

		/// <summary>
		/// Renderizza il bordo delle tratte degli orari, il componente è utilizzato
		/// come sfondo.
		/// </summary>
		/// <param name="width">Larghezza del rettangolo da renderizzare</param>
		/// <param name="height">Altezza del rettangolo da renderizzare</param>
		/// <returns>Componente renderizzato</returns>
		protected virtual AbstractRectangle RenderColumnBorder(float width, float height) {
			AbstractRectangle rect = new AbstractRectangle();
			rect.Size = new SizeF(width, height);
			rect.Location = new PointF(0, 0);
			rect.Name = TIMEBORDERGROUP_COMPONENT_NAME;
			rect.IsBackgroundRectangle = true;
			return rect;
		}
		#endregion

		#region Interfaces Implementation
		AbstractGroup IGroupableRenderer.MakeGroup() {
			return base.MakeGroup();
		}
		#endregion
	}
}
