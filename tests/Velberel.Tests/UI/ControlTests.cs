using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Velberel;
using Velberel.UI.ColorPicker;
using Velberel.UI.ContextMenu;
using Velberel.UI.DataGridView;
using Velberel.UI.DataGridView.Columns;
using Velberel.UI.Dialog;
using Xunit;

namespace Velberel.Tests.UI
{
    [Collection("WinForms")]
    public class ControlTests
    {
        private class DraggedSlider : ColorSlider
        {
            public void Drag(int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 20, y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 20, y, 0));
            }
        }

        /// <summary>
        /// A user's drag through the X server: a press at the start point starts the drag, the
        /// pointer moves to the drop point and, once the grid is dragged over, is let go there.
        /// </summary>
        private class DraggedGrid : ExtendedGridView
        {
            private readonly ManualResetEvent draggedOver = new ManualResetEvent(false);

            /// <summary>
            /// The columns selected when the pointer was last dragged over the grid.
            /// </summary>
            public int SelectedWhileDragged { get; private set; }

            [StructLayout(LayoutKind.Sequential, Size = 192)]
            private struct XButtonEvent
            {
                public int type;
                public IntPtr serial;
                public int send_event;
                public IntPtr display, window, root, subwindow, time;
                public int x, y, x_root, y_root, state, button, same_screen;
            }

            [DllImport("libX11")]
            private static extern IntPtr XOpenDisplay(IntPtr name);
            [DllImport("libX11")]
            private static extern int XWarpPointer(IntPtr display, IntPtr src, IntPtr dest, int srcX, int srcY, uint srcWidth, uint srcHeight, int x, int y);
            [DllImport("libX11")]
            private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XButtonEvent e);
            [DllImport("libX11")]
            private static extern int XFlush(IntPtr display);
            [DllImport("libX11")]
            private static extern int XCloseDisplay(IntPtr display);

            public void Drag(Point from, Point to, params Point[] over)
            {
                IntPtr window = Handle;
                Thread user = new Thread(() =>
                {
                    IntPtr display = XOpenDisplay(IntPtr.Zero);
                    Thread.Sleep(100);
                    foreach (Point at in over.Concat(new[] { to }))
                    {
                        XWarpPointer(display, IntPtr.Zero, window, 0, 0, 0, 0, at.X, at.Y);
                        Send(display, window, 6, 64, at);
                        Send(display, window, 6, 64, at);
                        XFlush(display);
                        Thread.Sleep(100);
                    }
                    draggedOver.WaitOne(5000);
                    Thread.Sleep(100);
                    Send(display, window, 5, 8, to);
                    XCloseDisplay(display);
                });
                bool dropped = false;
                EventHandler done = (s, e) => dropped = true;
                DragDropCompleted += done;
                draggedOver.Reset();
                user.Start();
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                for (Stopwatch watch = Stopwatch.StartNew(); !dropped && watch.ElapsedMilliseconds < 5000; Thread.Sleep(10))
                    Application.DoEvents();
                DragDropCompleted -= done;
            }

            /// <summary>
            /// A drop of other data, as from another program.
            /// </summary>
            public void Drop(object data, Point at)
            {
                Point screen = PointToScreen(at);
                OnDragDrop(new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));
            }

            protected override void OnDragOver(DragEventArgs e)
            {
                base.OnDragOver(e);
                SelectedWhileDragged = SelectedColumns.Count;
                draggedOver.Set();
            }

            private static void Send(IntPtr display, IntPtr window, int type, int mask, Point at)
            {
                XButtonEvent e = new XButtonEvent { type = type, window = window, x = at.X, y = at.Y, button = type == 5 ? 1 : 0, same_screen = 1 };
                XSendEvent(display, window, false, (IntPtr)mask, ref e);
            }
        }

        private static Bitmap Solid(Color color)
        {
            Bitmap image = new Bitmap(8, 8);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(color);
            return image;
        }

        private static Bitmap Draw(Control control)
        {
            Bitmap image = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
            return image;
        }

        private static Point Center(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        [Fact]
        public void InputBoxCopiesTheTextBackOnOkAndOnCancel()
        {
            Ui.Run(() =>
            {
                string value = "prima";
                Ui.WhenShown<Form>(f => { f.Controls.OfType<TextBox>().Single().Text = "nuovo"; ((Button)f.AcceptButton).PerformClick(); });
                Assert.Equal(DialogResult.OK, DialogUtil.InputBox("Nome", "Nome del modello:", ref value));
                Assert.Equal("nuovo", value);

                Ui.WhenShown<Form>(f => { f.Controls.OfType<TextBox>().Single().Text = "scartato"; ((Button)f.CancelButton).PerformClick(); });
                Assert.Equal(DialogResult.Cancel, DialogUtil.InputBox("Nome", "Nome del modello:", ref value));
                Assert.Equal("scartato", value);
            });
        }

        [Fact]
        public void ExceptionBoxShowsTheMessageAndTheWholeException()
        {
            Ui.Run(() =>
            {
                string shown = null;
                Ui.WhenShown<frmException>(f =>
                {
                    shown = Ui.Find<Label>(f, "lblMessage").Text + "|" + Ui.Find<TextBox>(f, "txtDetails").Text;
                    ((Button)f.AcceptButton).PerformClick();
                });
                Assert.Equal(DialogResult.OK, DialogUtil.ExceptionBox(new InvalidOperationException("guasto", new IOException("disco pieno"))));
                Assert.StartsWith("guasto|System.InvalidOperationException: guasto ---> System.IO.IOException: disco pieno", shown);
            });
        }

        [Fact]
        public void GridColumnsDrawTheirButtonImagesAndRtf()
        {
            Ui.Run(() =>
            {
                Form form = new Form { Size = new Size(400, 200) };
                ExtendedGridView grid = new ExtendedGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AllowDrop = true };
                DataGridViewImageButtonColumn buttons = new DataGridViewImageButtonColumn { Width = 40, ButtonImageDisabled = Solid(Color.Lime) };
                DataGridViewRichTextBoxColumn notes = new DataGridViewRichTextBoxColumn { Width = 200 };
                grid.Columns.AddRange(buttons, notes);
                form.Controls.Add(grid);
                form.Show();
                grid.Rows.Add(null, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\colortbl;\red0\green0\blue255;\red255\green0\blue0;}\f0\fs28\cf1 Orario \cf2 estivo}");
                grid.Rows.Add(null, "testo");
                grid.Rows[1].ReadOnly = true;
                buttons.ButtonImageNormal = Solid(Color.Red);
                grid.ClearSelection();

                Bitmap image = Draw(grid);
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(Center(grid.GetCellDisplayRectangle(0, 0, false)).X, Center(grid.GetCellDisplayRectangle(0, 0, false)).Y).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), image.GetPixel(Center(grid.GetCellDisplayRectangle(0, 1, false)).X, Center(grid.GetCellDisplayRectangle(0, 1, false)).Y).ToArgb());
                Rectangle note = grid.GetCellDisplayRectangle(1, 0, false);
                // The two runs, blue and red, are drawn apart: the red ink starts right of the blue.
                Func<Func<Color, bool>, int[]> ink = inked => Enumerable.Range(note.Left, note.Width).Where(x => Enumerable.Range(note.Top, note.Height).Any(y => inked(image.GetPixel(x, y)))).DefaultIfEmpty(-1).ToArray();
                int[] blue = ink(c => c.B > 200 && c.R < 100 && c.G < 100), red = ink(c => c.R > 200 && c.G < 100 && c.B < 100);
                Assert.True(blue.Min() >= 0 && blue.Max() < red.Min(), "blue ink " + blue.Min() + ".." + blue.Max() + ", red ink " + red.Min() + ".." + red.Max());
                Assert.Null(notes.CellTemplate.EditType);
            });
        }

        [Fact]
        public void GridRowsAndColumnsAreDraggedToTheirDropPlace()
        {
            Ui.Run(() =>
            {
                Form form = new Form { Size = new Size(400, 200) };
                DraggedGrid grid = new DraggedGrid { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowDrop = true };
                grid.Columns.Add("A", "A");
                grid.Columns.Add("B", "B");
                grid.Columns.Add("C", "C");
                form.Controls.Add(grid);
                form.Show();
                grid.Rows.Add("1", "x");
                grid.Rows.Add("2", "y");
                grid.Rows.Add("3", "z");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;

                grid.Drag(Center(grid.GetCellDisplayRectangle(0, 0, false)), Center(grid.GetCellDisplayRectangle(0, 2, false)));
                Assert.Equal(new object[] { "2", "3", "1" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                grid.Drag(Center(grid.GetCellDisplayRectangle(0, -1, false)), Center(grid.GetCellDisplayRectangle(2, -1, false)));
                Assert.Equal(new[] { "B", "C", "A" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.Equal(new[] { "B", "C", "A" }, grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText));

                // a row drag let go outside the grid: data of another kind dropped later moves no row
                Point moved = Center(grid.GetCellDisplayRectangle(0, 2, false));
                grid.ClearSelection();
                grid.Rows[2].Selected = true;
                grid.Drag(moved, new Point(-40, moved.Y), moved);
                grid.Drop("testo", Center(grid.GetCellDisplayRectangle(0, 0, false)));
                Assert.Equal(new object[] { "2", "3", "1" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["A"].Value));

                // where columns are selected by their header, only the hovered column is selected
                Point header = Center(grid.GetCellDisplayRectangle(0, -1, false));
                foreach (DataGridViewColumn column in grid.Columns)
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                grid.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                grid.ClearSelection();
                grid.Drag(header, Center(grid.GetCellDisplayRectangle(2, -1, false)), Center(grid.GetCellDisplayRectangle(1, -1, false)));
                Assert.Equal(new[] { "C", "A", "B" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.Equal(1, grid.SelectedWhileDragged);
            });
        }

        [Fact]
        public void ColorSliderKeepsItsModelsInStepAndScrollsTheHue()
        {
            Ui.Run(() =>
            {
                Form form = new Form();
                DraggedSlider slider = new DraggedSlider();
                form.Controls.Add(slider);
                form.Show();
                slider.Size = new Size(40, 264);

                slider.RGB = Color.FromArgb(255, 128, 0);
                Assert.Equal(128f / 255f / 6f, slider.HSL.H, 4);
                Assert.Equal(1f, slider.HSL.S, 3);
                Assert.Equal(1f, slider.HSL.L, 3);
                Assert.Equal(new[] { 0f, 0.498f, 1f, 0f }, new[] { slider.CMYK.C, slider.CMYK.M, slider.CMYK.Y, slider.CMYK.K }.Select(v => (float)Math.Round(v, 3)));

                int scrolled = 0;
                slider.ColorSliderScrolled += (s, e) => scrolled++;
                slider.Drag(89);
                Assert.Equal(1, scrolled);
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), slider.RGB.ToArgb());
                Assert.Equal(1f, slider.CMYK.C, 3);
            });
        }

        [Fact]
        public void ExtendedContextMenuFadesInUpToItsOpacity()
        {
            Ui.Run(() =>
            {
                Form form = new Form();
                ExtendedContextMenu menu = new ExtendedContextMenu { Opacity = 0.6 };
                menu.Items.Add("Copia");
                form.ContextMenuStrip = menu;
                form.Show();

                Stopwatch watch = Stopwatch.StartNew();
                menu.Show(form, new Point(10, 10));
                Assert.True(watch.ElapsedMilliseconds >= 80, "opened without the fade-in");
                Assert.Equal(0.6, menu.Opacity, 3);
                menu.Close();
            });
        }

        [Fact]
        public void RoundedGroupBoxPaintsCaptionBackgroundBorderAndOnlyItsRoundCorners()
        {
            Ui.Run(() =>
            {
                Form form = new Form { BackColor = Color.White };
                RoundedGroupBox box = new RoundedGroupBox
                {
                    Size = new Size(200, 100),
                    BackgroundColor = Color.Yellow,
                    BackgroundColorGradient = Color.Yellow,
                    BackgroundGradientMode = RoundedGroupBox.GroupBoxGradientMode.Vertical,
                    BorderColor = Color.Blue,
                    BorderWidth = 2f,
                    Caption = "",
                    CaptionBackColor = Color.Lime,
                    CaptionHeight = 30,
                    CornerRadius = 10,
                    Corners = RoundedGroupBox.GroupBoxCorners.North
                };
                form.Controls.Add(box);
                form.Show();

                Bitmap image = Draw(box);
                Assert.Equal(Color.Lime.ToArgb(), image.GetPixel(100, 15).ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), image.GetPixel(100, 60).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(1, 60).ToArgb());
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(2, 2).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(1, 98).ToArgb());
            });
        }
    }
}
