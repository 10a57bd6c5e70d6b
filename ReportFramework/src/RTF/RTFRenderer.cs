using System;
using System.Collections.Generic;
using System.Drawing;
using Itenso.Rtf.Support;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using System.Windows.Forms;

namespace ReportFramework.RTF
{
    /// <summary>
    /// classe per il rendering del RTF
    /// </summary>
    public class RTFRenderer
    {
        #region Property
        public const float COLUMN_PADDING = 8;
        public float? FontSize { get; set; }
        private PointF[] _pagesOffset;
        private List<int> _pagesColumn;
        private List<AbstractGroup> _pages;
        private List<RTFParagraph> _paragraphs;
        private PointF? _colStartLocation;
        private PointF _location;
        private SizeF _pageSize;
        private List<SizeF> _paragraphsSize;
        private bool _enableSpelling;
        private float _fontScalingFactor = 2.0f;
        private int _curPageNumber;
        private string _rtfText;
        private RtfTextAlign _rtfAlignment;
        private string[] _customWordSeparators;

        /// <summary>
        /// lista delle pagine 
        /// </summary>
        public List<AbstractGroup> Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// testo rtf da renderizzare
        /// </summary>
        public string RTFText
        {
            get { return _rtfText; }
        }

        /// <summary>
        /// posizione da cui parte il rendering
        /// </summary>
        public PointF Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// posizione da cui partono le colonne del testo
        /// </summary>
        public PointF? ColumnStartLocation
        {
            get { return _colStartLocation; }
            set { _colStartLocation = value; }
        }

        /// <summary>
        /// dimensione della pagina
        /// </summary>
        public SizeF Size
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        /// <summary>
        /// array degli offset delle singole pagine
        /// </summary>
        public PointF[] PagesOffset
        {
            get { return _pagesOffset; }
            set { _pagesOffset = value; }
        }

        /// <summary>
        /// numero di colonne per singola pagina
        /// </summary>
        public List<int> PagesColumn
        {
            get { return _pagesColumn; }
            set { _pagesColumn = value; }
        }

        /// <summary>
        /// lista che contiene le dimensioni dei singoli paragrafi
        /// </summary>
        public List<SizeF> ParagraphsSize
        {
            get { return _paragraphsSize; }
            set { _paragraphsSize = value; }
        }

		/// <summary>
		/// caratteri di separazione custom per lo spell checker
		/// </summary>
		public string[] CustomWordSeparators
		{
			get { return _customWordSeparators; }
			set { _customWordSeparators = value; }
		}
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rtfText">testo rtf</param>
        /// <param name="pageSize">dimensione della pagina</param>
		/// <param name="enableSpelling">abilita il controllo ortografico</param>
        public RTFRenderer(string rtfText, SizeF pageSize, bool enableSpelling)
        {
            _location = new PointF(0, 0);
            _pageSize = pageSize;
            _rtfText = rtfText;
            _pagesOffset = null;
            _colStartLocation = null;
            _enableSpelling = enableSpelling;
            _pagesColumn = new List<int>();
            _paragraphsSize = new List<SizeF>();
            _rtfAlignment = RtfTextAlign.Auto;
            FontSize = null;

            InitializeRender();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rtfText">testo rtf</param>
        /// <param name="pageSize">dimensione della pagina</param>
		/// <param name="enableSpelling">abilita il controllo ortografico</param>
        /// <param name="rtfAlignment">allineamento del testo</param>
        public RTFRenderer(string rtfText, SizeF pageSize, bool enableSpelling, RtfTextAlign rtfAlignment) 
            : this(rtfText, pageSize, enableSpelling)
        {
            _rtfAlignment = rtfAlignment;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rtfText">testo rtf</param>
        /// <param name="pageSize">dimensione della pagina</param>
        /// <param name="location">posizione del testo</param>
		/// <param name="enableSpelling">abilita il controllo ortografico</param>
        public RTFRenderer(string rtfText, SizeF pageSize, PointF location, bool enableSpelling) : this(rtfText, pageSize, enableSpelling)
        {
            _location = location;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rtfText">testo rtf</param>
        /// <param name="pageSize">dimensione della pagina</param>
        /// <param name="location">posizione del testo</param>
		/// <param name="enableSpelling">abilita il controllo ortografico</param>
        public RTFRenderer(string rtfText, SizeF pageSize, PointF location, bool enableSpelling, RtfTextAlign rtfAlignment)
            : this(rtfText, pageSize, location, enableSpelling)
        {
            _rtfAlignment = rtfAlignment;
        }
        #endregion

        /// <summary>
        /// Destructor
        /// </summary>
        ~RTFRenderer()
        {
            _pagesOffset = null;
            _pagesColumn = null;
            _pages = null;
            _paragraphs = null;
            _paragraphsSize = null;
        }

        private void InitializeRender()
        {
            _pages = new List<AbstractGroup>();
            _curPageNumber = 0;
        }

        /// <summary>
        /// determina l'altezza della linea e restituisce la misura
        /// </summary>
        /// <param name="line">linea</param>
        /// <returns>altezza della linea</returns>
        private float CalculateLineHeight(AbstractGroup line)
        {
            float height = 0;

            foreach (AbstractComponent component in line.Items)
            {
                height = Math.Max(height, component.Height);
            }

            line.Height = height;

            return (line.Height);
        }

        /// <summary>
        /// determina la larghezza della linea e restituisce la misura
        /// </summary>
        /// <param name="line">linea</param>
        /// <returns>larghezza della linea</returns>
        private float CalculateLineWidth(AbstractGroup line)
        {
            if (line.Items.Count == 0)
            {
                line.Width = 0;
            }
            else
            {
                line.Width = line.Items[line.Items.Count - 1].X + line.Items[line.Items.Count - 1].Width;
            }

            return line.Width;
        }

        /// <summary>
        /// restituisce l'offset di una pagina
        /// </summary>
        /// <param name="pageIndex">indice della pagina</param>
        /// <returns>offset della pagina</returns>
        public PointF GetPageOffset(int pageIndex)
        {
            if (_pagesOffset != null && _pagesOffset.Length > pageIndex)
            {
                return _pagesOffset[pageIndex];
            }

            return new PointF(0, 0);
        }

        /// <summary>
        /// restituisce la dimensione di un paragrafo
        /// </summary>
        /// <param name="paragraphIndex">indice del paragrafo</param>
        /// <param name="defaultSize">dimensione di default</param>
        /// <returns>dimensione del paragrafo</returns>
        public SizeF GetParagraphSize(int paragraphIndex, SizeF defaultSize)
        {
            if (_paragraphsSize != null && _paragraphsSize.Count > paragraphIndex)
            {
                return _paragraphsSize[paragraphIndex];
            }

            return defaultSize;
        }

        

        /// <summary>
        /// restituisce il numero delle colonne
        /// </summary>
        /// <param name="pageIndex">indice della pagina</param>
        /// <returns>numero di colonne per la pagina</returns>
        public int GetPageColumns(int pageIndex)
        {
            if (_pagesColumn != null && _pagesColumn.Count > pageIndex)
            {
                return (_pagesColumn[pageIndex]);
            }

            return 0;
        }

        /// <summary>
        /// imposta il fattore di scala del testo
        /// </summary>
        /// <param name="factor">fattore</param>
        public void SetFontScalingFactor(float factor)
        {
            _fontScalingFactor = factor;
        }

        /// <summary>
        /// calcola la dimensione di una colonna
        /// </summary>
        /// <param name="cols">numero di colonne</param>
        /// <returns>dimensione della colonna</returns>
        public SizeF CalculateColumnSize(int cols)
        {
            return new SizeF((_pageSize.Width - (COLUMN_PADDING * (cols - 1))) / cols, _pageSize.Height);
        }

        /// <summary>
        /// calcola le linee del testo rtf
        /// </summary>
        /// <param name="cols">numero di colonne</param>
        /// <param name="rtfSize">dimensione del testo rtf</param>
        /// <returns>lista delle linee calcolate</returns>
        public List<RTFLine> CalculateLines(int cols, SizeF rtfSize)
        {
            float locY = _location.Y;

            if (string.IsNullOrEmpty(_rtfText))
            {
                return new List<RTFLine>();
            }

            //document
            Itenso.Rtf.IRtfDocument rtfDocument = RtfInterpreterTool.BuildDoc(_rtfText);

            //converter
            RTFComponentsConverter converter = new RTFComponentsConverter(rtfDocument, _fontScalingFactor);
            converter.FontSize = FontSize;
            converter.SpellingEnable = _enableSpelling;
			converter.CustomWordSeparators = _customWordSeparators;
			converter.Convert();
            _paragraphs = converter.RTFParagraphs;

            //adesso però devo calcolarmi le grandezze utili ad ogni paragrafo
            //in modo del tutto slegato dal numero di pagine e di colonne
            List<RTFLine> totalLines = new List<RTFLine>();

            //verifica se ci sono mani
            int x;
            for (x = 0; x < _paragraphs.Count; x++)
            {
                RTFParagraph par = _paragraphs[x];

                if (par.Image != null)
                {
                    RTFLine line = new RTFLine(par);

                    totalLines.Add(line);
                }
                else
                {
                    if (_rtfAlignment != RtfTextAlign.Auto)
                        par.Alignment = _rtfAlignment;

                    //calcolo le righe
                    par.CalculateRows(GetParagraphSize(x, rtfSize), 0f, _enableSpelling);

                    foreach (RTFLine line in par.Lines)
                    {
                        line.Line.Location = new PointF(line.Line.X, line.Line.Y + locY);
                    }

                    //aggiungo all'array le linee del paragrafo
                    totalLines.AddRange(par.Lines.ToArray());
                }

                //aggiorno l'altezza delle linee
                locY += par.Size.Height;
            }

            //gestione linee successive
            if (totalLines.Count > 1)
            {
                totalLines[0].SetNextLine(totalLines[1]);

                for (x = 1; x < (totalLines.Count - 1); x++)
                {
                    totalLines[x].SetPreviousLine(totalLines[x - 1]);
                    totalLines[x].SetNextLine(totalLines[x + 1]);
                }

                totalLines[x].SetPreviousLine(totalLines[x - 1]);
            }

            //gestione underline
            foreach (RTFLine line in totalLines)
            {
                float startX = 0, endX = 0;
                bool underlineProcessing = false;
                bool changeColorPending = false;
                Color underlineColor = Color.Black;
                try
                {
                    if (line.Paragraph.Type == RTFParagraph.RTFParagraphType.Image)
                    {
                        AbstractImage labelImg = new AbstractImage(line.Paragraph.Image.ImageDataBinary);
                        startX = labelImg.X;

                        if (underlineProcessing)
                        {
                            line.SimulatedUnderlines.Add(SimulateUnderline(startX, labelImg.X,
                                         line.GetFirstComponent(false).Y, line.Line.Height, underlineColor));
                        }

                        //update location to keep track if no more underlines are present after an underline
                        endX = labelImg.X + labelImg.Width;
                    }
                    else
                    {
                        foreach (AbstractComponent cmp in line.Line.Items)
                        {
                            AbstractLabel label = (AbstractLabel)cmp;

                            //gestione del cambio di colore
                            changeColorPending = !label.FontStyle.ForegroundColor.ToArgb().Equals(underlineColor.ToArgb());

                            if (label.Font.Underline)
                            {
                                FontStyle baseStyle = label.Font.Style;
                                baseStyle &= ~FontStyle.Underline;
                                label.FontStyle.Font = Velberel.Utils.Fonts.FontManager.Instance.GetFont(label.Font, baseStyle);

                                if (!changeColorPending)
                                {
                                    if (!underlineProcessing)
                                    {
                                        startX = label.X;
                                    }
                                }
                                else
                                {
                                    if (underlineProcessing)
                                    {
                                        line.SimulatedUnderlines.Add(SimulateUnderline(startX, label.X,
                                             line.GetFirstComponent(false).Y, line.Line.Height, underlineColor));
                                    }
                                    startX = label.X;
                                }

                                //update location to keep track if no more underlines are present after an underline
                                endX = label.X + label.Width;
                                underlineProcessing = true;
                            }
                            else
                            {
                                if (underlineProcessing)
                                {
                                    line.SimulatedUnderlines.Add(SimulateUnderline(startX, endX,
                                                                  line.GetFirstComponent(false).Y, line.Line.Height, underlineColor));
                                }
                                underlineProcessing = false;
                            }

                            underlineColor = label.FontStyle.ForegroundColor;
                        }
                    }

                    //check for no more lines and close an open underline
                    if (underlineProcessing)
                    {
                        line.SimulatedUnderlines.Add(SimulateUnderline(startX, endX,
                                                      line.GetFirstComponent(false).Y, line.Line.Height, underlineColor));
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Errore in fase di stampa " + exc.Message, "Errore");
                }
            }

            return totalLines;
        }
        /// <summary>
        /// simula l'underline
        /// </summary>
        /// <param name="startX">X di inizio della linea</param>
        /// <param name="endX">X di fine della linea</param>
        /// <param name="labelY">Y in cui inizia</param>
        /// <param name="labelHeight">altezza della label</param>
        /// <param name="fontColor">colore dell</param>
        /// <returns>AbstractLine con i bordi colorati per simulare l'underline</returns>
        public AbstractLine SimulateUnderline(float startX, float endX, float labelY, float labelHeight, Color fontColor)
        {
            //find size and point
            SizeF lineSize = new SizeF(endX - startX, labelHeight / 20f);
            PointF linePt = new PointF(startX, (labelY + labelHeight) - lineSize.Height);

            //create Line
            AbstractLine line = new AbstractLine();
            line.Location = linePt;
            line.Size = lineSize;
            line.Border.Size = lineSize.Height;
            line.Border.Color = fontColor;
            return line;
        }

        /// <summary>
        /// determina la dimensione di ogni colonna in base 
        /// alla dimensione del testo
        /// </summary>
        /// <param name="totalLines">lista delle linee</param>
        /// <param name="rtfSize">dimensione del testo rtf</param>
        /// <param name="cols">numero delle colonne</param>
        /// <returns>lista dei gruppi del layout rappresentano le colonne</returns>
        public List<AbstractGroup> CalculateColumnsPerPage(List<RTFLine> totalLines, SizeF rtfSize, int cols)
        {
            int currentCol = 0;
            float locY = 0;
            float locX = _location.X;

            if (_colStartLocation != null)
            {
                locY = _colStartLocation.Value.Y;
                locX = _colStartLocation.Value.X;
            }

            float defaultY = 0;
            AbstractGroup column = new AbstractGroup();

            for (int x = 0; x < totalLines.Count; x++)
            {
                PointF offset = GetPageOffset(_pages.Count);

                //estraggo la linea di testo
                RTFLine line = totalLines[x];

                //calcolo la posizione
                locX += line.OffsetLocation.X;
                locY += line.OffsetLocation.Y;

                line.Line.Location = new PointF(locX, locY);

                //aggiusto la posizione iniziale di tutto il testo (la prima linea)
                if (x == 0)
                {
                    line.Line.Location = new PointF(locX, (line.Line.Y - ((currentCol * rtfSize.Height)) + offset.Y));
                    defaultY = line.Line.Location.Y;
                }

                float realLineHeight = line.Line.Height;
                locX = locX - line.OffsetLocation.X;
                locY = line.Line.Y + realLineHeight;

                //gestione multipagine e multicolonna
                //check se QUALSIASI parola sfonda fuori pagina e va a capo
                if ((locY + line.OffestSize.Height) > (_pageSize.Height))
                {
                    currentCol += 1;

                    //sposto la X della lista a destra in modo da
                    //fare nuova colonna
                    if (totalLines.Count > 2) //gestione di testi più lunghi di due righe: devono andare a nuova colonna
                    {
                        locX = line.Line.X + rtfSize.Width + COLUMN_PADDING;
                    }

                    //cambio pagina se veramente serve
                    if (currentCol == cols)
                    {
                        _pages.Add(column);
                        _pagesColumn.Add(currentCol);

                        offset = GetPageOffset(_pages.Count);

                        column = new AbstractGroup();
                        locX = _location.X;
                        currentCol = 0;
                        locY = 0;
                        defaultY = _location.Y + offset.Y;
                    }

                    if (_colStartLocation != null)
                    {
                        line.Line.Location = new PointF(locX, (_location.Y + _colStartLocation.Value.Y + offset.Y));
                    }
                    else
                    {
                        line.Line.Location = new PointF(locX, defaultY);
                    }

                    locY = line.Line.Y + realLineHeight;
                }

                //disegno la riga in pagina                
                line.Draw(column);
            }

            //aggiungo l'ultima colonna
            if (column.Items.Count > 0)
            {
                _pages.Add(column);
                _pagesColumn.Add(currentCol + 1);
            }

            return _pages;
        }

        /// <summary>
        /// determina la posizione delle colonne con delle locazioni precise
        /// </summary>
        /// <param name="pageSize">dimensione della pagina</param>
        /// <param name="startPage">pagina da cui partire</param>
        /// <returns></returns>
        public List<AbstractGroup> CalculatePages(SizeF pageSize, uint startPage)
        {
            float pageOffsetY = 0;

            foreach (AbstractGroup column in _pages)
            {
                pageOffsetY = (float)(startPage++) * pageSize.Height;
                column.Location = new PointF(0, pageOffsetY);

                float totalHeight = 0;
                float totalWidth = 0;
                for (int i = 0; i < column.Items.Count; i++)
                {
                    totalHeight += CalculateLineHeight((AbstractGroup)column.Items[i]);
                    totalWidth = Math.Max(totalWidth, CalculateLineWidth((AbstractGroup)column.Items[i]));
                }

                column.Size = new SizeF(totalWidth, totalHeight);
            }

            return _pages;
        }

        /// <summary>
        /// determina la posizione delle colonne con delle locazioni precise
        /// utilizzando la dimensione di default della pagina
        /// </summary>
        /// <param name="startPage">pagina da cui partire</param>
        /// <returns></returns>
        public List<AbstractGroup> CalculatePages(uint startPage)
        {
            return (CalculatePages(_pageSize, startPage));
        }


        /// <summary>
        /// effettua il rendering del testo rtf
        /// </summary>
        /// <param name="cols">numero di colonne da utilizzare per il rendering</param>
        public void Render(int cols)
        {
            String problemaIngombro = "";
            String frase = "";
            //dimensione delle colonne
            SizeF colSize = CalculateColumnSize(cols);
            //calcolo delle linee
            List<RTFLine> totalLines = CalculateLines(cols, colSize);

            if (cols > 1)
            {
                for (int r = 0; r < totalLines.Count; r++)
                {
                    if ((totalLines[r].Line.Width - 2) > colSize.Width)
                    {
                        if (problemaIngombro != "ingombro")
                        {
                            problemaIngombro = "ingombro";
                            frase = ((AbstractLabel)totalLines[r].Line.Items[0]).Text;
                        }
                    }
                }
                if ((problemaIngombro == "ingombro") && (cols > 1))
                {
                    MessageBox.Show("Attenzione il Font utilizzato per il TESTO è troppo grande! \nPotrebbe esserci uno sforamento nelle colonne! \nPer la colonna che inizia con: '" + frase + "'", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            CalculateColumnsPerPage(totalLines, colSize, cols);
        }
    }
}
