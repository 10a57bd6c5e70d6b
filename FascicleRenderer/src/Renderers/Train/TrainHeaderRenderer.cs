/*
 * Lays out the header block of one train column: an optional background shape, a train symbol
 * drawn as text or as an image, the train number split into centered lines, and the train's
 * service and note symbols wrapped into centered rows. CalculateSize and CalculateWidth measure
 * the block beforehand with the same wrap rules that Render applies when it places the components.
 * CalculateSize can rewrite the train's number text and font, and Render reads both back from the
 * same TrenoQuadro. GetSymbolsToPrint collects the symbols and their S/N-prefixed ids for all
 * three paths. Nested SymbolRendering places symbol components one at a time and closes a row when
 * it runs out of width or reaches the per-row cap.
 */
using ReportFramework.Engine.Abstraction.Utils;
using System.Drawing;
using System;
using System.IO;
using RendererLib.Template;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Components;
using System.Collections.Generic;
using ReportFramework.Engine.Abstraction.Styles;
using Velberel.TrainTable.Model;
using RendererLib;
using ReportFramework.Engine.Abstraction;

using System.Linq;
using RendererLib.Renderers.Interfaces;
using RendererLib.Renderers;

using System.Drawing.Drawing2D;
using ReportFramework.Engine.Abstraction.Actions;

namespace FascicleRenderer.Renderers.Train {
    /// <summary>
    /// Renders one TrenoQuadro; the table settings (ManualTrainSymbolLines, MaxTrainSymbolLines)
    /// come from the owning FascicleRenderer's CurrentTable at render time, but are passed in
    /// explicitly to the measuring methods.
    /// </summary>
    public class TrainHeaderRenderer : AbstractRenderer<FascicleRenderer>, ITrainHeaderRenderer, IGroupableRenderer {
        
        /// <summary>
        /// Gap added after every symbol, both when placing it and when measuring, so measured and
        /// rendered rows wrap at the same points.
        /// </summary>
        private const float SYMBOL_SPACING = 0.09f;
        /// <summary>
        /// Fallback per-row symbol cap, returned whenever manual symbol lines are off or there are
        /// fewer symbols than the table's setting.
        /// </summary>
        private const int MAX_LINE_COUNT = 3;
        // the plug-in's images: FascicleTemplate/Images beside RendererLib.dll, as InfoTrainRenderer finds them
        private static readonly string IMAGES_FOLDER = Path.Combine(Path.Combine(Path.GetDirectoryName(typeof(TemplateObject).Assembly.Location), "FascicleTemplate"), "Images");

        private TrenoQuadro _trainTable;

        /// <summary>
        /// Only stores the train; nothing is laid out until Render is called.
        /// </summary>
        public TrainHeaderRenderer(FascicleRenderer fascicleRenderer, TrenoQuadro trainTable)
            : base(fascicleRenderer) {
            this._trainTable = trainTable;
        }

        /// <summary>
        /// Only drops the reference to the train.
        /// </summary>
        ~TrainHeaderRenderer() {
            this._trainTable = null;
        }

        /// <summary>
        /// Accumulates symbols into rows (AbstractGroups) left to right, starting a new row below
        /// the previous one when the next symbol would not fit in _maxWidth or the row already
        /// holds _maxSymbolLine items; each closed row is centered horizontally. Call Render for
        /// every symbol, then GetSymbolGroups once.
        /// </summary>
        private class SymbolRendering {
            private List<AbstractComponent> _groupList;
            private AbstractGroup _symbGroup;
            /// <summary>
            /// Running maximum label height over every symbol rendered so far, used both as a
            /// closed row's height and as the y advance to the next row.
            /// </summary>
            private float _symbMaxHeight;
            private string _caption;
            private float _maxWidth;
            /// <summary>
            /// Next free x inside the current row, including the trailing SYMBOL_SPACING of the
            /// last symbol.
            /// </summary>
            private float _x;
            /// <summary>
            /// Top of the current row in header coordinates; after GetSymbolGroups it is the bottom
            /// of the last row.
            /// </summary>
            private float _y;

            /// <summary>
            /// Maximum items per row; zero or negative (DrawSymbols passes -1 for notes) disables
            /// the cap so only width causes wrapping.
            /// </summary>
            private float _maxSymbolLine;

            public SymbolRendering(string caption, float maxWidth, float y, int maxSymbolLine) {
                this._y = y;
                this._caption = caption;
                this._maxWidth = maxWidth;
                this._maxSymbolLine = maxSymbolLine;
                this._groupList = new List<AbstractComponent>();
                this._symbGroup = new AbstractGroup();
            }
            ~SymbolRendering() {
                this._groupList = null;
                this._symbGroup = null;
                this._caption = null;
            }

            /// <summary>
            /// The label is always built, even when an image is shown instead, because its width
            /// drives image scaling, wrapping and the x advance.
            /// </summary>
            public void Render(Simbolo symbol) {
                
                AbstractLabel symbolComponent = new AbstractLabel(symbol.Symbol);
                symbolComponent.Name = String.Format("{0}{1}", this._caption, symbol.Symbol);
                symbolComponent.FontStyle = new FontStyleInfo(symbol.Font);
                symbolComponent.FontStyle.ForegroundColor = symbol.FontColor;
                if (_symbMaxHeight < symbolComponent.Height) {
                    _symbMaxHeight = symbolComponent.Height;
                }

                AbstractImage symbolImageComponent = null;
                // These six symbol texts are shown as a picture from IMAGES_FOLDER instead of as
                // text; three of the three-way checks below pick the file, two texts per file.
                if (symbol.Symbol == ">" || symbol.Symbol == "R" || symbol.Symbol == "I" || symbol.Symbol == "|" || symbol.Symbol == "+" || symbol.Symbol == "j")
                {
                    //recupero la dimensione dell'immagine da utilizzare
                   string imagePath = "";
                    if (symbol.Symbol == ">" || symbol.Symbol == "R")
                    {
                        imagePath
                            = Path.Combine(IMAGES_FOLDER, "bar.png");
                    }
                    if (symbol.Symbol == "I" || symbol.Symbol == "|")
                    {
                        imagePath
                        = Path.Combine(IMAGES_FOLDER, "Rist.png");
                    }
                    if (symbol.Symbol == "+" || symbol.Symbol == "j")
                    {
                        imagePath
                        = Path.Combine(IMAGES_FOLDER, "disabili.png");
                    }
                    // The file is read on every call, once per matching symbol.
                    Image image = System.Drawing.Image.FromFile(imagePath);
                    symbolImageComponent = new AbstractImage(image);
                   // Scales the image so its width equals the label width, keeping its aspect
                   // ratio: label 0.3 wide, image 60x40 gives rapp 0.5, new size 0.3 x 0.2.
                   float rapp = symbolComponent.Width * 100 / image.Width;
                   float newHeight = image.Height * rapp / 100;
                   float newWidth = image.Width * rapp / 100;
                    symbolImageComponent.NewSize = new SizeF(newWidth, newHeight); 
                }

                bool isNewLine = false;
                // With a cap of 3, the fourth symbol sees Items.Count 3, 3 % 3 == 0, and starts a
                // new row; Items.Count counts the current row only, because the group is replaced
                // on each wrap.
                if(this._maxSymbolLine > 0) {
                    isNewLine = (this._symbGroup.Items.Count % this._maxSymbolLine == 0) && this._symbGroup.Items.Count > 0;
                }
                // Width example: maxWidth 1.0, x 0.8, label 0.15 gives 0.8 + 0.15 + 0.09 = 1.04 >=
                // 1.0, so the row closes before this symbol is added.
                if((this._x + symbolComponent.Width + SYMBOL_SPACING) >= this._maxWidth || isNewLine) {
                    // Row width is the accumulated x, so it includes the last symbol's trailing
                    // spacing; the row is then centered in maxWidth.
                    this._symbGroup.Size = new SizeF(this._x, this._symbMaxHeight);
                    this._symbGroup.Location = new PointF(this._maxWidth / 2 - this._symbGroup.Width / 2, this._y);
                    this._groupList.Add(this._symbGroup);
                    this._symbGroup = new AbstractGroup();
                    this._x = 0;
                    this._y += this._symbMaxHeight;
                }

                // Positions are relative to the row group; the row's own Location supplies the
                // offset.
                symbolComponent.Location = new PointF(this._x, 0);
                if (symbolImageComponent != null)
                {
                    symbolImageComponent.Location = new PointF(this._x, 0);
                    _symbGroup.Add(symbolImageComponent);
                }
                else
                {
                    _symbGroup.Add(symbolComponent);
                }
                _x += symbolComponent.Width + SYMBOL_SPACING;
                
            }

            /// <summary>
            /// Closes the still-open row (if it holds anything) and returns all rows; _symbGroup is
            /// set to null, so Render must not be called afterwards, while a repeated call just
            /// returns the same list.
            /// </summary>
            public List<AbstractComponent> GetSymbolGroups() {
                if(this._symbGroup != null && !_symbGroup.IsEmpty) {
                    this._symbGroup.Size = new SizeF(this._x, this._symbMaxHeight);
                    this._symbGroup.Location = new PointF(this._maxWidth / 2 - this._symbGroup.Width / 2, this._y);
                    this._y += this._symbMaxHeight;
                    this._groupList.Add(this._symbGroup);
                    this._symbGroup = null;
                }
                return _groupList;
            }

            public float Y {
                get { return this._y; }
            }
        }

        /// <summary>
        /// Returns a per-row symbol cap, not a row count: with manual lines on, MaxTrainSymbolLines
        /// 4 and 10 symbols gives ceil(10 / 4) = 3 symbols per row, i.e. rows of 3, 3, 3, 1.
        /// </summary>
        public static int CalculateSymbolsLineCount(Quadro table, List<Simbolo> symbols)
        {
            if (!table.ManualTrainSymbolLines) {
                return MAX_LINE_COUNT;
            }

            if (symbols.Count < table.MaxTrainSymbolLines) {
                return MAX_LINE_COUNT;
            }

            return (int)Math.Ceiling(symbols.Count / (decimal)table.MaxTrainSymbolLines);
        }

        /// <summary>
        /// Only in manual mode can the symbols widen the column beyond timeWidth; otherwise
        /// timeWidth is returned unchanged. Notes are appended after services, as RenderSymbols
        /// does in the same mode.
        /// </summary>
        public float CalculateWidth(Quadro table, TrenoQuadro trainTable, float timeWidth)
        {
            if (table.ManualTrainSymbolLines)
            {
                List<Simbolo> serviceSymbols = new List<Simbolo>();
                List<Simbolo> noteSymbols = new List<Simbolo>();
                List<string> serviceKeys = new List<string>();
                List<string> noteKeys = new List<string>();
                GetSymbolsToPrint(trainTable, ref serviceSymbols, ref noteSymbols, ref serviceKeys, ref noteKeys);

                serviceSymbols.AddRange(noteSymbols);

                return CalculateWidth(serviceSymbols, CalculateSymbolsLineCount(table, serviceSymbols), timeWidth);
            }

            return timeWidth;
        }

        /// <summary>
        /// Measures the header height for a fixed width by summing, in Render's order, the train
        /// symbol, the train number lines and the symbol rows. It mutates trainTable: NumTrain gets
        /// spaces replaced by newlines and TrainNumberFont may be replaced by a reduced font, which
        /// RenderTrainNumber later draws with.
        /// </summary>
        public static SizeF CalculateSize(Quadro table, TrenoQuadro trainTable, float maxWidth)
        {
            SizeF size = new SizeF(maxWidth, 0);

            // <--- TrainSymbol
            if (trainTable.SymbolTrain.Symbol != null && trainTable.SymbolTrain.Symbol.Trim() != "")
            {
                size.Height += TextUtils.MeasureStringHeight(trainTable.SymbolTrain.Font, trainTable.SymbolTrain.Symbol);
            }
            //--->            

            // <--- Train Number
            System.Drawing.Font correctedFont = null;
            // Each space-separated part becomes its own line, as RenderTrainNumber splits it, e.g.
            // "1234 A" measures as two lines.
            trainTable.NumTrain = trainTable.NumTrain.Replace(" ", "\n");
            size.Height += AbstractRenderer<FascicleRenderer>.CalculateHeightAndReduce(maxWidth, trainTable.TrainNumberFont, trainTable.NumTrain, out correctedFont);
            if (correctedFont != null)
            {
                trainTable.TrainNumberFont = correctedFont;
            }
            // --->

            // <--- Symbols         
            List<Simbolo> serviceSymbols = new List<Simbolo>();
            List<Simbolo> noteSymbols = new List<Simbolo>();
            List<string> serviceKeys = new List<string>();
            List<string> noteKeys = new List<string>();
            GetSymbolsToPrint(trainTable, ref serviceSymbols, ref noteSymbols, ref serviceKeys, ref noteKeys);
            // Manual mode measures services and notes as one run; otherwise services use the
            // default cap and notes wrap on width only (-1).
            if (table.ManualTrainSymbolLines)
            {
                serviceSymbols.AddRange(noteSymbols);

                size.Height += CalculateHeight(serviceSymbols, maxWidth, CalculateSymbolsLineCount(table, serviceSymbols));
            }
            else
            {
                size.Height += CalculateHeight(serviceSymbols, maxWidth, CalculateSymbolsLineCount(table, serviceSymbols));
                size.Height += CalculateHeight(noteSymbols, maxWidth, -1);
            }
            // --->

            return size;
        }

        /// <summary>
        /// Builds all components top to bottom with a running y: train symbol, train number, then
        /// symbol rows. The background and periodicity components are not part of the y flow.
        /// </summary>
        public virtual void Render(float maxWidth, float maxHeight) {
            
            float y = 0;

            AbstractComponent symbolPeriod = RenderPeriodicitySymbol();
            AbstractComponent background = RenderBackgroundShape(maxWidth, maxHeight);
            AbstractComponent symbolTrain = RenderTrainSymbol(maxWidth, y);
            AbstractComponent symbolTrainNoImage = null;
            // For these four symbol texts an image is drawn in place of the text; the label is
            // still built so its width and height position the image and advance y.
            if (_trainTable.SymbolTrain.Symbol == "¥" || _trainTable.SymbolTrain.Symbol == "R" || _trainTable.SymbolTrain.Symbol == "I" || _trainTable.SymbolTrain.Symbol == "+")
            {
                symbolTrainNoImage = RenderTrainSymbolImage(maxWidth, y, symbolTrain.Width);
                y += symbolTrain.Height;
            }
            else
            {
                y += symbolTrain.Height;
            }


            
            AbstractGroup numTrain = RenderTrainNumber(maxWidth, y);
            y += numTrain.Height;

           
            List<Simbolo> symbols = new List<Simbolo>();
            List<Simbolo> symbolsNotes = new List<Simbolo>();
            List<string> keys = new List<string>();
            List<string> keysNotes = new List<string>();
            // keys and keysNotes collect the S/N ids used for the redirect action below.
            GetSymbolsToPrint(_trainTable, ref symbols, ref symbolsNotes, ref keys, ref keysNotes);

            // RenderSymbols advances y past the rows it adds.
            AbstractGroup symbolsGroup = RenderSymbols(symbols, symbolsNotes, maxWidth, ref y);
            if (symbolsGroup.Items.Count > 0)
            {
                // Only the first symbol component carries the redirect, with note ids first and
                // duplicates removed by Union.
                symbolsGroup.Items[0].AddAction(new AbstractAction(AbstractActionType.REDIRECT, keysNotes.Union(keys).ToList(), true));
            }

            // Components are added in this order; the train symbol added is either the label or
            // the image chosen above.
            base.AddComponent(symbolPeriod);
            base.AddComponent(background);
            if (_trainTable.SymbolTrain.Symbol == "¥" || _trainTable.SymbolTrain.Symbol == "R" || _trainTable.SymbolTrain.Symbol == "I"  || _trainTable.SymbolTrain.Symbol == "+")
            {
                base.AddComponent(symbolTrainNoImage);
            }
            else
            {
                base.AddComponent(symbolTrain);
            }
            // The train number and symbol groups are flattened, so their items are added
            // individually with their absolute positions.
            base.AddComponents(numTrain.Items);
            base.AddComponents(symbolsGroup.Items);
        }

        /// <summary>
        /// In manual mode notes are appended to the caller's symbols list, mutating it, and laid
        /// out in one run with the computed cap; otherwise notes start on new rows below the
        /// services with no per-row cap. The returned group spans maxWidth and the height consumed.
        /// </summary>
        protected virtual AbstractGroup RenderSymbols(List<Simbolo> symbols, List<Simbolo> symbolsNotes, float maxWidth, ref float y)
        {
            AbstractGroup symbolGroup = new AbstractGroup();
            AbstractGroup noteGroup = new AbstractGroup();

            float yStart = y;
            if (base.FascicleRenderer.CurrentTable.ManualTrainSymbolLines)
            {
                symbols.AddRange(symbolsNotes);
                symbolGroup = this.DrawSymbols(symbols, maxWidth, ref y, CalculateSymbolsLineCount(base.FascicleRenderer.CurrentTable, symbols));
            }
            else
            {
                symbolGroup = this.DrawSymbols(symbols, maxWidth, ref y, CalculateSymbolsLineCount(base.FascicleRenderer.CurrentTable, symbols));
                noteGroup = this.DrawSymbols(symbolsNotes, maxWidth, ref y, -1);
            }
            AbstractGroup allSymbols = new AbstractGroup();
            allSymbols.AddRange(symbolGroup.Items);
            allSymbols.AddRange(noteGroup.Items);
            allSymbols.Size = new SizeF(maxWidth, y - yStart);

            return allSymbols;
        }

        /// <summary>
        /// The base header draws no periodicity symbol; subclasses can override.
        /// </summary>
        protected virtual AbstractComponent RenderPeriodicitySymbol()
        {
            return null;
        }

        /// <summary>
        /// Only trains flagged StarFormat get a background: a star shape covering the whole header
        /// area; otherwise null.
        /// </summary>
        protected virtual AbstractComponent RenderBackgroundShape(float width, float height)
        {
            if (_trainTable.StarFormat)
            {
                AbstractShape background = new AbstractShape(AbstractShape.ShapeType.STAR);
                background.Location = new PointF(0, 0);
                background.Size = new SizeF(width, height);
                background.Padding = 0.4f;
                background.ForegroundColor = Color.White;
                background.BackgroundColor = Color.LightGray;

                return background;
            }

            return null;
        }

        /// <summary>
        /// Centers the train symbol text at y using its measured word size.
        /// </summary>
        protected virtual AbstractComponent RenderTrainSymbol(float width, float y)
        {

            AbstractLabel trainSymbol = new AbstractLabel(_trainTable.SymbolTrain.Symbol);
            trainSymbol.FontStyle = new FontStyleInfo(_trainTable.SymbolTrain.Font);
            trainSymbol.FontStyle.ForegroundColor = _trainTable.SymbolTrain.FontColor;

            trainSymbol.Size = TextUtils.MeasureWord(trainSymbol.Font, trainSymbol.Text);
            trainSymbol.Location = new PointF(width / 2 - trainSymbol.Width / 2, y);

            return trainSymbol;
        }

        /// <summary>
        /// Loads FR_new_90.png, scales it to the train symbol label's width keeping aspect ratio
        /// (same arithmetic as in SymbolRendering.Render), and centers it as the label would be.
        /// </summary>
        protected virtual AbstractComponent RenderTrainSymbolImage(float width, float y, float widthSymbol)
        {

            AbstractLabel trainSymbol = new AbstractLabel(_trainTable.SymbolTrain.Symbol);
            trainSymbol.FontStyle = new FontStyleInfo(_trainTable.SymbolTrain.Font);
            trainSymbol.FontStyle.ForegroundColor = _trainTable.SymbolTrain.FontColor;

            trainSymbol.Size = TextUtils.MeasureWord(trainSymbol.Font, trainSymbol.Text);
            //recupero la dimensione dell'immagine da utilizzare
            string imagePath = 
                  Path.Combine(IMAGES_FOLDER, "FR_new_90.png");
            Image image = System.Drawing.Image.FromFile(imagePath);
            AbstractImage symbolImageComponent = new AbstractImage(image);
            float rapp = trainSymbol.Width * 100 /image.Width;
            float newHeight = image.Height * rapp / 100;
            float newWidth = image.Width * rapp / 100;
            symbolImageComponent.NewSize = new SizeF(newWidth, newHeight); 
            symbolImageComponent.Location = new PointF(width / 2 - trainSymbol.Width / 2, y);

            return symbolImageComponent;
        }

        /// <summary>
        /// Splits the train number on spaces and newlines, dropping empty parts, and stacks one
        /// centered label per part starting at y. The group's width is the widest line and its
        /// height the sum of line heights, e.g. "1234 A" gives two lines.
        /// </summary>
        protected virtual AbstractGroup RenderTrainNumber(float width, float y)
        {
            AbstractGroup trainNumbers = new AbstractGroup();

            string newNumTrain = _trainTable.NumTrain.Replace(" ", "\n");
            foreach (String str in newNumTrain.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                AbstractLabel numeroTreno = new AbstractLabel(str);
                numeroTreno.FontStyle = new FontStyleInfo(_trainTable.TrainNumberFont);
                numeroTreno.Size = TextUtils.MeasureString(numeroTreno.Font, numeroTreno.Text);
                numeroTreno.FontStyle.ForegroundColor = _trainTable.TrainNumberFontColor;
                numeroTreno.Location = new PointF(width / 2 - numeroTreno.Width / 2, y);
                trainNumbers.Add(numeroTreno);
                y += numeroTreno.Height;
                trainNumbers.Size = new SizeF(Math.Max(trainNumbers.Width, numeroTreno.Width), trainNumbers.Height + numeroTreno.Height);
            }
            return trainNumbers;

        }

        /// <summary>
        /// With no symbols, returns an empty group and leaves y unchanged; otherwise y moves to the
        /// bottom of the last row. Component names use the "Service" caption for every list, notes
        /// included.
        /// </summary>
        protected AbstractGroup DrawSymbols(List<Simbolo> symbols, float maxWidth, ref float y, int maxLineCount)
        {
            AbstractGroup groups = new AbstractGroup();
            if (symbols.Count > 0)
            {
                SymbolRendering symbolRenderer = new SymbolRendering("Service", maxWidth, y, maxLineCount);
                symbols.ForEach((symbol) =>
                {
                    symbolRenderer.Render(symbol);
                });
                //aggiungo le line di simboli al gruppo
                groups.AddRange(symbolRenderer.GetSymbolGroups());
                y = symbolRenderer.Y;
            }
            return groups;
        }

        /// <summary>
        /// The symbol lists are replaced with fresh lists, but the id lists are appended to, so
        /// callers pass empty id lists. Notes are sorted in place on trainTable before collection,
        /// and notes with HideInTrainHeader are skipped along with their ids.
        /// </summary>
        protected static void GetSymbolsToPrint(TrenoQuadro trainTable, ref List<Simbolo> _serviceSymbols, ref List<Simbolo> _noteSymbols, ref List<string> _serviceIds, ref List<string> _noteIds)
        {
            _serviceSymbols = new List<Simbolo>();
            _noteSymbols = new List<Simbolo>();

            for (int serviceIndex = 0; serviceIndex < trainTable.Services.Count; serviceIndex++)
            {
                _serviceSymbols.Add(trainTable.Services[serviceIndex]);
                _serviceIds.Add("S" + trainTable.Services[serviceIndex].Id);
            }
            trainTable.Notes.Sort(new Note.NoteSortComparer());
            for (int noteIndex = 0; noteIndex < trainTable.Notes.Count; noteIndex++)
            {
                if (!trainTable.Notes[noteIndex].HideInTrainHeader)
                {
                    _noteSymbols.Add(trainTable.Notes[noteIndex].SymbolNote);
                    _noteIds.Add("N" + trainTable.Notes[noteIndex].Id);
                }
            }
        }

        /// <summary>
        /// Returns the wider of timeWidth and the widest measured symbol row, each symbol counting
        /// its measured width plus SYMBOL_SPACING.
        /// </summary>
        protected float CalculateWidth(List<Simbolo> symbols, int maxLineCount, float timeWidth)
        {
            float symbolsWidth = 0;
            if (symbols.Count > 0)
            {
                float lineWidth = 0;
                for (int index = 0; index < symbols.Count; index++)
                {
                    Simbolo symbol = symbols[index];

                    SizeF symbolSize = TextUtils.MeasureString(symbol.Font, symbol.Symbol);
                    lineWidth += symbolSize.Width + SYMBOL_SPACING;

                    // Every maxLineCount-th index (after the first) closes the running row width,
                    // counting the symbol just added.
                    if ((index % maxLineCount == 0) && index > 0)
                    {
                        symbolsWidth = Math.Max(symbolsWidth, lineWidth);
                        lineWidth = 0;
                    }
                }

                symbolsWidth = Math.Max(symbolsWidth, lineWidth);
            }

            return Math.Max(timeWidth, symbolsWidth);
        }

        /// <summary>
        /// Predicts the height SymbolRendering will produce, applying the same width and per-row
        /// cap tests to measured string sizes; a maxLineCount of zero or less wraps on width only.
        /// Unlike SymbolRendering, each row contributes its own tallest symbol.
        /// </summary>
        protected static float CalculateHeight(List<Simbolo> symbols, float maxWidth, int maxLineCount)
        {
            float height = 0;
            if (symbols.Count > 0)
            {
                float lineWidth = 0;
                float maxSymbHeight = 0;
                int symbolIndex = 0;
                symbols.ForEach((symbol) =>
                {
                    SizeF symbolSize = TextUtils.MeasureString(symbol.Font, symbol.Symbol);

                    bool isNewLine = false;
                    if (maxLineCount > 0)
                    {
                        isNewLine = (symbolIndex % maxLineCount == 0) && symbolIndex > 0;
                    }
                    // Same wrap test as SymbolRendering.Render: the pending row's height is added
                    // before this symbol starts the next row.
                    if ((lineWidth + symbolSize.Width + SYMBOL_SPACING) >= maxWidth || isNewLine)
                    {
                        height += maxSymbHeight;
                        maxSymbHeight = 0;
                        lineWidth = 0;
                    }
                    lineWidth += symbolSize.Width + SYMBOL_SPACING;

                    if (maxSymbHeight < symbolSize.Height)
                    {
                        maxSymbHeight = symbolSize.Height;
                    }
                    symbolIndex++;
                });

                // Adds the last, still-open row; an empty list yields 0.
                if (lineWidth > 0)
                {
                    height += maxSymbHeight;
                }
            }

            return height;
        }
        /// <summary>
        /// Satisfies IGroupableRenderer by forwarding to the base implementation.
        /// </summary>
        AbstractGroup IGroupableRenderer.MakeGroup()
        {
            return base.MakeGroup();

        }
    }
}
