/*
 * Builds the table of train time changes for a commercial service page. PrepareColumns appends
 * seven named columns with percentage widths. PrepareColumnMapping ties each of those names to a
 * record property and to a label factory. PrepareRows fills the table from _rpData, adding a
 * heading row whenever the time variation changes. The label factories pick the font, text and
 * alignment for each cell, and the heading rows get a larger bold label.
 */
using System.Collections.Generic;
using System.Drawing;

using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using Alignment = ReportFramework.Engine.Abstraction.Styles.Alignment;

using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;

using RendererLib.Renderers;
using RendererLib.TableMapping;
using ReportFramework.Engine.Abstraction.Utils;
using RendererLib.Renderers.Utils;
using ReportFramework.Engine.Abstraction.Layouts;



namespace FascicleRenderer.Renderers.CommercialServices
{

    public class RPTrainTimeChangeRenderer : CommercialServiceRenderer<RPTrainTimeChange>
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public RPTrainTimeChangeRenderer(FascicleRenderer fascicleRenderer, List<RPTrainTimeChange> rpData, EditorialPageInfo pageInfo) : base(fascicleRenderer, rpData, pageInfo, "commercialservice") { }

        /// <summary>
        /// A mapping finds its column by name, so each name here must match one appended in
        /// PrepareColumns. CATEGORY reads two properties in a fixed order, Symbol then FontClass,
        /// and CreateCategoryLabel reads them back by index.
        /// </summary>
        protected override void PrepareColumnMapping(AbstractTable table, out List<ColumnMapping<RPTrainTimeChange>> mappings)
        {
            mappings = new List<ColumnMapping<RPTrainTimeChange>>();
            mappings.Add(new ColumnMapping<RPTrainTimeChange>(table, "TRAINNUMBER", "TrainNumber", CreateCenterLabel));
            mappings.Add(new ColumnMapping<RPTrainTimeChange>(table, "CATEGORY", new string[]{"Symbol", "FontClass"}, CreateCategoryLabel));
            mappings.Add(new ColumnMapping<RPTrainTimeChange>(table, "ORIGIN", "Origin", CreateRegularLabel));
            mappings.Add(new ColumnMapping<RPTrainTimeChange>(table, "ORIGINTIME", "OriginTime", CreateCenterLabel));
            mappings.Add(new ColumnMapping<RPTrainTimeChange>(table, "DESTINATION", "Destination", CreateRegularLabel));
            mappings.Add(new ColumnMapping<RPTrainTimeChange>(table, "DESTINATIONTIME", "DestinationTime", CreateCenterLabel));
            mappings.Add(new ColumnMapping<RPTrainTimeChange>(table, "DAYS", "Days", CreateRegularLabel));
        }

        protected override void PrepareTable(RectangleF tableBox, int startPage, out AbstractTable table, bool addTitleSpace)
        {
            // The fixed header height is set after the base call, so it is the value left on the
            // table.
            base.PrepareTable(tableBox, startPage, out table, addTitleSpace);
            table.FixedHeaderHeight = 10;
        }

        protected override void PrepareColumns(AbstractTable table)
        {
            // Columns appear left to right in append order, so category comes first even though
            // train number is mapped first. The widths add up to 7+11+24+7+24+7+20 = 100. A "\n"
            // inside a header text splits that header over several lines.
            AbstractTableColumn catCol = table.AppendColumn("CATEGORY", "Categoria");
            catCol.PercentWidth = 7;

            AbstractTableColumn numCol = table.AppendColumn("TRAINNUMBER", "Treno");
            numCol.PercentWidth = 11;

            AbstractTableColumn fromCol = table.AppendColumn("ORIGIN", "Stazione di partenza");
            fromCol.PercentWidth = 24;

            AbstractTableColumn departureCol = table.AppendColumn("ORIGINTIME", "Ora di\n partenza");
            departureCol.PercentWidth = 7;

            AbstractTableColumn towardsCol = table.AppendColumn("DESTINATION", "Stazione di arrivo");
            towardsCol.PercentWidth = 24;

            AbstractTableColumn arrivalCol = table.AppendColumn("DESTINATIONTIME", "Ora di\n arrivo");
            arrivalCol.PercentWidth = 7;

            AbstractTableColumn daysCol = table.AppendColumn("DAYS", "Giorni interessati, riferiti\n alla partenza del treno\n dall'origine");
            daysCol.PercentWidth = 20;

            // Init column size
            table.CalculateColumnSize(table.Width);
        }

        /// <summary>
        /// Records are taken in _rpData order and grouped only when they sit next to each other. A
        /// heading row is added for the first record and whenever TimeVariation differs from the
        /// one before. Nothing is sorted here, so values A, A, B, A give three headings.
        /// </summary>
        protected override void PrepareRows(AbstractTable table, List<ColumnMapping<RPTrainTimeChange>> mappings)
        {
            RPTrainTimeChange lastKey = null;
            AbstractTableColumn categoryColumn = table.FindColumnByName("CATEGORY");
            foreach (RPTrainTimeChange change in _rpData)
            {
                if (lastKey == null || lastKey.TimeVariation != change.TimeVariation)
                {
                    // Add new fixed row
                    AbstractTableRow newKeyRow = table.AppendRow();
                    // The heading row has no alternate colour and no column lines. Its label
                    // starts in the category column and is expanded from there, and that column is
                    // forced to render.
                    newKeyRow.UseAlternateRowColor = false;
                    newKeyRow.ShowColumnLine = false;
                    newKeyRow.AddExpanded(categoryColumn, CreateTimeVariationLabel(change.TimeVariation));
                    newKeyRow.ForceRenderColumn(categoryColumn);
                }

                // Add values to the table
                AbstractTableRow newRow = table.AppendRow();

                foreach (ColumnMapping<RPTrainTimeChange> mapping in mappings)
                {
                    // Every mapping fills its own column of the same data row from the current
                    // record.
                    mapping.BindData(newRow, change);
                }

                // lastKey is kept only to compare the next record's TimeVariation.
                lastKey = change;
            }
        }

        private AbstractComponent CreateTimeVariationLabel(string text)
        {
            // Heading labels use the page's table font family at a fixed 3.4 bold size, left
            // aligned, with padding (2, 2, 0, 0).
            Font tableFont = FontManager.Instance.GetFont(rpPageInfo.TableFont.Name, 3.4f, FontStyle.Bold);
            AbstractLabel vrLabel = CreateLabel(text, tableFont, rpPageInfo.TableFontColor, LineDecorations.STANDARD, Alignment.AlignLeft());

            vrLabel.PaddingF = new PaddingF(2, 2, 0, 0);
            return vrLabel;
        }

        private AbstractComponent CreateCategoryLabel(ColumnMapping<RPTrainTimeChange> mapping, RPTrainTimeChange data, float width)
        {
            // Index 1 (FontClass) gives the font name at 2.4 bold and index 0 (Symbol) gives the
            // centred text; swapping the mapping order would swap these. The width argument is not
            // used.
            Font tableFont = FontManager.Instance.GetFont(GetMappingValue(data, mapping.MultiPopertyName[1]), 2.4f, FontStyle.Bold);
            return CreateLabel(GetMappingValue(data, mapping.MultiPopertyName[0]), tableFont, rpPageInfo.TableFontColor, LineDecorations.STANDARD, Alignment.AlignCenter());
        }

        private AbstractComponent CreateRegularLabel(ColumnMapping<RPTrainTimeChange> mapping, RPTrainTimeChange data, float width)
        {
            // The regular and centre factories differ only in alignment: left for stations and
            // days, centred for train number and times.
            return CreateLabel(GetMappingValue(data, mapping.PropertyName), FontStyle.Regular, LineDecorations.STANDARD, Alignment.AlignLeft());
        }

        private AbstractComponent CreateCenterLabel(ColumnMapping<RPTrainTimeChange> mapping, RPTrainTimeChange data, float width)
        {
            return CreateLabel(GetMappingValue(data, mapping.PropertyName), FontStyle.Regular, LineDecorations.STANDARD, Alignment.AlignCenter());
        }

    }
}
