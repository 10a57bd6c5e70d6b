/*
 * Lays out a list of entities as a table split over pages, inside the fillable box of a page
 * template. Render checks that a template exists for the page side and reads the box from it. It
 * then builds the title, the table, the column mappings, the columns and the rows in that order,
 * and sizes the table. The sized table is split into page-sized pieces, and each piece gets its
 * own group with the editorial page content, while only the first piece carries the title group.
 * Subclasses supply the column mappings and the columns, and may adjust rows after sizing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendererLib.TableMapping;
using Velberel.TrainTable.Model;
using RendererLib.Renderers.RTF;
using System.Windows.Forms;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction.Components;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Styles;
using Alignment = ReportFramework.Engine.Abstraction.Styles.Alignment;
using Velberel.TrainTable.Model.Context;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.RTF;
using ReportFramework.Engine.Abstraction.Layouts;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using RendererLib.Template;
using ReportFramework.Engine.Abstraction;


namespace FascicleRenderer.Renderers.CommercialServices
{
    public abstract class CommercialServiceRenderer<T> : RTFPageRenderer<FascicleRenderer> where T : Entity
    {
        protected RPPageInfo rpPageInfo;
        protected List<T> _rpData = new List<T>();
        protected string _templateItem;
        protected AbstractGroup _titleGroup;
        /// <summary>
        /// Set once the title-width warning has been shown, so that dialog appears at most once per
        /// instance; because it is public, a caller can also suppress it beforehand.
        /// </summary>
        public bool bTitle;
        public CommercialServiceRenderer(FascicleRenderer fascicleRenderer, List<T> rpData, EditorialPageInfo pageInfo, string templateItem)
            : base(fascicleRenderer, pageInfo)
        {

            this._rpData = rpData;
            this._templateItem = templateItem;
            // The cast throws InvalidCastException when pageInfo is not an RPPageInfo, and all
            // title, header, row and label styling reads from rpPageInfo.
            this.rpPageInfo = (RPPageInfo)pageInfo;
        }

        protected virtual bool ExistPage()
        {
            return FascicleRenderer.TemplatePageRepository.ExistPageTemplate(this._templateItem, this.pageInfo.IsLeftPage);
        }

        protected virtual RectangleF GetPageBounds()
        {
            List<TemplateObject> objects = this.FascicleRenderer.TemplatePageRepository.GetTemplate(this._templateItem, this.pageInfo.IsLeftPage);
            // The box is the template's FillableBox object for this page side, and its position
            // and max-width/max-height are evaluated against the other objects of the same
            // template.
            TemplateObject boxObject = TemplateObject.FindByType(objects, TemplateObject.ObjectType.FillableBox);

            float varWidth = boxObject.EvalExtendedAttributes(objects, "max-width");
            float varHeight = boxObject.EvalExtendedAttributes(objects, "max-height");
            float ProvaX = boxObject.EvaluateX(objects);
            float ProvaY = boxObject.EvaluateY(objects);

            return new RectangleF(ProvaX, ProvaY, varWidth, varHeight);
        }

        protected virtual void PrepareTitle(RectangleF pageBox)
        {

            // Replaces any earlier title group, so each call rebuilds title and subtitle from the
            // current rpPageInfo.
            _titleGroup = new AbstractGroup();


            AbstractLabel titleLabel = new AbstractLabel();

            titleLabel = new AbstractLabel(this.rpPageInfo.Title);
            titleLabel.FontStyle = new FontStyleInfo(this.rpPageInfo.TitleFont);
            titleLabel.FontStyle.ForegroundColor = this.rpPageInfo.TitleColor;
            titleLabel.Size = TextUtils.MeasureString(this.rpPageInfo.TitleFont, titleLabel.Text);
            titleLabel.Width = titleLabel.Width + 5;
            CenterInBox(titleLabel, pageBox, false, true);
            _titleGroup.Add(titleLabel);

            // The title width is compared with the whole fascicle page width, not with the box
            // width.
            if (titleLabel.Width > this.FascicleRenderer.Fascicolo.Width && !bTitle)
            {
                bTitle = true;
                MessageBox.Show("Attenzione il Font utilizzato per il TITOLO è troppo grande! \nPotrebbe esserci uno sforamento!", "",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }




            // The subtitle is RTF text laid out in a box of the page box's size, and only the
            // first calculated page is added to the title group.
            RTFRenderer renderer = new RTFRenderer(this.rpPageInfo.Text, new SizeF(pageBox.Width, pageBox.Height), pageInfo.EnableSpelling);
            renderer.Render(1);
            AbstractGroup subTitleLabel = renderer.CalculatePages(0)[0];
            // The exemption compares exact types, so only RPBringOnCarsRenderer itself skips the
            // overflow warning and a subclass of it does not.
            if (!this.GetType().Equals(typeof(RPBringOnCarsRenderer)) && renderer.Pages.Count > 1)
            {
                MessageBox.Show("Attenzione il Font utilizzato per il SOTTO-TITOLO è troppo grande! \nPotrebbe essere tagliato dopo la prima pagina o creare un malfunzionamento!", "",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }

            // The subtitle starts at the box's left edge, one unit below the title; for example, a
            // title at Y 20 with height 12 puts the subtitle at Y 33.
            subTitleLabel.Location = new PointF(pageBox.X, titleLabel.Y + titleLabel.Height + 1);
            _titleGroup.Add(subTitleLabel);

            // The group height is the sum of the two heights and leaves out the one-unit gap
            // between them.
            _titleGroup.Size = new SizeF(pageBox.Width, titleLabel.Height + subTitleLabel.Height);

        }

        protected virtual void PrepareTable(RectangleF tableBox, int startPage, out AbstractTable table, bool addTitleSpace)
        {
            table = new AbstractTable(tableBox.Y, tableBox.Height, this.FascicleRenderer.Fascicolo.Height);
            // PageStart stays 0 whatever startPage is, because Render applies the page offset
            // later by moving each split piece.
            table.PageStart = 0;
            // With title space, the table starts five units below the title group's height; for
            // example, box Y 50 and title height 40 give table Y 95. This reads _titleGroup, so
            // PrepareTitle must have run first.
            table.Location = new PointF(tableBox.X, tableBox.Y + (addTitleSpace ? this._titleGroup.Height + 5 : 0));
            table.Width = tableBox.Width;

            table.ShowColumnLine = true;

            table.HeaderBackColor = rpPageInfo.HeaderBackColor;
            table.HeaderFontStyle.ForegroundColor = rpPageInfo.HeaderFontColor;
            table.HeaderFontStyle.Font = rpPageInfo.HeaderFont;

            table.AlternateRowColor = rpPageInfo.AlternateRowColor;
            table.EvenBackColor = rpPageInfo.EvenRowColor;
            table.OddBackColor = rpPageInfo.OddRowColor;
        }

        protected abstract void PrepareColumnMapping(AbstractTable table, out List<ColumnMapping<T>> mappings);
        protected abstract void PrepareColumns(AbstractTable table);

        /// <summary>
        /// Appends one row per entity in _rpData order and lets each mapping fill its part of the
        /// row, so an empty list yields no data rows.
        /// </summary>
        protected virtual void PrepareRows(AbstractTable table, List<ColumnMapping<T>> mappings)
        {
            foreach (T data in this._rpData)
            {
                AbstractTableRow row = table.AppendRow();
                foreach (ColumnMapping<T> mapping in mappings)
                {
                    mapping.BindData(row, data);
                }
            }
        }

        /// <summary>
        /// Hook that does nothing by default; it runs after CalculateSize, so overrides see the
        /// computed sizes.
        /// </summary>
        protected virtual void AdjustRowsAfterCalculation(AbstractTable table)
        {
        }

        protected virtual AbstractTable RenderTable(int startPage, RectangleF tableBox)
        {

            AbstractTable table = null;
            List<ColumnMapping<T>> mappings = new List<ColumnMapping<T>>();

            // The title must exist before PrepareTable, which offsets the table by the title
            // height.
            PrepareTitle(tableBox);

            PrepareTable(tableBox, startPage, out table, true);

            PrepareColumnMapping(table, out mappings);

            PrepareColumns(table);


            PrepareRows(table, mappings);


            // Rows are bound before sizing, so the size accounts for every row against the
            // fascicle page size.
            table.CalculateSize(this.FascicleRenderer.Fascicolo.Size);
            AdjustRowsAfterCalculation(table);

            return table;

        }

        /// <summary>
        /// Same pipeline without PrepareTitle, so _titleGroup keeps whatever it held and the table
        /// sits at the box top.
        /// </summary>
        protected virtual AbstractTable RenderTableWithoutTitle(int startPage, RectangleF tableBox)
        {

            AbstractTable table = null;
            List<ColumnMapping<T>> mappings = new List<ColumnMapping<T>>();

            PrepareTable(tableBox, startPage, out table, false);

            PrepareColumnMapping(table, out mappings);

            PrepareColumns(table);


            PrepareRows(table, mappings);


            table.CalculateSize(this.FascicleRenderer.Fascicolo.Size);
            AdjustRowsAfterCalculation(table);

            return table;

        }

        public override void Render(uint startPage)
        {

            // Without a template for this side, no page is added and PageNumber is unchanged.
            if (!ExistPage())
            {
                return;
            }


            RectangleF pageBox = GetPageBounds();
            AbstractTable richTable = RenderTable((int)startPage, pageBox);
            if (richTable == null) return;
            List<AbstractTable> tables = richTable.SplitTableForPage(this.FascicleRenderer.Fascicolo.Size, pageBox.Location);
            for (int i = 0; i < tables.Count; i++)
            {
                // Each piece is shifted down by startPage page heights, while its group is placed
                // at (startPage + i) page heights; for example, startPage 2, height 800 and i 1
                // give a group Y of 2400.
                tables[i].Move(0, startPage * (this.FascicleRenderer.Fascicolo.Size.Height));
                this.pages.Add(new AbstractGroup());
                if (i == 0)
                {
                    this.pages[i].Add(_titleGroup);
                }
                this.pages[i].Add(tables[i]);
                // Every split page gets its own editorial template content, rendered before
                // PageNumber advances, so page i sees the number current at that iteration.
                this.pages[i].Add(FascicleRenderer.RenderEditorialPage(pageInfo, this._templateItem));
                this.pages[i].CalculateSize(this.FascicleRenderer.Fascicolo.Size);
                this.pages[i].Location = new PointF(0, (startPage + i) * this.FascicleRenderer.Fascicolo.Height);
                pageInfo.PageNumber++;
            }
        }

        protected string GetMappingValue(Entity data, string propertyName)
        {
            // A null property value becomes an empty string; any other value is converted with
            // ToString.
            object val = data.GetValue(propertyName);

            if (val != null)
            {
                return val.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        protected virtual AbstractLabel CreateLabel(string text, FontStyle ftStyle, LineDecorations decoration, Alignment align)
        {
            // Uses the table font family with the requested style from FontManager and the page's
            // table font colour.
            Font ft = FontManager.Instance.GetFont(rpPageInfo.TableFont, ftStyle);
            return CreateLabel(text, ft, rpPageInfo.TableFontColor, decoration, align);
        }

        protected virtual AbstractLabel CreateLabel(string text, System.Drawing.Font ft, System.Drawing.Color ftColor, LineDecorations decoration, Alignment align)
        {
            AbstractLabel label = new AbstractLabel(text);

            label.FontStyle = new FontStyleInfo(ft);
            label.FontStyle.ForegroundColor = ftColor;
            label.WordWrap = true;
            label.TextAlignment = align;
            label.LineDecorations = decoration;
            label.Border.Size = 0.1f;
            label.UseExactWidth = true;

            // With free row height, a fixed padding is applied. With a fixed height, the label
            // grows to at least FixedRowHeight and the extra space is split evenly; for example,
            // height 10 with a label of 6 gives vPadding 2. A label taller than the fixed height
            // keeps its height with zero vertical padding.
            if (!rpPageInfo.UseFixedRowHeight)
            {
                label.PaddingF = new PaddingF(0, 0.7f, 0, 0.3f);
            }
            else
            {
                float newHeight = Math.Max(rpPageInfo.FixedRowHeight, label.Height);
                float vPadding = (newHeight - label.Height) / 2;
                label.PaddingF = new PaddingF(vPadding, vPadding, 0, 0.3f);
                label.Height = newHeight;
            }

            return label;
        }
    }
}
