/*
 * RichTextBox with lists, a Justify alignment and a print document. Setting BulletType or
 * BulletStyle writes a list marker (a dot, or a number or letter in the chosen style) followed by
 * a tab at the start of every paragraph of the selection, numbering them 1, 2, 3 or a, b, c from
 * the first; the NoNumber style, or SelectionBullet = false, takes the markers away. The markers
 * are text, so they show and are kept in the RTF on every runtime (Mono's RichTextBox keeps no
 * paragraph numbering). Justify is set with EM_SETPARAFORMAT where the Win32 rich edit control is
 * there; Mono's text box cannot justify, so there it aligns left. A font set on an empty selection
 * is applied to what Paste inserts there. PrintDocument prints the text with the control's font.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Velberel.UI.Utils;

namespace Velberel.UI.Editor
{
    public class RichTextBoxEx : RichTextBox
    {
        #region Enums
        public enum AdvRichTextBulletType
        {
            Normal,
            Number,
            LowerCaseLetter,
            UpperCaseLetter
        }

        public enum AdvRichTextBulletStyle
        {
            NoNumber,
            Plain,
            Period,
            RightParenthesis,
            DoubleParenthesis
        }

        /// <summary>
        /// The values are the Win32 paragraph alignments (PFA_LEFT ... PFA_JUSTIFY).
        /// </summary>
        public enum AdvRichTextAlign
        {
            Left = 1,
            Right = 2,
            Center = 3,
            Justify = 4
        }
        #endregion

        /// <summary>
        /// A marker at the start of a paragraph: the dot, or 1 / a / A, optionally as 1. 1) or (1),
        /// always followed by a tab.
        /// </summary>
        private static readonly Regex MarkerRegex = new Regex(@"\G(\u00B7|\(?([0-9]+|[a-z]|[A-Z])[.)]?)\t");

        private AdvRichTextBulletType bulletType = AdvRichTextBulletType.Normal;
        private AdvRichTextBulletStyle bulletStyle = AdvRichTextBulletStyle.NoNumber;
        private int bulletIndent;
        private PrintDocument printDocument;
        private int printedChars;
        private Font insertionFont;
        private int insertionPoint;

        #region Properties
        public AdvRichTextBulletType BulletType
        {
            get { return bulletType; }
            set
            {
                bulletType = value;
                SetMarkers(true);
            }
        }

        public AdvRichTextBulletStyle BulletStyle
        {
            get { return bulletStyle; }
            set
            {
                bulletStyle = value;
                SetMarkers(true);
            }
        }

        /// <summary>
        /// Hanging indent of the selected paragraphs, so that wrapped lines of a list item start
        /// under its text rather than under its marker.
        /// </summary>
        public int BulletIndent
        {
            get { return bulletIndent; }
            set
            {
                bulletIndent = value;
                SelectionHangingIndent = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool SelectionBullet
        {
            get { return MarkerRegex.IsMatch(Text, ParagraphStart(SelectionStart)); }
            set { SetMarkers(value); }
        }

        /// <summary>
        /// A font set with nothing selected is also kept for the insertion point, so that Paste
        /// there writes in it: Mono's text box has no font of its own for the insertion point.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Font SelectionFont
        {
            get { return base.SelectionFont; }
            set
            {
                base.SelectionFont = value;
                insertionFont = SelectionLength == 0 ? value : null;
                insertionPoint = SelectionStart;
            }
        }

        public new AdvRichTextAlign SelectionAlignment
        {
            get
            {
                if (!NativeMethods.IsMono && IsHandleCreated)
                {
                    NativeMethods.PARAFORMAT format = NewParaFormat();
                    NativeMethods.SendMessage(Handle, NativeMethods.EM_GETPARAFORMAT, IntPtr.Zero, ref format);
                    if (format.wAlignment == (short)AdvRichTextAlign.Justify)
                        return AdvRichTextAlign.Justify;
                }

                switch (base.SelectionAlignment)
                {
                    case HorizontalAlignment.Center:
                        return AdvRichTextAlign.Center;
                    case HorizontalAlignment.Right:
                        return AdvRichTextAlign.Right;
                    default:
                        return AdvRichTextAlign.Left;
                }
            }
            set
            {
                if (value == AdvRichTextAlign.Justify && !NativeMethods.IsMono && IsHandleCreated)
                {
                    NativeMethods.PARAFORMAT format = NewParaFormat();
                    format.dwMask = NativeMethods.PFM_ALIGNMENT;
                    format.wAlignment = (short)value;
                    NativeMethods.SendMessage(Handle, NativeMethods.EM_SETPARAFORMAT, IntPtr.Zero, ref format);
                    return;
                }

                switch (value)
                {
                    case AdvRichTextAlign.Center:
                        base.SelectionAlignment = HorizontalAlignment.Center;
                        break;
                    case AdvRichTextAlign.Right:
                        base.SelectionAlignment = HorizontalAlignment.Right;
                        break;
                    default:
                        base.SelectionAlignment = HorizontalAlignment.Left;
                        break;
                }
            }
        }

        /// <summary>
        /// The document that prints this box's text; it is hooked to the box when set.
        /// </summary>
        [DefaultValue(null)]
        public PrintDocument PrintDocument
        {
            get { return printDocument; }
            set
            {
                if (printDocument != null)
                {
                    printDocument.BeginPrint -= PrintDocument_BeginPrint;
                    printDocument.PrintPage -= PrintDocument_PrintPage;
                }
                printDocument = value;
                if (printDocument != null)
                {
                    printDocument.BeginPrint += PrintDocument_BeginPrint;
                    printDocument.PrintPage += PrintDocument_PrintPage;
                }
            }
        }
        #endregion

        /// <summary>
        /// Pastes the clipboard in the given format, in the insertion point's font when one was set
        /// there.
        /// </summary>
        public new void Paste(DataFormats.Format clipFormat)
        {
            int start = SelectionStart;
            base.Paste(clipFormat);

            int end = SelectionStart;
            if (insertionFont != null && insertionPoint == start && end > start)
            {
                Select(start, end - start);
                base.SelectionFont = insertionFont;
                Select(end, 0);
            }
            insertionFont = null;
        }

        #region Lists
        private static NativeMethods.PARAFORMAT NewParaFormat()
        {
            NativeMethods.PARAFORMAT format = new NativeMethods.PARAFORMAT();
            format.rgxTabs = new int[32];
            format.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(format);
            return format;
        }

        private int ParagraphStart(int index)
        {
            return index == 0 ? 0 : Text.LastIndexOf('\n', index - 1) + 1;
        }

        /// <summary>
        /// The marker of the paragraph at the given place in the list; NoNumber has none, whatever
        /// the type.
        /// </summary>
        private string Marker(int index)
        {
            if (bulletStyle == AdvRichTextBulletStyle.NoNumber)
                return String.Empty;
            if (bulletType == AdvRichTextBulletType.Normal)
                return "\u00B7\t";

            string number;
            if (bulletType == AdvRichTextBulletType.Number)
                number = (index + 1).ToString();
            else
                number = ((char)((bulletType == AdvRichTextBulletType.LowerCaseLetter ? 'a' : 'A') + index % 26)).ToString();

            switch (bulletStyle)
            {
                case AdvRichTextBulletStyle.Period:
                    return number + ".\t";
                case AdvRichTextBulletStyle.RightParenthesis:
                    return number + ")\t";
                case AdvRichTextBulletStyle.DoubleParenthesis:
                    return "(" + number + ")\t";
                default:
                    return number + "\t";
            }
        }

        /// <summary>
        /// Replaces the marker of each selected paragraph (none when on is false), from the last one
        /// up so that the earlier places stay valid, then selects the same text again.
        /// </summary>
        private void SetMarkers(bool on)
        {
            string text = Text;
            int start = SelectionStart;
            int end = start + SelectionLength;

            List<int> paragraphs = new List<int>();
            paragraphs.Add(ParagraphStart(start));
            int next;
            while ((next = text.IndexOf('\n', paragraphs[paragraphs.Count - 1])) >= 0 && next + 1 < end)
            {
                paragraphs.Add(next + 1);
            }

            bool changed = false;
            int delta = 0;
            int firstDelta = 0;
            for (int i = paragraphs.Count - 1; i >= 0; i--)
            {
                int oldLength = MarkerRegex.Match(text, paragraphs[i]).Length;
                string marker = on ? Marker(i) : String.Empty;
                if (oldLength == 0 && marker.Length == 0)
                    continue;

                Select(paragraphs[i], oldLength);
                SelectedText = marker;
                changed = true;
                delta += marker.Length - oldLength;
                if (i == 0)
                    firstDelta = marker.Length - oldLength;
            }

            if (changed)
            {
                int newStart = Math.Max(paragraphs[0], start + firstDelta);
                Select(newStart, Math.Max(0, end + delta - newStart));
            }
        }
        #endregion

        #region Printing
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            printedChars = 0;
        }

        /// <summary>
        /// Prints as much of the remaining text as fits in the margins of the page, with word wrap.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            string rest = Text.Substring(printedChars);
            int chars;
            int lines;
            e.Graphics.MeasureString(rest, Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
            e.Graphics.DrawString(rest.Substring(0, chars), Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
            printedChars += chars;
            e.HasMorePages = chars > 0 && printedChars < Text.Length;
        }
        #endregion
    }
}
