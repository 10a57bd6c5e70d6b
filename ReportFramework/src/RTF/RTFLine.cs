/*
 * Holds one laid-out line of an RTF paragraph as a group of label components, together with links
 * to the neighbouring lines, a boxed-background flag and simulated underline components. Building
 * it with a group measures the line's width and height, marks it as boxed when any label carries
 * the box background color, and then clears every label background to transparent. Editing methods
 * insert labels, shift the items that follow and realign items to a common baseline, all by moving
 * item locations inside the group. Draw reads NextLine, so SetNextLine has to be called before
 * drawing for the box-continuation rule to apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;

using System.Drawing;

namespace ReportFramework.RTF
{
    /// <summary>
    /// Represents a line of RTF
    /// </summary>
    public class RTFLine
    {
        /// <summary>
        /// Owning paragraph; supplies the page size, paragraph type and image that drawing reads.
        /// </summary>
        private RTFParagraph _paragraph;
        /// <summary>
        /// Several methods cast every item to AbstractLabel, so any other component type here
        /// throws InvalidCastException.
        /// </summary>
        private AbstractGroup _lineGroup;
        private Color _boxColor;
        private Color _textColor;
        /// <summary>
        /// Set by Initialize when any label's background equals the box color.
        /// </summary>
        private bool _isInBox;
        /// <summary>
        /// Set only by the three-argument constructor; Draw uses it to box a new line that sits
        /// just before a boxed line.
        /// </summary>
        private bool _isNewLine;
        private RTFLine _previousLine;
        private RTFLine _nextLine;
        private PointF _offsetLocation;
        private SizeF _offsetSize;
        /// <summary>
        /// Appended to the line group when the line is added to a container, so underlines move and
        /// draw with the text.
        /// </summary>
        private List<AbstractComponent> _underlines;

        public SizeF PageSize
        {
            get { return _paragraph.PageSize; }
        }
        public RTFParagraph Paragraph
        {
            get { return _paragraph; }
        }
        public AbstractGroup Line
        {
            get { return _lineGroup; }
            set { _lineGroup = value; }
        }
        public Color TextColor
        {
            get { return _textColor; }
        }
        public Color BoxColor
        {
            get { return _boxColor; }
        }
        public bool IsInBox
        {
            get { return _isInBox; }
        }
        public bool isNewLine
        {
            get { return _isNewLine; }
        }
        public PointF OffsetLocation
        {
            get { return _offsetLocation; }
            set { _offsetLocation = value; }
        }
        public SizeF OffestSize
        {
            get { return _offsetSize; }
            set { _offsetSize = value; }
        }
        public List<AbstractComponent> SimulatedUnderlines
        {
            get { return _underlines; }
        }
        public RTFLine PreviousLine
        {
            get { return _previousLine; }
        }
        public RTFLine NextLine
        {
            get { return _nextLine; }
        }

        private RTFLine()
        {
            _lineGroup = new AbstractGroup();
            _paragraph = null;
            // Same color that Initialize compares label backgrounds against to detect a boxed
            // line.
            _boxColor = ControlPaint.LightLight(Color.LightGray);
            _textColor = Color.Black;
            _isInBox = false;
            _nextLine = null;
            _previousLine = null;
            _offsetLocation = PointF.Empty;
            _underlines = new List<AbstractComponent>();
        }
        public RTFLine(RTFParagraph paragraph)
            : this()
        {
            _paragraph = paragraph;                
        }
        public RTFLine(RTFParagraph paragraph, AbstractGroup line)
            : this(paragraph) 
        {
            _lineGroup = line;
            // Runs after the group is assigned because it measures and scans that group.
            Initialize();
        }

        public RTFLine(RTFParagraph paragraph, AbstractGroup line, bool isNewLine)
            : this(paragraph, line) 
        {
            // Initialize has already run by this point; it doesn't read this flag.
            _isNewLine = isNewLine; 
        }

        ~RTFLine() {
            _lineGroup = null;
            _paragraph = null;
            _nextLine = null;
            _previousLine = null;
            _underlines = null;
        }

        /// <summary>
        /// The tallest item sets the height; an empty group yields 0.
        /// </summary>
        private float CalculateLineHeight(AbstractGroup line)
        {
            float lineHeight = 0;

            foreach (AbstractComponent comp in line.Items)
            {
                lineHeight = Math.Max(lineHeight, comp.Height);
            }

            return lineHeight;
        }
        /// <summary>
        /// Takes the right edge of the last item, so items are expected in left-to-right order; for
        /// example, a last item at X=120 with width 30 gives 150.
        /// </summary>
        private float CalculateLineWidth(AbstractGroup line)
        {
            //Catch some empty linesgroups
            if (line.Items.Count == 0)
                return 0.0f;

            return line.Items[line.Items.Count - 1].X + line.Items[line.Items.Count - 1].Width;
        }
        private void Initialize()
        {
            //Set flags and clean lines for later use.
            Color ControlLightLight = ControlPaint.LightLight(Color.LightGray);
            if (_lineGroup != null)
            {
                _lineGroup.Width = CalculateLineWidth(_lineGroup);
                _lineGroup.Height = CalculateLineHeight(_lineGroup);
                foreach (AbstractComponent comp in _lineGroup.Items)
                {
                    AbstractLabel lbl = (AbstractLabel)comp;
                    // Detection has to happen before the next line resets the background, or the
                    // box information would be lost.
                    if (lbl.FontStyle.BackgroundColor == ControlLightLight && _isInBox == false)
                        this._isInBox = true;
                    lbl.FontStyle.BackgroundColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Adds up to three groups in this order: the paragraph image, the box rectangle, then the
        /// line itself.
        /// </summary>
        private void AddLineToContainer(AbstractGroup container, bool drawBox)
        {
            
            if (_paragraph.Type == RTFParagraph.RTFParagraphType.Image)
            {
                AbstractImage image = new AbstractImage(_paragraph.Image.ImageDataBinary);
                AbstractGroup imgGrp = new AbstractGroup();
                imgGrp.Add(image);
                container.Add(imgGrp);                
            }

            if (drawBox)
            {
                // The rectangle is two units wider than the page and is placed one unit left of
                // the line; for example, with a page width of 500 and line X=20, it spans 19 to
                // 521.
                AbstractRectangle rect = new AbstractRectangle(_paragraph.PageSize.Width + 2, _lineGroup.Height, new Border(15));
                rect.BackColor = _boxColor;

                AbstractGroup boxGroup = new AbstractGroup();
                boxGroup.Add(rect);
                boxGroup.Location = new PointF(_lineGroup.X - 1, _lineGroup.Y);
                
                container.Add(boxGroup);
            }

            _lineGroup.AddRange(_underlines);            
            container.Add(_lineGroup);
        }

        /// <summary>
        /// A new line that precedes a boxed line gets a box too, so the shaded area runs on without
        /// a gap above the boxed text.
        /// </summary>
        public void Draw(AbstractGroup container)
        {            
            //Draw the box if this is a new line and the next line is in a box.
            if (isNewLine && NextLine != null && NextLine.IsInBox)
                AddLineToContainer(container, true);
            else
                AddLineToContainer(container, _isInBox);
        }

        public void Draw(AbstractGroup container, bool drawBox)
        {
            AddLineToContainer(container, drawBox);
        }

        public void SetPreviousLine(RTFLine line)
        {
            _previousLine = line;
        }

        public void SetNextLine(RTFLine line)
        {
            _nextLine = line;
        }        

        /// <summary>
        /// Label texts are joined with nothing between them, so word gaps come only from labels
        /// whose text holds spaces.
        /// </summary>
        public string GetText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (AbstractComponent comp in Line.Items)
            {
                sb.Append(((AbstractLabel)comp).Text);
            }

            return sb.ToString();
        }

        public string GetWordAt(int index)
        {
            string text = GetText();
            // Runs of spaces give no empty entries; for example, "a  b" splits into "a" and "b".
            // An index past the last word throws IndexOutOfRangeException.
            string[] chunks = text.Split(new [] {' '}, StringSplitOptions.RemoveEmptyEntries);
            return chunks[index];
        }

        public int CountWords()
        {
            string text = GetText();
            string[] chunks = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return chunks.Length;
        }

        /// <summary>
        /// With removeSpaces, labels whose text is null, empty or exactly one space are skipped,
        /// while a two-space label is kept. An index out of range returns a new, unattached label
        /// instead of null.
        /// </summary>
        public AbstractComponent GetComponentAt(int index, bool removeSpaces)
        {
            AbstractComponent[] comps = Line.Items.ToArray();
            if (removeSpaces)
                comps = (from x in Line.Items where(string.IsNullOrEmpty(((AbstractLabel)x).Text) == false && ((AbstractLabel)x).Text != " ") select x).ToArray();
            
            if (comps.Length > index)                
                return comps[index];

            return new AbstractLabel();
        }

        public AbstractComponent GetLastComponent(bool removeSpaces)
        {
            AbstractComponent[] comps = Line.Items.ToArray();
            if (removeSpaces)
                comps = (from x in Line.Items where (string.IsNullOrEmpty(((AbstractLabel)x).Text) == false && ((AbstractLabel)x).Text != " ") select x).ToArray();

            if (comps.Length > 0)
                return comps[comps.Length - 1];

            return new AbstractLabel();
        }

        public AbstractComponent GetFirstComponent(bool removeSpaces)
        {
            return GetComponentAt(0, removeSpaces);
        }
        
        /// <summary>
        /// The parameter doubles as the loop counter; every item from startIndex to the end moves
        /// by the same offset.
        /// </summary>
        public void SetOffestForEachWord(PointF offset, int startIndex)
        {            
            for (; startIndex < Line.Items.Count; startIndex++)
            {
                AbstractComponent item = Line.Items[startIndex];
                item.Location = new PointF(item.Location.X + offset.X, item.Location.Y + offset.Y);
            }            
        }

        public void SetOffestForEachWordX(float xOffset, int startIndex)
        {
            SetOffestForEachWord(new PointF(xOffset, 0), startIndex);
        }

        public void SetOffestForEachWordY(float yOffset, int startIndex)
        {
            SetOffestForEachWord(new PointF(0, yOffset), startIndex);
        }

        /// <summary>
        /// Lays the items out edge to edge from startX; for example, with startX 10 and widths 5
        /// and 7, the items land at 10 and 15.
        /// </summary>
        public void SetHorizontalLocationFromIndex(float startX, int startIndex)
        {
            for (; startIndex < Line.Items.Count; startIndex++)
            {
                AbstractComponent item = Line.Items[startIndex];
                item.Location = new PointF(startX, item.Location.Y);
                startX = startX + item.Size.Width;
            }            
        }

        public void InsertWord(string word, Font font, Color foreColor, int index)
        {
            // The background is transparent, matching what Initialize leaves on existing labels.
            AbstractLabel lbl = CreateLabel(word, font, foreColor, Color.Transparent);
            InsertComponent(lbl, index);            
        }

        /// <summary>
        /// An empty line takes the component as is, keeping its existing location.
        /// </summary>
        public void InsertComponent(AbstractComponent comp, int index)
        {
            if (Line.Items.Count == 0)
            {
                Line.Items.Add(comp);
                return;
            }

            if (index < Line.Items.Count){

                // The new item takes the X of the item it displaces and the Y of the last item.
                comp.Location = new PointF(GetComponentAt(index, false).X, GetLastComponent(false).Y);                
                // The items are shifted before the insert so the new component itself isn't moved;
                // for example, with items at X 0, 20 and 40, inserting width 15 at index 1 places
                // it at 20 and moves the others to 35 and 55.
                SetOffestForEachWordX(comp.Size.Width, index);
                Line.Items.Insert(index, comp);
            }
            else{

                // Appends at the right edge of the current last item.
                comp.Location = new PointF(GetLastComponent(false).X + GetLastComponent(false).Width, GetLastComponent(false).Y);
                Line.Items.Add(comp);
            }
        }

        /// <summary>
        /// Items shorter than the line are moved by the height gap minus the font ascent, converted
        /// from design units to the font's size. For example, with a line of height 20 and an item
        /// of height 14 whose font has size 10, em height 2000 and cell ascent 1800, the ascent is
        /// 9 and the item moves by 6 - 9 = -3. Items as tall as the line don't move.
        /// </summary>
        public void SimulateBaseLine()
        {
            foreach (AbstractComponent item in Line.Items)
            {
                float yOffset = Line.Height - item.Height;
                if (yOffset > 0)
                {
                    AbstractLabel lbl = (AbstractLabel)item;
                    Font font = lbl.Font;
                    int emHeight = font.FontFamily.GetEmHeight(font.Style);
                    int cellAscent = font.FontFamily.GetCellAscent(font.Style);
                    float ascent = cellAscent * (font.Size / emHeight);

                    yOffset = yOffset - ascent;
                }                 

                item.Location = new PointF(item.X, item.Y + yOffset);
            }
        }

        public void TrimEnd()
        {
            // On an empty line the returned placeholder isn't in Items, so Remove finds nothing.
            // Only one trailing single-space label is removed per call.
            AbstractLabel item = (AbstractLabel) GetLastComponent(false);
            
            if (item.Text == " ")
                Line.Items.Remove(item);
        
        }

        private AbstractLabel CreateLabel(string text, Font font, Color foreColor, Color bgColor)
        {
            AbstractLabel lbl = new AbstractLabel(text, new FontStyleInfo(font));
            lbl.FontStyle.BackgroundColor = bgColor;
            lbl.FontStyle.ForegroundColor = foreColor;
            // The measured size gives the real width that the insertion shifts rely on.
            lbl.Size = TextUtils.MeasureWord(lbl.Font, lbl.Text);
            return lbl;
        }
    }
}
