/*
 * Builds the drawable parts of one timetable time cell: an optional periodicity mark, a train-name
 * letter or square-format mark, groups of symbols and notes, and the time text, all placed against
 * the right edge of a given width. The static SetupTimeComponents is run over times to grow a
 * shared TimeComponents with the largest column x-positions and widths seen so far. CalculateSize
 * reads that object to size a cell, and Render reads it so the periodicity and name columns line
 * up across cells. Both therefore depend on SetupTimeComponents having already run for the
 * relevant times. In Render, notes sit left of symbols, which sit left of the time label.
 */
namespace FascicleRenderer.Renderers.Train
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using ReportFramework.Engine.Abstraction;
    using ReportFramework.Engine.Abstraction.Actions;
    using ReportFramework.Engine.Abstraction.Components;
    using ReportFramework.Engine.Abstraction.Layouts;
    using ReportFramework.Engine.Abstraction.Styles;
    using ReportFramework.Engine.Abstraction.Utils;

    using Velberel.TrainTable.Model;
    using Velberel.Utils.Fonts;

    using RendererLib.Renderers;
    using RendererLib.Renderers.Interfaces;
    using RendererLib.Renderers.Times;

    public class TrainTimeRenderer : AbstractRenderer<FascicleRenderer>, ITrainTimeRenderer, IGroupableRenderer
    {
        /// <summary>
        /// Added after every note both when sizing and when laying out notes, so the two
        /// calculations stay in step; at zero it adds no gap.
        /// </summary>
        private const float TIME_NOTE_PADDING_RIGHT = 0f;

        public const string TIME_COMPONENT_NAME = "TimeLabel";

        private TrenoQuadro trainTable;
        private Orario time;

        /// <summary>
        /// Shared column metrics filled by SetupTimeComponents; Render takes the periodicity and
        /// square x-positions from here.
        /// </summary>
        private TimeComponents timeComponents;

        public TrainTimeRenderer(FascicleRenderer fascicleRenderer, TrenoQuadro trainTable, Orario time, TimeComponents timeComponents) : base(fascicleRenderer)
        {
            this.time = time;
            this.trainTable = trainTable;
            this.timeComponents = timeComponents;
        }

        ~TrainTimeRenderer()
        {
            this.trainTable = null;
            this.time = null;
            this.timeComponents = null;
        }

        #region SetupTimeComponents
        /// <summary>
        /// Walks the columns left to right from x = 0.1. A column present in this cell measures an
        /// "M"-wide slot and raises the shared maximum; an absent column only advances x by the
        /// shared width known so far, so results depend on call order. Example: periodicity present
        /// with w = 1.2 gives PeriodicityX = max(old, 0.1) and x = 1.3; with no name or square
        /// format and a prior SquareWidth of 1.5, x = 2.8, and AfterSquareWidth becomes max(old,
        /// 2.8).
        /// </summary>
        public static void SetupTimeComponents(TimeComponents timeComponents, TrenoQuadro trainTable, Orario time)
        {
            // padding

            float x = 0.1f;

            // periodicity

            if (!string.IsNullOrEmpty(trainTable.Periodicity) || !time.Periodicity.IsNull())
            {
                // The slot is one "M" wide, in the infotra1 font at this time's periodicity size.
                float w = TextUtils.MeasureStringWidth(FontManager.Instance.GetFont("infotra1", time.Periodicity.Font.Size), "M");

                // Taking the maximum lets the widest periodicity over all processed times decide
                // the column for every cell.
                timeComponents.PeriodicityWidth = System.Math.Max(timeComponents.PeriodicityWidth, w);
                timeComponents.PeriodicityX = System.Math.Max(timeComponents.PeriodicityX, x);

                x = x + w;
            }
            else
            {
                x = x + timeComponents.PeriodicityWidth;
            }

            // square

            if (!string.IsNullOrEmpty(trainTable.NameTrain) || time.SquareFormat == true)
            {
                // The square slot uses the train name font, the same measure CalculateAverageWidth
                // uses for centring in Render.
                float w = TextUtils.MeasureStringWidth(trainTable.NameFont, "M");

                timeComponents.SquareWidth = System.Math.Max(timeComponents.SquareWidth, w);
                timeComponents.SquareX = System.Math.Max(timeComponents.SquareX, x);

                x = x + w;
            }
            else
            {
                x = x + timeComponents.SquareWidth;
            }

            // after square

            timeComponents.AfterSquareWidth = System.Math.Max(timeComponents.AfterSquareWidth, x);
        }

        /// <summary>
        /// Width is the time text plus AfterSquareWidth plus every symbol and every padded note.
        /// Height comes only from measuring the time text.
        /// </summary>
        public static SizeF CalculateSize(TimeComponents timeComponents, TrenoQuadro trainTable, Orario time)
        {
            SizeF size = TextUtils.MeasureString(time.TimeFont, time.Value);

            size.Width += timeComponents.AfterSquareWidth;
            // SizeF is a struct, so this keeps the width before symbols and notes for the
            // comparison below.
            SizeF timeSize = size;

            time.Symbols.ForEach(delegate(Simbolo symbol)
            {
                size.Width += TextUtils.MeasureStringWidth(symbol.Font, symbol.Symbol);
            });

            time.Notes.ForEach(delegate(Note note)
            {
                size.Width += TextUtils.MeasureStringWidth(note.SymbolNote.Font, note.SymbolNote.Symbol) + TIME_NOTE_PADDING_RIGHT;
            });

            // When symbols and notes add no width, 0.2 is added as extra margin. Example: a time
            // text of 3.0 plus AfterSquareWidth 2.8 with no symbols gives 6.0.
            if (timeSize.Width == size.Width)
            {
                size.Width += 0.2f;
            }

            return size;
        }
        #endregion

        /// <summary>
        /// Symbols are built before notes because the notes group takes at least the symbols
        /// height. Example: maxWidth 10, label 3, symbols 1, notes 2 puts notes at x 4.1 and
        /// symbols at 6.1, each shifted 0.1 right of flush. A real time label is placed at 7.
        /// </summary>
        public void Render(float maxWidth, char trainNameLetter)
        {
            float averageWidth = CalculateAverageWidth();

            RenderBackground(maxWidth, this.timeComponents);

            AbstractComponent periodicity = RenderPeriodicitySymbol(this.timeComponents, averageWidth);
            AbstractComponent title = RenderTrainName(this.timeComponents, trainNameLetter, averageWidth);

            AbstractGroup symbols = RenderSymbols(0);
            AbstractGroup notes = RenderNotes(symbols.Height);
            AbstractLabel label = RenderTimeLabel(maxWidth);

            AddComponent(periodicity);
            AddComponent(title);

            if (!notes.IsEmpty)
            {
                notes.Location = new PointF(maxWidth - label.Width - symbols.Width - notes.Width + 0.1f, 0);
                AddComponent(notes);
            }

            if (!symbols.IsEmpty)
            {
                symbols.Location = new PointF(maxWidth - label.Width - symbols.Width + 0.1f, 0);
                AddComponent(symbols);
            }

            AddComponent(label);
        }

        /// <summary>
        /// Width of the centring slot for the periodicity and name marks, measured as an "M" in the
        /// train name font.
        /// </summary>
        protected virtual float CalculateAverageWidth()
        {
            return TextUtils.MeasureStringWidth(trainTable.NameFont, "M");
        }

        protected virtual AbstractLabel RenderTimeLabel(float maxWidth)
        {
            AbstractLabel timeLabel = new AbstractLabel(time.Value);
            timeLabel.Name = TIME_COMPONENT_NAME;
            timeLabel.FontStyle = new FontStyleInfo(time.TimeFont);
            timeLabel.FontStyle.ForegroundColor = time.TimeFontColor;

            // Real times are right-aligned flush. Other values start half the width of "00.00" in
            // from the right edge.
            if (time.IsTime())
            {
                timeLabel.Location = new PointF(maxWidth - timeLabel.Width, 0);
            }
            else
            {
                float width = TextUtils.MeasureStringWidth(time.TimeFont, "00.00");

                timeLabel.Location = new PointF(maxWidth - width / 2, 0);
            }

            return timeLabel;
        }

        /// <summary>
        /// Each note label is placed at the group's current width, which then grows by the label
        /// width plus padding. The group height is the largest label height, but never less than
        /// the given height.
        /// </summary>
        protected virtual AbstractGroup RenderNotes(float height)
        {
            List<string> noteIds = new List<string>();
            AbstractGroup notesGroup = new AbstractGroup();

            time.Notes.ForEach(delegate(Note note)
            {
                Simbolo symbol = note.SymbolNote;

                AbstractLabel c = new AbstractLabel(symbol.Symbol);
                c.Name = string.Format("Note{0}", symbol.Symbol);
                c.FontStyle = new FontStyleInfo(symbol.Font);
                c.FontStyle.ForegroundColor = time.TimeFontColor;

                // MOVE

                c.Location = new PointF(notesGroup.Width, 0);

                notesGroup.Add(c);

                float h = System.Math.Max(
                    System.Math.Max(notesGroup.Height, c.Height),
                    height);

                notesGroup.Height = h;

                notesGroup.Width += c.Width + TIME_NOTE_PADDING_RIGHT;

                // Each note contributes the id "N" plus its Id to the group's show/hide action.
                noteIds.Add(string.Concat("N", note.Id));
            });

            // The action is attached only when at least one note was added, so a cell with no
            // notes carries no action.
            if (noteIds.Count > 0)
            {
                notesGroup.AddAction(new AbstractAction(AbstractActionType.ShowHide, noteIds, true));
            }

            return notesGroup;
        }

        /// <summary>
        /// Same left-to-right packing as RenderNotes, but without padding and without an action.
        /// </summary>
        protected virtual AbstractGroup RenderSymbols(float height)
        {
            AbstractGroup symbolsGroup = new AbstractGroup();

            time.Symbols.ForEach(delegate(Simbolo symbol)
            {
                AbstractLabel c = new AbstractLabel(symbol.Symbol);
                c.Name = string.Format("Symbol{0}", symbol.Symbol);
                c.FontStyle = new FontStyleInfo(symbol.Font);
                c.FontStyle.ForegroundColor = time.TimeFontColor;

                // MOVE

                c.Location = new PointF(symbolsGroup.Width, 0);

                symbolsGroup.Add(c);

                float h = System.Math.Max(
                    System.Math.Max(symbolsGroup.Height, c.Height),
                    height);

                symbolsGroup.Height = h;

                symbolsGroup.Width += c.Width;
            });

            return symbolsGroup;
        }

        /// <summary>
        /// A non-zero, non-whitespace letter is drawn as a label; 'M' is drawn as the train's name
        /// note symbol when one exists. Otherwise a square-format time shows '8' in infotra1 at the
        /// time font size, and any other case returns null. Every mark is centred in the slot.
        /// Example: SquareX 1.3, avgWidth 1.0 and a label 0.6 wide give x = 1.3 + 0.5 - 0.3 = 1.5.
        /// </summary>
        protected virtual AbstractComponent RenderTrainName(TimeComponents timeComponents, char trainNameLetter, float avgWidth)
        {
            if ((trainNameLetter != 0) && (!char.IsWhiteSpace(trainNameLetter)))
            {
                if (trainNameLetter == 'M' && trainTable.NameTrainNote != null)
                {
                    Simbolo symbol = trainTable.NameTrainNote.SymbolNote;

                    AbstractLabel tNote = new AbstractLabel(symbol.Symbol);
                    tNote.FontStyle = new FontStyleInfo(symbol.Font);
                    tNote.FontStyle.ForegroundColor = time.TimeFontColor;
                    tNote.Location = new PointF(timeComponents.SquareX + (avgWidth / 2 - tNote.Width / 2), 0);
                    tNote.Name = "TrainNameLetter";

                    return tNote;
                }
                else
                {
                    AbstractLabel tName = new AbstractLabel(trainNameLetter);
                    tName.FontStyle = new FontStyleInfo(trainTable.NameFont);
                    tName.FontStyle.ForegroundColor = time.TimeFontColor;

                    // For these two fascicle types the weight of the name font is left unchanged;
                    // for all others it is forced bold or regular.
                    if (!FascicleRenderer.Fascicolo.Type.Equals("Alta Velocità")
                        && !FascicleRenderer.Fascicolo.Type.Equals("TLN"))
                    {
                        // Three train names get a bold letter; every other name gets regular.
                        if (trainTable.NameTrain.Equals("FRECCIAROSSA")
                            || trainTable.NameTrain.Equals("FRECCIABIANCA")
                            || trainTable.NameTrain.Equals("FRECCIARGENTO"))
                        {
                            // Font and FontStyle.Font are both set so the label and its style
                            // agree on the weight.
                            tName.Font = FontManager.Instance.GetFont(tName.Font, FontStyle.Bold);
                            tName.FontStyle.Font = FontManager.Instance.GetFont(tName.Font, FontStyle.Bold);
                        }
                        else
                        {
                            tName.Font = FontManager.Instance.GetFont(tName.Font, FontStyle.Regular);
                            tName.FontStyle.Font = FontManager.Instance.GetFont(tName.Font, FontStyle.Regular);
                        }
                    }
                    tName.Location = new PointF(timeComponents.SquareX + (avgWidth / 2 - tName.Width / 2), 0);
                    tName.Name = "TrainNameLetter";

                    return tName;
                }
            }
            else if (time.SquareFormat)
            {
                AbstractLabel sf = new AbstractLabel('8');
                sf.Name = "SquareFormat";
                sf.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont("infotra1", time.TimeFont.Size));
                sf.FontStyle.ForegroundColor = time.TimeFontColor;
                sf.Location = new PointF(timeComponents.SquareX + (avgWidth / 2 - sf.Width / 2), 0);

                return sf;
            }

            return null;
        }

        /// <summary>
        /// Drawn only when the time has its own periodicity, at a fixed 1.7 regular size in that
        /// periodicity's font family, and centred in the periodicity slot. It returns null
        /// otherwise.
        /// </summary>
        protected virtual AbstractComponent RenderPeriodicitySymbol(TimeComponents timeComponents, float avgWidth)
        {
            AbstractLabel p = null;

            if (!time.Periodicity.IsNull())
            {
                string value = time.Periodicity.IsNull() ?
                        trainTable.Periodicity :
                        time.Periodicity.Symbol;

                p = new AbstractLabel(value);
                p.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont(time.Periodicity.Font.FontFamily, 1.7f, FontStyle.Regular));
                p.FontStyle.ForegroundColor = time.TimeFontColor;
                p.Location = new PointF(timeComponents.PeriodicityX + (avgWidth / 2 - p.Width / 2), 0);
            }

            return p;
        }

        #region Background
        private AbstractComponent RenderBackground(float cellWidth, TimeComponents timeComponents)
        {
            return null;
        }
        #endregion

        #region IGroupableRenderer Membri di

        /// <summary>
        /// The explicit interface member forwards to the base MakeGroup, so grouping callers get
        /// the components added during Render.
        /// </summary>
        AbstractGroup IGroupableRenderer.MakeGroup()
        {
            return base.MakeGroup();
        }

        #endregion
    }
}
