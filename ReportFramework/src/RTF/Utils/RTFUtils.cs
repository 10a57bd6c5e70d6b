using System.Windows.Forms;
using System.Drawing;

namespace ReportFramework.RTF.Utils
{
	public static class RTFUtils
	{
		#region [ --- Methods --- ]

		public static bool RTFIsNullOrEmpty(this string rtf)
		{
			if (!string.IsNullOrEmpty(rtf))
			{
				using (RichTextBox TmpRTF = new RichTextBox() { Rtf = rtf})
				{
					return string.IsNullOrEmpty(TmpRTF.Text);
				}
			}
			return true;
		}

        /// <summary>
        /// Create the rtf string to set a text in a RTbTextBox.
        /// </summary>
        /// <param name="text">The text to create the RTF string.</param>
        /// <param name="font">The font used to create the RTF string.</param>
        /// <returns>RTF string that rappresent the text with the given font.</returns>
        public static string CreateRTFText(string text, Font font)
        {
            using (RichTextBox TmpRTF = new RichTextBox())
            {
                TmpRTF.Text = text;
                TmpRTF.SelectAll();
                TmpRTF.SelectionFont = font;

                return TmpRTF.Rtf;
            }
        }

        /// <summary>
        /// Create the rtf string to set a text in a RTbTextBox.
        /// </summary>
        /// <param name="text">The text to create the RTF string.</param>
        /// <param name="font">The font used to create the RTF string.</param>
        /// <param name="color">The color used to create the RTF string.</param>
        /// <returns>RTF string that rappresent the text with the given font and color.</returns>
        public static string CreateRTFText(string text, Font font, Color color)
        {
            using (RichTextBox TmpRTF = new RichTextBox())
            {
                TmpRTF.Text = text;
                TmpRTF.SelectAll();
                TmpRTF.SelectionFont = font;
                TmpRTF.SelectionColor = color;

                return TmpRTF.Rtf;
            }
        }

        /// <summary>
        /// Append a new text at the end of a rtf string with the given.
        /// </summary>
        /// <param name="rtf">RTF string to append new text.</param>
        /// <param name="text">The text to append to the RTF string.</param>
        /// <param name="font">The font used for the new text stile.</param>
        /// <param name="color">The color used for the new text style.</param>
        /// <returns></returns>
        public static string AppendRTFText(string rtf, string text, Font font, Color color)
        {
            RichTextBox TmpSourceRTF = new RichTextBox();
            RichTextBox TmpAppendRTF = new RichTextBox();
            string appendedRTF = string.Empty;

            TmpSourceRTF.Rtf = CreateRTFText(text, font, color);
            TmpSourceRTF.SelectAll();
            
            TmpAppendRTF.Rtf = rtf;
            TmpAppendRTF.Select(TmpAppendRTF.TextLength, 0);
            TmpAppendRTF.SelectedRtf = TmpSourceRTF.SelectedRtf;

            appendedRTF = TmpAppendRTF.Rtf;

            TmpSourceRTF.Dispose();
            TmpAppendRTF.Dispose();

            return appendedRTF;
        }

		#endregion
	}    
}
