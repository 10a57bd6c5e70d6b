using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Designer;
using Draw.Serialization;
using Velberel.Design.Drawer.Drawers;
using Velberel.Tests.UI;
using Velberel.Utils.Serialization;
using Xunit;

namespace Velberel.Tests.Drawer
{
    [Collection("WinForms")]
    public class DesignerTests
    {
        private static void Mouse(DrawArea area, string handler, int x, int y)
        {
            typeof(DrawArea).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(area, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void TheDesignerAddsMovesUndoesSavesAndOpensADrawing()
        {
            Ui.Run(() =>
            {
                var form = new DesignerForm();
                form.Show();
                var area = Ui.Find<DrawArea>(form, "drawArea");
                Ui.Item(form, "btnRectangle").PerformClick();
                var rect = (DrawRectangle)area.GraphicsList[0];
                Mouse(area, "OnMouseDown", 30, 30);
                Mouse(area, "OnMouseMove", 60, 70);
                Mouse(area, "OnMouseUp", 60, 70);
                Assert.Equal(new RectangleF(50, 60, 130, 70), rect.Rect);
                Ui.Item(form, "btnUndo").PerformClick();
                Assert.Equal(new RectangleF(20, 20, 130, 70), rect.Rect);

                var file = Path.GetTempFileName();
                try
                {
                    form.SaveDrawing(file);
                    // Read as the how-to-consult page reads its TableSample parameter.
                    var stored = SerializationHelper.BinaryDeSerialize<SerializationObject>(new MemoryStream(Convert.FromBase64String(File.ReadAllText(file))));
                    Assert.Equal("%PDF", Encoding.ASCII.GetString(stored.SerializedPdf, 0, 4));
                    Ui.Item(form, "btnUndo").PerformClick();
                    Assert.Equal(0, area.GraphicsList.Count);
                    form.OpenDrawing(file);
                }
                finally
                {
                    File.Delete(file);
                }
                Assert.Equal(new RectangleF(20, 20, 130, 70), ((DrawRectangle)area.GraphicsList[0]).Rect);
                Assert.Equal(0, area.GraphicsList.UndoCommandCount);
            });
        }
    }
}
