/*
 * The designer's draw area: the sheet that holds the drawing (IDrawObjectContainer) and draws its GraphicsList. A
 * press selects the shape under the mouse (or keeps the selection it hits) and a drag moves the selected shapes that
 * are not locked; the drag is then recorded as the list's move, so that undo takes it back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velberel.Design.Drawer.Drawers;

namespace Designer
{
    public class DrawArea : Control, IDrawObjectContainer
    {
        private Point _start;
        private Point _last;
        private DrawObject[] _dragged;

        public DrawArea()
        {
            GraphicsList = new GraphicsList();
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        /// <summary>
        /// Raised when the shapes or the selection have changed.
        /// </summary>
        public event EventHandler ContentChanged;

        public GraphicsList GraphicsList { get; set; }

        /// <summary>
        /// The sheet's size in pixels (96 per inch), as the shapes are placed.
        /// </summary>
        public float DrawAreaHeight
        {
            get { return Height; }
            set { Height = (int)value; }
        }

        public float DrawAreaWidth
        {
            get { return Width; }
            set { Width = (int)value; }
        }

        public void RefreshContent()
        {
            Invalidate();
            if (ContentChanged != null)
            {
                ContentChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            GraphicsList.Draw(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (!GraphicsList.GetAllSelected().Any(shape => shape.HitTest(e.Location) >= 0))
            {
                GraphicsList.SelectFromPoint(e.Location, false);
            }
            _start = _last = e.Location;
            _dragged = e.Button != MouseButtons.Left ? null
                : GraphicsList.GetAllSelected().Where(shape => shape.Bloccato == Lock.No).ToArray();
            RefreshContent();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragged == null)
            {
                return;
            }
            foreach (var shape in _dragged)
            {
                shape.Move(e.X - _last.X, e.Y - _last.Y);
            }
            _last = e.Location;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_dragged != null && _dragged.Length > 0 && _last != _start)
            {
                // The shapes have moved already: the list only records the move.
                GraphicsList.Move(new ArrayList(_dragged), new PointF(_last.X - _start.X, _last.Y - _start.Y));
                RefreshContent();
            }
            _dragged = null;
        }
    }
}
