/*
 * Table background renderer that only forwards its JalteTix renderer and table to the base
 * constructor, adding no behaviour.
 */
using System.Drawing;
using FascicleRenderer;
using Velberel.TrainTable.Model;

namespace TalteVio.Renderers.Table
{
    public class JalteTixTableBackgroundRenderer:FascicleRenderer.Renderers.Table.TableBackgroundRenderer
    {
        public JalteTixTableBackgroundRenderer(JalteTixFascicleRenderer renderer, Quadro table) : base(renderer, table)
        {
        }
    }
}
