using System.Collections.Generic;
using RendererLib.Warnings;
using Velberel.TrainTable.Model;
using Xunit;

namespace Velberel.Tests.Renderer
{
    /// <summary>
    /// The warnings of a render are collected and summarised once each.
    /// </summary>
    public class WarningTests
    {
        [Fact]
        public void WarningsAreCollectedAndSummarised()
        {
            Quadro table = new Quadro();
            table.PrintTableNumber = "12";
            RenderWarningManager manager = new RenderWarningManager();

            manager.AddWarning(RenderWarningType.TableImpact, table, 3, "Quadro 12 oltre la dimensione del Fascicolo");
            manager.AddWarning(RenderWarningType.TableImpact, table, 3, "Quadro 12 oltre la dimensione del Fascicolo");
            manager.AddWarning(RenderWarningType.Notes, table, 4, "non tutte le righe di nota sono state stampate");

            List<RenderWarning> warnings = manager.GetDistinctWarnings();

            Assert.Equal(2, warnings.Count);
            Assert.Equal("WARNING Ingombro quadro: Pagina: 3 - Quadro 12-A --> Quadro 12 oltre la dimensione del Fascicolo", warnings[0].ToString());
            Assert.Equal("Note", warnings[1].TypeDescription);
        }

        [Fact]
        public void AWarningWithoutATableIsSummarisedOnce()
        {
            RenderWarningManager manager = new RenderWarningManager();

            manager.AddWarning(RenderWarningType.Unknown, null, 2, "pagina editoriale");
            manager.AddWarning(RenderWarningType.Unknown, null, 2, "pagina editoriale");

            Assert.Equal("WARNING Generico: Pagina: 2 - Quadro  --> pagina editoriale", Assert.Single(manager.GetDistinctWarnings()).ToString());
        }
    }
}
