/*
 * Lays out one locality row of a timetable table as labels and a line placed left to right along
 * x. Render first lets indentation move width from the locality column into the km column. The
 * width of the reversed-AP group then sets where the name starts, and the name and table-reference
 * widths set where the symbols start. All items are then added to this renderer and the name's
 * height is kept as the row height. The static methods measure text widths without building any
 * components.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using RendererLib.Renderers;
using RendererLib.Renderers.Interfaces;

#endregion

namespace FascicleRenderer.Renderers.Locality
{
    public class LocalityRenderer : AbstractRenderer<FascicleRenderer>, ILocalityRenderer
    {
        #region Constants

        /// <summary>
        /// Used only when a reversed locality is shown: the forward km label's right edge moves
        /// right by this amount and the reversed km label's right edge moves left by it.
        /// </summary>
        public const float ARROW_WIDTH = 1.0f;

        #endregion

        #region Fields

        protected TrenoLocalita locality;
        /// <summary>
        /// Stays zero until Render has run; after that it holds the locality name's height.
        /// </summary>
        protected float cellHeight;

        #endregion

        #region Constructors

        public LocalityRenderer(FascicleRenderer fascicleRenderer, TrenoLocalita locality)
            : base(fascicleRenderer)
        {
            this.locality = locality;
        }

        ~LocalityRenderer()
        {
            // Only clears the reference; no other cleanup happens here.
            locality = null;
        }

        #endregion

        #region IRenderer Members


        public static SizeF CalculateDestinazioneProvenienza(TrenoLocalita locality)
        {
            // Measures the fixed word "Destinazione" in the locality font; the locality's own name
            // plays no part.
            SizeF s = TextUtils.MeasureString(locality.LocalityFont, "Destinazione");

            return s;
        }

        /// <summary>
        /// Width is the name width plus indentation times an "M" width, the table reference, the
        /// printable symbols and the AP symbol; height comes from the name alone. Example: name 20,
        /// indentation 2, "M" 3, nothing else gives width 26.
        /// </summary>
        public static SizeF CalculateSize(Fascicolo fascicle, TrenoLocalita locality)
        {
            SizeF size = TextUtils.MeasureString(locality.LocalityFont, locality.Name);
            // Calcolo il carattere indentazione come un carattere normale
            if (locality.Indentation > 0)
            {
                float width = TextUtils.MeasureStringWidth(locality.LocalityFont, "M");
                size.Width += locality.Indentation*width;
            }

            if ( ! string.IsNullOrEmpty(locality.TableRef))
            {
                size.Width += TextUtils.MeasureStringWidth(locality.TableRefFont, locality.TableRef);
            }

            if (fascicle.ShowLocalitySymbols)
            {
                List<Simbolo> localitySymbolsCanPrint = null;
                // A non-empty fascicle symbol list acts as a filter, so only locality symbols
                // matching it by SimboloComparer count; otherwise the locality's own list is the
                // filter.
                if (fascicle.LocalitySymbols.Count>0)
                {
                    localitySymbolsCanPrint = fascicle.LocalitySymbols;
                }
                else
                {
                    localitySymbolsCanPrint = locality.Symbols;
                }

                // Iterates the locality's symbols, so their order and any repeats are measured as
                // they appear.
                locality.Symbols.ForEach(
                    delegate(Simbolo simbolo)
                    {
                        if (localitySymbolsCanPrint.Contains(simbolo, new Simbolo.SimboloComparer()))
                        {
                            size.Width += TextUtils.MeasureStringWidth(simbolo.Font, simbolo.Symbol);
                        }
                    });
            }

            if ( ! locality.ApSymbol.IsNull())
            {
                size.Width += TextUtils.MeasureStringWidth(locality.ApSymbol.Font, locality.ApSymbol.Symbol);
            }

            return size;
        }

        #endregion

        public virtual void Render(Quadro table, float kmWidth, float localityWidth, TrenoLocalita reversedLocality, float rKmWidth)
        {
            // Must run first, because every later step reads the adjusted kmWidth and
            // localityWidth.
            SetIndentation(ref kmWidth, ref localityWidth, reversedLocality);

            // Its width is at least 0.1 even without a reversed locality, and it sets where the
            // name starts.
            AbstractGroup revApLabel = RenderReversedApSymbol(reversedLocality, rKmWidth);
            AbstractComponent localityName = RenderLocalityName(kmWidth, rKmWidth, revApLabel.Width);
            AbstractGroup kmCell = RenderKmCell(table, reversedLocality, localityWidth, localityName.Height, kmWidth, rKmWidth);

            // This is the name's right edge, because the name was placed at kmWidth + rKmWidth +
            // revApLabel.Width.
            float currentX = kmWidth + rKmWidth + revApLabel.Width + localityName.Width;

            AbstractGroup tableReference = RenderTableReferences(currentX);

            currentX = currentX + tableReference.Width;

            AbstractGroup symbols = RenderSymbols(table, currentX);

            currentX = currentX + symbols.Width;

            AbstractGroup apLabel = RenderApSymbol(reversedLocality, localityWidth, localityName.Height, kmWidth, rKmWidth);

            // Only the groups' items are added; the group sizes serve just to place the following
            // pieces.
            AddComponents(revApLabel.Items);
            AddComponent(localityName);
            AddComponents(kmCell.Items);
            AddComponents(tableReference.Items);
            AddComponents(symbols.Items);
            AddComponents(apLabel.Items);
            
            cellHeight = localityName.Height;
        }

        public float CellHeight
        {
            get { return cellHeight; }
        }

        /// <summary>
        /// Applies only when there is no reversed locality. It moves indentation × half an "M"
        /// width from the locality column to the km column, keeping their sum. Example: indentation
        /// 2, "M" 4 gives 4, so kmWidth 10→14 and localityWidth 50→46. The km label, the border and
        /// the name shift right, while the AP symbol's right edge stays put.
        /// </summary>
        protected virtual void SetIndentation(ref float kmWidth, ref float localityWidth,
                                              TrenoLocalita reversedLocality)
        {
            if (locality.Indentation > 0 && reversedLocality == null)
            {
                float width = TextUtils.MeasureStringWidth(locality.LocalityFont, "M");
                float indentation = locality.Indentation*(width/2);
                localityWidth = localityWidth - indentation;
                kmWidth = kmWidth + indentation; 
            }
        }

        protected virtual AbstractGroup RenderApSymbol(TrenoLocalita reversedLocality, float localityWidth,
                                                    float localityHeight, float kmWidth, float rKmWidth)
        {
            AbstractGroup group = new AbstractGroup();
            
            // With a reversed locality, that locality's AP symbol goes on the right; the own one
            // is drawn by RenderReversedApSymbol.
            TrenoLocalita locToRender = reversedLocality != null ? reversedLocality : locality;
            if (!locToRender.ApSymbol.IsNull())
            {
                AbstractLabel apLabel = new AbstractLabel(locToRender.ApSymbol.Symbol);
                apLabel.Name = "ApSymbol";
                apLabel.FontStyle = new FontStyleInfo(locToRender.ApSymbol.Font);
                apLabel.FontStyle.ForegroundColor = locToRender.ApSymbol.FontColor;
                // Right-aligns the label 0.1 past the end of the locality column. Example: kmWidth
                // 10, localityWidth 50, label 3 gives x 57.1. With a reversed locality and
                // rKmWidth 8, x becomes 48.5.
                float x = kmWidth + localityWidth + 0.1f - apLabel.Width;

                if (reversedLocality != null)
                {
                    x -= rKmWidth + 0.1f + 0.5f;
                }

                apLabel.Location = new PointF(x, 0);
                group.Add(apLabel);
                
                group.Size = apLabel.Size;
            }

            // With no AP symbol, the group comes back with nothing added to it.
            return group;
        }

        protected virtual AbstractGroup RenderReversedApSymbol(TrenoLocalita reversedLocality, float rKmWidth)
        {
            AbstractGroup apLabel = new AbstractGroup();
            // Without a reversed locality the group is only this 0.1 gap before the name.
            float width = 0.1f;
           
            if (reversedLocality != null)
            {
                width++;

                // When the own locality has no AP symbol, an "M" width in the reversed locality's
                // font is reserved, so the name starts at the same offset either way.
                if (locality.ApSymbol.IsNull())
                {
                    width += TextUtils.MeasureStringWidth(reversedLocality.LocalityFont, "M");
                }
                else
                {
                    AbstractLabel label = new AbstractLabel(locality.ApSymbol.Symbol);
                    label.FontStyle = new FontStyleInfo(locality.ApSymbol.Font);
                    label.FontStyle.ForegroundColor = locality.ApSymbol.FontColor;
                    // Placed at rKmWidth + 1.1, which does not include kmWidth.
                    label.Location = new PointF(rKmWidth + width, 0);
                    apLabel.Add(label);
                    width += label.Width;
                }
            }

            // Only the width matters to callers; the height is left at 0.
            apLabel.Size = new SizeF(width, 0);

            return apLabel;
        }

        protected virtual AbstractGroup RenderSymbols(Quadro table, float startX)
        {
            AbstractGroup group = new AbstractGroup();

            // This switch comes from the table, while CalculateSize reads the fascicle's. The
            // filter is the same as there, with the fascicle reached through the renderer.
            if (table.ShowLocalitySymbols)
            {
                List<Simbolo> localitySymbolsCanPrint = null;
                if (base.FascicleRenderer.Fascicolo.LocalitySymbols.Count > 0)
                {
                    localitySymbolsCanPrint = base.FascicleRenderer.Fascicolo.LocalitySymbols;
                }
                else
                {
                    localitySymbolsCanPrint = locality.Symbols;
                }
                locality.Symbols.ForEach(
                    delegate(Simbolo simbolo)
                        {
                            if (localitySymbolsCanPrint.Contains(simbolo, new Simbolo.SimboloComparer()))
                            {
                                AbstractLabel label = new AbstractLabel(simbolo.Symbol);
                                label.Name = string.Format("Symbol{0}", simbolo.Symbol);
                                label.FontStyle = new FontStyleInfo(simbolo.Font);
                                // Uses the locality's font colour, not a colour carried by the
                                // symbol.
                                label.FontStyle.ForegroundColor = locality.LocalityFontColor;
                                label.Location = new PointF(startX, 0);
                                group.Add(label);

                                // The group grows by each label's width and keeps the tallest
                                // height, while startX advances so the labels sit side by side.
                                group.Size = new SizeF(group.Width + label.Width, Math.Max(group.Height, label.Height));

                                startX += label.Width;
                            } 
                        }
                        );
            }

            return group;
        }

        protected virtual AbstractGroup RenderTableReferences(float startX)
        {
            AbstractGroup group = new AbstractGroup();

            if (!string.IsNullOrEmpty(locality.TableRef))
            {
                AbstractLabel label = new AbstractLabel(locality.TableRef);
                label.FontStyle = new FontStyleInfo(locality.TableRefFont);
                label.FontStyle.ForegroundColor = locality.TableRefFontColor;
                label.Location = new PointF(startX, 0);
                group.Add(label);

                // With no table reference the group gets no label, and the symbols start right
                // after the name.
                group.Size = new SizeF(label.Width, label.Height);
            }
            
            return group;
        }

        protected virtual AbstractGroup RenderKmCell(Quadro table, TrenoLocalita reversedLocality, float localityWidth,
                                                 float localityHeight, float kmWidth, float rKmWidth)
        {
            AbstractGroup kmCell = new AbstractGroup();

            // The labels need both the table's km switch and the locality's own flag. The border
            // needs only the table switch.
            if (table.ShowKm)
            {
                if (locality.KmVisible)
                {
                    AbstractLabel kmLabel = new AbstractLabel(locality.Km);
                    kmLabel.Name = "KmLabel";
                    kmLabel.FontStyle = new FontStyleInfo(locality.KmFont);
                    kmLabel.FontStyle.ForegroundColor = table.KmFontColor;
                    float x = rKmWidth + kmWidth + (reversedLocality != null ? ARROW_WIDTH : 0);
                    // Right-aligns the km text on rKmWidth + kmWidth. Example: rKmWidth 0, kmWidth
                    // 10, label 4 gives x 6.
                    kmLabel.Location = new PointF(x - kmLabel.Width, 0);
                    kmCell.Add(kmLabel);

                    if (reversedLocality != null)
                    {
                        kmLabel = new AbstractLabel(reversedLocality.Km);
                        kmLabel.Name = "KmLabelR";
                        // Uses this locality's km font but its name colour, not the table's km
                        // colour.
                        kmLabel.FontStyle = new FontStyleInfo(locality.KmFont);
                        kmLabel.FontStyle.ForegroundColor = locality.LocalityFontColor;
                        // Right-aligns the reversed km text at the end of the locality column,
                        // pulled in by ARROW_WIDTH.
                        float x1 = kmWidth + localityWidth - ARROW_WIDTH;
                        kmLabel.Location = new PointF(x1 - kmLabel.Width, 0);
                        kmCell.Add(kmLabel);
                    }
                }

                // The separating border appears only in single-locality rows. It is 0.1 wide, ends
                // at kmWidth and takes the name's height.
                if (reversedLocality == null)
                {
                    AbstractLine cellBorder = new AbstractLine(AbstractLine.Orientation.Vertical);
                    cellBorder.Location = new PointF(kmWidth - 0.1f, 0);
                    cellBorder.Height = localityHeight;
                    cellBorder.Width = 0.1f;
                    kmCell.Add(cellBorder);
                }
            }

            // The group size is set even when nothing was added, spanning all three column widths.
            kmCell.Size = new SizeF(kmWidth + localityWidth + rKmWidth, localityHeight);
            return kmCell;
        }

        protected virtual AbstractComponent RenderLocalityName(float kmWidth, float rKmWidth, float startX)
        {
            AbstractLabel localityName = new AbstractLabel(locality.Name);
            localityName.Name = "Name";
            // startX is the reversed-AP group width, so the name follows the km columns and that
            // gap.
            localityName.Location = new PointF(kmWidth + rKmWidth + startX, 0);
            localityName.Indentation = locality.Indentation;
            localityName.FontStyle = new FontStyleInfo(locality.LocalityFont);
            localityName.FontStyle.ForegroundColor = locality.LocalityFontColor;
            
            return localityName;
        }
    }
}
