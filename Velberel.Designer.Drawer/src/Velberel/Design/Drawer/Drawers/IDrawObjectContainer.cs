/*
 * Contract for a view that owns a GraphicsList, exposes its drawing area size and can refresh.
 */
using ReportFramework;

namespace Velberel.Design.Drawer.Drawers {
    public interface IDrawObjectContainer {
        GraphicsList GraphicsList { get; set; }
        void RefreshContent();
        float DrawAreaHeight { get; set; }
        float DrawAreaWidth { get; set; }
    }
}
