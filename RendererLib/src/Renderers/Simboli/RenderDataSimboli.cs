/*
 * Carries one symbol template through rendering: the SimboliTemplate, a numeric symbol type, its
 * text Lines and an AlignToSymbol flag. RenderEmptySimboliTemplate returns two zero-size groups in
 * a fixed order, SimboliTemplateVertical then SimboliTemplateHorizontal.
 */
using System.Collections.Generic;
using System.Drawing;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Simboli
{
    public class RenderDataSimboli
    {
        public decimal TypeSimbolo;
        public List<string> Lines;
        public SimboliTemplate SimboliTemplate;
        public bool AlignToSymbol;

        /// <summary>
        /// TypeSimbolo starts at 0 with alignment off; Lines and SimboliTemplate remain null until
        /// assigned.
        /// </summary>
        public RenderDataSimboli()
        {
            AlignToSymbol = false;
            TypeSimbolo = 0;
        }

        public static AbstractGroup[] RenderEmptySimboliTemplate()
        {
            var emptyNoteVertical = new AbstractGroup { Name = "SimboliTemplateVertical", Size = SizeF.Empty };
            var emptyNoteHorizontal = new AbstractGroup { Name = "SimboliTemplateHorizontal", Size = SizeF.Empty };
            return new[] { emptyNoteVertical, emptyNoteHorizontal };
        }

        ~RenderDataSimboli()
        {
            Lines = null;
            SimboliTemplate = null;
        }
    }
}
