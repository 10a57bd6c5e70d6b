/*
 * Makes the TableSample parameter of sample.sql (the drawing of the how-to-consult page): a small 005 drawing of
 * a board's frame, header and columns, with its PDF snapshot, serialized as the page reads it, written as base64.
 * Not part of the example's build. With the suite built:
 *   B=tests/Velberel.Tests/bin/Release/net48
 *   mcs -out:$B/TableSample.exe -r:$B/Velberel.Designer.Drawer.dll -r:$B/ReportFramework.dll -r:System.Drawing \
 *       -r:System.Windows.Forms examples/Publish/TableSample.cs
 *   xvfb-run -a mono $B/TableSample.exe sample.b64
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Draw.Serialization;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.PDF;
using Velberel.Design.Drawer.Drawers;

internal class TableSample : IDrawObjectContainer
{
    public GraphicsList GraphicsList { get; set; }
    public float DrawAreaHeight { get; set; }
    public float DrawAreaWidth { get; set; }
    public void RefreshContent() { }

    [STAThread]
    private static void Main(string[] args)
    {
        TableSample canvas = new TableSample { GraphicsList = new GraphicsList() };
        GraphicsList list = canvas.GraphicsList;
        list.Add(new DrawRectangle(canvas, 20, 20, 130, 70));
        list.Add(new DrawLine(canvas, 20, 35, 150, 35));
        list.Add(new DrawLine(canvas, 70, 20, 70, 90));
        list.Add(new DrawLine(canvas, 110, 20, 110, 90));
        SerializationObject stored = SerializationAdapter.SerializeList(list, 1m);
        using (PDFReportBuilder pdf = new PDFReportBuilder(new SizeF(173, 110), false))
        using (MemoryStream stream = new MemoryStream())
        {
            pdf.BuildReport(1f, list.GetItemList().Select(item => (AbstractComponent)item.ToAbstractGroup(item)).ToArray());
            pdf.Save(stream);
            stored.SerializedPdf = stream.ToArray();
        }
        using (MemoryStream stream = new MemoryStream())
        {
            new BinaryFormatter().Serialize(stream, stored);
            File.WriteAllText(args[0], Convert.ToBase64String(stream.ToArray()));
        }
    }
}
