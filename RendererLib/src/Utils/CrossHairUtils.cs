using System.Drawing;
using ReportFramework.Engine.Abstraction;

namespace RendererLib.Utils
{
    public static class CrossHairUtils
    {
        /// <summary>
        /// Aggiunge delle abbondanze alle dimensioni ed all'ubicazione del rettangolo.
        /// Tali abbondanze servono per l'utilizzo delle crosshair.
        /// </summary>
        public static RectangleF AddAbundance(RectangleF rect, SizeF pageSize, float abundance, float abundanceH)
        {
            var height = rect.Height;
            var width = rect.Width;

            var x = rect.X;
            var y = rect.Y;

            if (abundance < 0)
                abundance = 0;

            if (abundanceH < 0)
                abundanceH = 0;

            // Verifica se il punto di ubicazione ha ascissa nulla. 
            // In questo caso, si aggiunge l'abbondanza in senso "negativo" alla X ed in senso "positivo" alla larghezza 
            if (x == 0)
            {
                x -= abundance;
                width += abundance;
            }

            // Verifica se il punto di ubicazione ha ordinata nulla. 
            // In questo caso, bisogna aggiungere l'abbondanza in senso "negativo" alla Y ed in senso "positivo" all'altezza
            if (y == 0)
            {
                y -= abundanceH;
                height += abundanceH;
            }

            // Verifica se il rettangolo ha altezza massima
            if (rect.Height == pageSize.Height)
                height = rect.Height + (abundanceH * 2);
            else if (rect.Y + height == pageSize.Height)    // Verifica se il rettangolo termina sul bordo superiore
                height += abundanceH;

            // Verifica se il rettangolo ha larghezza massima
            if (rect.Width == pageSize.Width)
                width = rect.Width + (abundance * 2);
            else if (rect.X + width == pageSize.Width) // Verifica se il rettangolo termina sul bordo destro
                width += abundance;

            var rect2 = new RectangleF(x, y, width, height);

            return rect2;
        }

        public static void AddAbundance(AbstractComponent rectangle, SizeF pageSize, float abundance, float abundanceH)
        {
            var rect = new RectangleF(rectangle.Location, rectangle.Size);

            var newRect = AddAbundance(rect, pageSize, abundance, abundanceH);

            rectangle.Location = newRect.Location;
            rectangle.Size = newRect.Size;
        }
    }
}
