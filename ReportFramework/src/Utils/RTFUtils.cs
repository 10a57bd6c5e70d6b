using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Components;

using RTF = ReportFramework.RTF;
using ReportFramework.RTF;

namespace ReportFramework.Utils
{
    public static class RTFUtils
    {
        /// <summary>
        /// Checkes if the given rtf text is empty.
        /// </summary>
        /// <param name="rtf"></param>
        /// <returns></returns>
        public static bool RTFIsNullOrEmpty(string rtf)
        {
            if (!string.IsNullOrEmpty(rtf))
            {
                using (RichTextBox rtb = new RichTextBox())
                {
                    rtb.Rtf = rtf;
                    string plainText = rtb.Text;
                    return string.IsNullOrEmpty(plainText);
                }
            }
            return true;
        }

        /// <summary>
        /// Creates RTF text from string
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        public static string CreateRTFText(string text, Font font)
        {
            using (RichTextBox rtb = new RichTextBox())
            {
                rtb.Text = text;
                rtb.SelectAll();
                rtb.SelectionFont = font;
                return rtb.Rtf;
            }
        }

        public static string CreateRTFText(string text, Font font, Color color)
        {
            using (RichTextBox rtb = new RichTextBox())
            {
                rtb.Text = text;
                rtb.SelectAll();
                rtb.SelectionFont = font;
                rtb.SelectionColor = color;
                return rtb.Rtf;
            }
        }

        /// <summary>
        /// Converts RTF to plaintext
        /// </summary>
        /// <param name="rtf"></param>
        /// <returns></returns>
        public static string RTFToPlainText(string rtf)
        {
            using (RichTextBox rtb = new RichTextBox())
            {
                rtb.Rtf = rtf;
                return rtb.Text;
            }
        }

        /// <summary>
        /// Appends the specified text with the specified font to the given rtf text.
        /// </summary>
        /// <param name="rtf"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        public static string AppendRTFText(string rtf, string text, Font font)
        {
            using (RichTextBox rtb = new RichTextBox()) //It seems faster than converting to plain text and back.
            {
                rtb.Rtf = rtf;
                int start = rtb.TextLength;
                rtb.AppendText(text);
                rtb.Select(start, rtb.TextLength - start);
                rtb.SelectionFont = font;
                return rtb.Rtf;
            }
        }
    }           
}
