/*
 * Merges near-identical notes of consecutive bus entries in a Quadro. CompressNotes keeps the
 * train entries whose Type is "BUS", in table order, and compares each note of one entry with each
 * note of the next using Jaro-Winkler similarity. When a pair is close enough, a word-level diff
 * rebuilds the master note's text. Words found in only one of the two notes are tagged with that
 * entry's NumTrain, and the slave note takes the master's Id and text. Notes are changed in place.
 */
using System.Collections.Generic;
using System.Linq;
using Velberel.TrainTable.Model;
using ReportFramework.Utils;

namespace RendererLib.Utils
{
    public class NoteCompressor
    {
        private class NoteDistance
        {
            public Note Master;
            public Note Slave;
            public float Distance;

            public NoteDistance(Note master, Note slave, float distance)
            {
                Master = master;
                Slave = slave;
                Distance = distance;
            }
        }

        /// <summary>
        /// Similarity threshold: a pair is merged only when its score is strictly above 0.8.
        /// </summary>
        private const float MinDistance = 0.8f;

        public static void CompressNotes(Quadro table)
        {
            var busTrains = table.TrainTables.Where(t => t.Type == "BUS").ToList();
            CompressNotesBus(busTrains);
        }

        private static List<Note> ExtractBusNote(TrenoQuadro bus)
        {
            var busStop = bus.Notes.Where(n => n.TextNote.StartsWith("Punti fermata autoservizi"));

            if( busStop.Count() > 0 )
                return busStop.ToList();
            else
                return new List<Note>();
        }

        /// <summary>
        /// Appends " solo (extraText)". If the text ended with a comma, semicolon or full stop,
        /// that mark is moved after the addition. Example: "Roma," with 123 gives "Roma solo
        /// (123),". Expects a non-empty TextNote.
        /// </summary>
        private static void AppendExtraText(Note note, string extraText)
        {
            var lastNoteChar = note.TextNote[note.TextNote.Length - 1];
            note.TextNote += string.Format(" solo ({0})", extraText);

            switch (lastNoteChar)
            {
                case ',':
                case ';':
                case '.':
                    note.TextNote = note.TextNote.Remove(note.TextNote.LastIndexOf(lastNoteChar), 1);
                    note.TextNote += lastNoteChar;
                    break;
            }
        }

        private static void CompressNotesBus(List<TrenoQuadro> bus)
        {
            // Only adjacent entries are compared, i with i + 1, so with fewer than two bus entries
            // nothing happens. A note rewritten as slave in one step can serve as master in the
            // next.
            for (int i = 0; i < bus.Count - 1; i++)
            {
                foreach (var noteMaster in bus[i].Notes)
                {
                    if (noteMaster == null) continue;

                    foreach (var noteSlave in bus[i + 1].Notes)
                    {
                        if (noteSlave == null) continue;

                        var distance = Distance.JaroWinkler(noteMaster.TextNote, noteSlave.TextNote);

                        if (distance > MinDistance)
                        {
                            var words1 = new List<string>(noteMaster.TextNote.Split(new [] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
                            var words2 = new List<string>(noteSlave.TextNote.Split(new [] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));

                            List<DiffItem<string>> diffList = null;

                            // The shorter word list goes first, so Inserted chunks come from the
                            // longer note and Removed chunks from the shorter one. That decides
                            // which entry's NumTrain is appended; on equal counts the slave's list
                            // counts as the shorter.
                            if (words1.Count < words2.Count)
                            {
                                diffList = Difference.GetDiff(words1, words2);
                            }
                            else
                            {
                                diffList = Difference.GetDiff(words2, words1);
                            }

                            // The text is rebuilt chunk by chunk: each chunk's words are joined
                            // with spaces, tagged if inserted or removed, and followed by a space.
                            // Double spaces are then collapsed.
                            noteMaster.TextNote = string.Empty;

                            foreach (DiffItem<string> s in diffList)
                            {
                                noteMaster.TextNote += string.Join(" ", s.Values.ToArray());

                                if (s.DiffType == DiffType.Inserted)
                                    AppendExtraText(noteMaster, words1.Count < words2.Count ? bus[i + 1].NumTrain : bus[i].NumTrain);

                                if (s.DiffType == DiffType.Removed)
                                    AppendExtraText(noteMaster, words1.Count < words2.Count ? bus[i].NumTrain : bus[i + 1].NumTrain);

                                noteMaster.TextNote += " ";
                            }

                            noteMaster.TextNote = noteMaster.TextNote.Replace("  ", " ");
                            // The slave becomes identical to the master, Id included, so both
                            // entries now carry the same merged note.
                            noteSlave.Id = noteMaster.Id;
                            noteSlave.TextNote = noteMaster.TextNote;
                        }
                    }
                }
            }
        }
    }
}
