/*
 * Lays out a rich-text paragraph's words as positioned rows of abstract label groups that fit a
 * page width, then aligns the rows and measures them. Paragraphs form a tree.
 * SetInnestedBulletParagraph places each bullet paragraph under a parent, a sibling's parent or an
 * ancestor, depending on whether its type, bullet type and bullet style match. CalculateRows lays
 * out a paragraph's own words first, then each child at the indent returned for the parent, and
 * appends the children's rows to the parent's Lines. Alignment and sizing run last over the
 * combined rows. A word that overflows a row is split through the text's spelling groups, and
 * wrapped rows start at a hanging indent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.Utils.Fonts;
using System.Drawing.Drawing2D;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Utils;
using System.Drawing;

namespace ReportFramework.RTF
{
    /// <summary>
    /// Represent a paragraph or a line
    /// </summary>
    public class RTFParagraph
    {
        /// <summary>
        /// Represent the type of the paragraph.
        /// </summary>
        public enum RTFParagraphType
        {
            Text,
            Bullet,
            Image,
        }

        #region Member

        /// <summary>
        /// Defaults to Text. Bullet makes CalculateRowsInternal reserve a hanging indent, and makes
        /// justification skip the first three items of the first row.
        /// </summary>
        private RTFParagraphType _type;
        private RTFBulletType _bulletType;
        private RTFBulletStyle _bulletStyle;
        /// <summary>
        /// Holds the result of the bullet parser from SetBulletFromText; nothing in this class
        /// reads it back.
        /// </summary>
        private bool _bulletCandidate;
        private List<RTFText> _words;
        private RtfTextAlign _alignment;
        /// <summary>
        /// Stays SizeF.Empty until CalculateRows stores the page it laid out against.
        /// </summary>
        private SizeF _pageSize;
        private RTFVisualImage _image;


        /// <summary>
        /// Rows of this paragraph followed by the rows of each child, filled during layout.
        /// </summary>
        private List<RTFLine> _lines;
        /// <summary>
        /// Width and height covering all rows, recomputed by CalculateSize.
        /// </summary>
        private SizeF _size;
        #endregion Member

        #region Properties
        public SizeF PageSize
        {
            get { return _pageSize; }
        }
        public RTFParagraphType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public RTFBulletType BulletType
        {
            get { return _bulletType; }
            set { _bulletType = value; }
        }
        public RTFBulletStyle BulletStyle
        {
            get { return _bulletStyle; }
            set { _bulletStyle = value; }
        }
        public bool BulletCandidate
        {
            get { return _bulletCandidate; }
            set { _bulletCandidate = value; }
        }
        /// <summary>
        /// Returns the live list, so callers also see rows added by later layout calls.
        /// </summary>
        public List<RTFLine> Lines
        {
            get
            {
                return _lines;
            }
        }
        public List<RTFText> Words
        {
            get { return _words; }
        }
        public RTFVisualImage Image
        {
            get
            {
                return _image;
            }
            set { _image = value; }
        }
        public SizeF Size
        {
            get { return _size; }
        }
        public RtfTextAlign Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Starts as an empty, left-aligned text paragraph with no bullet, no children and no
        /// parent.
        /// </summary>
        public RTFParagraph()
        {
            _lines = new List<RTFLine>();
            _words = new List<RTFText>();
            _alignment = RtfTextAlign.Left;
            _size = new SizeF();
            _type = RTFParagraphType.Text;
            _bulletStyle = RTFBulletStyle.None;
            _bulletType = RTFBulletType.None;
            _children = new List<RTFParagraph>();
            _parent = null;
            _bulletCandidate = false;
            _pageSize = SizeF.Empty;
            
        }
        /// <summary>
        /// Keeps a reference to the given list, so later changes to it affect this paragraph's
        /// layout.
        /// </summary>
        public RTFParagraph(List<RTFText> words)
            : this()
        {
            _words = words;
        }

        public RTFParagraph(List<RTFText> words, RtfTextAlign alignment)
            : this(words)
        {
            _alignment = alignment;
        }

        public RTFParagraph(List<RTFText> words, RTFParagraphType type)
            : this(words)
        {
            _type = type;
        }

        public RTFParagraph(List<RTFText> words, 
                            RTFParagraphType type, 
                            RTFBulletType bulletType,
                            RTFBulletStyle bulletStyle,
                            string bulletValue)
            : this(words, type)
        {
            _bulletType = bulletType;
            _bulletStyle = bulletStyle;
        }

        #endregion Constructors


        /// <summary>
        /// The value returned for this paragraph's own words becomes the starting offset of every
        /// child, so a nested list is indented past its parent's bullet symbol. For a non-bullet
        /// paragraph that value is lineOffset itself. Children lay out and align in their own call
        /// first. Their rows are then appended here and aligned again with this paragraph's
        /// alignment, which is why alignment and size come after the loop.
        /// </summary>
        public void CalculateRows(SizeF page, float lineOffset,bool spellEnable)
        {
            _pageSize = page;
            float innestedParOffset = CalculateRowsInternal(page, this.Words, lineOffset,spellEnable);
            foreach (var item in Paragraphs)
            {
                item.CalculateRows(page, innestedParOffset, spellEnable);
                this._lines.AddRange(item.Lines);
            }

            SetParagraphAlignment(page, this._lines, this._alignment);
            CalculateSize();
        }

        /// <summary>
        /// Trims each row, then takes its width as the right edge of its last item. Center and
        /// Right repack the items end to end from a new start: on a 500 page a 300 row starts at
        /// 100 for Center and 200 for Right. Justify spreads the free space in equal steps: a 440
        /// row with four items on a 500 page gets a step of 20. Item j moves by 20 times j, so item
        /// 3 moves 60 and the row ends at 500. Left changes nothing.
        /// </summary>
        public void SetParagraphAlignment(SizeF page, List<RTFLine> lines, RtfTextAlign alignment)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                lines[i].TrimEnd();

                AbstractGroup line = lines[i].Line;
                if (line.Items.Count > 0)
                {
                    float rowsWidth = line.Items[line.Items.Count - 1].X + line.Items[line.Items.Count - 1].Width;

                    switch (alignment)
                    {
                        case RtfTextAlign.Center:
                            SetXPosition((page.Width - rowsWidth) / 2f, line.Items);
                            break;
                        case RtfTextAlign.Right:
                            SetXPosition(page.Width - rowsWidth, line.Items);
                            break;
                        case RtfTextAlign.Justify:
                            if (i < lines.Count - 1 && // last row
                                line.Items.Count > 1)
                            {
                                int j = 1;
                                // On a bullet's first row the first three items keep their place,
                                // so the symbol and its gap stay fixed. Later items still move by
                                // j times the step, so the row still ends at the page edge.
                                if (Type == RTFParagraphType.Bullet &&
                                    i == 0)
                                {
                                    // bullet
                                    j = 3;
                                }
                                
                                // great Euristics
                                float offsetX = (page.Width - rowsWidth) / (line.Items.Count - 1);
                                float posX = offsetX;

                                for (; j < line.Items.Count; j++)
                                {
                                    line.Items[j].Location = new PointF(line.Items[j].X + offsetX * j, line.Items[j].Y);
                                    posX += line.Items[j].Size.Width;
                                    
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Width is the largest right edge over all rows. Height is the last row's Y plus its
        /// tallest item, so rows are taken to stack downward. For example, a last row at Y 40 with
        /// items 10 and 12 tall gives 52. No rows gives a zero size.
        /// </summary>
        public void CalculateSize()
        {
            float w = 0;
            float h = 0;

            foreach (var item in _lines)
            {
                if (item.Line.Items.Count > 0)
                {
                    w = Math.Max(w, item.Line.Items[item.Line.Items.Count - 1].X + item.Line.Items[item.Line.Items.Count - 1].Width);
                }
            }

            if (_lines.Count > 0)
            foreach (var item in _lines[_lines.Count - 1].Line.Items)
            {
                h = Math.Max(h, _lines[_lines.Count - 1].Line.Y + item.Height);
            }

            _size = new SizeF(w, h);
        }

        /// <summary>
        /// True for a paragraph with no words, which layout renders as a single placeholder row.
        /// </summary>
        public bool IsNewLine()
        {
            return _words.Count == 0;
        }

        #region MultiParagraphs
        private List<RTFParagraph> _children;
        private RTFParagraph _parent;

        public List<RTFParagraph> Paragraphs
        {
            get { return _children; }
        }
        public RTFParagraph Parent
        {
            get
            {
                return _parent;
            }
            set { _parent = value; }
        }

        private int _level;
        /// <summary>
        /// Recounts ancestors on every read: a root is 0, its child 1 and a grandchild 2.
        /// </summary>
        public int Level
        {
            get
            {
                // levels
                CalculateLevel(this);

                return _level;
            }
        }
        private void CalculateLevel(RTFParagraph par)
        {
            _level = 0;

            if (par != null)
            {
                CalculateLevelRecursive(par.Parent);
            }
        }
        /// <summary>
        /// Adds one for each non-null ancestor while walking Parent up to the root.
        /// </summary>
        private void CalculateLevelRecursive(RTFParagraph par)
        {
            if (par == null)
            {
                return;
            }
            _level++;

            CalculateLevelRecursive(par.Parent);

        }

        /// <summary>
        /// Places the items left to right from newX with no gaps, keeping each Y, so any earlier
        /// spacing between items is lost.
        /// </summary>
        private void SetXPosition(float newX, List<AbstractComponent> items)
        {
            float localNewX = newX;

            for (int i = 0; i < items.Count; i++)
            {
                items[i].Location = new PointF(localNewX, items[i].Y);
                localNewX += items[i].Size.Width;
            }
        }

        ~RTFParagraph()
        {
            _lines = null;
            _words = null;
            _children = null;
            _parent = null;
        }

        #endregion


        /// <summary>
        /// Walks up from parent looking for an ancestor with the same type, bullet type and style
        /// as par. On a match, par is attached to that ancestor unless the ancestor has no parent;
        /// in that case it returns true without attaching. Climbing past the root returns false,
        /// because CompareBullet rejects null.
        /// </summary>
        private bool FindParentBulletRecursive(RTFParagraph parent,RTFParagraph par)
        {
            
            if (par.CompareBullet(parent))
            {
                if (parent.Parent != null) // se non è il primo paragrafo collega
                {
                    parent.AddParagraph(par);
                }
                return true;
            }
            else if (parent != null)
                return FindParentBulletRecursive(parent.Parent, par);
        
            return false;
        
        }
                    

        /// <summary>
        /// Matches only when the type, bullet type and bullet style are all equal; a null paragraph
        /// never matches.
        /// </summary>
        private bool CompareBullet(RTFParagraph par)
        {
            if (par == null)
                return false;
            
            return
                Type == par.Type &&
                BulletType == par.BulletType &&
                BulletStyle == par.BulletStyle;
        }
        /// <summary>
        /// Builds rows from rtfWords: the first row starts at the incoming offset and wrapped rows
        /// start at the hanging indent, which is also returned. Each row's Y is the previous row's
        /// Y plus the tallest group placed on that previous row.
        /// </summary>
        private float CalculateRowsInternal(SizeF page, List<RTFText> rtfWords,float offsetX,bool spellEnable)
        {
            float offsetXAfter = offsetX;
            float startOffsetX = offsetX;
            float startOffsetY = 0;

            float posX = 0;
            float maxHeight = 0;

            // For a bullet, the indent is the symbol's width plus the next word's width plus the
            // incoming offset: a symbol of 8 and a space of 4 at offset 20 give 32. Words must
            // hold at least two entries, since this runs outside the try.
            if (Type == RTFParagraphType.Bullet)
            {
                var symbol = Words[0];
                SizeF symbolSize = TextUtils.MeasureString(symbol.FontItem, symbol.Text);
                offsetX = symbolSize.Width;
                
                var spaceAfter = Words[1];
                offsetX += TextUtils.MeasureString(spaceAfter.FontItem, spaceAfter.Text).Width;

                offsetX += offsetXAfter;
            }

            AbstractGroup line = new AbstractGroup();

            // The invisible 2-point "|" label gives an empty paragraph one row with a small real
            // height, so blank lines still take space.
            if (IsNewLine())
            {
                AbstractLabel label = new AbstractLabel("|", new FontStyleInfo(FontManager.Instance.GetFont("Arial", 2f)));
                label.IsNewLine = true;
                label.FontStyle.ForegroundColor = Color.Transparent;
                label.Size = TextUtils.MeasureString(label.Font, label.Text);
                label.Location = new PointF(startOffsetX, 0f);
                
                line.Location = new PointF(0, startOffsetY);
                line.Add(label);

                _lines.Add(new RTFLine(this, line,true));

                CalculateSize();

                return offsetX;
            }

            for (int i = 0; i < rtfWords.Count; i++)
            {
                // Any exception while placing a word is swallowed. The word is skipped and layout
                // goes on, and items already added to the row stay there.
                try
                {
                    RTFText text = rtfWords[i];
                    // Joins consecutive non-space runs into one text, so a word split across
                    // formatting runs is measured and wrapped as a unit. i moves past each run
                    // that is merged.
                    for (int j = i + 1; j < rtfWords.Count; j++)
                    {
                        RTFText text2 = rtfWords[j];
                        if (text.IsSpace() || text2.IsSpace())
                            break;

                        text.AddWord(text2);
                        i++;
                    }
                    AbstractGroup st = text.MakeGroup();

                    st.Location = new PointF(startOffsetX, 0f);
                    posX = st.Location.X + st.Width;
                    maxHeight = Math.Max(maxHeight, st.Height);

                    if (posX > page.Width)
                    {
                        // a space that overflows the row is dropped
                        if (text.IsSpace())
                            continue;

                        AbstractGroup[] items2;
                        while (true)
                        {
                            // The first group holds the part that fits before page.Width and
                            // closes the current row. The second group holds the remainder, which
                            // opens the next row at the hanging indent.
                            items2 = text.GetSpellingGroups(st.Location.X, page.Width, "it-IT");

                            items2[0].Location = new PointF(st.Location.X, 0f);
                            items2[1].Location = new PointF(offsetX, 0f);
                            foreach (var item in items2[0].Items)
                            {
                                item.Location = new PointF(item.X + st.X, item.Y + st.Y);

                                line.Add(item);
                            }

                            line.Location = new PointF(0, startOffsetY);
                            _lines.Add(new RTFLine(this, line));

                            startOffsetX = offsetX;

                            line = new AbstractGroup();
                            posX = items2[1].X + items2[1].Width;
                            startOffsetY += maxHeight;
                            maxHeight = 0;

                            // With spelling disabled, a remainder that is still too long is placed
                            // anyway. Otherwise the remainder's text replaces the word's text and
                            // is split again until it fits.
                            if (posX <= page.Width ||
                                !spellEnable)
                                break;

                            foreach (AbstractLabel item in items2[1].Items)
                            {
                                st.Location = new PointF(0, st.Location.Y);
                                text.Text = item.Text;
                            }
                        }

                        foreach (var item in items2[1].Items)
                        {
                            item.Location = new PointF(item.X + startOffsetX, item.Y + st.Y);
                            line.Add(item);
                        }
                    }
                    else
                    {
                        foreach (var item in st.Items)
                        {
                            item.Location = new PointF(item.X + startOffsetX, item.Y + st.Y);
                            line.Add(item);
                        }
                    }
                    // The next word starts where this one ended. A dropped space skips this step
                    // through continue, so it takes no width.
                    startOffsetX = posX;
                }
                catch (Exception) { }
            }



            // The last open row is kept only if it received any items.
            if (line.Items.Count > 0)
            {
                line.Location = new PointF(0, startOffsetY);
                _lines.Add(new RTFLine(this, line));
            }

            return offsetX;
        }

        /// <summary>
        /// Sets the parent link before adding, so Level and the bullet search can walk up from the
        /// child.
        /// </summary>
        public void AddParagraph(RTFParagraph innestedPar)
        {
            innestedPar.Parent = this;
            Paragraphs.Add(innestedPar);
        }

        /// <summary>
        /// Passes the text and this paragraph to the bullet parser and keeps the parser's result in
        /// BulletCandidate.
        /// </summary>
        public void SetBulletFromText(string text)
        {
            RTFBulletParser bulletParser = new RTFBulletParser();
            _bulletCandidate = bulletParser.SetBulletParagraph(text, this);
        }

        /// <summary>
        /// Decides where the bullet paragraph par belongs relative to this one, and ignores text
        /// paragraphs. For the same kind of bullet, par becomes a sibling under this paragraph's
        /// parent; if this paragraph has no parent, par is not attached anywhere. For a different
        /// kind, a matching ancestor takes it through FindParentBulletRecursive. If no ancestor
        /// matches, par nests under this paragraph as a deeper level.
        /// </summary>
        public void SetInnestedBulletParagraph(RTFParagraph par)
        {
            if (par.Type == RTFParagraphType.Text)
                return;

            if (CompareBullet(par))
            {
                if (Parent != null)
                {
                    Parent.AddParagraph(par);
                }
            }
            else
            {
                if (FindParentBulletRecursive(Parent, par))
                    return;

                AddParagraph(par);
            }
        } 
    }
}
