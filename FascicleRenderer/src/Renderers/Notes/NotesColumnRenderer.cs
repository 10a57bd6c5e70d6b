/*
 * Lays out the notes of a table in two areas: a vertical column beside the table and a horizontal
 * band built in columns. Table notes, train-time notes and train notes are each sorted, split into
 * lines at one width and rendered as one group per note, in that order. Whole notes fill the
 * vertical area from the top until the next one would exceed its height. The notes left over are
 * cut into single-line groups and stacked into columns of the horizontal area, placed left to
 * right. Lines that do not fit are dropped and reported through the fascicle's warning manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Utils;
using ReportFramework.Engine.Abstraction.Layouts;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;
using RendererLib.Renderers.Notes;
using RendererLib.Utils;
using RendererLib.Warnings;
using ReportFramework.Engine.Abstraction.Components;
using RendererLib.Renderers.Interfaces;

namespace FascicleRenderer.Renderers.Notes
{
    public class NotesColumnRenderer : AbstractRenderer<FascicleRenderer>, INotesColumnRenderer
    {
        /// <summary>
        /// Gap added between adjacent columns of the horizontal area.
        /// </summary>
        private const float HORIZ_NOTE_SPACE = 0.35f; //spazio tra note orizzontali
        private List<Note> _trainTimeNotes;
        private List<Note> _trainNotes;
        private List<Note> _tableNotes;

        #region Costruttori
        /// <summary>
        /// The lists are kept by reference, and CalculateNoteLines sorts them in place.
        /// </summary>
        public NotesColumnRenderer(FascicleRenderer fascicleRenderer, List<Note> tableNotes, List<Note> trainNotes, List<Note> trainTimeNotes)
            : base(fascicleRenderer)
        {
            this._tableNotes = tableNotes;
            this._trainNotes = trainNotes;
            this._trainTimeNotes = trainTimeNotes;
        }

        ~NotesColumnRenderer()
        {
            this._trainTimeNotes = null;
            this._trainNotes = null;
            this._tableNotes = null;
        }
        #endregion

        /// <summary>
        /// Returns the same pair as the layout overload of Render, in the same order and with the
        /// same names, but both groups have zero size.
        /// </summary>
        public static AbstractGroup[] RenderEmptyNotes()
        {
            AbstractGroup vertical = new AbstractGroup();
            vertical.Name = "NoteVertical";
            vertical.Size = SizeF.Empty;
            AbstractGroup horizontal = new AbstractGroup();
            horizontal.Name = "NoteHorizontal";
            horizontal.Size = SizeF.Empty;
            return new AbstractGroup[] { vertical, horizontal };
        }

        /// <summary>
        /// Returns one group per note in ExtractNotesLines order: table notes first, then
        /// train-time notes, then train notes; each group is named after its note Id.
        /// </summary>
        public AbstractGroup[] Render(float maxWidth)
        {
            List<RenderData> notesInfo = ExtractNotesLines(maxWidth);
            AbstractGroup[] notesGroups = new AbstractGroup[notesInfo.Count];

            Parallel<RenderData> parallel = new Parallel<RenderData>(true);
            // Each callback writes only its own index, so the array keeps list order.
            parallel.ForeachWithResults(notesInfo, notesGroups, (index, renderData, results) =>
            {
                NoteRenderer noteRenderer = new NoteRenderer(FascicleRenderer, renderData);
                noteRenderer.Render();

                AbstractGroup group = noteRenderer.MakeGroup();
                group.Name = string.Format("Note-{0}", renderData.Note.Id);

                notesGroups[index] = group;
            });
            
            return notesGroups;
        }

        //restituisce [0] gruppo delle note verticali, [1] gruppo note orizzontali.
        public AbstractGroup[] Render(float vWidth, float vHeight, float hWidth, float hHeight, RectangleF tableBox)
        {
            // A zero vertical width falls back to a third of the horizontal width, e.g. hWidth 18
            // gives 6; this width is used to split every note into lines, including the ones that
            // later go to the horizontal area.
            if (vWidth == 0)
                vWidth = hWidth / 3;

            // i is declared outside the loop because its final value marks the first note that did
            // not fit vertically.
            int i = 0;
            AbstractGroup[] notesGroups = Render(vWidth);

            float vX = 0, vY = 0, vMaxWidth = 0;
            AbstractGroup notesVertGroup = new AbstractGroup();
            notesVertGroup.Name = "NoteVertical";

            for (; i < notesGroups.Length; i++)
            {
                AbstractGroup group = notesGroups[i];
				// Stops at the first note that overflows, and later shorter notes are not tried,
				// so note order is kept across both areas.
				if (vY + group.Height > vHeight)
                    break;
				
                group.Location = new PointF(0, vY);

                notesVertGroup.Add(group);

				vY += group.Height;
                vMaxWidth = Math.Max(vMaxWidth, group.Width);
            }
            notesVertGroup.Size = new SizeF(vMaxWidth, vY);


			float hX = 0, hY = 0, hMaxWidth = 0, hMaxHeight = 0, hFullWidth = 0;

            AbstractGroup notesHorizGroup = new AbstractGroup();
            notesHorizGroup.Name = "NoteHorizontal";

            // These are the notes from i onward; if every note fit vertically, this array is empty
            // and the horizontal group ends with zero size.
            AbstractGroup[] remainingNotes = ArrayUtils.Copy(notesGroups, i, notesGroups.Length - i);
            AbstractGroup[] noteLines = ExtractLinesFromGroups(remainingNotes);
		
            int j = 0;
            for (; j < noteLines.Length; j++)
            {
                AbstractGroup group = noteLines[j];
				// A line that would overflow the height starts a new column right of the widest
				// line of the current column plus HORIZ_NOTE_SPACE; e.g. a widest line of 4
				// starting at 0 moves the next column to 4.35.
				if (hY + group.Height > hHeight)
                {
					hX += hMaxWidth + HORIZ_NOTE_SPACE;
					hY = 0;
					hMaxWidth = 0;
				}

                // A line past hWidth may still be placed: it only triggers a warning if it crosses
                // the fascicle's right edge, and placement stops only when it passes the vertical
                // group's width plus the table width, or when the vertical notes are taller than
                // the table.
                if (hX + group.Width > hWidth)
                {
                    if (tableBox.X + hX + group.Width > FascicleRenderer.Fascicolo.Width)
                        FascicleRenderer.WarningManager.AddWarning(RenderWarningType.Warning, FascicleRenderer,
                            "nota orizzontale STAMPATA oltre lo spazio disponibile ORIZZONTALE");

					if (hX + group.Width > notesVertGroup.Width + tableBox.Width)
						break;
					
					if (notesVertGroup.Height > tableBox.Height)
                    {
                        FascicleRenderer.WarningManager.AddWarning(RenderWarningType.Warning, FascicleRenderer,
                            "nota orizzontale NON STAMPATA perchè oltre lo spazio disponibile VERTICALE");
						break;
					}
				}

				hMaxWidth = Math.Max(hMaxWidth, group.Width);

                group.Location = new PointF(hX, hY);
                notesHorizGroup.Add(group);

                
                // The recorded width is clipped to hWidth, so a line placed beyond hWidth does not
                // make the group wider than hWidth.
                hFullWidth = Math.Max(hFullWidth, Math.Min(hWidth, hX + group.Width));
                
				hY += group.Height;
                // Ends as the height of the tallest column.
                hMaxHeight = Math.Max(hMaxHeight, hY);
			}

			// j is short of the total only after one of the breaks above.
			if (j < noteLines.Length)
				FascicleRenderer.WarningManager.AddWarning(RenderWarningType.Warning, FascicleRenderer, 
                    "non tutte le righe di nota sono state stampate");

            notesHorizGroup.Size = new SizeF(hFullWidth, hMaxHeight);

            return new AbstractGroup[] { notesVertGroup, notesHorizGroup };
        }

        //separa i gruppi composti da più righe in più gruppi ognuno rappresentante una riga
        private AbstractGroup[] ExtractLinesFromGroups(AbstractGroup[] notes)
        {
            List<AbstractGroup> groups = new List<AbstractGroup>();
            // Keeps note order and, within each note, line order.
            foreach (AbstractGroup note in notes)
                groups.AddRange(SplitGroupNotes(note));
            return groups.ToArray();
        }

        //estrae le linee di nota da un gruppo che le comprende tutte
        private List<AbstractGroup> SplitGroupNotes(AbstractGroup note)
        {
            List<AbstractGroup> groups = new List<AbstractGroup>();

            float y = 0;
            float lineHeight = 0;
            AbstractGroup group = new AbstractGroup();
            foreach (AbstractComponent ac in note.Items)
            {
                // Items sharing a Y form one line; a change of Y closes the current group at the
                // note's full width and at the height of the last item added to it.
                if (ac.Y != y)
                {
                    group.Size = new SizeF(note.Width, lineHeight);
                    groups.Add(group);
                    group = new AbstractGroup();
                    y = ac.Y;
                }
                // Each item's Y is reset to 0 so the line group can be positioned on its own; this
                // changes the items of the original note group.
                ac.Location = new PointF(ac.X, 0);
                group.Items.Add(ac);
                lineHeight = ac.Height;
            }

            // The final line is sized to the right edge of its last item rather than to the note
            // width.
            if (group.Items.Count > 0)
            {
                AbstractComponent last = group.Items[group.Items.Count - 1];
                group.Size = new SizeF(last.X + last.Width, last.Height);
                groups.Add(group);
            }

            return groups;
        }

        private List<RenderData> ExtractNotesLines(float maxWidth)
        {
            List<RenderData> notesInfo = new List<RenderData>();

            // Only table notes are aligned to their symbol; this order sets the stacking order in
            // both areas.
            notesInfo.AddRange(CalculateNoteLines(_tableNotes, maxWidth, true, NoteType.Table));
            notesInfo.AddRange(CalculateNoteLines(_trainTimeNotes, maxWidth, false, NoteType.TrainTime));
            notesInfo.AddRange(CalculateNoteLines(_trainNotes, maxWidth, false, NoteType.Train));

            return notesInfo;
        }

        private RenderData[] CalculateNoteLines(List<Note> notes, float maxWidth, bool alignToSymbol, NoteType type)
        {
            // Sorts the caller's list in place before measuring, so the output follows the sorted
            // order.
            notes.Sort(new Note.NoteSortComparer());
            RenderData[] noteInfoArray = new RenderData[notes.Count];

            Parallel<Note> parallel = new Parallel<Note>(true);
            parallel.ForeachWithResults(notes, noteInfoArray, (index, note, results) =>
            {
                RenderData noteInfo = new RenderData();
                // Lines are computed at maxWidth, the width passed down from Render.
                noteInfo.Lines = NoteRenderer.CalculateNoteLines(note, maxWidth);
                noteInfo.Note = note;
                noteInfo.AlignToSymbol = alignToSymbol;
                noteInfo.TypeNote = type;

                results[index] = noteInfo;
            });

            return noteInfoArray;
        }
    }
}
