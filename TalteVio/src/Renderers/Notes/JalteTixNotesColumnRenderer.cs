/*
 * Passes the table, train and train-time note lists straight to the base NotesColumnRenderer for
 * the JalteTix fascicle renderer, adding no behaviour of its own.
 */
using System.Collections.Generic;
using FascicleRenderer;
using FascicleRenderer.Renderers.Notes;
using Velberel.TrainTable.Model;

namespace TalteVio.Renderers.Notes
{
    public class JalteTixNotesColumnRenderer : NotesColumnRenderer
    {
        public JalteTixNotesColumnRenderer(JalteTixFascicleRenderer fascicleRenderer, List<Note> tableNotes, List<Note> trainNotes, List<Note> trainTimeNotes)
            : base(fascicleRenderer, tableNotes, trainNotes, trainTimeNotes)
        {
            
        }
    }
}
