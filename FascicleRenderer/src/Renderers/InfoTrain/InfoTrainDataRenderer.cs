/*
 * Lays out train information entries into fixed-width columns on one or more page groups, using
 * the commercial-service page template for the printable area. Render works in two passes. The
 * first pass builds one row per entry: a header row (train number and symbol on the left, path and
 * train name on the right) only when the train number changes, then a services/description row.
 * The second pass stacks those rows down each column, moves to the next column on overflow, and
 * opens a new page group once all columns are full. Warnings about text that may not fit are shown
 * at most once per instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using Velberel.Utils.Fonts;
using RendererLib.Renderers.RTF;
using RendererLib.Template;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;

namespace FascicleRenderer.Renderers.InfoTrain
{
    public class InfoTrainDataRenderer : RTFPageRenderer<FascicleRenderer>
    {
        private List<RPInfoTrain> _rpData;
        private InfoTrainPageInfo _infoTrainPageInfo;
        /// <summary>
        /// Shared by every overflow check in this class: the first check that finds an overflow
        /// sets it, so later checks in the same instance show no further message box.
        /// </summary>
        private bool ingombro;

        #region Constructor

        public InfoTrainDataRenderer(FascicleRenderer fascicleRenderer, List<RPInfoTrain> rpData, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, pageInfo)
        {
            _rpData = rpData;
            _infoTrainPageInfo = (Velberel.TrainTable.Model.InfoTrainPageInfo)pageInfo;
        }

        #endregion

        #region Public Methods

        public override void Render(uint startPage)
        {
            var bounds = GetPageBounds();
            // Each column gives up half of ColumnPadding only when there are several columns.
            // Example: bounds X=10, Width=190, 2 columns, padding 6 gives (180 / 2) - 3 = 87 per
            // column.
            float colsPadding = _infoTrainPageInfo.Columns > 1 ? _infoTrainPageInfo.ColumnPadding / 2f : 0;

            float defaultColWidth = ((bounds.Width - bounds.X) / _infoTrainPageInfo.Columns) - colsPadding;
            if (_infoTrainPageInfo.ManualColumnWidth)
            {
                defaultColWidth = _infoTrainPageInfo.ColumnWidth;
                // Only warns; rendering continues with the manual width even when the columns plus
                // padding exceed the fascicle width.
                if (defaultColWidth * _infoTrainPageInfo.Columns + _infoTrainPageInfo.ColumnPadding + bounds.X + 1 > FascicleRenderer.Fascicolo.Width)
                {
                    MessageBox.Show("Attenzione la larghezza colonna impostata manualmente è troppo grande o incongruente con le altre propietà. Potrebbe esserci uno sforamento.",
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }

            // Left and right sub-column widths are percentages of the column width, e.g. 87 with
            // LeftColPercWidth 30 gives 26.1.
            float widthLeft = defaultColWidth / 100 * _infoTrainPageInfo.LeftColPercWidth;
            float widthRight = defaultColWidth / 100 * _infoTrainPageInfo.RightColPercWidth;

            var yPosition = bounds.Y;
            var xPosition = bounds.X;

            RPInfoTrain prevRpInfo = null;
            var components = new List<AbstractComponent>();

            foreach (var rpInfoTrain in _rpData)
            {
                AbstractGroup lRow = new AbstractGroup();

                // Header rows are emitted only when the train number differs from the previous
                // entry, so consecutive entries of the same train share one header. Entries of one
                // train that are not adjacent in _rpData get a header again.
                if (prevRpInfo == null || prevRpInfo.TrainNumber != rpInfoTrain.TrainNumber)
                {
                    var trainNumGp = RenderTrainNumberGroup(rpInfoTrain, widthLeft);
                    var pathGp = RenderTrainPathGroup(rpInfoTrain, widthRight);
                    // The row height is the taller of its two sides; the same rule drives the
                    // yPosition advance below.
                    lRow = RenderRow(trainNumGp, widthLeft, pathGp, widthRight, new PointF(xPosition, yPosition));

                    components.Add(lRow);
                    if (trainNumGp.Height > pathGp.Height)
                        yPosition += trainNumGp.Height;
                    else
                        yPosition += pathGp.Height;
                }

                var services = RenderServices(rpInfoTrain, widthLeft);
                var description = RenderDescription(rpInfoTrain, widthRight);

                lRow = RenderRow(services,
                                 widthLeft,
                                 description,
                                 widthRight,
                                 new PointF(xPosition, yPosition));

                components.Add(lRow);
                if (services.Height > description.Height)
                    yPosition += services.Height;
                else
                {
                    yPosition += description.Height;
                }
                prevRpInfo = rpInfoTrain;
            }

            // Second pass: the locations set in the first loop are replaced here. "page" counts
            // columns within the current page group, not page groups.
            pages = new List<AbstractGroup>();
            pages.Add(new AbstractGroup());
            int page = 1;

            yPosition = bounds.Y;
            xPosition = bounds.X;

            for(int i=0; i<components.Count; i++)
			{
			    var comp = components[i];
                // A row that does not fit below the current one moves to the top of the next
                // column. A single row taller than the area is still placed, so it overflows.
                if (yPosition + comp.Height > bounds.Height)
                {
                    page++;
                    yPosition = bounds.Y;
                    // Example: X=10, column width 87, padding 6: column 2 starts at 10 + 93 = 103.
                    xPosition = bounds.X + (defaultColWidth + _infoTrainPageInfo.ColumnPadding) * (page - 1);
                    // Past the last column a new page group is opened and placement restarts at
                    // the first column.
                    if (page > _infoTrainPageInfo.Columns)
                    {
                        pages.Add(new AbstractGroup());
                        yPosition = bounds.Y;
                        xPosition = bounds.X;
                        page = 1;
                    }
                }
                comp.Location = new PointF(xPosition, yPosition);
                yPosition += comp.Height;
                pages.Last().Add(comp);
			}                  
        }

        #endregion

        #region Private

        /// <summary>
        /// Width and Height of the returned rectangle are the template's max-width and max-height,
        /// not right and bottom edges, while X and Y are the evaluated page origin.
        /// </summary>
        private RectangleF GetPageBounds()
        {
            var template = FascicleRenderer.TemplatePageRepository.GetTemplate(EditorialType.CommercialService.ToString().ToLower(), pageInfo.IsLeftPage);

            var pageTemplObj = TemplateObject.FindByType(template, TemplateObject.ObjectType.Page);

            float maxWidth = pageTemplObj.EvalExtendedAttributes(template, "max-width");
            float maxHeight = pageTemplObj.EvalExtendedAttributes(template, "max-height");

            float xPos = pageTemplObj.EvaluateX(template);
            float yPos = pageTemplObj.EvaluateY(template);

            return new RectangleF(xPos, yPos, maxWidth, maxHeight);
        }

        /// <summary>
        /// The right component is positioned relative to the row group, just after the left width.
        /// The left component keeps the location it already has.
        /// </summary>
        private AbstractGroup RenderRow(AbstractComponent leftComp,
                                        float leftWidth,
                                        AbstractComponent rightComp,
                                        float rightWidth,
                                        PointF location)
        {
            rightComp.Location = new PointF(leftWidth, 0);

            var rowGp = new AbstractGroup();
            rowGp.Add(leftComp);
            rowGp.Add(rightComp);

            rowGp.Size = new SizeF(leftWidth + rightWidth, Math.Max(leftComp.Height, rightComp.Height));
            rowGp.Location = new PointF(location.X, location.Y);

            return rowGp;
        }

        /// <summary>
        /// Looks up the named font at the page text size in regular style. Both overloads always
        /// apply the page text colour.
        /// </summary>
        private FontStyleInfo GetFontStyleInfo(String fontName)
        {
            var font = FontManager.Instance.GetFont(fontName, _infoTrainPageInfo.TextFont.Size, System.Drawing.FontStyle.Regular);

            return new FontStyleInfo(font) { ForegroundColor = _infoTrainPageInfo.TextFontColor };
        }

        private FontStyleInfo GetFontStyleInfo(Font ft)
        {
            return new FontStyleInfo(ft) { ForegroundColor = _infoTrainPageInfo.TextFontColor };
        }

        /// <summary>
        /// Zero size lets a row with no services or no description add no height on that side.
        /// </summary>
        private AbstractGroup GetEmptyGroup()
        {
            return new AbstractGroup() { Size = new SizeF(0, 0) };
        }

        /// <summary>
        /// Single-line label sized to its measured text, plus 0.1 of width margin.
        /// </summary>
        private AbstractLabel CreateLabel(String text,
                                          FontStyleInfo ft,
                                          LineDecorations decoration,
                                          float decorazionSize)
        {
            AbstractLabel lText = new AbstractLabel(text, ft);
            lText.UseExactWidth = true;
            lText.LineDecorations = decoration;
            lText.Border.Size = decorazionSize;
            lText.PaddingF = new PaddingF(0.2f, 0.2f, 0, 0);
            var measure = TextUtils.MeasureString(lText.Font, lText.Text);
            lText.Size = new SizeF(measure.Width + 0.1f, measure.Height);
            
            return lText;
        }

        /// <summary>
        /// Wrapping variant: the width is fixed and the height is computed for that width, so text
        /// taller than one line grows downward.
        /// </summary>
        private AbstractLabel CreateLabel(String text,
                                          FontStyleInfo ft,
                                          LineDecorations decoration,
                                          float decorazionSize,
                                          Single width)
        {
            AbstractLabel lText = CreateLabel(text, ft, decoration, decorazionSize);
            
            lText.WordWrap = true;
            lText.Size = new SizeF(width, lText.CalculateHeightForWidth(width));
            return lText;
        }


        private AbstractGroup RenderTrainNumberGroup(RPInfoTrain rpInfo, float width)
        {
             
            // The train number sits at the group origin; the symbol and the reservation text are
            // placed to its right.
            var numtreno = CreateLabel(rpInfo.TrainNumber, GetFontStyleInfo(_infoTrainPageInfo.TextFont), LineDecorations.LineBelow,0.3f);
            AbstractLabel lText;

            // effettuava il controllo solo con == ";" oppure con == ":" (!)
            // mettendo IndexOf(":") o IndexOf(";"), viene soddisfatta la stessa condizione di cui sopra
            // ovvero: permette sia con una stringa sola (SymbolReservation negli XML è: ";", cosa molto improbabile)... 
            //...sia se viene messa una stringa tipo "ABC;stringa1" cioè quando il testo inizia per ";"
            string strSymbol = " ";
            // When the reservation text starts with ':' or ';', that first character is appended
            // to the symbol label. The remaining text, trimmed, becomes the reservation text.
            // Example: ";abc" gives the symbol label "S ;" and the reservation text "abc".
            if ((rpInfo.SymbolReservation.ToString().IndexOf(":") == 0) || (rpInfo.SymbolReservation.ToString().IndexOf(";") == 0))
			{
			     lText = CreateLabel(rpInfo.Symbol + " " + rpInfo.SymbolReservation.ToString().ElementAt(0), GetFontStyleInfo(rpInfo.FontClass), LineDecorations.LineBelow, 0.3f);
                // inserito if-else per evitare che, specificando solo ";" oppure solo ":" (cosa molto poco realistica ma possibile...
                // ...si verifichi l'errore dell'indice che esce fuori dalla stringa (ArgumentOutOfRangeException)
                if (rpInfo.SymbolReservation.ToString().Trim().Length > 1)
                {
                    strSymbol = rpInfo.SymbolReservation.ToString().Substring(1, rpInfo.SymbolReservation.ToString().Length - 1).Trim();
                }
			}
            else
			{
                lText = CreateLabel(rpInfo.Symbol, GetFontStyleInfo(rpInfo.FontClass), LineDecorations.LineBelow, 0.3f);
                // If the reservation text is only ';' or ':', strSymbol stays a single space.
                strSymbol = rpInfo.SymbolReservation.ToString().Trim();
			}

            lText.Location = new PointF(numtreno.X+numtreno.Width, numtreno.Y);
            AbstractGroup ab= new AbstractGroup();
            ab.Add(numtreno);

            // This label is only measured for the wrap test below and is not added to the group.
            var service = CreateLabel(strSymbol, GetFontStyleInfo(rpInfo.FontClassReservation), LineDecorations.LineDoubleUnder, 0.3f);

            service.Location = new PointF(lText.X+lText.Width,numtreno.Y);
            AbstractLabel wrapService;

            SizeF srvSize = lText.Size;
            // Warns when the train number plus the symbol alone are wider than the left column.
            if (srvSize.Width + numtreno.Size.Width > width)
            {
                if (!ingombro)
                {
                    ingombro = true;
                    MessageBox.Show("Attenzione lo spazio riservato nella parte della Testata Treno è troppo piccolo o il Font utilizzato è troppo grande! Potrebbe esserci uno sforamento.",
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            
            
            // The reservation goes onto its own wrapped line when it contains "com", contains "("
            // after position 0, or does not fit in the space left after the symbol minus 0.5.
            if (rpInfo.SymbolReservation.ToString().IndexOf("com") != -1 || rpInfo.SymbolReservation.ToString().IndexOf("(") > 0 || service.Width > (width - (lText.X+lText.Width) -0.5f))
            {
                // The symbol label is stretched to the column end, and the reservation is placed
                // one unit below it at full width.
                lText.Size = new SizeF(width - lText.X, lText.Height);
                ab.Add(lText);
                wrapService = CreateLabel(strSymbol, GetFontStyleInfo(rpInfo.FontClassReservation), LineDecorations.LineDoubleUnder, 0.3f, width);
                wrapService.Location = new PointF(0,lText.Height+1);
                wrapService.Size = new SizeF(width, wrapService.Height + 1);
                ab.Add(wrapService);
                ab.Size = new SizeF(width, lText.Height + wrapService.Height + 1);
            }
            else
            {
                ab.Add(lText);
                AbstractLabel serv = CreateLabel(strSymbol, GetFontStyleInfo(rpInfo.FontClassReservation), LineDecorations.LineBelow, 0.3f);
                serv.Location = new PointF(lText.X+lText.Width, numtreno.Y);
                serv.Size = new SizeF(width - serv.X, serv.Height);
                ab.Add(serv);
                // One-line case: the reservation label fills the rest of the line, and the group
                // height is the symbol height plus one.
                ab.Size = new SizeF(width, lText.Height + 1);
            }
            return ab;
        }

        /// <summary>
        /// The path is always wrapped to the column width. When a train name exists, the name stays
        /// at the top, the path moves below it, and the path switches to a double underline.
        /// </summary>
        private AbstractGroup RenderTrainPathGroup(RPInfoTrain rpInfo, float width)
        {
            AbstractGroup pathNameGroup = new AbstractGroup();
            var pathName = CreateLabel(rpInfo.Path,GetFontStyleInfo(_infoTrainPageInfo.TextFont), LineDecorations.LineBelow, 0.3f, width);

            SizeF size = pathName.Size;
            if (size.Width > width)
            {
                if (!ingombro)
                {
                    ingombro = true;
                    MessageBox.Show("Attenzione lo spazio riservato nella parte della Descrizione è troppo piccolo o il Font utilizzato è troppo grande! Potrebbe esserci uno sforamento.",
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            pathName.Size = new SizeF(width, pathName.Height);
            pathNameGroup.Add(pathName);
            if (!string.IsNullOrEmpty(rpInfo.TrainName))
            {
                var trName = CreateLabel(rpInfo.TrainName.ToUpper(), GetFontStyleInfo(_infoTrainPageInfo.TextFont), LineDecorations.LineBelow, 0.3f);
                if (trName.Size.Width > width)
                {
                    if (!ingombro)
                    {
                        ingombro = true;
                        MessageBox.Show("Attenzione lo spazio riservato nella parte della Descrizione è troppo piccolo o il Font utilizzato è troppo grande! Potrebbe esserci uno sforamento.",
                            "",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
                trName.Size = new System.Drawing.SizeF(width, trName.Height);
                pathNameGroup.Add(trName);
                pathName.LineDecorations = LineDecorations.LineDoubleUnder;
                pathName.Location = new System.Drawing.PointF(pathName.X, trName.Y + trName.Height);                
            }
            // The group height comes from the path's bottom edge, which includes the name height
            // when the path was moved.
            pathNameGroup.Size = new System.Drawing.SizeF(width, pathName.Y + pathName.Height);
            return pathNameGroup;
        }

        private AbstractGroup RenderServices(RPInfoTrain rpInfo, float width)
        {
            AbstractGroup gp = GetEmptyGroup();            

            // Services use the session's commercial-services font rather than the page text font.
            // An empty string leaves the zero-size group.
            if (!string.IsNullOrEmpty(rpInfo.Services))
            {                
                var services = CreateLabel(rpInfo.Services,
                               GetFontStyleInfo(Session.Instance.CommercialServicesFont),
                               LineDecorations.LineBelow, 0.1f, width);

                services.Size = new System.Drawing.SizeF(width, services.Height);
                gp.Add(services);
                gp.Size = services.Size;
            }
            return gp;
        }

        private AbstractGroup RenderDescription(RPInfoTrain rpInfo, float width)
        {
            AbstractGroup gp2 = GetEmptyGroup();

            if (!string.IsNullOrEmpty(rpInfo.Description))
            {
                var descr = CreateLabel(rpInfo.Description,
                                        GetFontStyleInfo(_infoTrainPageInfo.TextFont),
                                        LineDecorations.LineBelow, 0.1f, width);


                descr.Size = new System.Drawing.SizeF(width, descr.Height);
                gp2.Add(descr);
                
                gp2.Size = descr.Size;
            }
            // Checks the group width against the column width after sizing, and warns once through
            // the shared flag.
            if (gp2.Width > width)
            {
                if (!ingombro)
                {
                    ingombro = true;
                    MessageBox.Show("Attenzione il Font utilizzato è troppo grande! " + "\nPotrebbe esserci uno sforamento nella parte della DESCRIZIONE!",
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            return gp2;
        }

        #endregion
    }
}
