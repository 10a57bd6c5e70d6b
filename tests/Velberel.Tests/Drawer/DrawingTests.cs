using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Draw.Serialization;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.PDF;
using Velberel.Design.Drawer.Drawers;
using Velberel.Utils.Serialization;
using Xunit;

namespace Velberel.Tests.Drawer
{
    /// <summary>
    /// The drawing area of a host: holds the list of shapes.
    /// </summary>
    internal class Canvas : IDrawObjectContainer
    {
        public Canvas()
        {
            GraphicsList = new GraphicsList();
        }

        public GraphicsList GraphicsList { get; set; }
        public void RefreshContent() { }
        public float DrawAreaHeight { get; set; }
        public float DrawAreaWidth { get; set; }
    }

    [Collection("WinForms")]
    public class DrawingTests
    {
        private const string Rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs20 Come si legge il quadro\par}";

        private static List<DrawObject> Order(GraphicsList list)
        {
            return list.GetItemList();
        }

        [Fact]
        public void ShapesAreDrawnSelectedMovedResizedAndReorderedWithUndoAndRedo()
        {
            var canvas = new Canvas();
            var list = canvas.GraphicsList;
            var rect = new DrawRectangle(canvas, 10, 10, 100, 50);
            var line = new DrawLine(canvas, 200, 10, 300, 10);
            var arrow = new DrawArrow(canvas, new Point(50, 200));
            var image = new DrawImage(canvas, 400, 400, new Bitmap(20, 10));
            var text = new DrawRtfText(canvas, new RectangleF(500, 10, 150, 40), Bordo.Basso, Rtf);
            list.AddRange(new List<DrawObject> { rect, line, arrow, image, text });
            Assert.Equal(new DrawObject[] { text, image, arrow, line, rect }, Order(list));
            list.Undo();
            Assert.Equal(4, list.Count);
            list.Redo();
            Assert.Same(text, list[0]);

            using (var bitmap = new Bitmap(700, 450))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                list.Draw(g);
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(10, 30).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(50, 195).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(150, 100).ToArgb());
            }

            list.SelectFromPoint(new PointF(250, 11), false);
            Assert.Equal(new DrawObject[] { line }, list.GetAllSelected());
            list.SelectFromPoint(new PointF(50, 190), false);
            Assert.Same(arrow, list.GetFirstSelected());
            list.SelectInRectangle(new RectangleF(0, 0, 320, 60));
            Assert.Equal(new DrawObject[] { line, rect }, list.GetAllSelected());

            list.MoveSelection(new PointF(5, 5));
            Assert.Equal(new PointF(15, 15), rect.Rect.Location);
            Assert.Equal(new PointF(205, 15), line.GetHandle(1));
            Assert.Equal(new PointF(50, 200), arrow.ArrowOrigin);
            list.Undo();
            Assert.Equal(new PointF(10, 10), rect.Rect.Location);
            list.Redo();
            Assert.Equal(new PointF(15, 15), rect.Rect.Location);

            // A handle dragged by the host, then recorded.
            rect.Selected = true;
            Assert.Equal(5, rect.HitTest(new PointF(115, 65)));
            rect.MoveHandleTo(new PointF(215, 115), 5);
            list.ResizeCommand(rect, new PointF(115, 65), new PointF(215, 115), 5);
            Assert.Equal(new SizeF(200, 100), rect.Rect.Size);
            list.Undo();
            Assert.Equal(new SizeF(100, 50), rect.Rect.Size);
            list.Redo();
            Assert.Equal(new SizeF(200, 100), rect.Rect.Size);

            // z-order: the selected line and rectangle go to the front, keeping their own order.
            list.MoveSelectionToFront();
            Assert.Equal(new DrawObject[] { line, rect, text, image, arrow }, Order(list));
            list.Undo();
            Assert.Equal(new DrawObject[] { text, image, arrow, line, rect }, Order(list));
            // A new action drops what was left to redo.
            list.MoveSelectionToBack();
            Assert.Equal(0, list.RedoCommandCount);
            list.Undo();
            list.Redo();
            Assert.Equal(new DrawObject[] { text, image, arrow, line, rect }, Order(list));
        }

        [Fact]
        public void APropertyChangedInTheGridAndAZoomAreRecalculatedOnTheShapes()
        {
            var canvas = new Canvas();
            var list = canvas.GraphicsList;
            var rect = new DrawRectangle(canvas, 10, 10, 100, 50);
            var arrow = new DrawArrow(canvas, new Point(50, 200), Direzione.Basso, 30);
            list.Add(rect);
            list.Add(arrow);

            using (var grid = new PropertyGrid())
            {
                grid.SelectedObject = rect;
                var item = grid.SelectedGridItem;
                while (item.Parent != null)
                {
                    item = item.Parent;
                }
                var spessore = Flatten(item).First(x => x.PropertyDescriptor != null && x.PropertyDescriptor.Name == "Spessore");
                var oldValue = spessore.Value;
                spessore.PropertyDescriptor.SetValue(rect, 3);
                rect.Selected = true;
                list.PropertyChanged(spessore, oldValue);
            }
            list.Undo();
            Assert.Equal(1, rect.Spessore);
            list.Redo();
            Assert.Equal(3, rect.Spessore);

            try
            {
                DrawObject.Zoom = 2;
                list.Resize(new SizeF(2, 2), new SizeF(1, 1));
                Assert.Equal(new RectangleF(20, 20, 200, 100), rect.Rect);
                Assert.Equal(new PointF(100, 400), arrow.ArrowOrigin);
                Assert.Equal(60f, arrow.Lunghezza);
            }
            finally
            {
                DrawObject.Zoom = 1;
                list.Resize(new SizeF(1, 1), new SizeF(2, 2));
            }
            Assert.Equal(new RectangleF(10, 10, 100, 50), rect.Rect);
            Assert.Equal(30f, arrow.Lunghezza);
        }

        private static IEnumerable<GridItem> Flatten(GridItem item)
        {
            return new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Flatten));
        }

        [Fact]
        public void DeleteUnlinksTheShapesPlacedOnTheDeletedOneAndUndoRelinksThem()
        {
            var canvas = new Canvas();
            var list = canvas.GraphicsList;
            var rect = new DrawRectangle(canvas, 100, 50, 80, 40);
            var line = new DrawLine(canvas, 0, 0, 10, 0);
            list.Add(rect);
            list.Add(line);
            line.RelativePositionParent = rect;
            line.Posizione = rect.Name + ".X + 10 ; " + rect.Name + ".Y";
            rect.Selected = true;

            list.DeleteSelection();
            Assert.Equal(new DrawObject[] { line }, Order(list));
            Assert.Null(line.RelativePositionParent);
            Assert.Equal("110 ; 50", line.Posizione);
            list.Undo();
            Assert.Equal(new DrawObject[] { line, rect }, Order(list));
            Assert.Same(rect, line.RelativePositionParent);
            Assert.Equal(rect.Name + ".X + 10 ; " + rect.Name + ".Y", line.Posizione);
        }

        [Fact]
        public void CutCopyAndPasteGoThroughTheListInMemory()
        {
            var canvas = new Canvas();
            var list = canvas.GraphicsList;
            var rect = new DrawRectangle(canvas, 10, 10, 100, 50);
            var line = new DrawLine(canvas, 200, 10, 300, 10);
            var arrow = new DrawArrow(canvas, new Point(50, 200), Direzione.Destra, 40);
            list.AddRange(new List<DrawObject> { rect, line, arrow });
            rect.Selected = true;
            arrow.Selected = true;

            Assert.True(list.CopySelection());
            list.PasteSelection();
            Assert.Equal(5, list.Count);
            var pastedArrow = (DrawArrow)list[0];
            var pastedRect = (DrawRectangle)list[1];
            Assert.Equal(new DrawObject[] { pastedArrow, pastedRect }, list.GetAllSelected());
            Assert.Equal(new RectangleF(20, 20, 100, 50), pastedRect.Rect);
            using (var bitmap = new Bitmap(10, 10))
            using (var g = Graphics.FromImage(bitmap))
            {
                pastedArrow.Draw(g);
            }
            Assert.Equal(40f, pastedArrow.Lunghezza);
            Assert.Equal(new PointF(60, 210), pastedArrow.ArrowOrigin);
            list.Undo();
            list.Redo();
            Assert.Equal(new RectangleF(20, 20, 100, 50), pastedRect.Rect);
            list.Undo();
            Assert.Equal(new DrawObject[] { arrow, line, rect }, Order(list));

            list.UnselectAll();
            line.Selected = true;
            list.CutSelection();
            Assert.Equal(new DrawObject[] { arrow, rect }, Order(list));
            list.Undo();
            Assert.Equal(new DrawObject[] { arrow, line, rect }, Order(list));
            list.Redo();
            Assert.DoesNotContain(line, Order(list));
            list.PasteSelection();
            Assert.IsType<DrawLine>(list[0]);
            Assert.Equal(new PointF(210, 20), list[0].GetHandle(1));
            Assert.False(list.AreItemsInMemory());
        }

        private static Rectangle Ink(Action<Graphics> draw)
        {
            using (var bitmap = new Bitmap(300, 40))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    draw(g);
                }
                var ink = Enumerable.Range(0, 300).SelectMany(x => Enumerable.Range(0, 40).Select(y => new Point(x, y))).Where(p => bitmap.GetPixel(p.X, p.Y).G < 128).ToList();
                return Rectangle.FromLTRB(ink.Min(p => p.X), ink.Min(p => p.Y), ink.Max(p => p.X), ink.Max(p => p.Y));
            }
        }

        [Fact]
        public void ATextIsDrawnAtItsPointSizeWithTheSpacesBetweenItsRuns()
        {
            var text = new DrawRtfText(new Canvas(), new RectangleF(0, 0, 300, 40), Bordo.Nessuno,
                @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\colortbl;\red255\green0\blue0;}\f0\fs20 Come {\cf1 si} legge\par}");
            using (var font = new Font("Arial", 10))
            {
                Assert.Equal(Ink(g => g.DrawString("Come si legge", font, Brushes.Black, 0, 0)), Ink(text.Draw));
            }
        }

        [Fact]
        public void ADrawingIsSerializedAndReadBack()
        {
            var canvas = new Canvas();
            var list = canvas.GraphicsList;
            list.Add(new DrawLine(canvas, 1, 2, 30, 40) { Spessore = 3 });
            list.Add(new DrawArrow(canvas, new Point(30, 40), Direzione.Sinistra, 25) { Spessore = 2 });
            list.Add(new DrawRtfText(canvas, new RectangleF(5, 6, 120, 30), Bordo.Alto, Rtf) { Sfondo = Color.Yellow });
            list.Add(new DrawRectangle(canvas, 50, 60, 70, 80) { Bloccato = Lock.Si });
            list.Add(new DrawImage(canvas, 7, 8, new Bitmap(8, 4)));

            var stored = SerializationAdapter.SerializeList(list, 12m);
            // The host's part: the snapshot of the drawing, through its export to ReportFramework.
            using (var pdf = new PDFReportBuilder(new SizeF(210, 297), false))
            using (var ms = new MemoryStream())
            {
                pdf.BuildReport(1f, list.GetItemList().Select(x => (AbstractComponent)x.ToAbstractGroup(x)).ToArray());
                pdf.Save(ms);
                stored.SerializedPdf = ms.ToArray();
            }
            string sample;
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, stored);
                sample = Convert.ToBase64String(ms.ToArray());
            }
            // Read as the how-to-consult page reads HowConsultTablePageInfo.TableSample.
            var read = SerializationHelper.BinaryDeSerialize<SerializationObject>(new MemoryStream(Convert.FromBase64String(sample)));
            Assert.Equal(1, read.GraphicListInfos.Count(x => x.GraphicType == GraphicObjectType.Rtf));
            var file = Path.Combine(Path.GetTempPath(), "drawer-" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(file, read.SerializedPdf);
            try
            {
                var process = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
                Assert.Contains("Come si legge", process.StandardOutput.ReadToEnd());
                process.WaitForExit();
            }
            finally
            {
                File.Delete(file);
            }

            decimal idTable;
            var back = SerializationAdapter.DeserializeList(read, canvas, out idTable);
            Assert.Equal(12m, idTable);
            Assert.Equal(list.GetItemList().Select(x => x.GetType()), back.GetItemList().Select(x => x.GetType()));
            var image = (DrawImage)back[0];
            Assert.Equal(new PointF(7, 8), image.ImagePosition);
            Assert.Equal(new Size(8, 4), image.Image.Size);
            Assert.Equal(Lock.Si, back[1].Bloccato);
            Assert.Equal(new RectangleF(50, 60, 70, 80), ((DrawRectangle)back[1]).Rect);
            var text = (DrawRtfText)back[2];
            Assert.Equal(Rtf, text.Text);
            Assert.Equal(Bordo.Alto, text.Bordo);
            Assert.Equal(Color.Yellow.ToArgb(), text.Sfondo.ToArgb());
            var arrow = (DrawArrow)back[3];
            Assert.Equal(new PointF(30, 40), arrow.ArrowOrigin);
            Assert.Equal(Direzione.Sinistra, arrow.Direzione);
            Assert.Equal(25f, arrow.Lunghezza);
            Assert.Equal(2, arrow.Spessore);
            var line = (DrawLine)back[4];
            Assert.Equal(new[] { 1f, 2f, 30f, 40f }, line.GetLinePoints());
            Assert.Equal(3, line.Spessore);
        }
    }
}
