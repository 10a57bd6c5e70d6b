/*
 * Draws a table's direction symbol as a label whose font family and style come from the symbol and
 * whose size comes from the fascicle's TableDirectionSize. In compressed mode it also draws the
 * reversed table's symbol, moved right by half the normal symbol's width. The renderer's size is
 * taken from the normal symbol only. It can also be grouped through IGroupableRenderer.
 */
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;

using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Utils;



using RendererLib.Renderers.Interfaces;
using RendererLib.Renderers;

namespace FascicleRenderer.Renderers.Table
{
    public class TableDirectionRenderer : AbstractRenderer<FascicleRenderer>, ITableDirectionRenderer, IGroupableRenderer
    {

        protected Quadro _table = null;
        protected Quadro _reversedTable = null;

        public TableDirectionRenderer(FascicleRenderer fascicleRenderer, Quadro table, Quadro reversedTable) : base(fascicleRenderer)
        {
            _table = table;
            _reversedTable = reversedTable;
        }

        ~TableDirectionRenderer()
        {
            _table = null;
        }

        #region ITableDirection Members

        /// <summary>
        /// The normal symbol is built first because its width fixes the reversed symbol's x: at x
        /// 10 with width 6, the reversed one starts at 13. The reversed symbol is added before the
        /// normal one, and both share location.Y.
        /// </summary>
        public virtual void Render(PointF location, bool isCompressed)
        {
            AbstractComponent normalDirection = RenderDirectionSymbol(location.X, location.Y);

            if (isCompressed)
            {
                // Compressed mode reads _reversedTable, so it needs a reversed table.
                AbstractComponent reversedDirection = RenderReversedDirectionSymbol(location.X + normalDirection.Width / 2, location.Y);

                AddComponent(reversedDirection);
            }

            AddComponent(normalDirection);

            base.Size = normalDirection.Size;
        }

        /// <summary>
        /// Forwards to the PointF overload.
        /// </summary>
        public virtual void Render(float x, float y, bool isCompressed)
        {
            Render(new PointF(x, y), isCompressed);
        }

        #endregion

        protected virtual AbstractComponent RenderReversedDirectionSymbol(float x, float y)
        {
            // Uses the same steps as RenderDirectionSymbol but takes the symbol, font and colour
            // from _reversedTable. The font keeps the symbol's family and style, but its size is
            // the fascicle-wide TableDirectionSize.
            AbstractLabel directionLabel = new AbstractLabel(_reversedTable.TableDirectionSymbol.Symbol);
            directionLabel.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont(_reversedTable.TableDirectionSymbol.Font.FontFamily,
                                                                    base.FascicleRenderer.Fascicolo.TableDirectionSize,
                                                                    _reversedTable.TableDirectionSymbol.Font.Style));
            directionLabel.FontStyle.ForegroundColor = this._reversedTable.TableDirectionSymbol.FontColor;
            directionLabel.Location = new PointF(x, y);
            return directionLabel;
        }
        protected virtual AbstractComponent RenderDirectionSymbol(float x, float y)
        {
            AbstractLabel directionLabel = new AbstractLabel(_table.TableDirectionSymbol.Symbol);
            directionLabel.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont(_table.TableDirectionSymbol.Font.FontFamily,
                                                                    base.FascicleRenderer.Fascicolo.TableDirectionSize,
                                                                    _table.TableDirectionSymbol.Font.Style));
            directionLabel.FontStyle.ForegroundColor = this._table.TableDirectionSymbol.FontColor;
            directionLabel.Location = new PointF(x, y);
            return directionLabel;
        }



        #region IGroupableRenderer Members

        /// <summary>
        /// Implemented explicitly, so the IGroupableRenderer call simply reaches the base
        /// MakeGroup.
        /// </summary>
        AbstractGroup IGroupableRenderer.MakeGroup()
        {
            return base.MakeGroup();
        }

        #endregion
    }
}
