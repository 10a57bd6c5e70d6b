/*
 * Converts an RTF document's visual content into RTFParagraph objects made of RTFText words,
 * acting as a visitor. Convert walks every visual, and the DoVisit callbacks add words to the
 * current paragraph, attach images, substitute special characters and close paragraphs at
 * paragraph breaks. The callbacks share state across calls: the current and previous paragraph,
 * the last text word (whose formatting special characters reuse), and quote marks waiting to be
 * joined to a neighbouring word. A paragraph that follows a bullet paragraph is handed to that
 * bullet as nested, and only paragraphs whose Level is then 0 go into RTFParagraphs. Read
 * RTFParagraphs and RtfVisualImage after Convert.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.Abstraction;

using Itenso.Rtf;
using Itenso.Rtf.Support;

using Velberel.Utils.Fonts;

namespace ReportFramework.RTF
{
    /// <summary>
    /// A command converter for RTF documents.
    /// </summary>
    public class RTFComponentsConverter : RtfVisualVisitorBase
    {

        // ----------------------------------------------------------------------
        #region Fields, Members

        private readonly IRtfDocument _rtfDocument;
        /// <summary>
        /// Top-level paragraphs produced by Convert. The list is created once in the constructor
        /// and never cleared, so a second Convert call adds to the first result.
        /// </summary>
        private List<RTFParagraph> _paragraphs;
        /// <summary>
        /// Paragraph that receives words from the visit callbacks until the next paragraph break.
        /// </summary>
        private RTFParagraph _currentParagraph;
        /// <summary>
        /// Paragraph closed by the most recent paragraph break. If it is a bullet, the next closed
        /// paragraph is nested under it.
        /// </summary>
        private RTFParagraph _prevParagraph;
        /// <summary>
        /// Most recent word from a text run; special characters copy its colours and font.
        /// </summary>
        private RTFText _lastWord;
        /// <summary>
        /// Last image visited; each new image replaces the one before.
        /// </summary>
        private RTFVisualImage _visualImage;
        /// <summary>
        /// Closing quote waiting to be appended to the current paragraph's last word, at the next
        /// text word or paragraph break.
        /// </summary>
        private string _textPendingAfter;
        /// <summary>
        /// Opening quote waiting to be put in front of the next text word.
        /// </summary>
        private string _textPendingBefore;
        /// <summary>
        /// Divisor applied to RTF font sizes when FontSize is not set. For example, a size of 24
        /// becomes 12 before conversion to millimetres.
        /// </summary>
        private float _fontScalingFactor = 2;
        private bool _enableSpelling;
        private string[] _customWordSeparators;

        #endregion

        /// <summary>
        /// When set, every text run uses this point size and FontScalingFactor is ignored.
        /// </summary>
        public float? FontSize
        {
            get;
            set;
        }

        /// <summary>
        /// The RTF document to convert.
        /// </summary>
        public IRtfDocument RtfDocument { get { return _rtfDocument; } }

        /// <summary>
        /// Content converted
        /// </summary>
        public List<RTFParagraph> RTFParagraphs
        {
            get
            {
                return _paragraphs;
            }
        }

        public RTFVisualImage RtfVisualImage { get { return _visualImage; } }

        public float FontScalingFactor
        {
            get { return _fontScalingFactor; }
            set { _fontScalingFactor = value; }
        }

        public bool SpellingEnable
        {
            get { return _enableSpelling; }
            set { _enableSpelling = value; }
        }

        /// <summary>
        /// Separators passed to TextUtils.Split to break runs into words. A single space is used
        /// when none were set.
        /// </summary>
        public string[] CustomWordSeparators
        {
            get
            {
                if (_customWordSeparators == null)
                    _customWordSeparators = new string[] { " " };
                return _customWordSeparators;
            }
            set { _customWordSeparators = value; }
        }

        // ----------------------------------------------------------------------
        #region Instance Management

        /// <summary>
        /// Creates a new instance of the <see cref="RTFComponentsConverter"/> class.
        /// </summary>
        /// <param name="rtfDocument">RTF document to convert.</param>
        public RTFComponentsConverter( IRtfDocument rtfDocument )
        {
            // A null document throws here rather than failing later inside Convert.
            if ( rtfDocument == null )
                throw new ArgumentNullException( "rtfDocument" );
            _textPendingAfter = string.Empty;
            _textPendingBefore = string.Empty;
            _rtfDocument = rtfDocument;
            _paragraphs = new List<RTFParagraph>();
            _enableSpelling = false;
            FontSize = null;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="RTFComponentsConverter"/> class.
        /// </summary>
        /// <param name="rtfDocument">RTF document to convert.</param>
        /// <param name="fontScalingFactor">Changes the size of the characters</param>
        public RTFComponentsConverter( IRtfDocument rtfDocument, float fontScalingFactor)
            :this(rtfDocument)      
        {            
            _fontScalingFactor = fontScalingFactor;            
        }
        
        #endregion

        /// <summary>
        /// Starts the RTF convertion.
        /// </summary>
        public void Convert()
        {
            // Resets the paragraph state only; _lastWord and the pending quotes keep any values
            // from an earlier run.
            _prevParagraph = null;
            _currentParagraph = new RTFParagraph();

            // Each visual calls back into the matching DoVisit method, and that method updates
            // _currentParagraph.
            foreach ( IRtfVisual visual in _rtfDocument.VisualContent )
            {
                visual.Visit( this );
            }

            // Closes the text after the last paragraph break the way DoVisitBreak closes a
            // paragraph, but skips the pending closing quote step. It only does so if the
            // paragraph has words or is an image, so an empty trailing paragraph is dropped.
            if (_currentParagraph.Words.Count > 0 || _currentParagraph.Type == RTFParagraph.RTFParagraphType.Image)
            {
                if (_prevParagraph != null && _prevParagraph.Type == RTFParagraph.RTFParagraphType.Bullet)
                {
                    _prevParagraph.SetInnestedBulletParagraph(_currentParagraph);
                }
                if (_currentParagraph.Level == 0)
                {
                    _paragraphs.Add(_currentParagraph);
                }
            }
        }
        
        /// <summary>
        /// Builds the run's font. The size is FontSize if set, otherwise the RTF size divided by
        /// _fontScalingFactor, then converted from printer points to millimetres. Each format flag
        /// that is set adds its FontStyle bit.
        /// </summary>
        private Font GetFont(IRtfVisualText visualText)
        {
            float size;
            if (FontSize.HasValue)            
                size = UnitConverter.PrinterPoint2Millimeter(FontSize.Value);                
            else
                size = UnitConverter.PrinterPoint2Millimeter(visualText.Format.FontSize / _fontScalingFactor);

            FontStyle fs = FontStyle.Regular;
            if (visualText.Format.IsBold)
                fs |= FontStyle.Bold;
            if (visualText.Format.IsItalic)
                fs |= FontStyle.Italic;
            if (visualText.Format.IsStrikeThrough)
                fs |= FontStyle.Strikeout;
            if (visualText.Format.IsUnderline)
                fs |= FontStyle.Underline;

            return FontManager.Instance.GetFont( visualText.Format.Font.Name, size, fs);
        }

        /// <summary>
        /// Maps the run's RTF alignment. Any value other than center, justify or right falls back
        /// to left.
        /// </summary>
        private RtfTextAlign GetTextAlignment(IRtfVisualText visualText)
        {
            switch (visualText.Format.Alignment)
            { 
                case RtfTextAlignment.Center:
                    return RtfTextAlign.Center;
                case RtfTextAlignment.Justify:
                    return RtfTextAlign.Justify;
                case RtfTextAlignment.Right:
                    return RtfTextAlign.Right;
            }
            return RtfTextAlign.Left;
        }              

        private string[] SplitText(string text)
        {
            List<string> textsSplitted = new List<string>();
            if (text == " ")
            {
                textsSplitted.Add(" ");
            }
            else
            {
                string[] textsLines = text.Split(' ');
                for (int i=0;i<textsLines.Length;i++)
                {
                    if (string.IsNullOrEmpty(textsLines[i]))
                    {
                        textsLines[i] = " ";
                        textsSplitted.Add(textsLines[i]);
                    }
                    else
                    {
                        textsSplitted.Add(textsLines[i]);
                        if (i < textsLines.Length - 1)
                        {
                            textsSplitted.Add(" ");
                        }
                    }
                }
            }
            return textsSplitted.ToArray();
        }

        protected override void DoVisitText( IRtfVisualText visualText )
        {            
            if ( visualText.Format.IsHidden )
                return;
            
            // Bullet detection only sees the first run of a paragraph, while the paragraph has no
            // words yet.
            if (_currentParagraph.Words.Count == 0)
                _currentParagraph.SetBulletFromText(visualText.Text);

            // Cuts the run into words using CustomWordSeparators. Each word becomes its own
            // RTFText with the run's colours, font and alignment.
            string[] words = TextUtils.Split(visualText.Text,CustomWordSeparators);
            for (int i=0;i<words.Length;i++)
            {   
                RTFText tempText = new RTFText(SpellingEnable);
                tempText.BackColor = visualText.Format.BackgroundColor.AsDrawingColor;
                tempText.ForeColor = visualText.Format.ForegroundColor.AsDrawingColor;
                tempText.FontItem = GetFont(visualText);
                tempText.TextAlignment = GetTextAlignment(visualText);

                tempText.Text = words[i];
                // A pending opening quote joins only the first word of this run, because it is
                // cleared after use.
                if (!string.IsNullOrEmpty(_textPendingBefore))
                {
                    tempText.Text = _textPendingBefore + tempText.Text;
                    _textPendingBefore = null;
                }
                // A pending closing quote goes onto the word that is last before the new one is
                // added, so it ends the text that came before this run.
                if (!string.IsNullOrEmpty(_textPendingAfter) && _currentParagraph.Words.Count > 0)
                {
                    _currentParagraph.Words[_currentParagraph.Words.Count - 1].Text = _currentParagraph.Words[_currentParagraph.Words.Count - 1].Text + _textPendingAfter;
                    _textPendingAfter = null;
                }

                _lastWord = tempText;

                _currentParagraph.Words.Add(tempText);
                // Paragraph alignment follows the most recently added word, so the last run in the
                // paragraph decides it.
                _currentParagraph.Alignment = tempText.TextAlignment;                
            }
        }

        /// <summary>
        /// Keeps only the binary image data and makes the current paragraph an image paragraph.
        /// Convert keeps such a paragraph even when it has no words.
        /// </summary>
        protected override void DoVisitImage( IRtfVisualImage visualImage )
        {
            RTFVisualImage visualImageResult = new RTFVisualImage();
            visualImageResult.ImageDataBinary = visualImage.ImageDataBinary;
            _visualImage = visualImageResult;

            _currentParagraph.Image = _visualImage;
            _currentParagraph.Type = RTFParagraph.RTFParagraphType.Image;            
        }

        protected override void DoVisitSpecial( IRtfVisualSpecialChar visualSpecialChar )
        {
            // IF first character is a space we doesnt have lastword
            if (_lastWord == null)
            {
                // Fallback formatting for special characters that come before any text: tiny Arial
                // in transparent colours, so the character takes space without being visible.
                _lastWord = new RTFText(SpellingEnable);
                _lastWord.FontItem = FontManager.Instance.GetFont("Arial", 2, FontStyle.Regular);
                _lastWord.BackColor = Color.Transparent;
                _lastWord.ForeColor = Color.Transparent;
            }
            RTFText sword = new RTFText(SpellingEnable);
            sword.BackColor = _lastWord.BackColor;
            sword.ForeColor = _lastWord.ForeColor;            

            sword.FontItem = _lastWord.FontItem;
            // Each kind becomes a substitute word in the last word's font and colours, unless its
            // case overrides them. The quote cases set no text; they only record a pending quote.
            switch (visualSpecialChar.CharKind)
            {
                // Bullet and em dash are drawn in the Symbol font at the last word's size and
                // style, in black.
                case RtfVisualSpecialCharKind.Bullet:
                    sword.Text = "·";
                    sword.FontItem = FontManager.Instance.GetFont("Symbol", _lastWord.FontItem.Size, _lastWord.FontItem.Style);
                    sword.ForeColor = Color.Black;
                    break;
                case RtfVisualSpecialCharKind.EmDash:
                    sword.Text = "—";
                    sword.FontItem = FontManager.Instance.GetFont("Symbol", _lastWord.FontItem.Size, _lastWord.FontItem.Style);
                    sword.ForeColor = Color.Black;
                    break;
                // Em and en spaces become transparent letters m and n, so they take up the width
                // of those letters in the layout.
                case RtfVisualSpecialCharKind.EmSpace:
                    sword.Text = "m";
                    sword.ForeColor = Color.Transparent;
                    break;
                case RtfVisualSpecialCharKind.EnDash:
                    sword.Text = "-";
                    sword.ForeColor = Color.Black;
                    break;
                case RtfVisualSpecialCharKind.EnSpace:
                    sword.Text = "n";
                    sword.ForeColor = Color.Transparent;
                    break;
                case RtfVisualSpecialCharKind.LeftDoubleQuote:
                    _textPendingBefore = "\"";
                    break;
                case RtfVisualSpecialCharKind.LeftSingleQuote:
                    _textPendingBefore = "'";
                    break;
                case RtfVisualSpecialCharKind.RightDoubleQuote:
                    _textPendingAfter = "\"";
                    break;
                case RtfVisualSpecialCharKind.RightSingleQuote:
                    _textPendingAfter = "'";
                    break;
                case RtfVisualSpecialCharKind.Tabulator:
                    // A tab right after a paragraph's single first word makes the paragraph a
                    // bullet, if that word marked it as a bullet candidate. Any other tab makes it
                    // a text paragraph and drops the candidacy. The tab itself becomes a
                    // transparent underscore.
                    if (_currentParagraph.BulletCandidate && _currentParagraph.Words.Count == 1)
                        _currentParagraph.Type = RTFParagraph.RTFParagraphType.Bullet;
                    else
                    {
                        _currentParagraph.BulletCandidate = false;
                        _currentParagraph.Type = RTFParagraph.RTFParagraphType.Text;
                    }
                    sword.Text = "_";
                    sword.ForeColor = Color.Transparent;
                    break;
            }

            // Only the cases that set text add a word.
            if (!string.IsNullOrEmpty(sword.Text))
                _currentParagraph.Words.Add(sword);
        }

        /// <summary>
        /// Only paragraph breaks are handled; other break kinds are ignored and the words stay in
        /// the current paragraph.
        /// </summary>
        protected override void DoVisitBreak( IRtfVisualBreak visualBreak )
        {
            switch ( visualBreak.BreakKind )
            {
                case RtfVisualBreakKind.Paragraph:
                    // A closing quote with no text after it in this paragraph is attached to the
                    // last word before the paragraph closes.
                    if (!string.IsNullOrEmpty(_textPendingAfter) && _currentParagraph.Words.Count > 0)
                    {
                        _currentParagraph.Words[_currentParagraph.Words.Count - 1].Text = _currentParagraph.Words[_currentParagraph.Words.Count - 1].Text + _textPendingAfter;
                        _textPendingAfter = null;
                    }
                    // The previous bullet paragraph receives this one as nested before the Level
                    // check below.
                    if (_prevParagraph != null && _prevParagraph.Type == RTFParagraph.RTFParagraphType.Bullet)
                    {
                        _prevParagraph.SetInnestedBulletParagraph(_currentParagraph);
                    }

                    if (_currentParagraph.Level == 0)
                    {
                        _paragraphs.Add(_currentParagraph);
                    }                    
                    // This paragraph becomes the previous one even when it was not added, so a
                    // nested paragraph that is itself a bullet can take the next one in turn.
                    _prevParagraph = _currentParagraph;
                    _currentParagraph = new RTFParagraph();
                    break;
            }
        }
    }
}
