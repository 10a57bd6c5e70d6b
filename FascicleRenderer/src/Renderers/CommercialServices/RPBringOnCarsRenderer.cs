/*
 * Lays out rail-car service rows as two side-by-side tables on each fascicle page: rows of type
 * 'I' in the left half under an "INTERNAZIONALE" heading, and rows of type 'N' in the right half
 * under "NAZIONALE". Render splits the data, builds each table through the base class's
 * RenderTableWithoutTitle, and splits each table into pages. It then merges the pages so that page
 * i holds whichever tables still have a page i. The cell factories raise a shared overflow flag
 * whenever content is wider than its column, and AvvisaIngombroTabella reports and clears that
 * flag after each table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Windows.Forms;

using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.Abstraction.Styles;
using Alignment = ReportFramework.Engine.Abstraction.Styles.Alignment;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Components;
using Velberel.Utils;
using Velberel.Utils.Fonts;

using RendererLib;
using RendererLib.TableMapping;

using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Entities.CommercialServices;

namespace FascicleRenderer.Renderers.CommercialServices
{
	public class RPBringOnCarsRenderer : CommercialServiceRenderer<RPBringOnCars>
    {

        /// <summary>
        /// Gap taken off each half-page column; with a page 400 wide, each table gets 400 / 2 - 10
        /// = 190.
        /// </summary>
        private const float COLUMN_PADDING = 10F;

        /// <summary>
        /// Widest Origin and Destination text over all rows, both types, in the table font; these
        /// widths are used to place every cell in those columns.
        /// </summary>
        private float _maxOriginWidth;
        private float _maxDestinationWidth;

        /// <summary>
        /// Set when a header title is too wide for its column. Only this class can set it, and it
        /// is never cleared, so that warning appears at most once per renderer.
        /// </summary>
        private bool ingombroIntestazione;
        /// <summary>
        /// Set by the cell factories when content exceeds its column width; cleared by
        /// AvvisaIngombroTabella after it shows the warning.
        /// </summary>
        private bool ingombroTabella;

		public RPBringOnCarsRenderer(FascicleRenderer fascicleRenderer, List<RPBringOnCars> rpData, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, rpData, pageInfo, "commercialservice")
		{			
            // Enumerable.Max throws on an empty sequence, so with no rows both widths stay 0.
            if (rpData.Count > 0) {
                _maxOriginWidth = rpData.Max(x => TextUtils.MeasureString(rpPageInfo.TableFont, x.Origin).Width);
                _maxDestinationWidth = rpData.Max(x => TextUtils.MeasureString(rpPageInfo.TableFont, x.Destination).Width);
            }
		}

        protected override RectangleF GetPageBounds()
        {
            RectangleF defaultPageBounds = base.GetPageBounds();
            // Keeps the origin and height and halves the width, so each of the two tables fits in
            // one column.
            return new RectangleF(defaultPageBounds.X, defaultPageBounds.Y, defaultPageBounds.Width / 2 - COLUMN_PADDING, defaultPageBounds.Height);
        }

        protected override void PrepareColumnMapping(AbstractTable table, out List<ColumnMapping<RPBringOnCars>> mappings)
        {
            mappings = new List<ColumnMapping<RPBringOnCars>>();
            mappings.Add(new ColumnMapping<RPBringOnCars>(table, "ROUTE", "RouteString", CreateRouteLabel));
            mappings.Add(new ColumnMapping<RPBringOnCars>(table, "ORIGIN", "Origin", CreateOriginLabel));
            mappings.Add(new ColumnMapping<RPBringOnCars>(table, "LINK", "RouteType", CreateLinkLabel));
            mappings.Add(new ColumnMapping<RPBringOnCars>(table, "DESTINATION", "Destination", CreateDestinationLabel));

            // Shows the warning without clearing the flag; AvvisaIngombroTabella is the one that
            // resets it.
            if (ingombroTabella)
            {
                MessageBox.Show("Attenzione il Font utilizzato per la tabella è troppo grande! \nPotrebbe esserci uno sforamento nella tabella!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        protected override void PrepareTable(RectangleF tableBox, int startPage, out AbstractTable table, bool addTitleSpace)
        {
            base.PrepareTable(tableBox, startPage, out table, addTitleSpace);
            // Only the outer border is drawn; the body border is transparent and there are no
            // column lines.
            table.ShowColumnLine = false;

            table.Border.Position = 9; // all;
            table.Border.Size = 0.4F;
            table.HeaderMargin = 0.4F;
            table.BorderBody.Color = Color.Transparent;
        }

        protected override void PrepareColumns(AbstractTable table)
        {
            RPPageInfo pageInfo = ((RPPageInfo)base.pageInfo);
            Font headerFont = pageInfo.HeaderFont;
            string[] colTitles = new string[4];
            float[] columnWidths = new float[4];
            float[] percentWidths = new float[4];
            AbstractTableColumn col;

            // The four percentages (15, 35, 15, 35) add up to 100 of the table width.
            col = table.AppendColumn("ROUTE", "Itinerario");
            colTitles[0] = "Itinerario";
            col.PercentWidth = 15F;
            percentWidths[0] = col.PercentWidth;

            col = table.AppendColumn("ORIGIN", "");
            colTitles[1] = "";
            col.PercentWidth = 35F;
            percentWidths[1] = col.PercentWidth;

            col = table.AppendColumn("LINK", "Collegamento");
            colTitles[2] = "Collegamento";
            col.PercentWidth = 15F;
            percentWidths[2] = col.PercentWidth;

            col = table.AppendColumn("DESTINATION", "");
            colTitles[3] = "";
            col.PercentWidth = 35F;
            percentWidths[3] = col.PercentWidth;

            //Controllo intestazione size
            for (int i = 0; i < colTitles.Length; i++)
            {
                columnWidths[i] = TextUtils.MeasureStringWidth(headerFont, colTitles[i]);
                // For the header check, the Itinerario and Collegamento titles are tested against
                // 50%, their own 15% plus the 35% of the untitled column beside them. With a table
                // 190 wide, the limit is 95.
                if (i == 0 || i == 2) //Itinerario e Collegamento
                {
                    percentWidths[i] = percentWidths[i] + 35f;
                }
                if ((((table.Width * percentWidths[i]) / 100) < columnWidths[i]) && (!ingombroIntestazione))
                {
                    ingombroIntestazione = true;
                    MessageBox.Show("Attenzione il Font utilizzato per l'INTESTAZIONE è troppo grande! \nPotrebbe esserci uno sforamento o un disallineamento delle colonne!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // Turns the percentages into actual widths once every column has been appended.
            table.CalculateColumnSize(table.Width);
        }

        public override void Render(UInt32 startPage) {
            // Rows of any other type appear in neither table.
            List<RPBringOnCars> _rpDataInt = _rpData.Where(x => x.Type == 'I').ToList();
            List<RPBringOnCars> _rpDataNaz = _rpData.Where(x => x.Type == 'N').ToList();

            if (!ExistPage())
                return;

            RectangleF pageBounds = GetPageBounds();
            PrepareTitle(pageBounds);

            // Moves the tables below the title, with a 2-unit gap.
            pageBounds.Y += _titleGroup.Height + 2;

            //MESSAGEBOX Per Sottotitolo troppo grande
            if (pageBounds.Y > pageBounds.Height)
            {
                MessageBox.Show("Attenzione il SOTTO-TITOLO è molto grande. Potrebbe esserci uno sforamento o un malfunzionamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // After the warning, the tables start halfway down the page, so they still have
                // room.
                pageBounds.Y = pageBounds.Height / 2;
            }

            RectangleF boxInt = pageBounds;
            AbstractLabel labelSalARVInt = new AbstractLabel("INTERNAZIONALE");
            labelSalARVInt.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont("Arial", 4.2f, FontStyle.Bold));
            labelSalARVInt.Location = boxInt.Location;
            CenterInBox(labelSalARVInt, boxInt);
            _rpData = _rpDataInt;
            boxInt.Y += labelSalARVInt.Height + 1;
            AbstractTable tableInt = RenderTableWithoutTitle((int)startPage, boxInt);
            AvvisaIngombroTabella();
            // Splits the table at page-size boundaries, taking the page origin as the reference
            // point.
            List<AbstractTable> pagesTableInt = tableInt.SplitTableForPage(this.FascicleRenderer.Fascicolo.Size, pageBounds.Location);

            // The right column starts 20 past the left column's end. Example: X 0 and width 190
            // give X = 210.
            RectangleF boxNaz = new RectangleF(pageBounds.X + pageBounds.Width + 20, pageBounds.Y, pageBounds.Width, pageBounds.Height);
            AbstractLabel labelSalARVNaz = new AbstractLabel("NAZIONALE");
            labelSalARVNaz.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont("Arial", 4.2f, FontStyle.Bold));
            labelSalARVNaz.Location = boxNaz.Location;
            CenterInBox(labelSalARVNaz, boxNaz);
            _rpData = _rpDataNaz;            
            boxNaz.Y += labelSalARVNaz.Height + 1;
            AbstractTable tableNaz = RenderTableWithoutTitle((int)startPage, boxNaz);
            AvvisaIngombroTabella();
            List<AbstractTable> pagesTableNaz = tableNaz.SplitTableForPage(this.FascicleRenderer.Fascicolo.Size, pageBounds.Location);

            // the tables' rows stand at the page of the fascicle, as CommercialServiceRenderer.Render moves them
            pagesTableInt.ForEach(table => table.Move(0, startPage * this.FascicleRenderer.Fascicolo.Size.Height));
            pagesTableNaz.ForEach(table => table.Move(0, startPage * this.FascicleRenderer.Fascicolo.Size.Height));

            // Rebuilds the title from fresh, unshifted page bounds before it is placed on the
            // first page.
            PrepareTitle(GetPageBounds());
            // Example: 3 international pages and 1 national page give 3 pages. Page 0 carries the
            // title and both tables, and pages 1 and 2 carry only the international table.
            int totalPages = Math.Max(tableNaz.TotalPages, tableInt.TotalPages); 

            for(int i = 0; i < totalPages; i++) {
                this.pages.Add(new AbstractGroup());

                if(i == 0) {
                    pages[i].Add(this._titleGroup);
                }
                // Each heading is repeated on every page where its table continues.
                if(i < tableNaz.TotalPages)
                {                    
                    pages[i].Add(labelSalARVNaz);
                    pages[i].Add(pagesTableNaz[i]);
                }
                if (i < tableInt.TotalPages)
                {                   
                    pages[i].Add(labelSalARVInt);
                    pages[i].Add(pagesTableInt[i]);
                }              
                // Every page, including those holding a single table, gets the editorial page
                // elements.
                pages[i].Add(FascicleRenderer.RenderEditorialPage(base.pageInfo, "userpage"));
                // Each group is placed at its absolute vertical offset within the fascicle,
                // counting from startPage.
                pages[i].Location = new PointF(0, (startPage + i) * this.FascicleRenderer.Fascicolo.Height);

                // Advances the shared page counter once per page produced.
                this.pageInfo.PageNumber++;
            }        
        }

        /// <summary>
        /// Called after each table is built, so an overflow is reported once for each table that
        /// had one. Clearing the flag keeps one table's overflow from being reported again for the
        /// next.
        /// </summary>
        private void AvvisaIngombroTabella()
        {
            if (ingombroTabella)
            {
                ingombroTabella = false;
                MessageBox.Show("Attenzione il Font utilizzato per la tabella è troppo grande! \nPotrebbe esserci uno sforamento nella tabella!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Overload of the base CreateLabel. Only when the table has exactly one row, it rebuilds
        /// the label padding, adding 1 to one of the values.
        /// </summary>
        private AbstractLabel CreateLabel(string text, FontStyle ftStyle, LineDecorations decoration, Alignment align, int rowCount)
        {
            AbstractLabel label = CreateLabel(text, ftStyle, decoration, align);
            if(rowCount == 1) {
                label.PaddingF = new PaddingF(label.PaddingF.Bottom, label.PaddingF.Top + 1, label.PaddingF.Right, label.PaddingF.Left);
            }
            return label;
        }

        private AbstractComponent CreateRouteLabel(ColumnMapping<RPBringOnCars> mapping, RPBringOnCars data, float width)
        {
            Alignment al = new Alignment(Alignment.HAlignment.Right, Alignment.VAlignment.Middle);
            AbstractLabel lab = CreateLabel(GetMappingValue(data, mapping.PropertyName),
                FontStyle.Regular, LineDecorations.ShortGap, al, mapping.Table.RowCount);

            // Cell factories only flag the overflow; the label is returned unchanged and the
            // warning comes later.
            if (lab.Width > width)
            {
                ingombroTabella = true;
            }
            return lab;
        }

        private AbstractComponent CreateOriginLabel(ColumnMapping<RPBringOnCars> mapping, RPBringOnCars data, float width)
        {
            Alignment al = new Alignment(Alignment.HAlignment.Right, Alignment.VAlignment.Top);
            AbstractLabel lab = CreateLabel(GetMappingValue(data, mapping.PropertyName),
                FontStyle.Regular, LineDecorations.ShortGap, al, mapping.Table.RowCount);

            // Every origin cell is shifted by the same amount, column width minus the widest
            // origin, minus 2. Example: width 70 and widest 50 give a shift of 18, so the texts
            // are positioned relative to the widest one.
            lab.Location = new PointF(lab.X + (width - _maxOriginWidth) - 2, lab.Y);

            AbstractGroup group = new AbstractGroup();
            // The group takes the label's size without the shift, so the overflow test below looks
            // at text width plus 1, not at the shifted position.
            group.Size = lab.Size;
            group.Add(lab);

            if (group.Width + 1 > width)
            {
                ingombroTabella = true;
            }

            return group;
        }

        private AbstractComponent CreateDestinationLabel(ColumnMapping<RPBringOnCars> mapping, RPBringOnCars data, float width)
        {
            Alignment al = new Alignment(Alignment.HAlignment.Right, Alignment.VAlignment.Top);
            AbstractLabel lab = CreateLabel(GetMappingValue(data, mapping.PropertyName),
                FontStyle.Regular, LineDecorations.ShortGap, al, mapping.Table.RowCount);

            // Same placement as the origin column, using the widest destination instead.
            lab.Location = new PointF(lab.X + (width - _maxDestinationWidth) - 2, lab.Y);

            AbstractGroup group = new AbstractGroup();
            group.Size = lab.Size;
            group.Add(lab);

            if (group.Width + 1 > width)
            {
                ingombroTabella = true;
            }

            return group;
        }

        private AbstractComponent CreateLinkLabel(ColumnMapping<RPBringOnCars> mapping, RPBringOnCars data, float width)
        {
            // Any value other than the three cases leaves the symbol empty, which gives a blank
            // cell.
            String simbolo = String.Empty;
            // The symbol font matches the table font size, so the symbol scales with the table
            // text.
            Font f = FontManager.Instance.GetFont("Wingdings 3", rpPageInfo.TableFont.Size, FontStyle.Bold);
            switch (GetMappingValue(data, mapping.PropertyName))
            {
                case "<-":
                    simbolo = ((char)0x21).ToString();
                    break;
                case "->":
                    simbolo = ((char)0x22).ToString();
                    break;
                case "<->":
                    simbolo = ((char)0x21).ToString() + ((char)0x22).ToString();
                    break;
                }
            // Uses the overload that takes an explicit font and colour, since this cell does not
            // use the table font.
            AbstractLabel lab = CreateLabel(simbolo.ToString(), f, rpPageInfo.TableFontColor, LineDecorations.ShortGap, new Alignment(Alignment.HAlignment.Right, Alignment.VAlignment.Middle));

            // Same single-row padding adjustment as the CreateLabel overload, repeated here
            // because that overload does not take a custom font.
            if (mapping.Table.RowCount == 1) {
                lab.PaddingF = new PaddingF(lab.PaddingF.Bottom, lab.PaddingF.Top + 1, lab.PaddingF.Right, lab.PaddingF.Left);
            }

            if (lab.Width > width)
            {
                ingombroTabella = true;
            }

            return lab;            
        }
    }
}
