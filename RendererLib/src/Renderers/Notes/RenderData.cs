/*
 * Carries one note through rendering: the note itself, its NoteType, its text already split into
 * Lines, and an AlignToSymbol flag. RenderEmptyNotes builds a fixed pair of zero-size groups,
 * NoteVertical first and NoteHorizontal second.
 */
using System.Collections.Generic;
using System.Drawing;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers.Notes
{
    public class RenderData
    {
        public NoteType TypeNote;
        public List<string> Lines;
        public Note Note;
        public bool AlignToSymbol;

        /// <summary>
        /// Defaults are type Inizio_Colonna with symbol alignment off; Lines and Note stay null
        /// until the caller sets them.
        /// </summary>
        public RenderData()
        {
            AlignToSymbol = false;
            TypeNote = NoteType.Inizio_Colonna;
        }

        public static AbstractGroup[] RenderEmptyNotes()
        {
            var emptyNoteVertical = new AbstractGroup { Name = "NoteVertical", Size = SizeF.Empty };
            var emptyNoteHorizontal = new AbstractGroup { Name = "NoteHorizontal", Size = SizeF.Empty };
            return new[] { emptyNoteVertical, emptyNoteHorizontal };
        }

        ~RenderData()
        {
            Lines = null;
            Note = null;
        }
    }
}
