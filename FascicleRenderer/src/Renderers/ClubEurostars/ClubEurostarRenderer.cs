/*
 * Lays out a page of club entries in columns by trial. Render asks RenderColumns to build the
 * whole page with a growing column count, starting from the template's "cols" value, until the
 * clubs fit in the columns asked for or the limit of three is reached. RenderColumns stacks each
 * club's locality and wrapped description lines down a column. When an entry would pass the column
 * height, it spreads the finished column over its height and starts a new column, and at the end
 * it adds the bottom band and the editorial page. The page title and image are blanked on
 * _pageInfo once drawn, so Render restores the image before each try and keeps the title in a
 * field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using RendererLib.Renderers;
using RendererLib.Renderers.Utils;
using RendererLib.Utils;
using RendererLib.Template;
using RendererLib.TableMapping;

namespace FascicleRenderer.Renderers.ClubEurostars
{
    public class ClubEurostarRenderer : AbstractRenderer<FascicleRenderer>
    {
        /// <summary>
        /// Numero massimo di colonne di una pagina di club eurostar
        /// </summary>
        private const int MAX_PAGE_COLUMNS = 3;

        /// <summary>
        /// Clubs to lay out, in list order; RenderColumns reads them by index and never changes the
        /// list.
        /// </summary>
        private List<ClubEurostar> _clubs;
        /// <summary>
        /// Cast from the EditorialPageInfo given to the constructor, so a page info of any other
        /// type fails there with an InvalidCastException; its Title and PageImage are cleared
        /// during rendering.
        /// </summary>
        protected ClubEurostarPageInfo _pageInfo;

        /// <summary>
        /// Set by RenderColumns the first time a locality or description line is found too wide or
        /// too tall for its column; once set it stays set, so tipoIngombro keeps the kind of that
        /// first overflow.
        /// </summary>
        public Boolean ingombro;
        /// <summary>
        /// Keeps the oversized-title warning to a single showing per renderer instance, across all
        /// column attempts and later Render calls.
        /// </summary>
        public Boolean bTitle;
        /// <summary>
        /// Same single-showing guard, for the notice that the clubs needed more than
        /// MAX_PAGE_COLUMNS columns.
        /// </summary>
        public Boolean bPagina;
        /// <summary>
        /// '-' for none, 'L' when a locality label overflowed first, 'D' when a description line
        /// did.
        /// </summary>
        public Char tipoIngombro = '-';

        /// <summary>
        /// Title copied from the page info at the start of Render, because RenderColumns blanks
        /// _pageInfo.Title after drawing it and every retry needs it again.
        /// </summary>
        private String title = "";

        public ClubEurostarRenderer(FascicleRenderer fascicleRenderer, List<ClubEurostar> clubs, EditorialPageInfo pageInfo): base(fascicleRenderer)
        {
            _clubs = clubs;
            _pageInfo = (ClubEurostarPageInfo)pageInfo;
            ingombro = false;
            tipoIngombro = '-';
        }

        ~ClubEurostarRenderer()
        {
            _clubs = null;
        }

        public void Render(uint startPage)
        {
            int numCols = 1;

            // Read only to find the starting column count; RenderColumns fetches the same template
            // again for its own measurements.
            List<TemplateObject> templates = FascicleRenderer.TemplatePageRepository.GetTemplate("clubs", _pageInfo.IsLeftPage);
            TemplateObject columnsTemplate = TemplateObject.FindByType(templates, TemplateObject.ObjectType.COLUMNS); 

            // Without a "cols" attribute the attempts start from one column.
            if (columnsTemplate.ExistExtendedAttribute("cols")) {
                numCols= (int)columnsTemplate.EvalExtendedAttributes(templates, "cols");
            }

            title = _pageInfo.Title;

            // Inserisco il numero colonne della pagina di default, poi in tentativi incrementali per pagina fino al TOT di columns della pagina
            int pageColumns = 0;
            // Saved because the first club of each attempt sets PageImage to null after drawing it
            // on AV fascicles.
            var pageImage = _pageInfo.PageImage;
            // With no clubs nothing at all is added to the component list, not even the band or
            // the editorial page.
            if (_clubs.Count != 0)
            {
                try
                {
                    // Each pass rebuilds the page from scratch with c columns, each narrower as c
                    // grows. Example: template cols 1 and clubs needing two columns return 2, so a
                    // second pass runs with c = 2, and if that fits in 2 the loop stops; if three
                    // columns still overflow, the components of that last pass are kept.
                    for (int c = numCols; c <= MAX_PAGE_COLUMNS; ++c)
                    {
                        // Drops the previous attempt's components so only the last attempt is
                        // drawn.
                        ComponentList.Clear();
                        _pageInfo.PageImage = pageImage;
                        // Creo realmente le colonne
                        pageColumns = RenderColumns(c, startPage);

                        // Verifica della riuscita nella generazione della pagina
                        if (pageColumns <= c)
                            break;
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Builds one complete attempt and returns how many columns the clubs actually occupied,
        /// which can exceed cols when the entries don't fit; Render compares that count against
        /// cols.
        /// </summary>
        private int RenderColumns(int cols, uint startPage)
        {
            List<TemplateObject> templates = FascicleRenderer.TemplatePageRepository.GetTemplate("clubs", _pageInfo.IsLeftPage);
            TemplateObject columnsTemplate = TemplateObject.FindByType(templates, TemplateObject.ObjectType.COLUMNS);

            // colonne poste a 2,5 tra loro
            float PaddingColumn = cols > 1 ? 2.5F : 0F;
            // Example: a max-width of 180 with three columns gives 60 - 2.5 = 57.5 per column,
            // while one column gets no padding; the horizontal step between columns is this width
            // plus 5.
            float _columnWidth = (columnsTemplate.EvalExtendedAttributes(templates, "max-width") / cols) - PaddingColumn;
            float _columnHeight = columnsTemplate.EvalExtendedAttributes(templates, "max-height") ; 

            // Vertical offset of this page inside the fascicle, applied once to the whole renderer
            // through Location at the end.
            float translate = startPage * FascicleRenderer.Fascicolo.Height;

            // può essere 0 (se title/immagine) o quella di default
            float _initialPositionY = columnsTemplate.EvaluateY(templates);

            float curX = columnsTemplate.EvaluateX(templates);
            float curY = _initialPositionY;
            // Set to the height of the title or image block drawn with the first club; a club
            // moved to a new column has its locality placed this far down inside its group.
            float maxY = 0;

            int curColumnNumber = 1; // Start from 1

            // One group per column; a new one is appended each time a club overflows the current
            // column.
            List<AbstractGroup> tableGroup = new List<AbstractGroup>();
            tableGroup.Add( new AbstractGroup() );

            for (int i = 0; i < _clubs.Count; ++i)
            {
                ClubEurostar club = _clubs[i];
                AbstractGroup g = new AbstractGroup();
                // Top of the locality label inside the club's group: 0 normally, or just below the
                // title or image for the first club.
                float localitiesEndY = 0;
                // Only the first club's group carries the page header: the image for AV fascicles,
                // otherwise the title label.
                if (i == 0) {
                    if (FascicleRenderer.Fascicolo.IsAVType )
                    {
                        TemplateObject immagine = TemplateObject.FindById(templates, "ImageClubEurostar");;

                        // The image sits at the group's origin at the size of the template object
                        // ImageClubEurostar, and the locality starts 2 units below it.
                        if (_pageInfo.PageImage != null)
                        {
                            AbstractImage cImg = new AbstractImage(_pageInfo.PageImage);
                            cImg.NewSize = new SizeF(immagine.Width, immagine.Height);
                            cImg.Location = new PointF(0, 0);
                            localitiesEndY = cImg.Y + cImg.NewSize.Value.Height + 2;
                            g.Add(cImg);
                            _pageInfo.PageImage = null;
                        }
                        maxY = localitiesEndY;
                    } else {
                        AbstractLabel lTitle = new AbstractLabel(title, new FontStyleInfo(_pageInfo.TitleFont));
                        lTitle.FontStyle.ForegroundColor = _pageInfo.TitleColor;
                        lTitle.Size = TextUtils.MeasureString(lTitle.Font, lTitle.Text);
                        lTitle.Location = new PointF(0, 0);
                        localitiesEndY = lTitle.Y + lTitle.Height + 2;
                        g.Add(lTitle);
                        maxY = localitiesEndY;
                    
                        // Check sforamento label
                        
                        if ( ((lTitle.Width + curX > FascicleRenderer.Fascicolo.Width) )&& (!bTitle )){
                            // Shown when the title, measured from the column start, is wider than
                            // the page; bTitle keeps it to once.
                            bTitle = true;
                            MessageBox.Show("Attenzione il Font utilizzato per il TITOLO è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // Blanked so the title isn't drawn again from this page info; the field
                        // title still holds it for the next attempt.
                        _pageInfo.Title = string.Empty;

                    }
                }
                



                // Localities <CE>
                AbstractLabel lableClubLocallity = new AbstractLabel(club.Locality, new FontStyleInfo(_pageInfo.LocalityFont));
                lableClubLocallity.FontStyle.ForegroundColor = _pageInfo.LocalityFontColor;
                lableClubLocallity.Size = TextUtils.MeasureString(lableClubLocallity.Font, lableClubLocallity.Text);

                // Allows 5 units beyond the column width before the locality counts as
                // overflowing.
                if ((lableClubLocallity.Width > _columnWidth + 5) && (!ingombro))
                {
                    ingombro = true;
                    tipoIngombro = 'L';
                }

                lableClubLocallity.Location = new PointF(0, localitiesEndY);
                // Bottom of the locality in page coordinates, used below to decide whether the
                // club must move to a new column.
                float groupHeight = curY + lableClubLocallity.Location.Y + lableClubLocallity.Height;
                float descriptionEndY = 0;

                AbstractGroup gg = new AbstractGroup ();

                // The description is split and wrapped into lines that fit the column width, and
                // each line becomes its own label in gg.
                List<String> description = TextUtils.CalculateTextLines(club.SplitDescriptionLines(), _pageInfo.DescriptionFont, _columnWidth, club.getIOCode());

                int nonEmptyLines = 0;
                for (int r = 0; r < description.Count; r++)
                {
                    AbstractLabel lableClubDescriptionred = new AbstractLabel(description[r], new FontStyleInfo(_pageInfo.DescriptionFont));
                    lableClubDescriptionred.FontStyle.ForegroundColor = _pageInfo.DescriptionFontColor;
                    lableClubDescriptionred.Size = TextUtils.MeasureString(_pageInfo.DescriptionFont, description[r]);
                    
                    // Empty lines still take space, but only non-empty ones count toward the
                    // height check below.
                    if (lableClubDescriptionred.Text != "") 
                        nonEmptyLines++;

                    // Check sforamento label
                    if ((lableClubDescriptionred.Width > _columnWidth + 5) || (lableClubDescriptionred.Height * nonEmptyLines + lableClubDescriptionred.Y > _columnHeight))
                    {
                        // Only the first overflow is recorded, so an 'L' from a locality is never
                        // overwritten by 'D'.
                        if (!ingombro)
                        {
                            ingombro = true;
                            tipoIngombro = 'D';
                        } 
                    }

                    // Lines are stacked 0.1 apart, the first one just under the locality label.
                    float ddd = r == 0 ?
                   lableClubLocallity.Y + lableClubLocallity.Height + 0.1f:
                   gg.Items[r-1].Y + gg.Items[r-1].Height + 0.1f;

                    lableClubDescriptionred.Location = new PointF(lableClubLocallity.X, ddd);
                    // Tracks the bottom of the last description line, relative to the club's
                    // group.
                    descriptionEndY =  lableClubDescriptionred.Location.Y + lableClubDescriptionred.Height;
                    gg.Add(lableClubDescriptionred);

                    
                }

                // === Controllo se questo elemento ha sforato
                if (groupHeight > _columnHeight || descriptionEndY + curY > _columnHeight)
                {
                    // The finished column is spread over its height before a new column opens;
                    // this club then becomes the first entry of the new column, at the initial Y
                    // and shifted right by the column width plus 5.
                    VerticalSpreadGroup(tableGroup[curColumnNumber-1], curY, _columnHeight);
                    tableGroup.Add (new AbstractGroup());
                    curColumnNumber++;
                    curX += _columnWidth + 5;
                    curY = _initialPositionY;
                    // Moves the locality down by the first club's header height, so entries at the
                    // top of later columns line up with the first column's first locality.
                    lableClubLocallity.Location = new PointF(0, maxY);

                    // Relays the description lines under the moved locality, with 0.5 between
                    // lines after the first.
                    for (int j = 0; j < gg.Items.Count; j++)
                    {
                        float ddd = j == 0 ?
                       lableClubLocallity.Y + lableClubLocallity.Height + 0.1f :
                       gg.Items[j - 1].Y + gg.Items[j - 1].Height + 0.5f;

                        gg.Items[j].Location = new PointF(0, ddd);
                    }
                }


                // ----------- Aggiungo il gruppo contenente la stringa --
                g.Add(lableClubLocallity);
                gg.RecalculateSize();
                g.Add (gg);
                // The group takes the current column position, and its children keep coordinates
                // relative to it.
                g.Location = new PointF(curX, curY);
                tableGroup[curColumnNumber - 1].Add(g);
                // The next club starts 1 unit below the bottom of the description block, which is
                // the group's last item.
                curY = g.Y + g.Items[g.Items.Count-1].Y + g.Items[g.Items.Count - 1].Height +1;
                // -------------------------------------------
            }

            // More column groups than the page allows means some clubs fall outside it; the notice
            // appears once per renderer instance.
            if ((tableGroup.Count > MAX_PAGE_COLUMNS) && (!bPagina)) {
                bPagina = true;
                MessageBox.Show("Attenzione la pagina non contiene tutti i dati selzionati dall'utente!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Include all the group
            for (int i = 0; i < tableGroup.Count; i++)
                AddComponents(tableGroup[i].Items);




            // inserisce il rettangolo di abbondanza
            if (!FascicleRenderer.Fascicolo.IsAVType)
            {
                // For non-AV fascicles a 26-unit band runs along the bottom of the page from x =
                // 30 to the right edge, extended into the bleed area by AddAbundance.
                RectangleF rectangle = new RectangleF(
                        new PointF(30, FascicleRenderer.Fascicolo.Height - 26),
                        new SizeF(FascicleRenderer.Fascicolo.Width - 30, 26));

                AbstractComponent rect = RenderComponentUtils.CreateRectangleByPageInfo(
                                                    FascicleRenderer.Fascicolo,
                                                    _pageInfo,
                                                    rectangle,
                                                    _pageInfo.BandColor,
                                                    _pageInfo.BorderStyle,
                                                    FadeDirection.NONE);

                CrossHairUtils.AddAbundance(rect, 
                                            FascicleRenderer.Fascicolo.Size, 
                                            FascicleRenderer.Fascicolo.Abundance,
                                            FascicleRenderer.Fascicolo.AbundanceHorizontal);

                AddComponent(rect);
            }


            // inserisce pagine editoriali
            AddComponents(new AbstractComponent[] { FascicleRenderer.RenderEditorialPage(_pageInfo, "clubs") });

            // Shifts the whole page down by startPage page heights.
            Location = new PointF(0, translate);

            // Counted from 1, so it equals the number of column groups created.
            return curColumnNumber;
        }

        /// <summary>
        /// Pushes every entry but the first down so the column's free space is shared out evenly;
        /// maxWidth is used as the column height. Example: three entries, content ending at 200,
        /// height 260 gives a gap of 60 / 2 = 30, so the second entry moves 30 and the third 60.
        /// The last entry's bottom lands about 1 unit above the height, because curHeight includes
        /// the 1-unit step; with a single entry nothing moves.
        /// </summary>
        private AbstractGroup VerticalSpreadGroup(AbstractGroup group, float curHeight, float maxWidth)
        {
            float availableHeight = maxWidth - curHeight;
            float y = availableHeight / (group.Items.Count - 1);
            for (int i = 1; i < group.Items.Count; i++)
            {
                group.Items[i].Location = new PointF(group.Items[i].X, group.Items[i].Y + (y * i));
            }
            return group;
        }


        public List<ClubEurostar> Clubs
        {
            get { return _clubs; }
        }


    }
}
