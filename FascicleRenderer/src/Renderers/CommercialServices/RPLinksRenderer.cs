/*
 * Builds an RTF table of RPLinks rows for the commercial-services section of the fascicle.
 * PrepareColumns lays out a column tree with percentage widths and shows a warning if any header
 * text is wider than its column. PrepareColumnMapping binds each leaf column to a cell-building
 * delegate. Those builders create labels, or groups of stacked labels, whose decoration depends on
 * IsGoing, and they set the ingombro flag when content is wider than the cell. The flag is read
 * only at the end of PrepareColumnMapping, so that warning reflects cells already built by this
 * instance.
 */
using System.Collections.Generic;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction.Components;
using RendererLib.TableMapping;
using RendererLib.Template;
using System.Drawing;
using RendererLib.Renderers;
using RendererLib.Renderers.RTF;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.RTF;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Styles;
using Alignment = ReportFramework.Engine.Abstraction.Styles.Alignment;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model.Context;
using System.Windows.Forms;
using System.Windows;
using Velberel.TrainTable.Model.Entities.CommercialServices;

namespace FascicleRenderer.Renderers.CommercialServices
{
    public class RPLinksRenderer : CommercialServiceRenderer<RPLinks>
    {
        /// <summary>
        /// Overflow flag. It is set to true by the route, station and description builders when a
        /// label is wider than its cell. Nothing in this class sets it back to false except the
        /// constructor.
        /// </summary>
        public bool ingombro;
        public RPLinksRenderer(FascicleRenderer fascicleRenderer, List<RPLinks> rpData, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, rpData, pageInfo, "commercialservice")
        {
            this.ingombro = false;
        }

        /// <summary>
        /// Only leaf columns get mappings; the STATIONS parent column has none. ORIGIN and
        /// DESTINATION share one builder and pass a pair of properties (station name, then time),
        /// which the builder reads by index 0 and 1.
        /// </summary>
        protected override void PrepareColumnMapping(AbstractTable table, out List<ColumnMapping<RPLinks>> mappings)
        {
            mappings = new List<ColumnMapping<RPLinks>>();
            mappings.Add(new ColumnMapping<RPLinks>(table, "ROUTE", "Route",
                new ColumnMapping<RPLinks>.CellRendererDelegate(this.CreateRouteLabel)));

            mappings.Add(
                new ColumnMapping<RPLinks>(
                    table,
                    "ORIGIN",
                     new string[] { "Origin", "OriginTime" },
                     new ColumnMapping<RPLinks>.CellRendererDelegate(this.CreateStationLabel))
                     );

            mappings.Add(
                new ColumnMapping<RPLinks>(
                    table, "DESTINATION",
                    new string[] { "Destination", "DestinationTime" },
                    new ColumnMapping<RPLinks>.CellRendererDelegate(this.CreateStationLabel)));

            mappings.Add(new ColumnMapping<RPLinks>(table, "TRAINNUMBER", "TrainNumber",
                new ColumnMapping<RPLinks>.CellRendererDelegate(this.CreateTrainNumberLabel)));

            // DESCRIPTION is given no property name, because CreateDescriptionLabel reads
            // Services, Periodicity and Terminal straight from the row.
            mappings.Add(new ColumnMapping<RPLinks>(table, "DESCRIPTION",
                new ColumnMapping<RPLinks>.CellRendererDelegate(this.CreateDescriptionLabel)));

            // The warning depends on ingombro having been set by cell builders that ran earlier on
            // this instance.
            if (ingombro)
            {
                MessageBox.Show("Attenzione il Font utilizzato per la tabella è troppo grande! \nPotrebbe esserci uno sforamento nella tabella!", "",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        protected override void PrepareColumns(AbstractTable table)
        {
            RPPageInfo renderInfo = (RPPageInfo)pageInfo;
            Font ft = renderInfo.HeaderFont;
            // Array slots follow a fixed order, not the order in which columns are created: 0
            // route, 1 stations, 2 train number, 3 description, 4 origin, 5 destination.
            string[] headers = new string[6];
            float[] widths = new float[6];
            float[] percentWidths = new float[6];
            bool bIsGreater = false;

            AbstractTableColumn col1 = table.AppendColumn("ROUTE", "Itinerario");
            headers[0] = "Itinerario";
            col1.PercentWidth = 7;
            percentWidths[0] = col1.PercentWidth;

            AbstractTableColumn col2 = table.AppendColumn("STATIONS", "Stazioni");
            headers[1] = "Stazioni";
            // The top-level percentages 7 + 27 + 7 + 59 add up to 100 of the table width.
            col2.PercentWidth = 27;
            percentWidths[1] = col2.PercentWidth;

            AbstractTableColumn col4 = col2.AppendColumn("ORIGIN", "partenza");
            headers[4] = "partenza";
            col4.PercentWidth = 50;
            // Sub-column percentages are relative to their parent, so this converts to a share of
            // the whole table: 27 * 50 / 100 = 13.5.
            percentWidths[4] = col2.PercentWidth * col4.PercentWidth / 100;
            AbstractTableColumn col5 = col2.AppendColumn("DESTINATION", "arrivo");
            headers[5] = "arrivo";
            col5.PercentWidth = 50;
            percentWidths[5] = col2.PercentWidth * col5.PercentWidth / 100;

            AbstractTableColumn col3 = table.AppendColumn("TRAINNUMBER", "N. treno");
            headers[2] = "N. treno";
            col3.PercentWidth = 7;
            percentWidths[2] = col3.PercentWidth;

            AbstractTableColumn col6 = table.AppendColumn("DESCRIPTION", "Servizi offerti e periodicità");
            headers[3] = "Servizi offerti e periodicità";
            col6.PercentWidth = 59;
            percentWidths[3] = col6.PercentWidth;

            // Each header is measured in HeaderFont and compared with its column's absolute width.
            // For example, with table.Width = 200, the origin column is 200 * 13.5 / 100 = 27, so
            // a header wider than 27 sets bIsGreater.
            for (int i = 0; i < headers.Length; i++)
            {
                widths[i] = TextUtils.MeasureStringWidth(renderInfo.HeaderFont, headers[i]);
                // The route and train number headers get a 1.3 allowance before the comparison, so
                // slightly wider text in these narrow 7% columns does not trigger the warning.
                if (i == 0 || i == 2)
                    widths[i] = widths[i] - 1.3f;
                if ((table.Width * percentWidths[i]) / 100 < widths[i])
                {
                    bIsGreater = true;
                }

            }
            if (bIsGreater)
            {
                MessageBox.Show("Attenzione il Font utilizzato per l'INTESTAZIONE è troppo grande! \nPotrebbe esserci uno sforamento!", "",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }


            // Column sizes are computed from the percentages only after the check; the measured
            // widths are used just for the warning.
            table.CalculateColumnSize(table.Width);
        }

        /// <summary>
        /// Adds a fixed dash pattern for dotted decoration, which GetDecoration picks for rows that
        /// are not going. Every other decoration is left as the base method sets it.
        /// </summary>
        protected override AbstractLabel CreateLabel(string text, System.Drawing.Font ft, System.Drawing.Color ftColor, LineDecorations decoration, Alignment align)
        {
            AbstractLabel label = base.CreateLabel(text, ft, ftColor, decoration, align);

            if (decoration == LineDecorations.Dotted)
            {
                label.LineDecorationsPattern = new double[] { 4, 5, 4, 5 };
            }

            return label;
        }

        private LineDecorations GetDecoration(RPLinks data)
        {
            if (data.IsGoing)
                return LineDecorations.Underline;
            else
                return LineDecorations.Dotted;
        }

        /// <summary>
        /// The route text is drawn in the table font, two points larger and bold. Rows where
        /// IsGoing is false get an empty label with Infinity decoration, so only going rows show a
        /// route.
        /// </summary>
        private AbstractComponent CreateRouteLabel(ColumnMapping<RPLinks> mapping, RPLinks data, float width)
        {
            Alignment align = new Alignment(96);
            
            Font ft = FontManager.Instance.GetFont(rpPageInfo.TableFont.Name, rpPageInfo.TableFont.Size + 2, FontStyle.Bold);
            
            AbstractLabel label;
            if (data.IsGoing)
            {
                label = CreateLabel(GetMappingValue(data, mapping.PropertyName), ft,
                                        rpPageInfo.TableFontColor, GetDecoration(data), align);
            }
            else
            {
                label = CreateLabel("", FontStyle.Bold, LineDecorations.Infinity, align);
            }

            // Only the route label's width is checked against the cell width here.
            if(label.Width > width)
            {
                this.ingombro = true;
            }

            return label;
        }

        /// <summary>
        /// Stacks two labels: the bold station name with the row's decoration, then the regular
        /// time below it. The group height is the sum of both heights wrapped to the cell width.
        /// </summary>
        private AbstractComponent CreateStationLabel(ColumnMapping<RPLinks> mapping, RPLinks data, float width)
        {
            Alignment align = new Alignment(2);
            Font stFont = FontManager.Instance.GetFont(rpPageInfo.TableFont, FontStyle.Regular);

            AbstractGroup grp = new AbstractGroup();

            AbstractLabel lbl;
            lbl = CreateLabel(GetMappingValue(data, mapping.MultiPopertyName[0]),
                                    FontStyle.Bold, GetDecoration(data), align);
            grp.Add(lbl);
            grp.Height = grp.Height + lbl.CalculateHeightForWidth(width);

            lbl = CreateLabel(GetMappingValue(data, mapping.MultiPopertyName[1]),
                            FontStyle.Regular, LineDecorations.Infinity, align);
            // Places the time label directly under the previous child by using that child's Y plus
            // its Height.
            lbl.Location = new PointF(0, grp.Children[grp.Children.Count - 1].Location.Y + grp.Children[grp.Children.Count - 1].Height);
            grp.Add(lbl);
            grp.Height = grp.Height + lbl.CalculateHeightForWidth(width);


            if (grp.Children[0].Width > width || grp.Children[1].Width > width)
            {
                this.ingombro = true;
            }

            return grp;
        }

        /// <summary>
        /// Unlike the other builders, this one does not compare the label width with the cell, so a
        /// train number never sets ingombro.
        /// </summary>
        private AbstractComponent CreateTrainNumberLabel(ColumnMapping<RPLinks> mapping, RPLinks data, float width)
        {
            Alignment align = new Alignment(2);
            return CreateLabel(GetMappingValue(data, mapping.PropertyName), FontStyle.Bold, GetDecoration(data), align);
        }

        /// <summary>
        /// Builds four labels. Services uses CommercialServicesFont at size 2.4 bold. Periodicity
        /// goes below it. The caption "Carico consentito:" goes below that, and Terminal sits to
        /// the right of the caption on the same row.
        /// </summary>
        private AbstractComponent CreateDescriptionLabel(ColumnMapping<RPLinks> mapping, RPLinks data, float width)
        {
            Alignment align = new Alignment(2);
            Font stFont = FontManager.Instance.GetFont(rpPageInfo.TableFont, FontStyle.Bold);						

            AbstractLabel lbl;
            AbstractGroup grp = new AbstractGroup();

            lbl = CreateLabel(data.Services, FontManager.Instance.GetFont(Session.Instance.CommercialServicesFont, 2.4f, FontStyle.Bold), rpPageInfo.TableFontColor, GetDecoration(data), align);
            
            // Services and Periodicity are sized to the full cell width; the caption is not sized
            // explicitly.
            lbl.CalculateSize(width, -1);
            grp.Add(lbl);

            lbl = CreateLabel(data.Periodicity, FontStyle.Regular, LineDecorations.Infinity, align);
            lbl.Location = new PointF(0, grp.Children[0].Location.Y + grp.Children[0].Height);
            lbl.CalculateSize(width, -1);
            grp.Add(lbl);

            lbl = CreateLabel("Carico consentito:", FontStyle.Bold, LineDecorations.Infinity, align);
            lbl.Location = new PointF(0, grp.Children[grp.Children.Count - 1].Location.Y + grp.Children[grp.Children.Count - 1].Height);
            grp.Add(lbl);

            lbl = CreateLabel(data.Terminal, FontStyle.Regular, LineDecorations.Infinity, align);			
            // At this point the last child is the caption and the one before it is Periodicity. So
            // Terminal starts 5 units after the caption's width, at the bottom of Periodicity,
            // which is the caption's own Y.
            lbl.Location = new PointF(grp.Children[grp.Children.Count - 1].Width + 5, grp.Children[grp.Children.Count - 2].Location.Y + grp.Children[grp.Children.Count - 2].Height);            
            // Terminal gets the width left after the caption and the 5-unit gap. For example,
            // width 80 with a 30-wide caption leaves 45.
            lbl.CalculateSize(width- grp.Children[grp.Children.Count - 1].Width - 5, -1);
            grp.Add(lbl);

            // The caption and Terminal share one row, so their widths are checked together against
            // the cell width.
            if (grp.Children[0].Width > width
                || grp.Children[1].Width > width
                || (grp.Children[2].Width + grp.Children[3].Width) > width)
            {
                this.ingombro = true;
            }

            // The caption row's height is counted through Terminal's height rather than the
            // caption's, plus 1 unit of spacing.
            grp.Height = grp.Children[0].Height + grp.Children[1].Height + grp.Children[3].Height+1;
            return grp;
        }
    }
}
