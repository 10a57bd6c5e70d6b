/*
 * Prepares the train tables of a timetable booklet and lays them out as page groups, as a
 * specialisation of BaseFascicleRenderer. The Setup and Extract methods run per table before
 * drawing: they assign note symbols from dictionaries the caller passes in, so numbering continues
 * across trains and tables in the order they are processed. They also decide whether origin,
 * destination and km columns show, and set periodicity symbols and bold or italic fonts on times.
 * RenderFascicleLayout then chooses between a new page and stacking under the previous table,
 * calls RenderPage to build the group from the left or right template objects, and appends it to
 * pageComponentList at a vertical offset derived from currentPage and the fascicle height.
 * RenderEditorialPage builds non-table pages from a named template, and the Create factories
 * return this project's concrete renderers, each constructed with this instance.
 */
using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;
using RendererLib.Renderers;
using RendererLib.Renderers.Interfaces;
using RendererLib.Renderers.Notes;
using RendererLib.Renderers.Times;
using RendererLib.Renderers.Utils;
using RendererLib.Template;
using RendererLib.Utils;
using RendererLib.Warnings;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FascicleRenderer
{
    /// <summary>
    /// Classe di rendering per una rappresentazione grafica dei orari del Vettore.
    /// </summary>
    public class FascicleRenderer : BaseFascicleRenderer
    {
        /// <summary>
        /// Override metodo 'GetEditorialPagesRenderer'.
        /// </summary>
        protected override IEditorialPagesRenderer GetEditorialPagesRenderer()
        {
            // Reuses the editorial renderer held in editorialRenderer when there is one; the
            // explicit cast requires that stored object to be an EditorialPagesRenderer.
            EditorialPagesRenderer renderer = (EditorialPagesRenderer)editorialRenderer;
            if (renderer == null)
            {
                renderer = new EditorialPagesRenderer(this, true);
            }
            // The back-reference is set on every call, so a reused renderer is also pointed at
            // this instance.
            renderer.FascicleRenderer = this;
            // The shared TextUtils.errorIngombro flag is cleared each time an editorial renderer
            // is handed out.
            TextUtils.errorIngombro = false;
            return renderer;
        }

        /// <summary>
        /// Font simbolo per periodicità.
        /// </summary>
        private const string FONTNAME_PERIODICITY_SYMBOL = "LogoFS";

        /// <summary>
        /// Font simbolo per Orgine/Destinazione.
        /// </summary>
        private const string FONTNAME_ORIGDEST_SYMBOL = "infotra2";

        /// <summary>
        /// Font simbolo per note nomi treni.
        /// </summary>
        private const string FONTNAME_TRAINNAMENOTES = "infotra2";

        /// <summary>
        /// Font simbolo per note orari.
        /// </summary>
        private const string FONTNAME_TRAINNOTES = "infotra2";

        /// <summary>
        /// Font simbolo per note orari.
        /// </summary>
        private const string FONTNAME_TIMENOTES = "FontTimeNotes";

        /// <summary>
        /// Simbolo per periodicità giornaliera.
        /// </summary>
        private const string PERIODICITY_SYMBOL = "9";

        private const int NEXT_TABLE_LITTLE_RMNCOLS = 3;
        private const int NEXT_TABLE_MIN_COL = 1;
        /// <summary>
        /// Set to true once the oversized-title message box has been shown, or once a symbols-page
        /// title has been forced into a single label. Nothing in this class sets it back to false,
        /// so RenderEditorialPage shows that message at most once for each renderer instance.
        /// </summary>
        private bool alertIngombro = false;


        /// <summary>
        /// Override metodo per il calcolo della dimensione massima delle colonne.
        /// </summary>
        protected override float CalculateMaxTrainTimeColumnWidth(float currentWidth, float spacePerCol)
        {
            // Only AV-type fascicles cap a column's width; every other type simply grows by
            // spacePerCol. Example with maxWidth 12: current 10 plus 4 gives 14, which exceeds 12,
            // so the result is Max(10, 12) = 12. A column already at 13 stays at 13, so the cap
            // never shrinks a column.
            if (fascicle.IsAVType)
            {
                float maxWidth = fascicle.GetColumnMaximumWidth();
                if (currentWidth + spacePerCol > maxWidth)
                {
                    return Math.Max(currentWidth, maxWidth);
                }
                else
                    return currentWidth + spacePerCol;
            }
            else
                return currentWidth + spacePerCol;
        }

        /// <summary>
        /// Override metodo per il calcolo dell'eventuale numero di quadri nella pagina.
        /// </summary>
        protected override int CalculateNumberOfTablesPage(Quadro table, float tableWidth, float tableHeight, bool isSameTableBefore, AbstractGroup[] notes, ref bool needNewPage)
        {
            float notesSize = 0;

            // Only tables that allow several per page are measured; any other table counts as one
            // table per page.
            if (table.EnableMultiTablePage)
            {
                // The template used depends on whether currentPage is a left or right page,
                // because the two sides can place Table, Notes and TableId differently.
                List<TemplateObject> templateObjs = IsPageLeft(currentPage) ? leftTemplateObjs : rightTemplateObjs;
                TemplateObject tableTemplateObj = TemplateObject.FindById(templateObjs, "Table");
                float tableMarginY = tableTemplateObj.EvaluateY(templateObjs);

                TemplateObject notesTemplateObj = TemplateObject.FindById(templateObjs, "Notes");
                float notesMarginY = notesTemplateObj.EvaluateY(templateObjs);
                // verticalOrientation is true when the Notes template's direction attribute is
                // "Horizontal". It decides which notes group (index 0 or 1) reserves space below
                // the tables.
                bool verticalOrientation = notesTemplateObj.GetExtendedAttributeSafe("direction") == "Horizontal";

                TemplateObject tableIdObj = TemplateObject.FindById(templateObjs, "TableId");
                float bandHeightLogo = 0;

                // The TableId band height is optional and stays 0 without the attribute. It is
                // parsed with the invariant culture so a value such as "1.5" reads the same on
                // every locale.
                if (tableIdObj != null && tableIdObj.ExistExtendedAttribute("heightband"))
                {
                    bandHeightLogo = float.Parse(tableIdObj.GetExtendedAttributeSafe("heightband"), CultureInfo.InvariantCulture);
                }

                // Calcolo la posizione del prossimo quadro a partire dall'ultimo quadro della lista per rendering verticale. 
                float lastTableY = isSameTableBefore ? FindPageLastY(false) : FindLastTableY(GetCurrentTableGroupName(table));
                // Space left on the current page in the stacked coordinate space, keeping a 9-unit
                // margin. Example: page 2 of height 297 with the last table ending at 500 gives
                // 594 - 500 - 9 = 85.
                float maxLocation = (currentPage * fascicle.Height) - lastTableY - 9f;

                // A new AV table, or a continuation of the same table, measures against a whole
                // page minus the logo band. A continuation also forces needNewPage, which the
                // caller sees through the ref parameter.
                if (fascicle.IsAVType && !isSameTableBefore)
                {
                    maxLocation = fascicle.Height - bandHeightLogo;
                }
                else if (isSameTableBefore)
                {
                    maxLocation = fascicle.Height - bandHeightLogo;
                    needNewPage = true;
                }

                
                if (verticalOrientation)
                {
                    // With "Horizontal" notes only the first notes group is reserved. Otherwise
                    // the second group's height is reserved, and the first group's bottom,
                    // measured from the Notes template Y, must fit inside maxLocation. The else
                    // branch therefore needs notes to hold at least two groups.
                    notesSize = notes[0].Height;
                }
                else
                {
                    float localitiesOffset = notesMarginY + notes[0].Height;
                    notesSize = notes[1].Height;

                    if (localitiesOffset >= maxLocation)
                    {
                        needNewPage = true;
                    }
                }

                // Vertical space one more table needs: its height, a 1.2 gap and the Table
                // template's Y margin.
                float nextTableOffset = tableHeight + 1.2f + tableMarginY;

                // When nothing fits, or a new page is already required, capacity is measured on a
                // fresh page instead.
                if (maxLocation < 1f || nextTableOffset > maxLocation || needNewPage)
                {
                    needNewPage = true;
                    maxLocation = fascicle.Height - bandHeightLogo;
                }

                // Truncated division with a floor of one. Example: maxLocation 280, notesSize 40
                // and nextTableOffset 60 give (240 / 60) = 4 tables. A negative or tiny quotient
                // still returns 1.
                int tables = Math.Max(1, (int)((maxLocation - notesSize) / nextTableOffset));

                return tables;
            }
            else
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Override metodo per il la configurazione delle note del treno.
        /// </summary>
        protected override void SetupTableTrainsNotes(TrenoQuadro trainTable, Dictionary<decimal, Note> trainNotes)
        {
            // Numbers each note id the first time it is seen, using trainNotes.Count + 1. Because
            // trainNotes is shared across calls, numbering continues across all trains that use
            // the same dictionary.
            Font symbolTrainFont = FontManager.Instance.GetFont(FONTNAME_TRAINNOTES, fascicle.NoteFontSize, FontStyle.Regular);
            Dictionary<decimal, decimal> trainNotesCounter = new Dictionary<decimal, decimal>();

            trainTable.Notes.ForEach(note =>
            {
                if (!trainNotes.ContainsKey(note.Id))
                {

                    note.Incremental = trainNotes.Count + 1;
                    string numberNote = (trainNotes.Count + 1).ToString();
                    char[] symbols = numberNote.ToCharArray();
                    int symbol;
                    // A number with several digits maps each digit d to character code d + 33, so
                    // note 12 becomes codes 34 and 35. A single digit maps to d + 48, so note 7
                    // becomes code 55, the digit '7' itself.
                    if (symbols.Length > 1)
                    {
                        for (int i = 0; i < numberNote.Length; i++)
                        {
                            symbol = Int32.Parse(symbols[i].ToString());
                            symbols[i] = (char)(symbol + 33);
                        }
                    }
                    else
                    {
                        symbol = Int32.Parse(symbols[0].ToString());
                        symbols[0] = (char)(symbol + 48);
                    }
                    string symbolString = new string(symbols);
                    
                    note.SymbolNote.Font = symbolTrainFont;
                    note.SymbolNote.Symbol = symbolString;
                    // The first Note object seen for an id becomes the reference entry; later
                    // notes with that id copy its symbol and Incremental.
                    trainNotes.Add(note.Id, note);
                    trainNotesCounter.Add(note.Id, note.Incremental);
                }
                else
                {
                    // A repeated id takes the symbol and Incremental from the first occurrence,
                    // but the font comes from this call's NoteFontSize.
                    note.SymbolNote.Font = symbolTrainFont;
                    note.SymbolNote.Symbol = trainNotes[note.Id].SymbolNote.Symbol;
                    note.SymbolNote.Incremental = trainNotes[note.Id].Incremental;
                    note.Incremental = trainNotes[note.Id].Incremental;
                } 


            });
        }

        /// <summary>
        /// Override metodo per il la configurazione delle note del nome treno.
        /// </summary>
        protected override void SetupTableTrainNameNotes(TrenoQuadro trainTable, Dictionary<string, KeyValuePair<string, Note>> trainNotes)
        {
            // Name notes get an Incremental of 10000 plus the dictionary count, which keeps them
            // at 10000 and above.
            int offset = 10000;
            Font symbolTrainFont = FontManager.Instance.GetFont(FONTNAME_TRAINNAMENOTES, fascicle.NoteTimeFontSize, FontStyle.Regular);
            // A name becomes a note only when it is longer than the number of times in the train.
            // Shorter names are left to be printed directly.
            if (!String.IsNullOrEmpty(trainTable.NameTrain) && trainTable.NameTrain.Length > trainTable.TrainTimes.Count)
            {
                // Trains with the same name share a single Note instance and symbol, keyed by the
                // name text.
                if (trainNotes.ContainsKey(trainTable.NameTrain))
                {
                    KeyValuePair<string, Note> noteTrainName = trainNotes[trainTable.NameTrain];
                    trainTable.Notes.Add(noteTrainName.Value);
                    trainTable.NameTrainNote = noteTrainName.Value;
                }
                else
                {
                    // Symbols are lower-case letters taken by order of first appearance: the first
                    // distinct name gets code 97 ('a'), the second code 98, and so on.
                    string symbol = ((char)(trainNotes.Count + 97)).ToString();
                    Note trainNote = new Note();
                    // The Id is the train's Id negated.
                    trainNote.Id = new decimal(-1) * trainTable.Id;
                    trainNote.TextNote = trainTable.NameTrain;
                    trainNote.NoteFont = trainTable.NameFont;
                    trainNote.Incremental = trainNotes.Count + offset;
                    trainNote.SymbolNote.Font = symbolTrainFont;
                    trainNote.SymbolNote.Symbol = symbol;
                    // HideInTrainHeader is set so the name note is not drawn with the other header
                    // notes.
                    trainNote.HideInTrainHeader = true;
                    trainNotes.Add(trainTable.NameTrain, new KeyValuePair<string, Note>(symbol, trainNote));
                    trainTable.Notes.Add(trainNote);
                    trainTable.NameTrainNote = trainNote;
                }
            }
        }

        /// <summary>
        /// Override metodo per il calcolo della configurazione delle note orarie.
        /// </summary>
        protected override void SetupTableTrainTimsNotes(TrenoQuadro trainTable, Dictionary<decimal, Note> trainTimeNotes)
        {
            // Symbols for time notes come from a letter sequence keyed by the order in which a
            // note id is first seen across all times of the trains passed in with the same
            // dictionary.
            Font symbolTimeFont = FontManager.Instance.GetFont(FONTNAME_TIMENOTES, fascicle.NoteTimeFontSize, FontStyle.Regular);
            foreach (Orario trainTime in trainTable.TrainTimes)
            {

                foreach (Note note in trainTime.Notes)
                {
                    if (!trainTimeNotes.ContainsKey(note.Id))
                    {
                        char[] symbols = null;

                        // From count 23 on, the value used for the symbol is count + 1, so symbol
                        // index 23 is never produced. Example: count 22 gives 22, count 23 gives
                        // 24.
                        if (trainTimeNotes.Count >= 23)
                            note.Incremental = trainTimeNotes.Count + 1;
                        else
                            note.Incremental = trainTimeNotes.Count;

                        // Indices below 26 use one character, code 65 + n. Larger ones use two
                        // characters: (n - 26) / 9 + 65, then (n - 26) % 9 + 34. Example: count 30
                        // gives index 31, so number 5 and codes 65 and 39.
                        if (note.Incremental < 26)
                        {
                            symbols = new char[1];
                            symbols[0] = (char)((note.Incremental) + 65);
                        }
                        else
                        {
                            symbols = new char[2];
                            int number = (int)note.Incremental - 26;
                            symbols[0] = (char)((number / 9) + 65);
                            symbols[1] = (char)((number % 9) + 34);
                        }

                        string symbol = new string(symbols);

                        // After the symbol is chosen, Incremental is reset to the raw count. From
                        // count 23 on, the stored Incremental is therefore one less than the index
                        // that produced the symbol.
                        note.Incremental = trainTimeNotes.Count;
                        note.SymbolNote.Font = symbolTimeFont;
                        note.SymbolNote.Symbol = symbol;
                        trainTimeNotes.Add(note.Id, note);
                    }
                    else
                    {
                        // A repeated id reuses the stored note's symbol and Incremental, with this
                        // call's time-note font.
                        note.SymbolNote.Font = symbolTimeFont;
                        note.SymbolNote.Symbol = trainTimeNotes[note.Id].SymbolNote.Symbol;
                        note.SymbolNote.Incremental = trainTimeNotes[note.Id].Incremental;
                        note.Incremental = trainTimeNotes[note.Id].Incremental;
                    }
                }
            }
        }

        /// <summary>
        /// Override metodo per estrarre le note dai treni.
        /// </summary>
        protected override void ExtractTrainsNotes(TrenoQuadro[] trainTables, List<Note> trainNotes, List<Note> trainTimeNotes)
        {
            // Collects distinct notes by Id into the caller's two lists, in train order and then
            // in time order, keeping the first Note object seen for each Id. The hash sets are
            // local, so notes already in the lists before the call are not checked for duplicates.
            HashSet<decimal> trainTimeNotesId = new HashSet<decimal>();
            HashSet<decimal> trainNotesId = new HashSet<decimal>();

            for (int i = 0; i < trainTables.Length; i++)
            {
                TrenoQuadro trainTable = trainTables[i];
                List<Note> trainTableNotes = trainTable.Notes;


                trainTableNotes.ForEach(note =>
                {
                    if (!trainNotesId.Contains(note.Id))
                    {

                        trainNotes.Add(note);
                        trainNotesId.Add(note.Id);

                    }
                });

                List<Orario> trainTableTimes = trainTable.TrainTimes;

                trainTableTimes.ForEach(time =>
                {
                    time.Notes.ForEach(note =>
                    {
                        if (!trainTimeNotesId.Contains(note.Id))
                        {
                            trainTimeNotes.Add(note);
                            trainTimeNotesId.Add(note.Id);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Override metodo per la configurazione del quadro orario da impostare.
        /// </summary>
        protected override void SetupTrainTable(Quadro table)
        {
            // StarFormat is switched off for every train in the table.
            new Parallel<TrenoQuadro>(true).Foreach(table.TrainTables, trainTable =>
			{
				trainTable.StarFormat = false;
			});
        }

        /// <summary>
        /// Override metodo per la configurazione della tabella delle origini e destinazioni.
        /// </summary>
        protected override void SetupTableOriginDestinations(Quadro table)
        {
            // Names of the table's localities, used to test whether a train starts or ends inside
            // this table.
            HashSet<string> localities = new HashSet<string>();
            // Gives a one-character "." whichever way the argument is set.
            Func<bool, string> noOriginDestinationSymbol = o => new string('.', o ? 1 : 1);

            table.Localities.ForEach(locality =>
            {
                localities.Add(locality.Name);
            });

            // An entry stays true when that train's origin or destination is not replaced by the
            // "." marker. The arrays are indexed like TrainTables.
            bool[] hasDestination = new bool[table.TrainTables.Count];
            bool[] hasOrigin = new bool[table.TrainTables.Count];

            new Parallel<TrenoQuadro>(true).ForeachWidthIndex(table.TrainTables, (index, trainTable) =>
            {
                // Null OD strings become empty, so later code can use them without null checks.
                trainTable.ODOrigin = trainTable.ODOrigin ?? string.Empty;
                trainTable.ODDestination = trainTable.ODDestination ?? string.Empty;
                // An origin that is a listed locality with a valid time in this train is replaced
                // by "." in the symbol font, keeping the original font size. Its flag is then
                // cleared.
                if (localities.Contains(trainTable.Origin))
                {
                    hasOrigin[index] = true;
                    if (table.ExistValidTrainTime(trainTable.Origin, trainTable.TrainTimes))
                    {

                        trainTable.OriginFont = FontManager.Instance.GetFont(FONTNAME_ORIGDEST_SYMBOL, trainTable.OriginFont.Size, FontStyle.Regular);
                        trainTable.ODOrigin = noOriginDestinationSymbol(trainTable.Origin == trainTable.Destination);
                        hasOrigin[index] = false;
                    }
                }
                else
                {
                    hasOrigin[index] = true;
                }

                if (localities.Contains(trainTable.Destination))
                {
                    hasDestination[index] = true;
                    if (table.ExistValidTrainTime(trainTable.Destination, trainTable.TrainTimes))
                    {

                        trainTable.DestinationFont = FontManager.Instance.GetFont(FONTNAME_ORIGDEST_SYMBOL, trainTable.DestinationFont.Size, FontStyle.Regular);
                        trainTable.ODDestination = noOriginDestinationSymbol(trainTable.Origin == trainTable.Destination);
                        hasDestination[index] = false;
                    }
                }
                else
                {
                    hasDestination[index] = true;
                }
            });

            // The origin row is hidden only when no train kept its origin flag, meaning every
            // origin was replaced by the marker. The destination check below works the same way.
            if (ArrayUtils.HasAll(hasOrigin, false))
            {
                table.ShowOrigin = false;
            }

            if (ArrayUtils.HasAll(hasDestination, false))
            {
                table.ShowDestination = false;
            }
        }

        /// <summary>
        /// Override metodo per la configurazione delle località.
        /// </summary>
        protected override void SetupTableLocalities(Quadro table)
        {
            // Records each locality's KmVisible flag by index, so the km column can be dropped
            // when no locality needs it.
            bool[] kmVisibles = new bool[table.Localities.Count];

            new Parallel<TrenoLocalita>(true).ForeachWidthIndex(table.Localities, (index, locality) =>
            {
                FontStyle style = locality.LocalityFont.Style;
                int indentation = locality.Indentation;


                // Traffic localities are forced to bold, keeping any other style bits they already
                // have.
                if (locality.Traffic && ((style & FontStyle.Bold) != FontStyle.Bold))
                {
                    style |= FontStyle.Bold;
                }


                // Intersection localities become italic and get indentation 1. Reference
                // localities get indentation 1 but keep their style.
                if (locality.Type == LocalityType.Intersection)
                {
                    if ((style & FontStyle.Italic) != FontStyle.Italic)
                    {
                        style |= FontStyle.Italic;
                    }


                    indentation = 1;
                }
                else if (locality.Type == LocalityType.Reference)
                {
                    indentation = 1;
                }

                // The font is replaced with the same font in the new style, so name and size carry
                // over.
                locality.LocalityFont = FontManager.Instance.GetFont(locality.LocalityFont, style);
                locality.Indentation = indentation;
                kmVisibles[index] = locality.KmVisible;
            });

            // ShowKm can only be turned off here, never on. The loop stops at the first visible
            // km, so countKmVisibles is 0 or 1.
            if (table.ShowKm)
            {
                int countKmVisibles = 0;
                for (int i = 0; i < kmVisibles.Length; i++)
                {
                    if (kmVisibles[i])
                    {
                        countKmVisibles++;
                        break;
                    }
                }

                table.ShowKm = countKmVisibles > 0;
            }
        }

        /// <summary>
        /// Override metodo per la configurazione dedgli orari dei treni.
        /// </summary>
        protected override void SetupTableTrainTimes(Quadro table)
        {
            // Font for the periodicity symbols, sized like the whole table's font.
            Font fontPeriodicity = FontManager.Instance.GetFont(FONTNAME_PERIODICITY_SYMBOL, fascicle.AllTableFont.Size);

            new Parallel<TrenoQuadro>(true).Foreach(table.TrainTables, trainTable =>
            {
                // Se non è impostata la periodicità di tutto il quadro, i simboli vengono gestiti a stack per colonna di treno.
                if (String.IsNullOrEmpty(trainTable.Periodicity))
                {
                    // Collapses runs of equal symbols. A time whose symbol equals the last kept
                    // symbol, and whose next time has that symbol too, becomes PERIODICITY_SYMBOL.
                    // Example: X, X, X, X becomes X, 9, 9, X, because lastSymbol only changes when
                    // a symbol is kept.
                    string lastSymbol = null;

                    for (int i = 0; i < trainTable.TrainTimes.Count; i++)
                    {
                         if (!String.IsNullOrEmpty(lastSymbol) && lastSymbol == trainTable.TrainTimes[i].Periodicity.Symbol && i + 1 < trainTable.TrainTimes.Count && trainTable.TrainTimes[i + 1].Periodicity.Symbol == lastSymbol)
                        {
                            Simbolo periodicity = trainTable.TrainTimes[i].Periodicity;
                            periodicity.Symbol = PERIODICITY_SYMBOL;
                            periodicity.Font = fontPeriodicity;
                        }
                        else
                        {

                            lastSymbol = trainTable.TrainTimes[i].Periodicity.Symbol;

                        }
                        // Times at intersection or reference localities that are flagged as
                        // intersections are drawn in bold italic.
                        bool hasIntersection = CheckIntersection(trainTable.TrainTimes[i], table, i);
                        if (hasIntersection)
                        {

                            trainTable.TrainTimes[i].TimeFont = FontManager.Instance.GetFont(trainTable.TrainTimes[i].TimeFont, FontStyle.Bold | FontStyle.Italic);
                        }
                    }
                }
                // Altrimenti viene gestito un intervallo di orari con periodicità '9' per dare un carattere continuativo della periodicità del quadro.
                else
                {
                    // startIndex is the first actual time that is not an intersection; lastIndex,
                    // found by the loop below, is the last one.
                    int startIndex = -1;
                    for (int i = 0; i < trainTable.TrainTimes.Count; i++)
                    {
                        Orario curOrario = trainTable.TrainTimes[i];
                        bool hasIntersection = CheckIntersection(curOrario, table, i);

                        if (curOrario.IsTime() && !hasIntersection)
                        {
                            startIndex = i;
                            break;
                        }
                    }

                    // Cicla per controllare se la localita precdente e successiva ha qualche intersezione
                    int lastIndex = -1;
                    for (int i = trainTable.TrainTimes.Count - 1; i >= 0; i--)
                    {
                        Orario curOrario = trainTable.TrainTimes[i];
                        bool hasIntersection = CheckIntersection(curOrario, table, i);

                        if (curOrario.IsTime() && !hasIntersection)
                        {
                            lastIndex = i;
                            break;
                        }
                    }

                    // Both scans use the same test, so lastIndex is negative only when startIndex
                    // is. The Count fallback is therefore never used to index the list in the
                    // block that follows.
                    if (lastIndex < 0)
                    {
                        lastIndex = trainTable.TrainTimes.Count;
                    }

                    if (startIndex >= 0)
                    {
                        // The first and last real times show the train's own periodicity when they
                        // have no symbol yet.
                        Orario startTime = trainTable.TrainTimes[startIndex];

                        if (String.IsNullOrEmpty(startTime.Periodicity.Symbol))
                        {
                            startTime.Periodicity.Symbol = trainTable.Periodicity;
                            startTime.Periodicity.Font = fontPeriodicity;
                        }

                        Orario lastTime = trainTable.TrainTimes[lastIndex];

                        if (String.IsNullOrEmpty(lastTime.Periodicity.Symbol))
                        {
                            lastTime.Periodicity.Symbol = trainTable.Periodicity;
                            lastTime.Periodicity.Font = fontPeriodicity;
                        }

                        // Between the endpoints, a time that already shows the train's periodicity
                        // becomes the continuation symbol. Any other existing symbol is left
                        // unchanged, and intersection times are skipped.
                        for (int i = startIndex + 1; i < lastIndex; i++)
                        {
                            Orario curOrario = trainTable.TrainTimes[i];

                            if (!String.IsNullOrEmpty(curOrario.Periodicity.Symbol))
                            {
                                if (curOrario.Periodicity.Symbol == trainTable.Periodicity)
                                {
                                    curOrario.Periodicity.Symbol = PERIODICITY_SYMBOL;
                                    curOrario.Periodicity.Font = fontPeriodicity;
                                }

                                continue;
                            }


                            bool hasIntersection = CheckIntersection(curOrario, table, i);

                            if (hasIntersection)
                            {
                                continue;
                            }

                            // Non-transit times, and transit times at localities that are neither
                            // intersection nor reference, get the continuation symbol.
                            // Table.Localities is indexed by the time index, so the table's
                            // localities and the train's times must line up one to one.
                            if (!curOrario.IsTransit() || (table.Localities[i].Type != LocalityType.Intersection && table.Localities[i].Type != LocalityType.Reference))
                            {
                                curOrario.Periodicity.Symbol = PERIODICITY_SYMBOL;
                                curOrario.Periodicity.Font = fontPeriodicity;

                                #region setting horizontal symbol flow

                                if (i < lastIndex)
                                {
                                    Orario nextIntersectionTime = GetNextIntersectionTime(trainTable.TrainTimes, table, i);

                                    if (nextIntersectionTime != null)
                                    {
                                        // When the time has no OriginSymbol, it is compared
                                        // against the train's periodicity. A following
                                        // intersection time with a different OriginSymbol turns
                                        // this time back into the full periodicity symbol.
                                        string symbolToMatch = String.IsNullOrEmpty(curOrario.Periodicity.OriginSymbol) ? trainTable.Periodicity : curOrario.Periodicity.OriginSymbol;

                                        if (nextIntersectionTime.Periodicity.OriginSymbol != symbolToMatch)
                                        {
                                            curOrario.Periodicity.Symbol = trainTable.Periodicity;
                                        }

                                    }
                                }

                                //Setto il punteggiato (perché la localita è un'intersezione) se c'è una localita successiva con periodicita diversa da quella precedente
                                if (i > 0)
                                {
                                    // The same reversal is applied looking backward. When no
                                    // previous intersection time is returned, the immediate
                                    // predecessor's OriginSymbol is compared instead.
                                    Orario prevIntersectionTime = GetPreviousIntersectionTime(trainTable.TrainTimes, table, i);

                                    if (prevIntersectionTime != null)
                                    {
                                        string symbolToMatch = String.IsNullOrEmpty(curOrario.Periodicity.OriginSymbol) ? trainTable.Periodicity : curOrario.Periodicity.OriginSymbol;

                                        if (prevIntersectionTime.Periodicity.OriginSymbol != symbolToMatch)
                                        {

                                            curOrario.Periodicity.Symbol = trainTable.Periodicity;
                                        }
                                    }
                                    else
                                    {
                                        if (trainTable.TrainTimes[i - 1].Periodicity.OriginSymbol != curOrario.Periodicity.OriginSymbol)
                                        {
                                            curOrario.Periodicity.Symbol = trainTable.Periodicity;
                                        }
                                    }
                                }

                                #endregion setting horizontal symbol flow
                            }
                        }

                        //Setto l'unicone della periodicità flow orizzontale 
                        string lastSymbol = null;

                        // A second collapsing pass. For plain times with no OriginSymbol, no
                        // intersection and no transit, the run key becomes the train's
                        // periodicity, so they join runs of that symbol. Every other time keys on
                        // its own current symbol.
                        for (int i = 0; i < trainTable.TrainTimes.Count; i++)
                        {
                            Orario curOrario = trainTable.TrainTimes[i];

                            bool hasIntersection = CheckIntersection(curOrario, table, i);

                            if (!String.IsNullOrEmpty(lastSymbol) && lastSymbol == curOrario.Periodicity.Symbol && i + 1 < trainTable.TrainTimes.Count && trainTable.TrainTimes[i + 1].Periodicity.Symbol == lastSymbol)
                            {
                                Simbolo periodicity = curOrario.Periodicity;
                                periodicity.Symbol = PERIODICITY_SYMBOL;
                                periodicity.Font = fontPeriodicity;
                            }
                            else if (String.IsNullOrEmpty(curOrario.Periodicity.OriginSymbol) && !hasIntersection && !curOrario.IsTransit())
                            {
                                lastSymbol = trainTable.Periodicity;
                            }
                            else
                            {
                                lastSymbol = curOrario.Periodicity.Symbol;
                            }

                            if (hasIntersection)
                            {

                                // Intersection times are drawn in bold italic in this branch too.
                                trainTable.TrainTimes[i].TimeFont = FontManager.Instance.GetFont(trainTable.TrainTimes[i].TimeFont, FontStyle.Bold | FontStyle.Italic);
                            }
                        }
                    }


                }
            });
        }

        /// <summary>
        /// Ritorna l'orario di intersezione precedente.
        /// </summary>
        protected Orario GetPreviousIntersectionTime(List<Orario> trainTimes, Quadro table, int index)
        {
            // Walks backward from index - 1, skipping transit times, and stops at the first
            // non-transit time, looking no lower than index 1. That time is returned only if its
            // locality is an intersection or reference and either CheckIntersection holds or its
            // OriginSymbol differs from the time at index. Otherwise the result is null.
            Orario orario = null;
            for (int i = index - 1; i > 0; i--)
            {
                Orario curOrario = trainTimes[i];

                if (curOrario.IsTransit())
                {
                    continue;
                }

                if (table.Localities[i].Type == LocalityType.Intersection || table.Localities[i].Type == LocalityType.Reference)
                {
                    if (CheckIntersection(curOrario, table, i))
                    {
                        orario = curOrario;
                    }
                    else if (curOrario.Periodicity.OriginSymbol != trainTimes[index].Periodicity.OriginSymbol)
                    {
                        orario = curOrario;
                    }
                }

                break;
            }


            return orario;
        }

        /// <summary>
        /// Ritorna l'orario di intersezione successivo.
        /// </summary>
        protected Orario GetNextIntersectionTime(List<Orario> trainTimes, Quadro table, int index)
        {
            // Walks forward, skipping transit times, and stops at the first non-transit time. At
            // an intersection or reference locality it follows the same test as the backward
            // search. At any other locality it also returns the time when its OriginSymbol differs
            // from the time at index.
            Orario orario = null;
            for (int i = index + 1; i < trainTimes.Count; i++)
            {
                Orario curOrario = trainTimes[i];

                if (curOrario.IsTransit())
                {
                    continue;
                }

                if (table.Localities[i].Type == LocalityType.Intersection || table.Localities[i].Type == LocalityType.Reference)
                {
                    if (CheckIntersection(curOrario, table, i))
                    {
                        orario = curOrario;
                    }
                    else if (curOrario.Periodicity.OriginSymbol != trainTimes[index].Periodicity.OriginSymbol)
                    {
                        orario = curOrario;
                    }
                }
                else if (curOrario.Periodicity.OriginSymbol != trainTimes[index].Periodicity.OriginSymbol)
                {
                    orario = curOrario;
                }

                break;
            }


            return orario;
        }

        /// <summary>
        /// Ritorna true se la località è di tipo triangolinio o fascia oraria.
        /// </summary>
        protected bool CheckIntersection(Orario time, Quadro table, int timeIndex)
        {
            // True only when the time is flagged as an intersection and the locality at the same
            // index is of type Reference or Intersection. An unflagged time returns false without
            // reading Localities.
            if (time.Intersection)
            {
                return table.Localities[timeIndex].Type == LocalityType.Reference || table.Localities[timeIndex].Type == LocalityType.Intersection;
            }
            return time.Intersection;
        }

        /// <summary>
        /// Override metodo per la configurazione degli orari in formato quadro treno.
        /// </summary>
        protected override void SetupTableTrainTimesSquareFormat(Quadro table)
        {
            new Parallel<TrenoQuadro>(true).Foreach(table.TrainTables, trainTable =>
            {
                // In AV fascicles, bold comes only from the ESAV types or the fascicle's BoldTime
                // flag, and square formatting is cleared on the train and on every time before the
                // per-time pass.
                if (fascicle.IsAVType)
                {
					//Per l'AV i simboli vettore vengono sempre messi in grassetto
                    trainTable.BoldFormat = trainTable.Type == "ESAV" || trainTable.Type == "ESAV>>" || fascicle.BoldTime;
                    trainTable.SquareFormat = false;
					//Per l'AV la formattazione a quadranti nella fascia oraria non va mai applicata
					trainTable.TrainTimes.ForEach(time => time.SquareFormat = false);
                }

				new Parallel<Orario>(false).ForeachWidthIndex(trainTable.TrainTimes, (i, time) =>
                {
                    // timeFontByLocalityType is true for times that are not intersections.
                    bool timeFontByLocalityType = !CheckIntersection(time, table, i);
                    if(trainTable.SquareFormat)
                    {
                            // With square formatting on the train, a time keeps any square flag it
                            // already had, or gains one when it is neither an intersection nor a
                            // transit.
                            time.SquareFormat = time.SquareFormat || timeFontByLocalityType && !time.IsTransit();
                    }

                    // Bold is added to square-formatted times, and to non-intersection times of a
                    // bold-formatted train. Example: an AV ESAV train at a plain locality gets
                    // bold, while its intersection times keep their style.
                    if (time.SquareFormat || (trainTable.BoldFormat && timeFontByLocalityType != false))
                    {
                        FontStyle style = time.TimeFont.Style;

                        if ((style & FontStyle.Bold) != FontStyle.Bold)
                        {
                            style |= FontStyle.Bold;
                        }

                        time.TimeFont = FontManager.Instance.GetFont(time.TimeFont, style);
                    }
                }
                );
            });
        }

        /// <summary>
        /// Override metodo per la configurazione dei simboli orari.
        /// </summary>
        protected override void SetupTableTrainTimeSymbols(Quadro table)
        {
            new Parallel<TrenoQuadro>(true).Foreach(table.TrainTables, trainTable =>
            {
                new Parallel<Orario>(false).ForeachWidthIndex(trainTable.TrainTimes, (i, time) =>
                {
                    // Invalid times lose all their symbols.
                    if (!time.IsValidTime())
                    {
                        time.Symbols.Clear();
                    }
                    // Times whose value is the middle dot "·" are made bold.
                    if (time.Value.Equals("·"))
                        time.TimeFont = FontManager.Instance.GetFont(time.TimeFont, FontStyle.Bold);
                });
            });
        }

        /// <summary>
        /// Override metodo per la configurazione del quadro.
        /// </summary>
        protected override void SetupTableFascicle(Quadro table)
        {
            // The fascicle settings can only switch these table flags off; a fascicle value of
            // true leaves the table's own setting as it was.
            if (!fascicle.ShowKm)
            {
                table.ShowKm = fascicle.ShowKm;
            }

            if (!fascicle.ShowLocalitySymbols)
            {
                table.ShowLocalitySymbols = fascicle.ShowLocalitySymbols;
            }
        }

        /// <summary>
        /// Override metodo per il rendering di alcuni oggetti template nella pagina del Fascicolo.
        /// </summary>
        protected override void RenderFascicleLayout(FasciclePageComponents pageComponents, bool isSameTableAsBefore, bool isCompressed)
        {
            bool needNewPage = pageComponents.NeedNewPage;

            // Stacking under the previous table applies only to multi-table tables once at least
            // one table has been rendered. The very first table always takes the single-page path
            // at the end of the method.
            if (pageComponents.Table.EnableMultiTablePage && renderedTableCount > 0)
            {
                renderedTableCount++;
                float notesLastY = 0;

                if (isSameTableAsBefore)
                {
                    // Starting Y for the new group: the last Y on the page for a continuation, or
                    // the last table of the same group otherwise, plus a 0.4 gap.
                    notesLastY = FindPageLastY(isSameTableAsBefore) + 0.4f;
                }
                else
                {

                    notesLastY = FindLastTableY(pageComponents.PageGroupName) + 0.4f;
                }

                // The notes direction is always read from the left-page template, whichever side
                // is current.
                TemplateObject notesTemplateObj = TemplateObject.FindById(leftTemplateObjs, "Notes");
                string notesDirection = notesTemplateObj.GetExtendedAttributeSafe("direction");
                bool verticalOrientation = notesDirection == "Horizontal";


                if (verticalOrientation)
                {

                    List<TemplateObject> templateObjs = IsPageLeft(currentPage) ? leftTemplateObjs : rightTemplateObjs;
                    TemplateObject tableTemplateObj = TemplateObject.FindById(templateObjs, "Table");
                    float tableMarginY = tableTemplateObj.EvaluateY(leftTemplateObjs);
                    // For a continuation, the new group goes under the previous group's Note, or
                    // under its FakeNote placeholder. The placeholder is removed from the previous
                    // group once it has been used.
                    if (isSameTableAsBefore && pageComponentList.Count > 0)
                    {
                        AbstractGroup lastTablePageGroup = (AbstractGroup)pageComponentList[pageComponentList.Count - 1];
                        AbstractComponent notePage = lastTablePageGroup.FindByName("Note");
                        AbstractComponent fakeNotePage = lastTablePageGroup.FindByName("FakeNote");

                        if (notePage != null)
                        {
                            notesLastY = lastTablePageGroup.Y + notePage.Y + notePage.Height;
                        }
                        else if (fakeNotePage != null)
                        {
                            notesLastY = lastTablePageGroup.Y + fakeNotePage.Y + fakeNotePage.Height;
                            lastTablePageGroup.Items.Remove(fakeNotePage);
                        }
                    }
                }
                else
                {

                    TemplateObject tableTemplateObj = TemplateObject.FindById(leftTemplateObjs, "Table");
                    float tableMarginY = tableTemplateObj.EvaluateY(leftTemplateObjs);
                    if (pageComponentList.Count > 0)
                    {
                        AbstractGroup lastTablePageGroup = (AbstractGroup)pageComponentList[pageComponentList.Count - 1];
                        // In this branch a NoteExtra group with positive height switches
                        // verticalOrientation on, which enables the note relocation further down.
                        AbstractComponent notePageExtra = GetExtraNotesGroup(pageComponents.PageGroupName, "NoteExtra");
                        AbstractComponent fakeNotePage = lastTablePageGroup.FindByName("FakeNote");

                        if (notePageExtra != null)
                        {
                            verticalOrientation = notePageExtra.Height > 0;
                        }

                        if (fakeNotePage != null)
                        {
                            notesLastY = lastTablePageGroup.Y + fakeNotePage.Y + fakeNotePage.Height;
                        }
                    }
                }

                if (!fascicle.IsAVType)
                {
                    TemplateObject templateObj = TemplateObject.FindById(leftTemplateObjs, "PageNumber");
                    float pageNumberOffsetY = templateObj.EvaluateY(leftTemplateObjs);
                }

                AbstractGroup pageGroup = null;
                {
                    // Top of the current page in the stacked coordinate space, where page n starts
                    // at n times the fascicle height.
                    float lastTableOffset = currentPage * fascicle.Height;
                    if (fascicle.IsAVType && !isSameTableAsBefore)
                        needNewPage = true;
                    // A group that stays on an already open page takes that page's number,
                    // currentPage - 1. A new page takes currentPage. Example: fakePage 2,
                    // currentPage 5 and no new page give 6, then PageNr = 6 + FirstPageNumber -
                    // noTablePage.
                    uint fakeTablePageNumber = fakePage + (needNewPage ? currentPage : currentPage - 1);
                    bool actualShowPageNumber = fascicle.ShowPageNumber;
                    // Page numbering is switched off while a group is stacked on an existing page,
                    // so a second counter is not drawn there. It is restored at the end of this
                    // path.
                    if (!needNewPage)
                        fascicle.ShowPageNumber = false;
                    pageComponents.PageNr = fakeTablePageNumber + (uint)fascicle.FirstPageNumber - noTablePage;
                    // On a new page the group is rendered as a first page, so description,
                    // direction, TableId, notes and image are included again.
                    pageGroup = RenderPage(pageComponents, needNewPage ? false : isSameTableAsBefore, isCompressed, IsPageLeft(fakeTablePageNumber));
                    if (needNewPage)
                    {
                        // Before moving to the next page the base class adjusts the tables on the
                        // page just filled. The group is then placed at the top of the new page.
                        AdjustLastPageTableLocations();

                        notesLastY = lastTableOffset;
                        currentPage++;
                    }
                    else if (isSameTableAsBefore)
                    {
                        if (verticalOrientation)
                        {
                            AbstractComponent tablePageGroup;
                            AbstractGroup lastTablePageGroup = (AbstractGroup)pageComponentList[pageComponentList.Count - 1];
                            
                            if (fascicle.IsAVType)
                                tablePageGroup = GetExtraNotesGroup(pageComponents.PageGroupName, "Note");
                            else
                                tablePageGroup = GetExtraNotesGroup(pageComponents.PageGroupName, "NoteExtra");

                            AbstractComponent tableComponent = pageGroup.FindByName("Table");
                            float localitiesHeight = tableComponent.Y + tableComponent.Height;

                            notesLastY = FindPageLastY(isSameTableAsBefore) + 0.4f;

                            if (tablePageGroup != null)
                            {
                                // The notes group is moved below the new table. Subtracting
                                // (currentPage - 1) * Height turns the absolute Y into a Y within
                                // the page, to which the table's bottom and a 0.4 gap are added.
                                tablePageGroup.Location = new PointF(tablePageGroup.X,
                                    notesLastY - ((currentPage - 1) * fascicle.Height) + localitiesHeight + 0.4f);

                                // A clone of the notes group is added under the name FakeNote. The
                                // next continuation reads it to find its Y and then removes it.
                                AbstractGroup extraTablePageGroup = (AbstractGroup)tablePageGroup.Clone();

                                extraTablePageGroup.Name = "FakeNote";
                                pageGroup.Add(extraTablePageGroup);
                            }
                        }
                    }
                    if (!needNewPage)
                        fascicle.ShowPageNumber = actualShowPageNumber;
                    // The group is placed at notesLastY, an absolute Y in the stacked page space.
                    pageGroup.Location = new PointF(0, notesLastY);
                    pageComponentList.Add(pageGroup);
                    return;
                }
            }

            // Single-page path: the table gets its own page and currentPage advances after
            // rendering.
            renderedTableCount++;
            float lastTableOffsetX = currentPage * fascicle.Height;
            uint fakeTablePageNumber2 = fakePage + currentPage;
            pageComponents.PageNr = fakeTablePageNumber2 + (uint)fascicle.FirstPageNumber - noTablePage;
            AbstractGroup pageGroupx = RenderPage(pageComponents, false, isCompressed, IsPageLeft(fakeTablePageNumber2));
            currentPage++;

            if (CenterImage)
            {
                float yfinal = CalculateGroupHeight(pageGroupx);
                // With CenterImage the content is centred vertically on its page. Example: height
                // 297, content bottom 200 and page offset 891 give 48.5 + 891 = 939.5.
                float yCenter = ((fascicle.Height - yfinal) / 2f) + lastTableOffsetX;
                pageGroupx.Location = new PointF(0, yCenter);
            }
            else
                pageGroupx.Location = new PointF(0, lastTableOffsetX);

            pageComponentList.Add(pageGroupx);
        }

        /// <summary>
        /// Ritorna la dimensione del gruppo di pagina.
        /// </summary>
        protected float CalculateGroupHeight(AbstractGroup pageGroup)
        {
            // The content bottom is the NoteExtra group's bottom when there is one, otherwise the
            // Table's bottom. Note groups are ignored, and when names repeat the last item with
            // that name wins.
            AbstractComponent pageExtraNotesGroup = null;
            AbstractComponent pageTableGroup = null;

            for (int i = 0; i < pageGroup.Items.Count; i++)
            {
                AbstractComponent item = pageGroup.Items[i];

                switch (item.Name)
                {
                    case "Note":
                        continue;
                    case "NoteExtra":
                        pageExtraNotesGroup = item;
                        continue;
                    case "Table":
                        break;
                    default:
                        continue;
                }

                pageTableGroup = item;
            }


            if (pageExtraNotesGroup != null)
            {
                return pageExtraNotesGroup.Location.Y + pageExtraNotesGroup.Height;
            }

            // Without a NoteExtra, the group must contain an item named Table for this line to
            // have a value to read.
            return pageTableGroup.Location.Y + pageTableGroup.Height;
        }

        /// <summary>
        /// Override metodo per la gestione del rendering delle pagine.
        /// </summary>
        protected override AbstractGroup RenderPage(FasciclePageComponents pageComponents, bool isSameTableAsBefore, bool isCompressed, bool isLeft)
        {
            AbstractGroup pageGroup = new AbstractGroup();
            pageGroup.Name = pageComponents.PageGroupName;

            // The page bounding box is built from each template object's evaluated position.
            // Counters are left out of it, and Notes, NotesExtra and Table extend it further.
            float minX = float.MaxValue;
            float maxX = 0;
            float minY = float.MaxValue;
            float maxY = 0;

            List<TemplateObject> templateObjs = GetTemplateObjects(isLeft);

            templateObjs.ForEach(templateObject =>
            {
                float offsetY = templateObject.EvaluateY(templateObjs);
                float offsetX = templateObject.EvaluateX(templateObjs);
                float templateMaxWidth = 0f;

                if (templateObject.ExistExtendedAttribute("max-width"))
                {
                    templateMaxWidth = float.Parse(templateObject.GetExtendedAttributeSafe("max-width"), CultureInfo.InvariantCulture);
                }

                // Page counters are excluded from the bounds, so the page size does not depend on
                // where the number sits.
                if (templateObject.GetObjectType() != TemplateObject.ObjectType.Counter)
                {
                    minX = Math.Min(minX, offsetX);
                    maxX = Math.Max(maxX, offsetX);
                    minY = Math.Min(minY, offsetY);
                    maxY = Math.Max(maxY, offsetY);
                }

                switch (templateObject.GetObjectType())
                {
                    #region ObjectType.Fascicle

                    case TemplateObject.ObjectType.Image:

                        // Logos are drawn only on the first page of a table, and only for AV
                        // fascicles that print the title band.
                        if (!isSameTableAsBefore && fascicle.PrintTitleBand && fascicle.IsAVType)
                        {
                            string imageSrc = Path.Combine(Path.GetDirectoryName(typeof(TemplateObject).Assembly.Location), Path.Combine("FascicleTemplate", "Images"));
                            string imagePath = Path.Combine(imageSrc, templateObject.GetExtendedAttributeSafe("bgsrc"));
                            Image image = null;

                            if (isLeft)
                            {
                                // On left pages the table's own logo takes precedence over the
                                // fascicle's left logo. Right pages always use the fascicle's
                                // right logo.
                                image = (CurrentTable.PageLeftLogo != null) ? CurrentTable.PageLeftLogo : fascicle.PageLeftLogo;
                            }
                            else
                            {
                                image = fascicle.PageRightLogo;
                            }

                            if (image == null)
                            {
                                break;
                            }

                            AbstractImage imageCmp = new AbstractImage(image);
                            imageCmp.NewSize = new SizeF(templateObject.Width, templateObject.Height);
                            TemplateObject TableTemplateObject = TemplateObject.FindById(templateObjs, "Table");

                            if (isLeft)
                            {
                                imageCmp.Location = new PointF(TableTemplateObject.EvaluateX(templateObjs), templateObject.EvaluateY(templateObjs));
                            }
                            else
                            {
                                // On right pages the logo is right-aligned to the table's X plus
                                // MaxTableWidth.
                                imageCmp.Location = new PointF(TableTemplateObject.EvaluateX(templateObjs) + MaxTableWidth - imageCmp.NewSize.Value.Width, templateObject.EvaluateY(templateObjs));
                            }

                            pageGroup.Add(imageCmp);
                        }
                        break;

                    case TemplateObject.ObjectType.Notes:
						// Notes, NotesExtra, Description, Direction and TableId are drawn only on
						// the first page of a table, not on a continuation.
						if (isSameTableAsBefore) break;
						var defNote = pageComponents.Notes[0];
                        defNote.Name = "Note";
                        // Se è formato av, ho il blocco simboli al bordo inferiore del logo in verticale.
                        if (fascicle.IsAVType)
                            offsetX = pageGroup.FindByName("Table").X;
                        // For AV fascicles the notes are aligned to the X of the Table group
                        // already added to this page. This relies on the Table template object
                        // being processed before Notes.
                        defNote.Location = new PointF(offsetX, offsetY);
                        pageGroup.Add(defNote);

                        // calcola i margini per usarli nel template che sta appesso
                        float notesX = offsetX + defNote.Width;
                        float notesY = offsetY + defNote.Height;

                        minX = Math.Min(minX, notesX);
                        maxX = Math.Max(maxX, notesX);
                        minY = Math.Min(minY, notesY);
                        maxY = Math.Max(maxY, notesY);

                        // The real size of the notes is written back to the template object, so
                        // later EvaluateX and EvaluateY calls over the same list use it.
                        templateObject.Width = defNote.Width;
                        templateObject.Height = defNote.Height;
                        break;

                    case TemplateObject.ObjectType.NotesExtra:
						if (isSameTableAsBefore) break;
						// The extra notes are the second entry of Notes, placed at the template
						// position and extending the bounds the same way.
						var extraNote = pageComponents.Notes[1];
                        extraNote.Name = "NoteExtra";
                        extraNote.Location = new PointF(offsetX, offsetY);
                        pageGroup.Add(extraNote);

                        float ENotesX = offsetX + extraNote.Width;
                        float ENotesY = offsetY + extraNote.Height;

                        minX = Math.Min(minX, ENotesX);
                        maxX = Math.Max(maxX, ENotesX);
                        minY = Math.Min(minY, ENotesY);
                        maxY = Math.Max(maxY, ENotesY);

                        templateObject.Width = extraNote.Width;
                        templateObject.Height = extraNote.Height;
                        break;

                    case TemplateObject.ObjectType.Table:
                        // The table height is the localities column plus the train headers.
                        // Columns are positioned inside tableCmp relative to its own origin.
                        float tableHeight = pageComponents.LocalitiesColumn.Height + pageComponents.TrainHeaders.Height;
                        float trainHeadersHeight = pageComponents.TrainHeaders.Height;
                        float totalTableWidth = 0;
                        minY = Math.Min(minY, offsetY + tableHeight);
                        maxY = Math.Max(maxY, offsetY + tableHeight);

                        AbstractGroup tableCmp = new AbstractGroup();
                        tableCmp.Location = new PointF(offsetX, offsetY);

                        // Controlli per margine inferiore per il quadro.
                        while (offsetY > 1 && offsetY + tableHeight + 2.5f > fascicle.Height)
                        {
                            offsetY -= offsetY > 1 ? 1f : 0.1f;
                            tableCmp.Location = new PointF(offsetX, offsetY);
                        }

                        // If the table still does not fit after the shift, a TableImpact warning
                        // is recorded for this page.
                        if (offsetY + tableHeight > fascicle.Height)
                        {
                            WarningManager.AddWarning(RenderWarningType.TableImpact, pageComponents.Table, (int)pageComponents.PageNr,
                                string.Format("Quadro {0} oltre la dimensione del Fascicolo", pageComponents.Table.PrintTableNumber));
                        }

                        tableCmp.Name = "Table";
                        // Compressed layout places forward trains on the left, localities in the
                        // middle and reversed trains on the right.
                        if (isCompressed)
                        {
                            totalTableWidth = pageComponents.LocalitiesColumn.Width + pageComponents.TrainHeaders.Width +
                                pageComponents.TrainReversedHeaders.Width;

                            float width = MaxTableWidth - pageComponents.LocalitiesColumn.Width;
                            // The whole table is centred within the width left after the
                            // localities column, and never placed left of offsetX. For AV the
                            // centring uses the full fascicle width instead.
                            tableCmp.Location = new PointF(offsetX + Math.Max(0, ((width - offsetX) / 2) - (totalTableWidth / 2)), offsetY);

                            if (fascicle.IsAVType)
                            {
                                width = fascicle.Width;
                                tableCmp.Location = new PointF(Math.Max(offsetX, (width / 2) - (totalTableWidth / 2)), offsetY);
                            }
                            float trainWidth = 0;
                            pageComponents.TableBgGroup.Location = new PointF(0, trainHeadersHeight);
                            tableCmp.Add(pageComponents.TableBgGroup);

                            pageComponents.TrainHeaders.Location = new PointF(trainWidth, 0);
                            tableCmp.Add(pageComponents.TrainHeaders);

                            for (int i = 0; i < pageComponents.TrainTimeColumns.Length; i++)
                            {
                                AbstractGroup trainTimeColumn = pageComponents.TrainTimeColumns[i];
                                trainTimeColumn.Location = new PointF(trainWidth, trainHeadersHeight);
                                tableCmp.Add(trainTimeColumn);
                                trainWidth += trainTimeColumn.Width;
                            }

                            pageComponents.LocalitiesColumn.Location = new PointF(trainWidth, trainHeadersHeight);
                            tableCmp.Add(pageComponents.LocalitiesColumn);

                            pageComponents.LocalitiesHeader.Location = new PointF(trainWidth, 0);
                            tableCmp.Add(pageComponents.LocalitiesHeader);

                            trainWidth += pageComponents.LocalitiesColumn.Width;

                            pageComponents.TrainReversedHeaders.Location = new PointF(trainWidth, 0);
                            tableCmp.Add(pageComponents.TrainReversedHeaders);
                            for (int i = 0; i < pageComponents.TrainTimeReversedColumns.Length; i++)
                            {
                                AbstractGroup trainTimeColumn = pageComponents.TrainTimeReversedColumns[i];
                                trainTimeColumn.Location = new PointF(trainWidth, trainHeadersHeight);
                                tableCmp.Add(trainTimeColumn);
                                trainWidth += trainTimeColumn.Width;
                            }
                        }
                        else
                        {
                            // Normal layout places the localities column at x 0 and the train
                            // columns to its right. The headers take the top row, and columns
                            // start below them at trainHeadersHeight.
                            float width = pageComponents.LocalitiesColumn.Width;
                            totalTableWidth = pageComponents.LocalitiesColumn.Width + pageComponents.TrainHeaders.Width;

                            minX = Math.Min(minX, totalTableWidth);
                            maxX = Math.Max(maxX, totalTableWidth);

                            pageComponents.TableBgGroup.Location = new PointF(0, trainHeadersHeight);
                            tableCmp.Add(pageComponents.TableBgGroup);

                            pageComponents.LocalitiesColumn.Location = new PointF(0, trainHeadersHeight);
                            tableCmp.Add(pageComponents.LocalitiesColumn);

                            pageComponents.LocalitiesHeader.Location = new PointF(0, 0);
                            tableCmp.Add(pageComponents.LocalitiesHeader);

                            pageComponents.TrainHeaders.Location = new PointF(width, 0);
                            tableCmp.Add(pageComponents.TrainHeaders);

                            for (int i = 0; i < pageComponents.TrainTimeColumns.Length; i++)
                            {
                                AbstractGroup trainTimeColumn = pageComponents.TrainTimeColumns[i];
                                trainTimeColumn.Location = new PointF(width, trainHeadersHeight);
                                tableCmp.Add(trainTimeColumn);
                                width += trainTimeColumn.Width;
                            }
                        }

                        // The real table size is written back to the template object and set on
                        // the group.
                        templateObject.Height = tableHeight;
                        templateObject.Width = totalTableWidth;
                        tableCmp.Size = new SizeF(totalTableWidth, tableHeight);
                        pageGroup.Add(tableCmp);
                        break;

                    case TemplateObject.ObjectType.Description:
						if (isSameTableAsBefore) break;
						// The description is rendered into a box at the template position, limited
						// by the max-height and max-width attributes. Its items are copied flat
						// into the page group.
						float maxHeight = templateObject.EvalExtendedAttributesSafe(templateObjs, "max-height");
                        float maxWidth = templateObject.EvalExtendedAttributesSafe(templateObjs, "max-width");
                        RectangleF boundsInfo = new RectangleF(offsetX, offsetY, maxWidth, maxHeight);
                        Renderers.Table.TableDescriptionRenderer descRenderer = (Renderers.Table.TableDescriptionRenderer)CreateTableDescriptionRenderer(pageComponents.Table);

                        descRenderer.Render(boundsInfo);

                        AbstractGroup descGroupCmp = descRenderer.MakeGroup();
                        templateObject.Height = descGroupCmp.Height;
                        templateObject.Width = descGroupCmp.Width;

                        pageGroup.AddRange(descGroupCmp.Items);
                        break;

                    case TemplateObject.ObjectType.Direction:
						if (isSameTableAsBefore) break;
						// The direction block receives both the table and its reversed table, and
						// the compressed flag.
						Renderers.Table.TableDirectionRenderer dirRenderer = (Renderers.Table.TableDirectionRenderer)CreateTableDirectionRenderer(pageComponents.Table, pageComponents.ReversedTable);
                        PointF directionLocation = new PointF(offsetX, offsetY);

                        dirRenderer.Render(directionLocation, isCompressed);
                        AbstractGroup dirGroupCmp = dirRenderer.MakeGroup();
                        templateObject.Height = dirGroupCmp.Height;
                        templateObject.Width = dirGroupCmp.Width;

                        pageGroup.AddRange(dirGroupCmp.Items);
                        break;

                    case TemplateObject.ObjectType.TableId:
						if (isSameTableAsBefore) break;
						float maxHeightId = templateObject.EvalExtendedAttributesSafe(templateObjs, "max-height");
                        float maxWidthId = templateObject.EvalExtendedAttributesSafe(templateObjs, "max-width");
                        RectangleF boundsInfoId = new RectangleF(offsetX, offsetY, maxWidthId, maxHeightId);
                        Renderers.Table.TableIdRenderer tableIdReneder = (Renderers.Table.TableIdRenderer)CreateTableIdRenderer(pageComponents.Table);

                        // The TableId renderer also receives the template object, which carries
                        // attributes such as heightband.
                        tableIdReneder.TemplateObj = templateObject;
                        tableIdReneder.Render(boundsInfoId);

                        AbstractGroup tableIdGroupCmp = tableIdReneder.MakeGroup();
                        templateObject.Height = tableIdGroupCmp.Height;
                        templateObject.Width = tableIdGroupCmp.Width;

                        pageGroup.AddRange(tableIdGroupCmp.Items);
                        break;
                    #endregion ObjectType.Fascicle

                    #region ObjectType.Page

                    case TemplateObject.ObjectType.Counter:
						// Page numbers are omitted when the fascicle hides them, which
						// RenderFascicleLayout does temporarily when stacking, and always for AV
						// fascicles.
						if (!fascicle.ShowPageNumber || fascicle.IsAVType) break;
						string pageNumberStr = string.Empty;
                        if (fascicle.PageNumberType == PageNumberType.Arabic)
                        {
                            pageNumberStr = pageComponents.PageNr.ToString();
                        }
                        else
                        {
                            // Any page number type other than Arabic is written in Roman numerals.
                            pageNumberStr = new RomanNumberConverter(pageComponents.PageNr).ToRoman();
                        }

                        AbstractLabel pageNumberCmp = new AbstractLabel(pageNumberStr);
                        pageNumberCmp.FontStyle = new FontStyleInfo(fascicle.PageNumberFont);
                        pageNumberCmp.FontStyle.ForegroundColor = fascicle.PageNumberColor;
                        templateObject.Width = pageNumberCmp.Width;
                        templateObject.Height = pageNumberCmp.Height;

                        offsetX = templateObject.EvaluateX(templateObjs);
                        offsetY = templateObject.EvaluateY(templateObjs);

                        string barValue = templateObject.GetExtendedAttributeSafe("align");
                        if (barValue == "left")
                        {
                            pageNumberCmp.Location = new PointF(offsetX, offsetY);
                        }
                        else if (barValue == "right")
                        {
                            // "right" mirrors offsetX from the page's right edge. Example: width
                            // 210, label 8 and offsetX 15 give x = 187. Any align value other than
                            // "left" or "right" centres the number.
                            pageNumberCmp.Location = new PointF(fascicle.Width - pageNumberCmp.Width - offsetX, offsetY);
                        }
                        else
                        {
                            pageNumberCmp.Location = new PointF((fascicle.Width / 2) - (pageNumberCmp.Width / 2), offsetY);
                        }

                        pageGroup.Add(pageNumberCmp);
                        break;

                        #endregion ObjectType.Page
                }
            });

            // The page size spans the template positions collected above, not the full extent of
            // every component.
            pageGroup.Size = new SizeF(maxX - minX, maxY - minY);

            return pageGroup;
        }

        /// <summary>
        /// Ritorna il derivato per lo specifico renderer di pagine editoriali.
        /// </summary>
        public override AbstractGroup RenderEditorialPage(EditorialPageInfo pageInfo, string pageNameSection)
        {
            // A null pageInfo yields an empty group rather than an exception.
            if (pageInfo == null)
            {
                return new AbstractGroup();
            }

            AbstractGroup pageGroup = new AbstractGroup();
            AbstractGroup pageNumberGroup = new AbstractGroup();
            float minX = float.MaxValue;
            float maxX = 0;
            float minY = float.MaxValue;
            float maxY = 0;

            // The template is chosen by section name and by the page side of pageInfo.
            List<TemplateObject> templateObjs = TemplatePageRepository.GetTemplate(pageNameSection, pageInfo.IsLeftPage);

            templateObjs.ForEach(templateObject =>
            {
                float offsetY = templateObject.EvaluateY(templateObjs);
                float offsetX = templateObject.EvaluateX(templateObjs);
                float width = 0f;

                if (templateObject.ExistExtendedAttribute("max-width"))
                {
                    width = templateObject.EvalExtendedAttributes(templateObjs, "max-width");
                }

                if (templateObject.GetObjectType() != TemplateObject.ObjectType.Counter)
                {
                    minX = Math.Min(minX, offsetX);
                    maxX = Math.Max(maxX, offsetX);
                    minY = Math.Min(minY, offsetY);
                    maxY = Math.Max(maxY, offsetY);
                }

                switch (templateObject.GetObjectType())
                {
                    case TemplateObject.ObjectType.Image:
                        // Logos appear only when the fascicle prints the title band and is of AV
                        // type. The side's logo is used first and the page image second; without
                        // either, nothing is drawn.
                        if (!fascicle.PrintTitleBand || !fascicle.IsAVType)
                            break;
                        string imageSrc = Path.Combine(Path.GetDirectoryName(typeof(TemplateObject).Assembly.Location), Path.Combine("FascicleTemplate", "Images"));
						
                        Image image = (pageInfo.IsLeftPage) ? fascicle.PageLeftLogo : fascicle.PageRightLogo;
                        if (image == null) image = pageInfo.PageImage;
                        if (image == null)
                        {
                            break;
                        }

                        AbstractImage imageCmp = new AbstractImage(image);
                        imageCmp.NewSize = new SizeF(templateObject.Width, templateObject.Height);
                        TemplateObject TableTemplateObject = TemplateObject.FindById(templateObjs, "Table");
                        
                        if (pageInfo.IsLeftPage)
                        {
                            imageCmp.Location = new PointF(TableTemplateObject.EvaluateX(templateObjs), templateObject.EvaluateY(templateObjs));
                        }
                        else
                        {
                            imageCmp.Location = new PointF((TableTemplateObject.EvaluateX(templateObjs) + MaxTableWidth) - imageCmp.NewSize.Value.Width, templateObject.EvaluateY(templateObjs));
                        }
                        
                        pageGroup.Add(imageCmp);
                        break;

                    // The page's own image is drawn at the template position and size when there
                    // is one.
                    case TemplateObject.ObjectType.SymbolsImage:
                        if (pageInfo.PageImage == null)
                        {
                            break;
                        }

                        AbstractImage symbolImageCmp = new AbstractImage(pageInfo.PageImage);
                        symbolImageCmp.Location = new PointF(offsetX, offsetY);
                        symbolImageCmp.NewSize = new SizeF(templateObject.Width, templateObject.Height);
                        pageGroup.Add(symbolImageCmp);

                        break;

                    case TemplateObject.ObjectType.TitleBand:
                        Color bandColor = pageInfo.BandColor;
                        float fBandWidth = 0;
                        float fBandPosition = 0;

                        // The band rectangle comes from the xband, yband, widthband and heightband
                        // attributes, grown by CrossHairUtils.AddAbundance with the fascicle's
                        // Abundance and AbundanceHorizontal values. fBandWidth receives the band
                        // height and fBandPosition its Y, and the overflow check below uses both.
                        if (templateObject.ExistExtendedAttribute("heightband"))
                        {
                            float bandHeight = templateObject.EvalExtendedAttributes(templateObjs, "heightband");
                            float bandWidth = templateObject.EvalExtendedAttributes(templateObjs, "widthband");
                            float bandPosX = templateObject.EvalExtendedAttributes(templateObjs, "xband");
                            float bandPosY = templateObject.EvalExtendedAttributes(templateObjs, "yband");

                            #region Abundance and AbundanceHorizontal
                            RectangleF rBand = new RectangleF(bandPosX, bandPosY, bandWidth, bandHeight);
                            RectangleF rect = CrossHairUtils.AddAbundance(rBand, new SizeF(fascicle.Width, fascicle.Height), fascicle.Abundance, fascicle.AbundanceHorizontal);
                            bandHeight = rect.Height;
                            bandWidth = rect.Width;
                            bandPosX = rect.X;
                            bandPosY = rect.Y;
                            #endregion Abundance and AbundanceHorizontal
                            fBandWidth = bandHeight;
                            fBandPosition = bandPosY;

                            if (fascicle.PrintTitleBand)
                            {
                                #region alta velocità
                                // "Alta Velocità" fascicles get the AV band, with border 16, or
                                // border 15 with the page's own size when BorderBand is set. Faded
                                // bands run vertically when the band is taller than wide.
                                // Otherwise a plain rectangle is drawn.
                                if (fascicle.IsType("Alta Velocità"))
                                {
                                    Border borderHSBand = new Border(16);
                                    if (pageInfo.BorderBand)
                                        borderHSBand = new Border(15, pageInfo.BorderBandSize);
                                    
                                    AbstractShape hsBandPageInfo = RenderComponentUtils.CreateAVBandByPageInfo(fascicle, pageInfo, new PointF(bandPosX, bandPosY), new SizeF(bandWidth, bandHeight), bandColor, borderHSBand, pageInfo.IsLeftPage);
                                    pageGroup.Add(hsBandPageInfo);
                                }
                                #endregion alta velocità
                                else if (fascicle.FadeBandColor || pageInfo.FadeBandColor)
                                {
                                    AbstractComponent abstractShapeByPageInfo = null;
                                    if (bandHeight > bandWidth)
                                        abstractShapeByPageInfo = RenderComponentUtils.CreateRectangleByPageInfo(fascicle, pageInfo, new PointF(bandPosX, bandPosY), new SizeF(bandWidth, bandHeight), bandColor, pageInfo.BorderStyle, FadeDirection.Vertical);
                                    else
                                        abstractShapeByPageInfo = RenderComponentUtils.CreateRectangleByPageInfo(fascicle, pageInfo, new PointF(bandPosX, bandPosY), new SizeF(bandWidth, bandHeight), bandColor, pageInfo.BorderStyle, FadeDirection.Horizontal);
                                    pageGroup.Add(abstractShapeByPageInfo);
                                }
                                else
                                {
                                    AbstractComponent abstractShape = RenderComponentUtils.CreateRectangle(new PointF(bandPosX, bandPosY), new SizeF(bandWidth, bandHeight), pageInfo.BorderStyle, bandColor);
                                    pageGroup.Add(abstractShape);
                                }
                            }
                        }
                        #region Text in band
                        float IncreaseWidth = 0;
                        AbstractGroup titleGroup;
                        // For "Alta Velocità" the title may be 14 units wider than max-width,
                        // except on left pages that show a page number.
                        if (fascicle.IsType("Alta Velocità"))
                        {
                            //AV
                            if (pageInfo.ShowPageNumber && pageInfo.IsLeftPage)
                            {
                                IncreaseWidth = width;
                            }
                            else
                            {
                                IncreaseWidth = width + 14;
                            }

                            titleGroup = RenderTextUtils.SplitInLabels(pageInfo.Title, pageInfo.TitleFont, pageInfo.TitleColor, IncreaseWidth, offsetX, offsetY);
                        }
                        else
                        {
                            titleGroup = RenderTextUtils.SplitInLabels(pageInfo.Title, pageInfo.TitleFont, pageInfo.TitleColor, width, offsetX, offsetY);
                        }

                        // Each title label is measured again with the title font and widened by 5.
                        titleGroup.Items.ForEach(comp =>
                        {
                            AbstractLabel label = (AbstractLabel)comp;
                            label.UseGradient = true;
                            label.Size = ReportFramework.Engine.Abstraction.Utils.TextUtils.MeasureString(pageInfo.TitleFont, label.Text);
                            label.Width += 5;
                        });

                        // A symbols page whose title produced no labels still gets the whole title
                        // as one label. This also sets alertIngombro, so the overflow message is
                        // not shown.
                        if (titleGroup.Items.Count == 0 && pageInfo.GetType() == typeof(SymbolsPageInfo))
                        {
                            alertIngombro = true;
                            AbstractLabel label = new AbstractLabel(pageInfo.Title);
                            label.FontStyle.Font = pageInfo.TitleFont;
                            label.FontStyle.ForegroundColor = pageInfo.TitleColor;
                            label.Size = ReportFramework.Engine.Abstraction.Utils.TextUtils.MeasureString(pageInfo.TitleFont, label.Text);
                            label.Width += 5;
                            titleGroup.Add(label);
                        }	

                        // An AV title that wraps to several lines is split again 3 units higher,
                        // with the same label adjustments.
                        if (fascicle.IsType("Alta Velocità") && titleGroup.Items.Count > 1)
                        {
                            titleGroup = RenderTextUtils.SplitInLabels(pageInfo.Title, pageInfo.TitleFont, pageInfo.TitleColor, IncreaseWidth, offsetX, offsetY - 3f);
                            titleGroup.Items.ForEach(comp =>
                            {
                                AbstractLabel label = (AbstractLabel)comp;
                                label.UseGradient = true;
                                label.Size = ReportFramework.Engine.Abstraction.Utils.TextUtils.MeasureString(pageInfo.TitleFont, label.Text);
                                label.Width += 5;
                            });
                        }
                       
                        float TotalWidthTitle = ReportFramework.Engine.Abstraction.Utils.TextUtils.MeasureStringWidth(pageInfo.TitleFont, pageInfo.Title);
                        
                        //Alert message box
                        if (!alertIngombro)
						{
							
							// Operator precedence groups the last two tests as (width check for
							// types other than AV and TLN) OR (height check for types other than
							// AV and TLN AND a HowConsultTablePageInfo with a page image). Only
							// the height check carries the page-type and image requirement.
							if ((titleGroup.Width > IncreaseWidth && fascicle.IsType("Alta Velocità")) || //Alta velocità superato larghezza
							(titleGroup.Height + offsetY - 4 > fBandWidth && fBandWidth > 0 && fBandPosition == 0) || //verticale
							(titleGroup.Height + offsetY - 4 > fascicle.Height && fBandWidth > 0 && fBandPosition > 0) || //orizzontale
							(TotalWidthTitle + 35 > fascicle.Width && !fascicle.IsType("Alta Velocità") && !fascicle.IsType("TLN") || //larghezza tutte le altre tipologie
							(titleGroup.Height - 0.4f > offsetY && !fascicle.IsType("Alta Velocità") && !fascicle.IsType("TLN"))
							&& pageInfo.GetType() == typeof(HowConsultTablePageInfo) && pageInfo.PageImage != null)) //larghezza comportamento logo cres
							{
								alertIngombro = true;
								// A modal warning is shown at most once per instance, because
								// alertIngombro is set just before it.
								MessageBox.Show("Attenzione il Font utilizzato per il TITOLO è troppo grande! " +
								"\nPotrebbe esserci uno sforamento!", "",
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						}
						#endregion Text in band

						pageGroup.AddRange(titleGroup.Items);
                        templateObject.Width = titleGroup.Width;
                        templateObject.Height = titleGroup.Height;

                        break;

                    case TemplateObject.ObjectType.Counter:
                        if (pageInfo.ShowPageNumber)
                        {
                            string pageNumberStr = string.Empty;
                            if (pageInfo.PageNumberType == PageNumberType.Arabic)
                            {
                                pageNumberStr = pageInfo.PageNumber.ToString();
                            }
                            else
                            {
                                // Any page number type other than Arabic is written in Roman
                                // numerals.
                                pageNumberStr = new RomanNumberConverter((uint)pageInfo.PageNumber).ToRoman();
                            }

                            AbstractLabel pageNumberCmp = new AbstractLabel(pageNumberStr);
                            pageNumberCmp.UseGradient = true;
                            pageNumberCmp.FontStyle = new FontStyleInfo(fascicle.PageNumberFont);
                            pageNumberCmp.FontStyle.ForegroundColor = fascicle.PageNumberColor;
                            // The number label is measured with MeasureWord before it is
                            // positioned, because the alignment below uses its width.
                            pageNumberCmp.Size = TextUtils.MeasureWord(pageNumberCmp.Font, pageNumberCmp.Text);

                            pageNumberCmp.Location = new PointF(offsetX, offsetY);
                            templateObject.Width = pageNumberCmp.Width;
                            templateObject.Height = pageNumberCmp.Height;

                            string barValue = templateObject.GetExtendedAttributeSafe("align");
                            if (barValue == "left")
                            {
                                pageNumberCmp.Location = new PointF(offsetX, offsetY);
                            }
                            else if (barValue == "right")
                            {
                                pageNumberCmp.Location = new PointF(fascicle.Width - pageNumberCmp.Width - offsetX, offsetY);
                            }
                            else
                            {
                                pageNumberCmp.Location = new PointF((fascicle.Width / 2) - (pageNumberCmp.Width / 2), offsetY);
                            }

                            if (pageInfo.ShowPageNumberSymbol)
                            {
                                // The optional "&" symbol in the infotra1 font goes before the
                                // number. The pair is aligned as one block, with a 1-unit gap
                                // between them.
                                AbstractLabel pageNumberSymbCmp = new AbstractLabel("&");
                                pageNumberSymbCmp.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont("infotra1", fascicle.PageNumberFont.Size, FontStyle.Regular));
                                pageNumberSymbCmp.Size = TextUtils.MeasureWord(pageNumberSymbCmp.Font, pageNumberSymbCmp.Text);
                                pageNumberSymbCmp.UseGradient = false;

                                // Half the height difference between symbol and number, used to
                                // centre the number vertically on the symbol. Example: symbol 6
                                // and number 4 give 1.
                                float tangentYDistance = (pageNumberSymbCmp.Height - pageNumberCmp.Height) / 2;

                                if (barValue == "left")
                                {
                                    pageNumberSymbCmp.Location = new PointF(offsetX, offsetY);
                                }
                                else if (barValue == "right")
                                {
                                    pageNumberSymbCmp.Location = new PointF(fascicle.Width - (pageNumberCmp.Width + pageNumberSymbCmp.Width + offsetX + 1f), offsetY);
                                }
                                else
                                {
                                    pageNumberSymbCmp.Location = new PointF((fascicle.Width / 2) - ((pageNumberCmp.Width + pageNumberSymbCmp.Width + 1f) / 2), offsetY);
                                }

                                pageNumberCmp.Location = new PointF(pageNumberSymbCmp.Location.X + pageNumberSymbCmp.Width + 1f, offsetY + tangentYDistance);
                                pageNumberGroup.Add(pageNumberSymbCmp);
                            }

                            pageNumberGroup.Add(pageNumberCmp);
                        }
                        break;
                }
            });

            // Page number labels are added after every other component of the page.
            if (pageNumberGroup.Items.Count > 0)
            {
                pageGroup.AddRange(pageNumberGroup.Items.ToArray());
            }

            pageGroup.Size = new SizeF(maxX - minX, maxY - minY);

            return pageGroup;
        }

        /// <summary>
        /// Override metodo per la creazione del locality column renderer.
        /// </summary>
        public override ILocalityColumnRenderer CreateLocalityColumnRenderer(Quadro table)
        {
            // Each factory below constructs its renderer with this instance as the first argument,
            // together with the table, train or notes data it is given.
            return new Renderers.Locality.LocalityColumnRenderer(this, table.Localities);
        }

        /// <summary>
        /// Override metodo per la creazione del locality header renderer.
        /// </summary>
        public override ILocalityHeaderRenderer CreateLocalityHeaderRenderer(Quadro table)
        {
            return new Renderers.Locality.LocalityHeaderRenderer(this, table);
        }

        /// <summary>
        /// Override metodo per la creazione del locality renderer.
        /// </summary>
        public override ILocalityRenderer CreateLocalityRenderer(TrenoLocalita locality)
        {
            return new Renderers.Locality.LocalityRenderer(this, locality);
        }

        /// <summary>
        /// Override metodo per la creazione del notes column renderer.
        /// </summary>
        public override INotesColumnRenderer CreateNotesColumnRenderer(List<Note> tableNotes, List<Note> trainNotes, List<Note> trainTimeNotes)
        {
            return new Renderers.Notes.NotesColumnRenderer(this, tableNotes, trainNotes, trainTimeNotes);
        }

        /// <summary>
        /// Override metodo per la creazione del note renderer.
        /// </summary>
        public override INoteRenderer CreateNoteRenderer(RenderData renderData)
        {
            return new Renderers.Notes.NoteRenderer(this, renderData);
        }

        /// <summary>
        /// Override metodo per la creazione del table background renderer.
        /// </summary>
        public override ITableBackgroundRenderer CreateTableBackgroundRenderer(Quadro table)
        {
            return new Renderers.Table.TableBackgroundRenderer(this, table);
        }

        /// <summary>
        /// Override metodo per la creazione del table description renderer.
        /// </summary>
        public override ITableDescriptionRenderer CreateTableDescriptionRenderer(Quadro table)
        {
            return new Renderers.Table.TableDescriptionRenderer(this, table);
        }

        /// <summary>
        /// Override metodo per la creazione del table direction renderer.
        /// </summary>
        public override ITableDirectionRenderer CreateTableDirectionRenderer(Quadro table, Quadro reversedTable)
        {
            // The direction renderer needs both the table and its reversed table, matching how
            // RenderPage builds compressed pages.
            return new Renderers.Table.TableDirectionRenderer(this, table, reversedTable);
        }

        /// <summary>
        /// Override metodo per la creazione del table id renderer.
        /// </summary>
        public override ITableIdRenderer CreateTableIdRenderer(Quadro table)
        {
            return new Renderers.Table.TableIdRenderer(this, table);
        }

        /// <summary>
        /// Override metodo per la creazione del train group header renderer.
        /// </summary>
        public override ITrainGroupHeaderRenderer CreateTrainColumnsHeaders(TrenoQuadro[] trainTables, AbstractGroup[] trainTimeColumns)
        {
            return new Renderers.Train.TrainGroupHeaderRenderer(this, trainTables, trainTimeColumns);
        }

        /// <summary>
        /// Override metodo per la creazione del train headers column renderer.
        /// </summary>
        public override ITrainHeaderColumnRenderer CreateTrainHeaderColumnRenderer(TrenoQuadro trainTable)
        {
            return new Renderers.Train.TrainHeaderColumnRenderer(this, trainTable);
        }

        /// <summary>
        /// Override metodo per la creazione del train header renderer.
        /// </summary>
        public override ITrainHeaderRenderer CreateTrainHeaderRenderer(TrenoQuadro trainTable)
        {
            return new Renderers.Train.TrainHeaderRenderer(this, trainTable);
        }

        /// <summary>
        /// Override metodo per la creazione del train time renderer.
        /// </summary>
        public override ITrainTimeColumnRenderer CreateTrainTimeColumnRenderer(TrenoQuadro trainTable)
        {
            return new Renderers.Train.TrainTimeColumnRenderer(this, trainTable);
        }

        /// <summary>
        /// Override metodo per la creazione del train time renderer.
        /// </summary>
        public override ITrainTimeRenderer CreateTrainTimeRenderer(TrenoQuadro trainTable, Orario time, TimeComponents timeComponents)
        {
            return new Renderers.Train.TrainTimeRenderer(this, trainTable, time, timeComponents);
        }
    }
}
