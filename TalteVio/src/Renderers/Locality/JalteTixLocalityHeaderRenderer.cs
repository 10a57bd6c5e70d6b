/*
 * Builds the header graphic for a locality column. When the header is not compressed and the table
 * has a direction symbol, it places two full-height shapes to the right of the km area: a padded
 * background in the title colour, then a light grey arrow end. The table direction sets the
 * orientation of both shapes. The returned group always takes the requested size, so a compressed
 * header, or one without a symbol, comes back as an empty area of width by height.
 */
using System.Drawing;
using System.Windows.Forms;
using FascicleRenderer.Renderers.Locality;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;

namespace TalteVio.Renderers.Locality
{
    public class JalteTixLocalityHeaderRenderer : LocalityHeaderRenderer
    {
        public JalteTixLocalityHeaderRenderer(JalteTixFascicleRenderer renderer, Quadro table) : base(renderer, table)
        {
        }

        protected override AbstractGroup RenderHeaderContent(float width, float height, bool isCompressed, float kmWidth)
        {
            var headerGroup = new AbstractGroup();

            if (!isCompressed)
            {
                if (!table.TableDirectionSymbol.IsNull())
                {
                    // Down gives PaddedRight and every other direction gives PaddedLeft.
                    var sShapeType = (table.TableDirection == TableDirection.Down) ? AbstractShape.ShapeType.PaddedRight : AbstractShape.ShapeType.PaddedLeft;
                    var shape = new AbstractShape(sShapeType);
                    // Both shapes skip the km area. For example, width 100 and kmWidth 20 give x
                    // 20 and a shape width of 80.
                    shape.Location = new PointF(kmWidth, 0);
                    shape.Size = new SizeF(width - kmWidth, height);
                    shape.Padding = 0.05f;
                    shape.FillColor1 = table.TitleBgColor;
                    shape.FillColor2 = table.TitleBgColor;
                    headerGroup.Add(shape);

                    // This test checks Up while the one above checks Down, so a direction that is
                    // neither gets PaddedLeft paired with ArrowEndRight.
                    var endSShapeType = (table.TableDirection == TableDirection.Up) ? AbstractShape.ShapeType.ArrowEndLeft : AbstractShape.ShapeType.ArrowEndRight;
                    var endShape = new AbstractShape(endSShapeType);
                    endShape.Location = new PointF(kmWidth, 0);
                    endShape.Size = new SizeF(width - kmWidth, height);
                    endShape.Padding = 0.05f;
                    endShape.FillColor1 = ControlPaint.LightLight(Color.LightGray);
                    endShape.FillColor2 = ControlPaint.LightLight(Color.LightGray);
                    // The arrow end is added second, after the background shape, and covers the
                    // same rectangle.
                    headerGroup.Add(endShape);
                }
            }

            // This is set outside the conditions, so the group keeps its full size even with no
            // children.
            headerGroup.Size = new SizeF(width, height);

            return headerGroup;
        }
    }
}
