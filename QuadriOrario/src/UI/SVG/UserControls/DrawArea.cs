/*
 * Shows one SVG page of a board. The page is drawn by the Svg package, scaled by Zoom and moved by
 * the scroll position; dragging with the left button pans it (the active tool, a ToolPan, sets the
 * cursors). A click without dragging either asks for a zoom at the clicked point (while AutoZoom is
 * set) or hands the actions of the topmost element under the mouse to whoever listens to
 * ActionsRequested. Highlight commands change the look of elements and are undone by the guid
 * they return.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Svg;
using Velberel.Svg.Drawer;
using Velberel.TrainTable.CD.UI.SVG.Events;
using Velberel.TrainTable.CD.UI.SVG.Tools;

namespace Velberel.TrainTable.CD.UI.SVG.UserControls
{
    public class DrawArea : UserControl
    {
        /// <summary>
        /// Pages larger than this, in pixels at the current zoom, are drawn on every paint instead of
        /// being kept in a bitmap.
        /// </summary>
        private const int MAX_CACHED_PIXELS = 16000000;
        private const int DRAG_THRESHOLD = 3;

        private GraphicsList _graphicsList;
        private float _zoom = 1f;
        private ToolObject _activeTool;
        private Bitmap _cache;
        private Point _lastMouse;
        private bool _dragged;
        private readonly Dictionary<string, HighlightCommand> _commands = new Dictionary<string, HighlightCommand>();

        public DrawArea()
        {
            this.DoubleBuffered = true;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this._activeTool = new ToolPan();
            this.HighlightBackColor = Color.FromArgb(255, 236, 110);
        }

        /// <summary>
        /// Raised by a click while AutoZoom is set, with the clicked point in page units.
        /// </summary>
        public event EventHandler<SvgZoomEventArgs> ZoomRequested;

        /// <summary>
        /// Raised by a click on an element that has actions.
        /// </summary>
        public event EventHandler<SvgActionListEventArgs> ActionsRequested;

        public GraphicsList GraphicsList
        {
            get { return this._graphicsList; }
        }

        /// <summary>
        /// Pixels per page unit.
        /// </summary>
        public float Zoom
        {
            get { return this._zoom; }
            set
            {
                this._zoom = value;
                this.UpdateView();
            }
        }

        /// <summary>
        /// Whether a click zooms in or out; null while the area pans.
        /// </summary>
        public AutoZoomBehavior? AutoZoom { get; set; }

        /// <summary>
        /// The colour behind highlighted elements.
        /// </summary>
        public Color HighlightBackColor { get; set; }

        public void SetDocument(SvgDocument document)
        {
            this._commands.Clear();
            this._graphicsList = new GraphicsList(document);
            this.AutoScrollPosition = Point.Empty;
            this.UpdateView();
        }

        /// <summary>
        /// Sets the zoom and scrolls so that the given page point is in the middle of the area.
        /// </summary>
        public void ZoomAt(float zoom, PointF point)
        {
            this.Zoom = zoom;
            this.AutoScrollPosition = new Point((int)(point.X * zoom - this.ClientSize.Width / 2), (int)(point.Y * zoom - this.ClientSize.Height / 2));
        }

        /// <summary>
        /// Gives the elements the colour and style of text and, when asked, a background; returns
        /// the guid that undoes it.
        /// </summary>
        public string HighlightTextCommand(List<Velberel.Svg.SvgElement> items, Color color, FontStyle style, bool background)
        {
            HighlightCommand command = new HighlightCommand();
            List<RectangleF> backgrounds = new List<RectangleF>();
            foreach (Velberel.Svg.SvgElement item in items)
            {
                SvgText text = item.Element as SvgText;
                if (text != null)
                {
                    command.Texts.Add(new TextState(text));
                    text.Fill = new SvgColourServer(color);
                    text.FontWeight = (style & FontStyle.Bold) != 0 ? SvgFontWeight.Bold : SvgFontWeight.Normal;
                    text.FontStyle = (style & FontStyle.Italic) != 0 ? SvgFontStyle.Italic : SvgFontStyle.Normal;
                }
                if (background)
                {
                    SvgVisualElement visual = (SvgVisualElement)item.Element;
                    RectangleF bounds = item.BackgroundBounds.IsEmpty ? visual.Bounds : item.BackgroundBounds;
                    if (!backgrounds.Contains(bounds))
                    {
                        backgrounds.Add(bounds);
                        SvgRectangle rect = new SvgRectangle
                        {
                            X = bounds.X,
                            Y = bounds.Y,
                            Width = bounds.Width,
                            Height = bounds.Height,
                            Fill = new SvgColourServer(this.HighlightBackColor)
                        };
                        global::Svg.SvgElement parent = item.Element.Parent;
                        parent.Children.Insert(parent.Children.IndexOf(item.Element), rect);
                        command.Backgrounds.Add(rect);
                    }
                }
            }

            string guid = Guid.NewGuid().ToString();
            this._commands.Add(guid, command);
            this.Redraw();
            return guid;
        }

        /// <summary>
        /// Undoes the highlight commands of the given guids.
        /// </summary>
        public void Undo(List<string> guids)
        {
            foreach (string guid in guids.Where(x => this._commands.ContainsKey(x)))
            {
                HighlightCommand command = this._commands[guid];
                foreach (SvgRectangle rect in command.Backgrounds)
                {
                    rect.Parent.Children.Remove(rect);
                }
                foreach (TextState state in command.Texts)
                {
                    state.Restore();
                }
                this._commands.Remove(guid);
            }
            this.Redraw();
        }

        /// <summary>
        /// The page point under the given point of the area.
        /// </summary>
        public PointF ToPagePoint(Point point)
        {
            return new PointF((point.X - this.AutoScrollPosition.X) / this._zoom, (point.Y - this.AutoScrollPosition.Y) / this._zoom);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this._graphicsList == null)
            {
                return;
            }

            Size size = this.AutoScrollMinSize;
            if (this._cache == null && (long)size.Width * size.Height <= MAX_CACHED_PIXELS)
            {
                this._cache = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
                using (Graphics g = Graphics.FromImage(this._cache))
                {
                    g.Clear(Color.White);
                    g.ScaleTransform(this._zoom, this._zoom);
                    this._graphicsList.Draw(g);
                }
            }

            if (this._cache != null)
            {
                e.Graphics.DrawImageUnscaled(this._cache, this.AutoScrollPosition);
            }
            else
            {
                e.Graphics.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
                e.Graphics.ScaleTransform(this._zoom, this._zoom);
                this._graphicsList.Draw(e.Graphics);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this._lastMouse = e.Location;
            this._dragged = false;
            this._activeTool.OnMouseDown(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                int dx = e.X - this._lastMouse.X;
                int dy = e.Y - this._lastMouse.Y;
                if (this._dragged || Math.Abs(dx) > DRAG_THRESHOLD || Math.Abs(dy) > DRAG_THRESHOLD)
                {
                    this._dragged = true;
                    this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X - dx, -this.AutoScrollPosition.Y - dy);
                    this._lastMouse = e.Location;
                }
            }
            this._activeTool.OnMouseMove(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this._activeTool.OnMouseUp(this, e);
            this.Cursor = this._activeTool.Cursor;

            if (e.Button != MouseButtons.Left || this._dragged || this._graphicsList == null)
            {
                return;
            }

            PointF point = this.ToPagePoint(e.Location);
            if (this.AutoZoom.HasValue)
            {
                if (this.ZoomRequested != null)
                {
                    this.ZoomRequested(this, new SvgZoomEventArgs(point));
                }
                return;
            }

            DrawObject item = this._graphicsList.HitTestAction(point);
            if (item != null && this.ActionsRequested != null)
            {
                this.ActionsRequested(this, new SvgActionListEventArgs(null, item.SVGElement.Actions, this));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DropCache();
            }
            base.Dispose(disposing);
        }

        private void UpdateView()
        {
            if (this._graphicsList != null)
            {
                SizeF size = this._graphicsList.Size;
                this.AutoScrollMinSize = new Size((int)Math.Ceiling(size.Width * this._zoom), (int)Math.Ceiling(size.Height * this._zoom));
            }
            this.Redraw();
        }

        private void Redraw()
        {
            this.DropCache();
            this.Invalidate();
        }

        private void DropCache()
        {
            if (this._cache != null)
            {
                this._cache.Dispose();
                this._cache = null;
            }
        }

        /// <summary>
        /// What one highlight changed: the texts' former look and the backgrounds it added.
        /// </summary>
        private class HighlightCommand
        {
            public readonly List<TextState> Texts = new List<TextState>();
            public readonly List<SvgRectangle> Backgrounds = new List<SvgRectangle>();
        }

        private class TextState
        {
            private readonly SvgText _text;
            private readonly SvgPaintServer _fill;
            private readonly SvgFontWeight _weight;
            private readonly SvgFontStyle _style;

            public TextState(SvgText text)
            {
                this._text = text;
                this._fill = text.Fill;
                this._weight = text.FontWeight;
                this._style = text.FontStyle;
            }

            public void Restore()
            {
                this._text.Fill = this._fill;
                this._text.FontWeight = this._weight;
                this._text.FontStyle = this._style;
            }
        }
    }
}
