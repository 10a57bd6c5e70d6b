/*
 * Lays out RTF text word by word. It splits the elements into one-word labels and places them left
 * to right within a right edge. A row ends when the next word does not fit or is a newline marker,
 * and rows move across page boundaries when the page height runs out. Last,
 * RecursiveCalculateCoord shifts the right-aligned and centred rows. Every step reads and writes
 * the shared _coppieXY list, which is never cleared, so each call appends to it again.
 */
using System.Collections.Generic;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using System.Linq;

using ReportFramework.Engine.Abstraction.RtfParser;
using ReportFramework.Engine.Abstraction.RtfParser.Core;
using ReportFramework.Engine.Abstraction.Styles;
using System;

namespace ReportFramework.Engine.Abstraction.Utils
{
    public class RtfLabel
    {

        /// <summary>
        /// Placed words in layout order with non-decreasing row numbers; row heights are read back
        /// from this list while it is being built.
        /// </summary>
        List<AbstractRtfLabelCoordinate> _coppieXY = new List<AbstractRtfLabelCoordinate>();

        RTFElement[] _rtfElementCollection = null;
        float _x = 0;
        float _y = 0;
        float _y1 = 0;
        float _y2 = 0;
        float _width = 0;
        float _height = 0;
        float _pageHeight;

        public RtfLabel(float x,
                        float y,
                        float y1,
                        float y2,
                        float width,
                        float height,
                        float pageHeight,
                        RTFElement[] rtfCol)
        {
            this._x = x;
            this._y = y;
            this._y1 = y1;
            this._y2 = y2;
            this._height = height;
            // _width holds the right edge (x plus width), not the width, and every fit and
            // alignment check compares against it.
            this._width = x + width;
            this._pageHeight = pageHeight;
            this._rtfElementCollection = rtfCol;
        }

        ~RtfLabel()
        {
            _rtfElementCollection = null;
            _coppieXY = null;
        }

        public List<AbstractRtfLabelCoordinate> RecursiveCalculateCoord()
        {
            AbstractRtfLabelCoordinate coord;


            // xPageOrigin is the right edge after the current word, and currentRowWidth is the
            // left X for the next word in the row.
            float xPageOrigin = _x;
            float yPageOrigin = _y;
            float currentRowWidth = _x;
            float currentRowNumber = 0;
            int rowNumber = 0;
            float localY = _y1;
            float localYH = _y1 + _y2;
            float incrY = 0;
            float incrYPag = 0;

            RTFElement[] paroleArray = BuildVirtualRtfElement();

            for (int i = 0; i < paroleArray.Length; i++)
            {

                AbstractLabel lbl = new AbstractLabel(paroleArray[i].Text);

                FontStyleInfo myFontStyle = new FontStyleInfo();
                myFontStyle.ForegroundColor = paroleArray[i].ForeColor;
                myFontStyle.Font = paroleArray[i].FontItem;

                lbl.FontStyle = myFontStyle;

                xPageOrigin += lbl.Size.Width;

                // A word fits when its right edge stays within _width. For example, with _x 10 and
                // width 100 (so _width 110), words 40, 50 and 30 wide go to X 10 and 50, and the
                // third word reaches 130 and starts a new row.
                if (_width - xPageOrigin >= 0 && lbl.Text != ReportConstants.COMMON_NEW_LINE)
                {
                    coord = new AbstractRtfLabelCoordinate();
                    coord.X = currentRowWidth;
                    coord.Y = yPageOrigin;
                    coord.LabelInfo = lbl;
                    currentRowWidth = xPageOrigin;
                    coord.RowNumber = rowNumber;
                    coord.RtfAligment = paroleArray[i].TextAlignment;
                    _coppieXY.Add(coord);
                    continue;
                }

                // A newline marker becomes a "\n" label at the start of the new row, 2 units wide,
                // so the next word in that row starts at _x plus 2.
                if (lbl.Text == ReportConstants.COMMON_NEW_LINE)
                {
                    lbl.Text = "\n";
                }

                // The finished row's tallest label sets its height and resizes the row's labels;
                // the breaking word then belongs to the next row number.
                float maxHeight = CalculateMaxHeight(rowNumber++);
                if (localY + maxHeight > _height)
                {
                    // When the row would pass _height, the position jumps to the next page. _y1 is
                    // subtracted only before the first page break.
                    yPageOrigin += _pageHeight - (localYH + localY - ((currentRowNumber == 0 ? _y1 : 0))) + _y2;

                    // The position is snapped so that it sits _y2 below the top of a page. For
                    // example, with page height 297 and _y2 10, a position of 600 has remainder 6
                    // and moves up by 4 to 604.
                    if (yPageOrigin % _pageHeight != _y2)
                    {
                        yPageOrigin += _y2 - yPageOrigin % _pageHeight;
                    }

                    localY = 0;
                    incrYPag = _y2;
                    localYH = _y2;
                    currentRowNumber++;
                }
                else
                {
                    yPageOrigin += maxHeight;
                    incrYPag += maxHeight;
                }
                localY += maxHeight;
                incrY += maxHeight;


                coord = new AbstractRtfLabelCoordinate();
                coord.X = _x;
                coord.Y = yPageOrigin;
                coord.LabelInfo = lbl;
                xPageOrigin = currentRowWidth = _x + (lbl.Text == "\n" ? 2 : lbl.Size.Width);
                coord.RowNumber = rowNumber;
                coord.RtfAligment = paroleArray[i].TextAlignment;
                _coppieXY.Add(coord);
            }

            // ReCalculateXCoordinate reads the first entry, so it runs only when at least one word
            // was placed.
            if (_coppieXY != null && _coppieXY.Count > 0)
            {
                return ReCalculateXCoordinate();
            }
            else
            {
                return _coppieXY;
            }
        }

        public RTFElement[] RtfElementCollection
        {
            get
            {
                return _rtfElementCollection;
            }
        }



        private RTFElement[] BuildVirtualRtfElement()
        {
            List<RTFElement> paroleArray = new List<RTFElement>();
            RTFElement e = null;





            foreach (RTFElement element in _rtfElementCollection)
            {
                // Splitting on single spaces and dropping the empty pieces turns runs of spaces
                // into one break, and each word keeps the font, color and alignment of its
                // element.
                string[] elementsArray = element.Text.Split(' ');
                foreach (string t in elementsArray)
                {
                    if (!string.IsNullOrEmpty(t))
                    {
                        e = new RTFElement();
                        e.Text = t;
                        e.FontItem = element.FontItem;
                        e.ForeColor = element.ForeColor;
                        e.TextAlignment = element.TextAlignment;
                        paroleArray.Add(e);
                    }
                }
            }

            RemoveLastNewLines(paroleArray);

            return paroleArray.ToArray();

        }

        private void RemoveLastNewLines(List<RTFElement> paroleArray)
        {
            int positionLastElement = paroleArray.Count - 1;

            RTFElement e = paroleArray.Count > 0 ? paroleArray[positionLastElement] : null;
            // Newline elements are removed from the end until a non-newline element is found or
            // the list is empty.
            while (e != null && e.IsNewLine())
            {
                paroleArray.RemoveAt(positionLastElement);
                if (paroleArray.Count > 0)
                {
                    e = paroleArray[--positionLastElement];
                }
                else
                {
                    e = null;
                }
            }
        }

        private float CalculateMaxHeight(int numRiga)
        {
            // Before any word is placed there is no row, so the height is 0.
            if (_coppieXY.Count == 0)
            {
                return 0;
            }

            List<AbstractRtfLabelCoordinate> simCoords = _coppieXY.Where(p => p.RowNumber == numRiga).ToList();

            float maxHeight = simCoords.Select(p => p.LabelInfo.Height).Max();
            ResizeLabelHeight(maxHeight, numRiga);

            return maxHeight;

        }

        private void ResizeLabelHeight(float maxHeight, int numRiga)
        {
            foreach (AbstractRtfLabelCoordinate coord in _coppieXY)
            {
                if (numRiga == coord.RowNumber)
                {
                    coord.LabelInfo.Size = new SizeF(coord.LabelInfo.Size.Width, maxHeight);
                }
            }
        }

        /// <summary>
        /// Consecutive entries with the same row number are grouped and each group is aligned in
        /// turn. This relies on rows appearing in order, which RecursiveCalculateCoord ensures
        /// because its row number only grows.
        /// </summary>
        private List<AbstractRtfLabelCoordinate> ReCalculateXCoordinate()
        {
            List<AbstractRtfLabelCoordinate> coords = new List<AbstractRtfLabelCoordinate>();
            List<AbstractRtfLabelCoordinate> tmpCoords = new List<AbstractRtfLabelCoordinate>();

            int row0 = _coppieXY[0].RowNumber;//riga su cui stiamo lavorando ora
            int row1 = _coppieXY[0].RowNumber;//riga successiva


            foreach (AbstractRtfLabelCoordinate coord in _coppieXY)
            {
                row0 = row1;
                row1 = coord.RowNumber;

                if (row1 == row0)
                {
                    coords.Add(coord);
                    continue;
                }
                else
                {
                    AbstractRtfLabelCoordinate[] coordinates = coords.ToArray();

                    CalcXPerRow(ref coordinates);

                    tmpCoords.AddRange(coordinates);
                    coords.Clear();
                    coords.Add(coord);
                }
            }

            AbstractRtfLabelCoordinate[] lastRow = coords.ToArray();
            CalcXPerRow(ref lastRow);
            tmpCoords.AddRange(lastRow);

            return tmpCoords;
        }

        private void CalcXPerRow(ref AbstractRtfLabelCoordinate[] labelsWithinRow)
        {
            float totWidth = 0;
            TextJustify rtfCarettereAllineamentoRiga = TextJustify.LeftAligned;
            foreach (AbstractRtfLabelCoordinate coordinate in labelsWithinRow)
            {
                rtfCarettereAllineamentoRiga = coordinate.RtfAligment;


                if (coordinate.LabelInfo.Text != "\n")
                {


                    // The first non-newline left-aligned label ends the method, leaving the row's
                    // X values as they were placed.
                    if (rtfCarettereAllineamentoRiga == TextJustify.LeftAligned)
                    {
                        return;
                    }
                    totWidth += coordinate.LabelInfo.Size.Width;
                }
            }

            // Otherwise the alignment of the last label in the row decides. For centred rows, with
            // _x 10, _width 110 and a total width of 40, the row starts at (120-40)/2 = 40 and
            // spans 40 to 80, centred on 60.
            switch (rtfCarettereAllineamentoRiga)
            {
                case TextJustify.RightAligned:
                    SetXPosition(_width - totWidth, ref labelsWithinRow);
                    break;
                case TextJustify.Centered:
                    SetXPosition((_width + _x - totWidth) / 2, ref labelsWithinRow);
                    break;
                default:
                    break;
            }
        }

        private void SetXPosition(float newX,
                                  ref AbstractRtfLabelCoordinate[] labelsWithinRow)
        {
            float xPos = newX;
            for (int i = 0; i < labelsWithinRow.Length; i++)
            {
                // Labels are laid edge to edge from newX, while "\n" labels keep the X they were
                // given; the array holds the same objects as the result list, so the new X values
                // show there.
                if (labelsWithinRow[i].LabelInfo.Text != "\n")
                {
                    labelsWithinRow[i].X = xPos;
                    xPos += labelsWithinRow[i].LabelInfo.Size.Width;
                }
            }
        }



    }
}
