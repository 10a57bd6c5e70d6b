/*
 * Builds the editorial pages of a timetable fascicle, such as the introduction, symbols, indexes,
 * notices and commercial-service pages, and appends their output to the shared FascicleRenderer.
 * Each section follows the same pattern. A Load method opens the TSFAccessManager shell, reads
 * through an EditorialInfoLoader or CommercialServicesLoader, and disconnects. The parameterless
 * Render overload loads the page settings and data and passes them to the two-argument overload.
 * That overload builds the section renderer at fascicleRenderer.CurrentPageNr, adds the produced
 * pages or group to PageComponentList, and advances the page counter. Because every section reads
 * and then moves the same counter, the order of the calls decides the page numbering. Mapping
 * methods turn a page-info entity or a template section key into the matching render method or
 * renderer type.
 */
namespace FascicleRenderer
{
    using ReportFramework.Engine.Abstraction;
    using ReportFramework.Engine.Abstraction.Layouts;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using ReportFramework.Utils;
    using Velberel.Utils.Fonts;
    using Velberel.TrainTable.Model.Loader;
    using Velberel.TrainTable.Model;
    using Velberel.Data;
    using RendererLib.Renderers.Delegate;
    using RendererLib.Renderers;
    using Velberel.TrainTable.Model.Entities.CommercialServices;
    using global::FascicleRenderer.Renderers.Introduction;
    using global::FascicleRenderer.Renderers.StrikeInfo;
    using global::FascicleRenderer.Renderers.Summary;
    using global::FascicleRenderer.Renderers.Symbols;
    using global::FascicleRenderer.Renderers.TravelInfo;
    using global::FascicleRenderer.Renderers.WhereBuyTicket;
    using global::FascicleRenderer.Renderers.InfoTrain;
    using global::FascicleRenderer.Renderers.Index;
    using global::FascicleRenderer.Renderers.IndexTables;
    using global::FascicleRenderer.Renderers.HowConsultTable;
    using global::FascicleRenderer.Renderers.ClubEurostars;
    using global::FascicleRenderer.Renderers.UserPage;
    using global::FascicleRenderer.Renderers.CommercialServices;



	/// <summary>
	/// Concrete editorial renderer for FascicleRenderer. Every render method works through the
	/// inherited fascicleRenderer field: it reads Fascicolo and CurrentPageNr, writes to
	/// PageComponentList and calls IncrementPageNumber.
	/// </summary>
	public class EditorialPagesRenderer : BaseEditorialPagesRenderer<FascicleRenderer>
	{
		#region Constructors

		/// <summary>
		/// Passes the flag unchanged to the base constructor and adds no state of its own.
		/// </summary>
		public EditorialPagesRenderer(bool initializeRenderers)
			: base(initializeRenderers)
		{
		}

		/// <summary>
		/// Same as the other constructor, but also hands over the fascicle renderer whose fascicle,
		/// page counter and component list every section uses.
		/// </summary>
		public EditorialPagesRenderer(FascicleRenderer fascicleRenderer, bool initializeRenderers)
			: base(fascicleRenderer, initializeRenderers)
		{
		}

		/// <summary>
		/// Each method group is bound to whichever overload matches PageRendererDelegate's
		/// signature. Adding a section means adding it here as well as in both entity-mapping
		/// methods.
		/// </summary>
		protected override void InitializeRendererList()
		{
			// Entries are added in this fixed order. Each section starts at the current page
			// number and then advances it, so running the list in order lays these pages out one
			// after another.
			rendererBeforeTable.Add(new PageRendererDelegate(RenderIntroduction));
			rendererBeforeTable.Add(new PageRendererDelegate(RenderHowConsultTable));
			rendererBeforeTable.Add(new PageRendererDelegate(RenderSymbolsPage));
			rendererBeforeTable.Add(new PageRendererDelegate(RenderClubEurostarPage));
			rendererBeforeTable.Add(new PageRendererDelegate(RenderWhereBuyTicket));
			rendererBeforeTable.Add(new PageRendererDelegate(RenderFascicleIndex));
			rendererBeforeTable.Add(new PageRendererDelegate(RenderTablesIndex));

			// Sections for after the timetable. The commercial-service RP pages are not registered
			// in either list; in this class they are reached through the entity-to-delegate
			// mapping methods.
			rendererAfterTable.Add(new PageRendererDelegate(RenderInfoTrain));
			rendererAfterTable.Add(new PageRendererDelegate(RenderStrikeInfo));
			rendererAfterTable.Add(new PageRendererDelegate(RenderTravelInfo));
			rendererAfterTable.Add(new PageRendererDelegate(RenderUserPage));
			rendererAfterTable.Add(new PageRendererDelegate(RenderSummary));
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Picks the two-argument render method for a page-info entity by exact runtime type, using
		/// == rather than "is", so a subclass of a listed page-info type matches nothing and gets
		/// null. A null entity throws on GetType. Each check returns immediately, so the order of
		/// the checks does not matter.
		/// </summary>
		public override PageWithParamsRendererDelegate GetRenderWithParamsDelegateFromEntity(Velberel.TrainTable.Model.Entity entity)
		{
			if (entity.GetType() == typeof(SymbolsPageInfo))
				return RenderSymbolsPage;

			if (entity.GetType() == typeof(ClubEurostarPageInfo))
				return RenderClubEurostarPage;

			if (entity.GetType() == typeof(IntroductionPageInfo))
				return RenderIntroduction;

			if (entity.GetType() == typeof(StrikeServicesPageInfo))
				return RenderStrikeInfo;

			if (entity.GetType() == typeof(FinalSummaryPageInfo))
				return RenderSummary;

			if (entity.GetType() == typeof(InfoTravelPageInfo))
				return RenderTravelInfo;

			if (entity.GetType() == typeof(HowConsultTablePageInfo))
				return RenderHowConsultTable;

			if (entity.GetType() == typeof(WhereBuyTicketPageInfo))
				return RenderWhereBuyTicket;

			if (entity.GetType() == typeof(InfoTrainPageInfo))
				return RenderInfoTrain;

			if (entity.GetType() == typeof(FascicleIndexPageInfo))
				return RenderFascicleIndex;

			if (entity.GetType() == typeof(TablesIndexPageInfo))
				return RenderTablesIndex;

			if (entity.GetType() == typeof(UserPagePageInfo))
				return RenderUserPage;

			// All commercial-service pages share RPPageInfo, so the method to use is taken from
			// its RPType field instead of from the entity type.
			if (entity.GetType() == typeof(RPPageInfo))
			{
				RPPageInfo rpPageInfo = (RPPageInfo)entity;

				// The stored value is converted to int and then to the enum. A value that matches
				// none of the seven cases leaves the switch and falls through to the final null.
				switch ((RPType)(int) rpPageInfo.RPType)
				{
					case RPType.BringOnCars:
						return RenderRPBringOnCars;
					case RPType.Couchette:
						return RenderRPCouchette;
					case RPType.GuaranteedTrains:
						return RenderRPGuaranteedTrains;
					case RPType.InfoTrain:
						// The InfoTrain RP type reuses the same method as the standalone
						// info-train page.
						return RenderInfoTrain;
					case RPType.Links:
						return RenderRPLinks;
					case RPType.RegionalTrains:
						return RenderRPRegionalTrains;
					case RPType.TrainTimeChange:
						return RenderRPTrainTimeChange;
				}
			}

			return null;
		}


		/// <summary>
		/// Same mapping as the method above, but typed for the parameterless delegate. The two
		/// tables must list the same entity types and targets to stay consistent.
		/// </summary>
		public override PageRendererDelegate GetRenderDelegateFromEntity(Velberel.TrainTable.Model.Entity entity)
		{
			if (entity.GetType() == typeof(SymbolsPageInfo))
				return RenderSymbolsPage;

			if (entity.GetType() == typeof(ClubEurostarPageInfo))
				return RenderClubEurostarPage;

			if (entity.GetType() == typeof(IntroductionPageInfo))
				return RenderIntroduction;

			if (entity.GetType() == typeof(StrikeServicesPageInfo))
				return RenderStrikeInfo;

			if (entity.GetType() == typeof(FinalSummaryPageInfo))
				return RenderSummary;

			if (entity.GetType() == typeof(InfoTravelPageInfo))
				return RenderTravelInfo;

			if (entity.GetType() == typeof(HowConsultTablePageInfo))
				return RenderHowConsultTable;

			if (entity.GetType() == typeof(WhereBuyTicketPageInfo))
				return RenderWhereBuyTicket;

			if (entity.GetType() == typeof(InfoTrainPageInfo))
				return RenderInfoTrain;

			if (entity.GetType() == typeof(FascicleIndexPageInfo))
				return RenderFascicleIndex;

			if (entity.GetType() == typeof(TablesIndexPageInfo))
				return RenderTablesIndex;

			if (entity.GetType() == typeof(UserPagePageInfo))
				return RenderUserPage;

			if (entity.GetType() == typeof(RPPageInfo))
			{
				RPPageInfo rpPageInfo = (RPPageInfo)entity;

				switch ((RPType)(int)rpPageInfo.RPType)
				{
					case RPType.BringOnCars:
						return RenderRPBringOnCars;
					case RPType.Couchette:
						return RenderRPCouchette;
					case RPType.GuaranteedTrains:
						return RenderRPGuaranteedTrains;
					case RPType.InfoTrain:
						return RenderInfoTrain;
					case RPType.Links:
						return RenderRPLinks;
					case RPType.RegionalTrains:
						return RenderRPRegionalTrains;
					case RPType.TrainTimeChange:
						return RenderRPTrainTimeChange;
				}
			}

			return null;
		}


		/// <summary>
		/// Maps a template section key to the renderer class that draws it. The match is exact and
		/// case-sensitive, so "Intro" would not match "intro". Unknown keys, and a null key (which
		/// a string switch sends to default), return null. The AV variant of the consultation guide
		/// and the RP renderers have no key here; "howconsult" always yields the standard type.
		/// </summary>
		public override System.Type GetRendererTypeByTemplateSection(string section)
		{
			switch (section)
			{
				case "clubs":
					return typeof(global::FascicleRenderer.Renderers.ClubEurostars.ClubEurostarRenderer);

				case "howconsult":
					return typeof(global::FascicleRenderer.Renderers.HowConsultTable.HowConsultTableRenderer);

				case "index":
					return typeof(global::FascicleRenderer.Renderers.Index.FascicleIndexRenderer);

				case "tableindex":
					return typeof(global::FascicleRenderer.Renderers.IndexTables.TablesIndexRenderer);

				case "infotrain":
					return typeof(global::FascicleRenderer.Renderers.InfoTrain.InfoTrainRenderer);

				case "intro":
					return typeof(global::FascicleRenderer.Renderers.Introduction.IntroductionRenderer);

				case "strike":
					return typeof(global::FascicleRenderer.Renderers.StrikeInfo.StrikeInfoRenderer);

				case "summary":
					return typeof(global::FascicleRenderer.Renderers.Summary.SummaryRenderer);

				case "symbols":
					return typeof(global::FascicleRenderer.Renderers.Symbols.SymbolsPageRenderer);

				case "travelinfo":
					return typeof(global::FascicleRenderer.Renderers.TravelInfo.TravelInfoRenderer);

				case "wherebuy":
					return typeof(global::FascicleRenderer.Renderers.WhereBuyTicket.WhereBuyTicketRenderer);

				case "userpage":
					return typeof(global::FascicleRenderer.Renderers.UserPage.UserPageRenderer);

				default:
					return null;
			}
		}

		#endregion

		#region Simboli

		/// <summary>
		/// Reads the symbol list for the current fascicle inside one shell session: connect, build
		/// the loader, read, disconnect.
		/// </summary>
		protected void LoadSymbolsData(out List<SimboloSezioneFascicolo> symbols)
		{
			TSFAccessManager.Instance.ConnectToShell();

			EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

			symbols = loader.LoadSymbols();

			TSFAccessManager.Instance.Disconnect();
		}

		/// <summary>
		/// Reads the symbols page settings, including the symbol font, in a separate shell session
		/// from the symbol list.
		/// </summary>
		protected void LoadSymbolsPageInfo(out SymbolsPageInfo symbols)
		{
			TSFAccessManager.Instance.ConnectToShell();

			EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

			symbols = loader.GetSymbolsPageInfo();

			TSFAccessManager.Instance.Disconnect();
		}


		/// <summary>
		/// Expects parameters[0] to be a List of SimboloSezioneFascicolo; a null array or a list of
		/// another type throws and is rewrapped below. An empty list renders nothing and leaves the
		/// page counter unchanged.
		/// </summary>
		public virtual void RenderSymbolsPage(EditorialPageInfo pageInfo, object[] parameters)
		{
			try
			{
				List<SimboloSezioneFascicolo> symbols = (List<SimboloSezioneFascicolo>)parameters[0];

				if (symbols.Count > 0)
				{
					SymbolsPageRenderer renderer = new SymbolsPageRenderer(fascicleRenderer,symbols,pageInfo);

					// The renderer reports space trouble through ingombro, with a one-character
					// code in tipoIngombro. The checks below turn each code into its own warning.
					renderer.Render(fascicleRenderer.CurrentPageNr);

					// Code 'S' means the symbol size is too large. Each warning is a modal box
					// that blocks until the user dismisses it, and rendering then carries on: the
					// pages are still added.
					if (renderer.ingombro && renderer.tipoIngombro == 'S')
					{
						System.Windows.Forms.MessageBox.Show("Attenzione: la DIMENSIONE del SIMBOLO impostata è troppo grande! Potrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}

					// Code 'F' flags a section font that is too large.
					if (renderer.ingombro && renderer.tipoIngombro == 'F')
					{
						System.Windows.Forms.MessageBox.Show("Attenzione: la DIMENSIONE del FONT SEZIONE è troppo grande! Potrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}

                    // Code 'P' means the configured page count cannot hold the content, so more
                    // pages than set may be printed.
                    if (renderer.ingombro && renderer.tipoIngombro == 'P')
                    {
                        System.Windows.Forms.MessageBox.Show("Attenzione: il NUMERO di PAGINE impostato non è sufficiente per il contenuto della stampa e le opzioni dei FONT! \nPotrebbe esserci uno sforamento e verranno stampate più pagine di quelle indicate!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }

					// Code 'C' means the column count, size and font do not fit together or exceed
					// the available space.
					if (renderer.ingombro && renderer.tipoIngombro == 'C')
					{
						System.Windows.Forms.MessageBox.Show("Attenzione: NUMERO COLONNE , DIMENSIONE e FONT impostate non sono congruenti o sono superiore allo spazio disponibile! \nPotrebbe esserci una sovrapposizione o un comportamento anomalo!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					}

					// Each page the renderer produced is added as its own component. The counter
					// then moves by PageCount: a renderer starting at page 5 that made 3 pages
					// leaves the next section starting from the counter as advanced by 3.
					fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
					fascicleRenderer.IncrementPageNumber(renderer.PageCount);
				}
			}
			catch (Exception ex)
			{
				// The message prefix is added and the original exception is kept as
				// InnerException, so the full trace is still available.
				throw new Exception("Errore in renderizzazione simboli a causa di:" + ex.Message, ex);
			}
		}

		/// <summary>
		/// Loads the list and the page settings in two separate shell sessions. The starting
		/// objects created before each load are replaced by the out results.
		/// </summary>
		public virtual void RenderSymbolsPage()
		{
			List<SimboloSezioneFascicolo> symbols = new List<SimboloSezioneFascicolo>();

			LoadSymbolsData(out symbols);

			SymbolsPageInfo symbolsPageInfo = new SymbolsPageInfo();

			LoadSymbolsPageInfo(out symbolsPageInfo);

			// One font, taken from the page settings, is built once per symbol through FontManager
			// with the same name and style. Every symbol description therefore uses the same face
			// and size.
			Font symbolFont = symbolsPageInfo.SymbolFont;
			// the model's size is in millimetres, the RichTextBox of the RTF reads points
			symbols.ForEach(symbol => symbol.CreateRTFDescription(FontManager.Instance.GetFont(symbolFont.Name, UnitConvert.Millimeter2PrinterPoint(symbolFont.Size), symbolFont.Style)));

			// The list is wrapped as the single element parameters[0], which is the shape the
			// two-argument overload casts back.
			RenderSymbolsPage(symbolsPageInfo,new object[]{symbols});
		}

        #endregion

        #region Club Eurostar

		/// <summary>
		/// Unlike the other loaders, this one takes the fascicle as an argument rather than reading
		/// fascicleRenderer.Fascicolo.
		/// </summary>
		protected void LoadClubEurostarData(Fascicolo fascicle, out List<ClubEurostar> clubs)
		{
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance,fascicle);

            clubs = loader.LoadClubEurostar();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Reads the club page settings for the current fascicle in its own shell session.
        /// </summary>
        protected void LoadClubEurostarPageInfo(out ClubEurostarPageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetClubEurostartPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Expects parameters[0] to be a List of ClubEurostar. An empty list renders nothing.
        /// Failures are rewrapped with a club-specific prefix while the inner exception is kept.
        /// </summary>
        public virtual void RenderClubEurostarPage(EditorialPageInfo pageInfo,object[] parameters)
        {
            try
            {
                List<ClubEurostar> clubs = (List<ClubEurostar>) parameters[0];

                if (clubs.Count>0)
                {

                    ClubEurostarRenderer renderer = new ClubEurostarRenderer(fascicleRenderer, clubs, pageInfo);

                    renderer.Render(fascicleRenderer.CurrentPageNr);

                    // Code 'L' flags an oversized locality font; code 'D' flags an oversized
                    // description font.
                    if (renderer.ingombro && renderer.tipoIngombro == 'L')
                    {
                        System.Windows.Forms.MessageBox.Show("Attenzione: \nla DIMENSIONE del FONT LOCALITA' è troppo grande! \nPotrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }

                    if (renderer.ingombro && renderer.tipoIngombro == 'D')
                    {
                        System.Windows.Forms.MessageBox.Show("Attenzione: \nla DIMENSIONE del FONT DESCRIZIONE è troppo grande! \nPotrebbe esserci uno sforamento o un malfunzionamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }

                    // The whole output is packed into one group and placed at the renderer's
                    // Location, not added page by page as in the symbols section.
                    AbstractGroup clubsGroup = renderer.MakeGroup();

                    clubsGroup.Location = renderer.Location;

                    fascicleRenderer.PageComponentList.Add(clubsGroup);
                    // The counter always advances by exactly one page here, whatever the renderer
                    // laid out, whereas most other sections use PageCount.
                    fascicleRenderer.IncrementPageNumber(1);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Errore in renderizzazione club eurostar a causa di: " + ex.Message, ex);
            }
        }

        public virtual void RenderClubEurostarPage()
        {
            List<ClubEurostar> clubs = new List<ClubEurostar>();
            // The club list is loaded first and the page settings second, each in its own shell
            // session.
            LoadClubEurostarData(fascicleRenderer.Fascicolo, out clubs);
            ClubEurostarPageInfo  renderPageInfo = new ClubEurostarPageInfo();
            LoadClubEurostarPageInfo(out renderPageInfo);
            RenderClubEurostarPage(renderPageInfo,new object[]{clubs});
        }

        #endregion

        #region Introduzione

        /// <summary>
        /// Reads the introduction settings, including its Text, for the current fascicle.
        /// </summary>
        protected void LoadIntroductionPageInfo(out IntroductionPageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetIntroductionPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Parameters are ignored, so null is accepted. A null or empty Text skips the page
        /// entirely, and the counter does not move.
        /// </summary>
        protected void RenderIntroduction(EditorialPageInfo pageInfo, object[] parameters)
        {            
            if (!string.IsNullOrEmpty(pageInfo.Text))
            {
                IntroductionRenderer renderer = new IntroductionRenderer(fascicleRenderer, pageInfo.Text, pageInfo);
                renderer.Render(fascicleRenderer.CurrentPageNr);

                // The output is added as a single group at the renderer's Location, but the
                // counter advances by PageCount, so the numbering still accounts for each page the
                // text filled.
                AbstractGroup testGroup = renderer.MakeGroup();
                testGroup.Location = renderer.Location;
                fascicleRenderer.PageComponentList.Add(testGroup);
                fascicleRenderer.IncrementPageNumber(renderer.PageCount);

            }
        }

        /// <summary>
        /// The introduction needs no data list, so null is passed as parameters.
        /// </summary>
        public virtual void RenderIntroduction()
        {
            IntroductionPageInfo infos = new IntroductionPageInfo();
            LoadIntroductionPageInfo(out infos);
            RenderIntroduction(infos,null);
        }

        #endregion

        #region Strike

        /// <summary>
        /// Reads the strike-notice settings, including the PrintTrainList flag checked below.
        /// </summary>
        protected void LoadStrikeServicesPageInfo(out StrikeServicesPageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetStrikeServicesPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// The cast requires a StrikeServicesPageInfo; any other page info throws
        /// InvalidCastException. rpPageInfo stays null and the train list stays empty unless the
        /// flag is set.
        /// </summary>
        protected void RenderStrikeInfo(EditorialPageInfo pageInfo, object[] parameters)
        {
            StrikeServicesPageInfo myPageInfo = (StrikeServicesPageInfo)pageInfo;
            List<RPRegionalTrains> regionalTrains = new List<RPRegionalTrains>();
            RPPageInfo rpPageInfo = null;

            if (myPageInfo.PrintTrainList)
            {               
                // The train list reuses the regional-trains commercial-service settings of the
                // Bretagne group.
                LoadRPPageInfo(out rpPageInfo, RPType.RegionalTrains, RPGroup.Bretagne);
                // With parameters present, parameters[0] is used as the list. With null
                // parameters, the list is loaded here, and the group argument is not used for
                // regional trains.
                regionalTrains = LoadRpDataOrParam<RPRegionalTrains>(parameters, (RPGroup)rpPageInfo.RPGroup);
            }

            // Empty Text skips rendering even when the train data was already loaded above.
            if (!string.IsNullOrEmpty(pageInfo.Text))
            {
                StrikeInfoRenderer renderer = new StrikeInfoRenderer(fascicleRenderer, pageInfo.Text, pageInfo);
                // The RP settings and train list are attached before Render so the notice can
                // print the train list. When the flag is off, these are null and an empty list.
                renderer.RPPageInfo = rpPageInfo;
                renderer.RPData = regionalTrains;
                renderer.Render(fascicleRenderer.CurrentPageNr);

                fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
                fascicleRenderer.IncrementPageNumber(renderer.PageCount);

            }
        }

        /// <summary>
        /// Always loads the regional-train list, even when PrintTrainList is off. The null filter
        /// is accepted because the regional-trains branch of LoadRPData does not read it.
        /// </summary>
        public virtual void RenderStrikeInfo()
        {
            StrikeServicesPageInfo infos = new StrikeServicesPageInfo();

            LoadStrikeServicesPageInfo(out infos);

            List<RPRegionalTrains> regionalTrains = new List<RPRegionalTrains>();

            LoadRPData<RPRegionalTrains>(out regionalTrains, null);

            RenderStrikeInfo(infos, new object[] { regionalTrains });
        }

        #endregion

        #region Riepilogo finale

        /// <summary>
        /// Reads the final-summary settings, with main and optional text, for the current fascicle.
        /// </summary>
        protected void LoadSummaryPageInfo(out FinalSummaryPageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetFinalSummaryPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Skips the page when Text is null or empty. OptionalText is passed through as-is. Output
        /// goes in as one group, and the counter advances by PageCount.
        /// </summary>
        public virtual void RenderSummary(EditorialPageInfo pageInfo,object[] parameters)
        {            
            if (!string.IsNullOrEmpty(pageInfo.Text))
            {
                SummaryRenderer renderer = new SummaryRenderer(fascicleRenderer, pageInfo.Text, pageInfo.OptionalText, pageInfo);
                renderer.Render(fascicleRenderer.CurrentPageNr);

                AbstractGroup testGroup = renderer.MakeGroup();
                testGroup.Location = renderer.Location;
                fascicleRenderer.PageComponentList.Add(testGroup);
                fascicleRenderer.IncrementPageNumber(renderer.PageCount);

            }
        }

        /// <summary>
        /// The summary uses no data list, so the parameters argument is null.
        /// </summary>
        public virtual void RenderSummary()
        {
            FinalSummaryPageInfo infos = new FinalSummaryPageInfo();
            LoadSummaryPageInfo(out infos);
            RenderSummary(infos,null);
        }

        #endregion

        #region Info Viaggio

        /// <summary>
        /// Reads the travel-information settings for the current fascicle.
        /// </summary>
        protected void LoadInfoTravelPageInfo(out InfoTravelPageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetInfoTravelPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }
        
        /// <summary>
        /// Skips empty Text. Otherwise each produced page is added separately and the counter
        /// advances by PageCount.
        /// </summary>
        public virtual void RenderTravelInfo(EditorialPageInfo pageInfo, object[] parameters)
        {
            if (!string.IsNullOrEmpty(pageInfo.Text))
            {
                TravelInfoRenderer renderer = new TravelInfoRenderer(fascicleRenderer, pageInfo.Text, pageInfo);
                renderer.Render(fascicleRenderer.CurrentPageNr);

                fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
                fascicleRenderer.IncrementPageNumber(renderer.PageCount);

            }
        }

        public virtual void RenderTravelInfo()
        {
            // No data list is needed beyond the page settings.
            InfoTravelPageInfo infos = new InfoTravelPageInfo();
            LoadInfoTravelPageInfo(out infos);
            RenderTravelInfo(infos,null);

        }

        #endregion

        #region Guida alla consultazione

        /// <summary>
        /// Reads the consultation-guide settings. The same object also supplies this section's
        /// parameters through GetParameters.
        /// </summary>
        protected void LoadHowConsultTablePageInfo(out HowConsultTablePageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetHowConsultTablePageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// The fascicle type chooses the renderer. The AV renderer adds its pages one by one, while
        /// the standard one adds a single group. Both advance the counter by PageCount.
        /// </summary>
        public virtual void RenderHowConsultTable(EditorialPageInfo pageInfo, object[] parameters)
        {
            if (fascicleRenderer.Fascicolo.IsAVType)
            {
                // The object array is cast to string[], which succeeds only if the runtime array
                // is a string[], as GetParameters supplies. A null array passes through as null.
                HowConsultTableRendererAV renderer = new HowConsultTableRendererAV(fascicleRenderer, pageInfo, (string[])parameters);

                renderer.Render(fascicleRenderer.CurrentPageNr);

                // A single flag with no code: the box warns that text areas may overflow their set
                // space and be cut in print.
                if (renderer.ingombro)
                {
                    System.Windows.Forms.MessageBox.Show("Attenzione: \nil contenuto di una o più aree di testo potrebbe sforare lo spazio \nimpostato dall'utente ed essere tagliato in fase di stampa!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }

                fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
                fascicleRenderer.IncrementPageNumber(renderer.PageCount);
            }
            else
            {
                HowConsultTableRenderer renderer = new HowConsultTableRenderer(fascicleRenderer, pageInfo, (string[])parameters);

                renderer.Render(fascicleRenderer.CurrentPageNr);

                if (renderer.ingombro)
                {
                    System.Windows.Forms.MessageBox.Show("Attenzione: \nil contenuto di una o più aree di testo potrebbe sforare lo spazio \nimpostato dall'utente ed essere tagliato in fase di stampa!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }

                // The standard renderer's output is packed into one group placed at its Location.
                AbstractGroup testGroup = renderer.MakeGroup();

                testGroup.Location = renderer.Location;
                
                fascicleRenderer.PageComponentList.Add(testGroup);

                fascicleRenderer.IncrementPageNumber(renderer.PageCount);
            }

        }


        public virtual void RenderHowConsultTable()
        {
            HowConsultTablePageInfo renderInfo = new HowConsultTablePageInfo();

            LoadHowConsultTablePageInfo(out renderInfo);

            // The parameters come from the page settings themselves rather than from a separate
            // data load.
            RenderHowConsultTable(renderInfo, renderInfo.GetParameters());
        }

        #endregion

        #region De quoi profiter

        /// <summary>
        /// Reads the ticket-purchase rows for the current fascicle in one shell session.
        /// </summary>
        protected void LoadWhereBuyTicketData(out List<WhereBuyTicketRow> rows)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            rows = loader.LoadWhereBuyTicketRows();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Reads the ticket-purchase page settings in a separate session.
        /// </summary>
        protected void LoadWhereBuyTicketPageInfo(out WhereBuyTicketPageInfo pageInfo) 
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetWhereBuyTicketPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Expects parameters[0] to be a List of WhereBuyTicketRow. There is no empty check, so an
        /// empty list is still handed to the renderer and its pages are counted.
        /// </summary>
        public virtual void RenderWhereBuyTicket(EditorialPageInfo pageInfo, object[] parameters)
        {
            List<WhereBuyTicketRow> rows = (List<WhereBuyTicketRow>)parameters[0];
            WhereBuyTicketRenderer renderer = new WhereBuyTicketRenderer(fascicleRenderer, pageInfo, rows);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);
        }

        public virtual void RenderWhereBuyTicket()
        {
            List<WhereBuyTicketRow> rows = new List<WhereBuyTicketRow>();
            LoadWhereBuyTicketData(out rows);

            WhereBuyTicketPageInfo pageInfo = new WhereBuyTicketPageInfo();
            LoadWhereBuyTicketPageInfo(out pageInfo);

            // The rows are wrapped as parameters[0] for the overload above.
            RenderWhereBuyTicket(pageInfo, new object[] { rows });
        }

        #endregion

        #region Quadri - Train horaires

        /// <summary>
        /// Reads the info-train settings, whose PrintOnlyDirectServices flag filters the data.
        /// </summary>
        protected void LoadInfoTrainPageInfo(out InfoTrainPageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetInfoTrainPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// The cast requires an InfoTrainPageInfo. The flag is passed as the filter, and LoadRPData
        /// unboxes it as a bool when the data has to be loaded.
        /// </summary>
        public virtual void RenderInfoTrain(EditorialPageInfo pageInfo, object[] parameters)
        {
            InfoTrainPageInfo myPageInfo = (InfoTrainPageInfo)pageInfo;

            List<RPInfoTrain> infoTrains = LoadRpDataOrParam<RPInfoTrain>(parameters, myPageInfo.PrintOnlyDirectServices);

            // Sort returns a list that replaces the loaded one, so the renderer sees the sorted
            // order.
            infoTrains = RPInfoTrain.Sort(infoTrains);

            InfoTrainRenderer renderer = new InfoTrainRenderer(fascicleRenderer, infoTrains, pageInfo);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);

        }

        /// <summary>
        /// Loads the data before the call, so the two-argument overload takes the parameters path
        /// and does not load again.
        /// </summary>
        public virtual void RenderInfoTrain()
        {
            InfoTrainPageInfo infos = new InfoTrainPageInfo();
    
            LoadInfoTrainPageInfo(out infos);

            List<RPInfoTrain> infoTrains = new List<RPInfoTrain>();

            LoadRPData<RPInfoTrain>(out infoTrains, infos.PrintOnlyDirectServices);

            RenderInfoTrain(infos, new object[] { infoTrains });

        }

        #endregion

        #region Indice

        /// <summary>
        /// Reads the fascicle index for the given fascicle rather than fascicleRenderer.Fascicolo.
        /// </summary>
        protected void LoadFascicleIndexData(Fascicolo fascicle, out List<FascicleIndex> indexList)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicle);
            
            indexList = loader.LoadFascicleIndex();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Reads the fascicle index page settings for the current fascicle.
        /// </summary>
        protected void LoadFascicleIndexPageInfo(out FascicleIndexPageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetFascicleIndexPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Expects parameters[0] to be a List of FascicleIndex, with no empty check.
        /// </summary>
        public virtual void RenderFascicleIndex(EditorialPageInfo pageInfo,object[] parameters)
        {
            List<FascicleIndex> indexList = (List<FascicleIndex>)parameters[0];

            FascicleIndexRenderer renderer = new FascicleIndexRenderer(fascicleRenderer, pageInfo, indexList);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            // Code 'I' flags an oversized index-section font; code 'L' flags an oversized
            // locality-section font.
            if (renderer.ingombro && renderer.tipoIngombro == 'I')
            {
                System.Windows.Forms.MessageBox.Show("Attenzione: la DIMENSIONE del FONT della SEZIONE INDICE \nimpostata è troppo grande! \nPotrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            if (renderer.ingombro && renderer.tipoIngombro == 'L')
            {
                System.Windows.Forms.MessageBox.Show("Attenzione: la DIMENSIONE del FONT della SEZIONE LOCALITA' \nimpostata è troppo grande! \nPotrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);

        }

        public virtual void RenderFascicleIndex()
        {
            List<FascicleIndex> indexList = new List<FascicleIndex>();

            // The index list is loaded before the page settings, each in its own session.
            LoadFascicleIndexData(fascicleRenderer.Fascicolo, out indexList);

            FascicleIndexPageInfo pageInfo = new FascicleIndexPageInfo();

            LoadFascicleIndexPageInfo(out pageInfo);

            RenderFascicleIndex(pageInfo, new object[] { indexList });

        }

        #endregion

        #region Indice quadri

        /// <summary>
        /// Reads the timetable-table index for the given fascicle.
        /// </summary>
        protected void LoadTablesIndexData(Fascicolo fascicle,out List<TableIndex> indexList)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance,fascicle);
            
            indexList = loader.LoadTablesIndex();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Reads the tables index page settings for the current fascicle.
        /// </summary>
        protected void LoadTablleIndexPageInfo(out TablesIndexPageInfo pageInfo)
        {
            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetTablesIndexPageInfo();

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// Expects parameters[0] to be a List of TableIndex, with no empty check.
        /// </summary>
        public virtual void RenderTablesIndex(EditorialPageInfo pageInfo,object[] parameters)
        {
            List<TableIndex> indexList = (List<TableIndex>) parameters[0];

            TablesIndexRenderer renderer = new TablesIndexRenderer(fascicleRenderer, pageInfo, indexList);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            // Code 'T' flags the number-title font, 'N' the table-name font and 'Q' the
            // table-number font, each as too large.
            if (renderer.ingombro && renderer.tipoIngombro == 'T')
            {
                System.Windows.Forms.MessageBox.Show("Attenzione: la DIMENSIONE del FONT del TITOLO NUMERO impostata \nè troppo grande! Potrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            if (renderer.ingombro && renderer.tipoIngombro == 'N')
            {
                System.Windows.Forms.MessageBox.Show("Attenzione: la DIMENSIONE del FONT del NOME QUADRO impostata \nè troppo grande! Potrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            if (renderer.ingombro && renderer.tipoIngombro == 'Q')
            {
                System.Windows.Forms.MessageBox.Show("Attenzione: la DIMENSIONE del FONT del NUMERO QUADRO impostata \nè troppo grande! Potrebbe esserci uno sforamento o scarsa leggibilità!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);
        }

        public virtual void RenderTablesIndex()
        {
            List<TableIndex> indexList = new List<TableIndex>();

            // The index list is loaded before the page settings.
            LoadTablesIndexData(fascicleRenderer.Fascicolo, out indexList);

            TablesIndexPageInfo pageInfo = new TablesIndexPageInfo();

            LoadTablleIndexPageInfo(out pageInfo);

            RenderTablesIndex(pageInfo,new object[] { indexList });
        }

        #endregion

        #region UserPage

        /// <summary>
        /// Reads every user page defined for the current fascicle in a single shell session and
        /// returns them as a list.
        /// </summary>
        protected List<UserPagePageInfo> LoadAllUserPagePageInfo()
        {
            List<UserPagePageInfo> pageInfoList = new List<UserPagePageInfo>();

            TSFAccessManager.Instance.ConnectToShell();

            EditorialInfoLoader loader = new EditorialInfoLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfoList = loader.GetAllUserPagePageInfo();

            TSFAccessManager.Instance.Disconnect();

            return pageInfoList;
        }

        /// <summary>
        /// A user page with null or empty Text is skipped without using a page number.
        /// </summary>
        public virtual void RenderUserPage(EditorialPageInfo pageInfo, object[] parameters)
        {
            if (!string.IsNullOrEmpty(pageInfo.Text))
            {
                UserPageRenderer renderer = new UserPageRenderer(fascicleRenderer, pageInfo.Text, pageInfo);

                renderer.Render(fascicleRenderer.CurrentPageNr);

                fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
                fascicleRenderer.IncrementPageNumber(renderer.PageCount);
            }
        } 

        /// <summary>
        /// Renders each user page in the order the loader returned them. Each one starts where the
        /// previous one left the counter.
        /// </summary>
        public virtual void RenderUserPage()
        { 
            List<UserPagePageInfo> pageInfoList = LoadAllUserPagePageInfo();

            foreach (UserPagePageInfo pageInfo in pageInfoList)
            {
                RenderUserPage(pageInfo, null);
            }
        }

        #endregion

        #region Servizi commerciali

        /// <summary>
        /// Looks up the commercial-service page settings for one type and group. Both enums are
        /// converted to Decimal for the loader.
        /// </summary>
        protected void LoadRPPageInfo(out RPPageInfo pageInfo,RPType type,RPGroup group)
        {
            TSFAccessManager.Instance.ConnectToShell();

            CommercialServicesLoader loader = new CommercialServicesLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

            pageInfo = loader.GetRpPageInfoByType((Decimal) type, (Decimal) group);

            TSFAccessManager.Instance.Disconnect();
        }

        /// <summary>
        /// With null parameters, the list is loaded through LoadRPData with param as its filter.
        /// Otherwise parameters[0] is cast and used as-is, and param is ignored. For example,
        /// RenderRPLinks(info, null) loads the links of info's group, while RenderRPLinks(info, new
        /// object[] { links }) uses links unchanged.
        /// </summary>
        protected List<T> LoadRpDataOrParam<T>(object[] parameters, object param)
            where T : RPEntity
        {
            List<T> rpList;

            if (parameters == null)
            {
                LoadRPData<T>(out rpList,param);
            }
            else
            {
                rpList = (List<T>)parameters[0];
            }

            return rpList;
        }

        #region Couchette

        /// <summary>
        /// The cast requires an RPPageInfo. Its group selects which couchette data to load when no
        /// list is supplied.
        /// </summary>
        public virtual void RenderRPCouchette(EditorialPageInfo pageInfo, object[] parameters)
        {
            RPPageInfo rpPageInfo = (RPPageInfo)pageInfo;

            List<RPCouchette> couchettes = LoadRpDataOrParam<RPCouchette>(parameters, (RPGroup)rpPageInfo.RPGroup);

            RPCouchetterRenderer renderer = new RPCouchetterRenderer(fascicleRenderer, couchettes, pageInfo);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);
        }

        /// <summary>
        /// Renders two separate couchette sections, one per group, in fixed order. Each section
        /// gets its own settings and data, and the out variables are reused between them.
        /// </summary>
        public virtual void RenderRPCouchette()
        {
            RPPageInfo pageInfo;

            List<RPCouchette> couchettes = new List<RPCouchette>();
            LoadRPPageInfo(out pageInfo, RPType.Couchette, RPGroup.MERCI_CENDRES_TGV_FRANCE);
            LoadRPData<RPCouchette>(out couchettes,pageInfo.RPGroup);
            RenderRPCouchette(pageInfo, new object[] { couchettes });

            LoadRPPageInfo(out pageInfo, RPType.Couchette, RPGroup.DENIZ_KANDILLERI_KARS);
            LoadRPData<RPCouchette>(out couchettes, pageInfo.RPGroup);            
            RenderRPCouchette(pageInfo, new object[] { couchettes });
        }

        #endregion

        #region Train garanties

        /// <summary>
        /// Guaranteed trains are filtered by the page's group and sorted through
        /// RPGuaranteedTrains.Sort before rendering.
        /// </summary>
        public virtual void RenderRPGuaranteedTrains(EditorialPageInfo pageInfo, object[] parameters)
        {
            RPPageInfo rpPageInfo = (RPPageInfo)pageInfo;

            List<RPGuaranteedTrains> guaranteedTrains = LoadRpDataOrParam<RPGuaranteedTrains>(parameters, (RPGroup)rpPageInfo.RPGroup);

            guaranteedTrains = RPGuaranteedTrains.Sort(guaranteedTrains);

            RPGuaranteedTrainsRenderer renderer = new RPGuaranteedTrainsRenderer(fascicleRenderer, guaranteedTrains, pageInfo);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);
        }

        /// <summary>
        /// As with couchettes, two sections are produced, one for each of the two groups, in this
        /// order.
        /// </summary>
        public virtual void RenderRPGuaranteedTrains()
        {
            RPPageInfo pageInfo;

            List<RPGuaranteedTrains> gTrains = new List<RPGuaranteedTrains>();
            LoadRPPageInfo(out pageInfo, RPType.GuaranteedTrains, RPGroup.MERCI_CENDRES_TGV_FRANCE);
            LoadRPData<RPGuaranteedTrains>(out gTrains, pageInfo.RPGroup);
            RenderRPGuaranteedTrains(pageInfo, new object[] { gTrains });

            LoadRPPageInfo(out pageInfo, RPType.GuaranteedTrains, RPGroup.DENIZ_KANDILLERI_KARS);
            LoadRPData<RPGuaranteedTrains>(out gTrains, pageInfo.RPGroup);
            RenderRPGuaranteedTrains(pageInfo, new object[] { gTrains });
        }

        #endregion

        #region Links

        /// <summary>
        /// Links are filtered by the page's group. The renderer has one overflow flag, with no
        /// code, for a table content font that is too large.
        /// </summary>
        public virtual void RenderRPLinks(EditorialPageInfo pageInfo, object[] parameters)
        {
            RPPageInfo rpPageInfo = (RPPageInfo)pageInfo;

            List<RPLinks> links = LoadRpDataOrParam<RPLinks>(parameters, (RPGroup)rpPageInfo.RPGroup);

            RPLinksRenderer renderer = new RPLinksRenderer(fascicleRenderer, links, pageInfo);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            if (renderer.ingombro)
            {
                System.Windows.Forms.MessageBox.Show("Attenzione: \nil Font utilizzato per il CONENTUTO \ndella TABELLA è troppo grande! \nPotrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);
        }

        /// <summary>
        /// Produces one links section per group, in the same group order as the other two-group
        /// sections.
        /// </summary>
        public virtual void RenderRPLinks()
        {
            RPPageInfo pageInfo;

            List<RPLinks> links = new List<RPLinks>();
            LoadRPPageInfo(out pageInfo, RPType.Links, RPGroup.MERCI_CENDRES_TGV_FRANCE);
            LoadRPData<RPLinks>(out links, pageInfo.RPGroup);
            RenderRPLinks(pageInfo, new object[] { links });

            LoadRPPageInfo(out pageInfo, RPType.Links, RPGroup.DENIZ_KANDILLERI_KARS);
            LoadRPData<RPLinks>(out links, pageInfo.RPGroup);
            RenderRPLinks(pageInfo, new object[] { links });
        }

        #endregion

        #region Bringa on cars

        /// <summary>
        /// The group is passed through, but the bring-on-cars branch of LoadRPData does not read
        /// it.
        /// </summary>
        public virtual void RenderRPBringOnCars(EditorialPageInfo pageInfo, object[] parameters)
        {
            RPPageInfo rpPageInfo = (RPPageInfo)pageInfo;

            List<RPBringOnCars> bocList = LoadRpDataOrParam<RPBringOnCars>(parameters, (RPGroup)rpPageInfo.RPGroup);

            RPBringOnCarsRenderer renderer = new RPBringOnCarsRenderer(fascicleRenderer, bocList, pageInfo);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);
        }

        /// <summary>
        /// Only the Bretagne group's settings are loaded, so a single section is produced.
        /// </summary>
        public virtual void RenderRPBringOnCars()
        {
            RPPageInfo pageInfo;

            LoadRPPageInfo(out pageInfo, RPType.BringOnCars, RPGroup.Bretagne);

            List<RPBringOnCars> bocList = new List<RPBringOnCars>();
            LoadRPData<RPBringOnCars>(out bocList, pageInfo.RPGroup);            
            RenderRPBringOnCars(pageInfo, new object[] { bocList });
        }

        #endregion

        #region Regioanli

        /// <summary>
        /// Like bring-on-cars, regional trains are loaded without using the group filter.
        /// </summary>
        public virtual void RenderRPRegionalTrains(EditorialPageInfo pageInfo, object[] parameters)
        {
            RPPageInfo rpPageInfo = (RPPageInfo)pageInfo;

            List<RPRegionalTrains> regionlList = LoadRpDataOrParam<RPRegionalTrains>(parameters, (RPGroup)rpPageInfo.RPGroup);

            RPRegionalTrainsRenderer renderer = new RPRegionalTrainsRenderer(fascicleRenderer, regionlList, pageInfo);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);
        }

        public virtual void RenderRPRegionalTrains()
        {
            RPPageInfo pageInfo;
            
            // A single section is produced, using the Bretagne group's settings.
            LoadRPPageInfo(out pageInfo, RPType.RegionalTrains, RPGroup.Bretagne);

            List<RPRegionalTrains> regionlList = new List<RPRegionalTrains>();

            LoadRPData<RPRegionalTrains>(out regionlList, pageInfo.RPGroup);
            
            RenderRPRegionalTrains(pageInfo,new object[] { regionlList });
        }

        #endregion

        #region Modifica di orario

        /// <summary>
        /// The time-change list is reordered with RPTrainTimeChange.Sort before the renderer is
        /// built.
        /// </summary>
        public virtual void RenderRPTrainTimeChange(EditorialPageInfo pageInfo, object[] parameters)
        {
            RPPageInfo rpPageInfo = (RPPageInfo)pageInfo;

            List<RPTrainTimeChange> timeChangeList = LoadRpDataOrParam<RPTrainTimeChange>(parameters, (RPGroup)rpPageInfo.RPGroup);

            timeChangeList = RPTrainTimeChange.Sort(timeChangeList);

            RPTrainTimeChangeRenderer renderer = new RPTrainTimeChangeRenderer(fascicleRenderer, timeChangeList, pageInfo);

            renderer.Render(fascicleRenderer.CurrentPageNr);

            fascicleRenderer.PageComponentList.AddRange(renderer.Pages.ToArray());
            fascicleRenderer.IncrementPageNumber(renderer.PageCount);
        }

        public virtual void RenderRPTrainTimeChange()
        {
            RPPageInfo pageInfo;

            // A single section is produced, using the Bretagne group's settings.
            LoadRPPageInfo(out pageInfo, RPType.TrainTimeChange, RPGroup.Bretagne);

            List<RPTrainTimeChange> timeChangeList = new List<RPTrainTimeChange>();

            LoadRPData<RPTrainTimeChange>(out timeChangeList, pageInfo.RPGroup);

            RenderRPTrainTimeChange(pageInfo, new object[] { timeChangeList });
        }

        #endregion

        /// <summary>
        /// Loads commercial-service data of type T. The kind of data is read from a new T instance,
        /// and param's meaning depends on that kind. It is unboxed as bool for InfoTrain, cast to
        /// RPGroup for Couchette, GuaranteedTrains and Links, and ignored for the other kinds.
        /// </summary>
        protected void LoadRPData<T>(out List<T> rpData, object param) 
            where T : RPEntity
        {
            // Starts as an empty list of T, so a kind with no matching case returns an empty list.
            System.Collections.IList list = new List<T>();

            TSFAccessManager.Instance.ConnectToShell();

            try
            {
                CommercialServicesLoader loader = new CommercialServicesLoader(TSFAccessManager.Instance, fascicleRenderer.Fascicolo);

                // The instance only serves to read its Type, so T needs a public parameterless
                // constructor or Activator throws.
                T entity = (T)System.Activator.CreateInstance(typeof(T)); 

                switch (entity.Type)
                {
                    case RPType.InfoTrain:
                        // A null param here fails when it is unboxed to bool.
                        list = loader.LoadRPInfoTrainData((bool) param);
                        break;
                    case RPType.Couchette:
                        list = loader.LoadRPCouchetteData((RPGroup)param);
                        break;
                    case RPType.BringOnCars:
                        list = loader.LoadRPBringOnCarsData();
                        break;
                    case RPType.GuaranteedTrains:
                        list = loader.LoadRPGuaranteedTrains((RPGroup)param);
                        break;
                    case RPType.Links:
                        list = loader.LoadRPLinks((RPGroup)param);
                        break;
                    case RPType.RegionalTrains:
                        list = loader.LoadRPRegionalTrains();
                        break;
                    case RPType.TrainTimeChange:
                        list = loader.LoadRPTrainTimeChange();
                        break;
                    // For a kind with no case, the value set here is overwritten below by the
                    // still-empty starting list, so the result is an empty list either way.
                    default:
                        rpData = new List<T>();
                        break;
                }

                // The loader's result must really be a List of T; any other list type makes this
                // cast throw InvalidCastException.
                rpData = (List<T>)list;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Disconnect runs in finally, so the shell session closes whether loading succeeds
                // or throws.
                TSFAccessManager.Instance.Disconnect();
            }
        }

        #endregion

    }
}
