/*
 * Measures text in millimetres through one shared PdfSharp measure context, and wraps text into
 * lines that fit a maximum width; it also holds a few string and format helpers. Every measurement
 * ends in MeasureString(font, text, width) or MeasureWord. Both take _objLocker and create the
 * XGraphics context on first use. The wrapping methods measure each word through
 * MeasureStringWidth and add up the widths; the culture overload also hyphenates through
 * Spell.Hypenate. Word spacing is process-wide state set by SetWordSpacing and cleared by
 * EraseWordSpacing, and in this class only MeasureWord reads it.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ReportFramework.Engine.PDF.Utils;
using ReportFramework.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace ReportFramework.Engine.Abstraction.Utils
{
  public static class TextUtils
  {
    public const float TextHSpacer = 0.0f;
    public const float TEXT_HPAD = 0.0f;
    public const float TEXT_WPAD = 0.76f;
    public static bool errorIngombro = false;

    /// <summary>
    /// Callers must hold _objLocker. The context is created once, after the font resolver is
    /// registered, and is reused afterwards. Its unit is millimetres, so every size this class
    /// returns is in millimetres.
    /// </summary>
    private static XGraphics InitializeGraphics()
    {
      if (TextUtils._graph == null)
      {
        PdfFontResolver.Register();
        TextUtils._graph = XGraphics.CreateMeasureContext(new XSize(1000.0, 1000.0), XGraphicsUnit.Millimeter, XPageDirection.Downwards);
      }
      return TextUtils._graph;
    }

    /// <summary>
    /// ClearMeasureCache locks this dictionary instance itself, not _objLocker.
    /// </summary>
    private static Dictionary<TextUtils.MeasureCacheKey, SizeF> _measureCache = new Dictionary<TextUtils.MeasureCacheKey, SizeF>();

    /// <summary>
    /// Null means MeasureWord adds no extra width to words.
    /// </summary>
    private static float? _wordSpacing = new float?();
    /// <summary>
    /// Serialises all use of the single shared XGraphics.
    /// </summary>
    private static object _objLocker = new object();
    private static XGraphics _graph = null;

    /// <summary>
    /// Reads AppSettings on every access and parses the value with the invariant culture, so a
    /// decimal point must be a dot. A missing key gives 0, and a malformed value throws
    /// FormatException. MeasureString subtracts this value from every total height.
    /// </summary>
    private static float TEXT_REM_HPADDING
    {
      get
      {
        float num = 0.0f;
        if (((IEnumerable<string>) ConfigurationManager.AppSettings.AllKeys).Contains<string>("TextRemHPadding"))
          num = float.Parse(ConfigurationManager.AppSettings["TextRemHPadding"], (IFormatProvider) CultureInfo.InvariantCulture);
        return num;
      }
    }

    public static void ClearMeasureCache()
    {
      Dictionary<TextUtils.MeasureCacheKey, SizeF> measureCache = TextUtils._measureCache;
      Monitor.Enter(measureCache);
      try
      {
        TextUtils._measureCache.Clear();
      }
      finally
      {
        Monitor.Exit(measureCache);
      }
    }

    public static SizeF MeasureString(Font font, char chr)
    {
      return TextUtils.MeasureString(font, new string(chr, 1));
    }

    public static SizeF MeasureString(Font font, string text)
    {
      return TextUtils.MeasureString(font, text, float.MaxValue);
    }

    public static float MeasureStringWidth(Font font, char chr)
    {
      return TextUtils.MeasureString(font, new string(chr, 1)).Width;
    }

    public static float MeasureStringWidth(this Font font, string text)
    {
      return TextUtils.MeasureString(font, text).Width;
    }

    /// <summary>
    /// The height of "M" serves as the height of one text line in this font.
    /// </summary>
    public static float MeasureStringHeight(Font font)
    {
      return TextUtils.MeasureString(font, "M").Height;
    }

    public static float MeasureStringHeight(Font font, char chr)
    {
      return TextUtils.MeasureString(font, new string(chr, 1)).Height;
    }

    public static float MeasureStringHeight(Font font, string text)
    {
      return TextUtils.MeasureString(font, text).Height;
    }

    public static float FontHeight(Font font)
    {
      return TextUtils.MeasureString(font, "M").Height;
    }

    /// <summary>
    /// Each newline-separated line is measured on its own. The width is the widest line plus
    /// TEXT_WPAD, and the height is the sum of the line heights. Leading and trailing newlines add
    /// extra height. FontHeight calls back into this method while the lock is held; Monitor is
    /// reentrant, so the same thread does not block.
    /// </summary>
    public static SizeF MeasureString(Font font, string text, float width)
    {
      object objLocker = TextUtils._objLocker;
      Monitor.Enter(objLocker);
      try
      {
        XGraphics graph = TextUtils.InitializeGraphics();
        // Null or empty text returns SizeF.Empty, but only after the context has been created.
        if (string.IsNullOrEmpty(text))
          return SizeF.Empty;
        float num1 = 0.0f;
        float num2 = 0.0f;
        // Outer newlines are removed here so the counting below can add them as separate blank
        // lines.
        string text0 = text.Trim('\n');
        // Interior blank lines are kept as empty entries. Text made only of newlines trims to ""
        // and yields no entries.
        foreach (string text1 in text0.Split(new char[1]{ '\n' }, text0.Length > 0 ? StringSplitOptions.None : StringSplitOptions.RemoveEmptyEntries))
        {
          if (text1.Length == 0)
          {
            // An interior blank line adds one font height.
            num2 += TextUtils.FontHeight(font);
            continue;
          }
          // A line holding a single space is measured as "M" so that it still has a width and
          // height.
          string text2 = text1 == " " ? "M" : text1;
          SizeF sizeF1 = graph.MeasureString(text2, new XFont(font.FontFamily.Name, font.Size, FlagsConverter.TextStyle(font.Style), new XPdfFontOptions(PdfFontEmbedding.Default))).ToSizeF();
          // The height comes from the bold face of the same family and size, while the width comes
          // from the font's real style.
          SizeF sizeF2 = graph.MeasureString(text2, new XFont(font.FontFamily.Name, font.Size, XFontStyle.Bold, new XPdfFontOptions(PdfFontEmbedding.Default))).ToSizeF();
          SizeF sizeF3 = new SizeF(sizeF1.Width, sizeF2.Height);
          sizeF3.Height += 0.0f;
          sizeF3.Width += TEXT_WPAD;
          num2 += sizeF3.Height + 0.0f;
          if (num1 < sizeF3.Width)
            num1 = sizeF3.Width;
        }
        int num3;
        // For "\n\n", nothing is left after trimming, and IsNewLine makes the count 1. For
        // "\n\nAB\n", the count is 2 leading plus 1 trailing, so 3 × (4 + FontHeight) is added.
        // The first branch is needed because an all-newline text would otherwise be counted by
        // both CountStartsWith and CountEndsWith.
        if (TextUtils.IsNewLine(text))
          num3 = 1;
        else
          num3 = TextUtils.CountStartsWith(text, "\n") + TextUtils.CountEndsWith(text, "\n");
        if (num3 > 0)
          num2 += (float) num3 * (4.0f + TextUtils.FontHeight(font));
        return new SizeF(num1, num2 - TextUtils.TEXT_REM_HPADDING);
      }
      finally
      {
        Monitor.Exit(objLocker);
      }
    }

    public static float MeasureStringHeight(Font font, string text, float width)
    {
      return TextUtils.MeasureString(font, text, width).Height;
    }

    /// <summary>
    /// True only when the text contains a newline and nothing but whitespace.
    /// </summary>
    private static bool IsNewLine(string text)
    {
      if (text.Contains("\n"))
        return text.Trim().Length < 1;
      return false;
    }

    public static SizeF MeasureWord(Font font, string word)
    {
      object objLocker = TextUtils._objLocker;
      Monitor.Enter(objLocker);
      try
      {
        XGraphics graph = TextUtils.InitializeGraphics();
        // A lone space returns width 0.76, the same as TEXT_WPAD, and height 0.
        if (word == " ")
          return new SizeF(0.76f, 0.0f);
        string text = word == " " ? "M" : word;
        SizeF sizeF = graph.MeasureString(text, new XFont(font.FontFamily.Name, font.Size, FlagsConverter.TextStyle(font.Style), new XPdfFontOptions(PdfFontEmbedding.Default))).ToSizeF();
        // When word spacing is set, it is added to the width only; the height is unchanged.
        float? wordSpacing = TextUtils._wordSpacing;
        double num1 = (double) sizeF.Width;
        double num2;
        if (wordSpacing.HasValue)
        {
          float num3 = (float) num1;
          float? nullable = wordSpacing;
          float num4 = nullable.HasValue ? nullable.GetValueOrDefault() : 0.0f;
          num2 = (double) (num3 + num4);
        }
        else
          num2 = num1;
        sizeF.Width = (float) num2;
        return sizeF;
      }
      finally
      {
        Monitor.Exit(objLocker);
      }
    }

    /// <summary>
    /// Always returns a zero size.
    /// </summary>
    public static SizeF MeasureWordSpace(Font font)
    {
      return new SizeF(0.0f, 0.0f);
    }

    public static bool IsRtf(string text)
    {
      // RTF is recognised only by this exact prefix.
      if (text == null)
        return false;
      return text.StartsWith("{\\rtf1\\");
    }

    /// <summary>
    ///  Estrae il testo puro da un RTF
    /// </summary>
    /// <param name="rtfText"> Il testo RTF </param>
    /// <returns> Il testo RTF estratto </returns>
    public static string ExtractRtfText(string rtfText)
    {
      if (!TextUtils.IsRtf(rtfText))
        return rtfText;
      // RichTextBox parses the RTF. Newlines in the plain result are turned into spaces, so the
      // result is a single line. Input that is not RTF is returned unchanged.
      using (RichTextBox richTextBox = new RichTextBox())
      {
        richTextBox.Rtf = rtfText;
        richTextBox.Text = richTextBox.Text.Replace("\n", " ");
        return richTextBox.Text;
      }
    }

    public static bool IsNumeric(string text)
    {
      // Accepts an optional minus sign, then digits, then at most one comma- or dot-separated
      // fraction. "-12,5" matches; ".5" and "1.2.3" do not. Regex.Match throws on null text.
      return Regex.Match(text, "^-?[0-9]+(([,\\.][0-9]+)?)$").Success;
    }

    public static bool IsDate(string text)
    {
      DateTime result;
      // The text is parsed with the current culture, and it must also begin with the parsed value
      // in "s" format (yyyy-MM-ddTHH:mm:ss). A date-only string fails, because its "s" form also
      // includes the time.
      if (DateTime.TryParse(text, out result))
        return text.StartsWith(result.ToString("s"));
      return false;
    }

    public static Padding AddLeftPadding(Padding padding, int left)
    {
      // Padding is a struct, so a new value is returned and the argument is not modified.
      return new Padding(padding.Left + left, padding.Top, padding.Right, padding.Bottom);
    }

    public static void SetWordSpacing(float value)
    {
      TextUtils._wordSpacing = new float?(value);
    }

    public static void EraseWordSpacing()
    {
      TextUtils._wordSpacing = new float?();
    }

    /// <summary>
    /// The search resumes one character after each match, so overlaps are counted: "aaa" contains
    /// "aa" 2 times.
    /// </summary>
    public static int CountSubString(string text, string sub)
    {
      int startIndex = -1;
      int num = 0;
      while (true)
      {
        int val2 = text.IndexOf(sub, startIndex + 1);
        if (val2 >= 0)
        {
          ++num;
          startIndex = val2;
        }
        else
          break;
      }
      return num;
    }

    public static int CountStartsWith(string text, string sub)
    {
      int startIndex = -1;
      int num = 0;
      // Counts back-to-back repeats at the start without overlap: "\n\nab" gives 2. The loop ends
      // when the remaining substring is empty or no longer starts with sub.
      while (text.Substring(startIndex + 1).StartsWith(sub))
      {
        ++num;
        startIndex += sub.Length;
      }
      return num;
    }

    public static int CountEndsWith(string text, string sub)
    {
      int num1 = text.Length;
      int num2 = 0;
      // The mirror of CountStartsWith, working from the end: "ab\n" gives 1.
      while (text.Substring(0, num1).EndsWith(sub))
      {
        ++num2;
        num1 -= sub.Length;
      }
      return num2;
    }

    public static List<string> CalculateTextLines(string[] lines, Font textFont, float maxWidth, string culture)
    {
      List<string> stringList = new List<string>();
      for (int index = 0; index < lines.Length; ++index)
        stringList.AddRange((IEnumerable<string>) TextUtils.CalculateTextLines(lines[index], textFont, maxWidth, culture));
      return stringList;
    }

    /// <summary>
    /// Greedy word wrapping with hyphenation. A word that does not fit is split at the longest
    /// syllable prefix, plus "-", that still fits. The rest of the word is retried on a new line.
    /// </summary>
    public static List<string> CalculateTextLines(string text, Font textFont, float maxWidth, string culture)
    {
      List<string> stringList = new List<string>();
      if (!string.IsNullOrEmpty(text))
      {
        // Line endings are normalised, and spaces and newlines both act as word separators, so a
        // newline in the text does not force a break here.
        string[] strArray = text.Replace("\r\n", "\n").Replace("\r", "").Split(new char[2]{ ' ', '\n' });
        StringBuilder stringBuilder = new StringBuilder();
        float num1 = 0.0f;
        for (int index1 = 0; index1 < strArray.Length; ++index1)
        {
          string str1 = strArray[index1].Trim();

          if (!string.IsNullOrEmpty(str1))
          {
            // Only word widths are added up; the space appended after each word is not measured.
            float num2 = TextUtils.MeasureStringWidth(textFont, str1);
            if (num1 + num2 <= maxWidth)
            {
              stringBuilder.AppendFormat("{0} ", str1);
              num1 += num2;
            }
            else
            {
              string[] strArray1 = Spell.Hypenate(culture, str1);

              int num3;
              if (strArray1.Length == 1)
              {
                // When hyphenation returns a single piece, the word is split into single
                // characters so it can still be broken at any position.
                strArray1 = new string[str1.Length];

                for (num3 = 0; num3 < strArray1.Length; ++num3)
                  strArray1[num3] = str1[num3].ToString();
              }

              string parola = null;
              string parolaHyphen = null;
              // Example: the pieces are "con", "ti", "nua" and 10 mm is left. "con-" measures 6
              // and "conti-" 9, both fit; "continua-" measures 13 and stops the loop. So
              // parolaHyphen is "conti-" and parola is "nua".
              for (int syllableIndex = 1; syllableIndex <= strArray1.Length; ++syllableIndex)
              {
                string str2 = string.Join(string.Empty, strArray1, syllableIndex, strArray1.Length - syllableIndex);
                string str3 = string.Join(string.Empty, strArray1, 0, syllableIndex) + "-";
                float num4 = TextUtils.MeasureStringWidth(textFont, str3);
                if (num1 + num4 <= maxWidth)
                {
                  parolaHyphen = str3;
                  parola = str2;
                }
                else
                  break;
              }

              // No prefix fits. The current line is closed without its trailing space, and the
              // whole word starts a new line, even if it is wider than maxWidth.
              if (string.IsNullOrEmpty(parolaHyphen))
              {
                if (stringBuilder.Length > 0)
                {
                  stringBuilder.Remove(stringBuilder.Length - 1, 1);
                  stringList.Add(stringBuilder.ToString());
                }
                stringBuilder = new StringBuilder(string.Format("{0} ", str1));
                num1 = num2;
              }
              else
              {
                stringBuilder.Append(parolaHyphen);
                stringList.Add(stringBuilder.ToString());
                stringBuilder = new StringBuilder();
                num1 = 0.0f;
                // The remainder is written back into the array and the index is stepped back, so
                // the next pass wraps it on the fresh line.
                strArray[index1--] = parola;
              }
            }
          }
        }
        // Flushes the last line without its trailing space. Empty or null text gives one empty
        // line.
        if (stringBuilder.Length > 0)
        {
          stringBuilder.Remove(stringBuilder.Length - 1, 1);
          stringList.Add(stringBuilder.ToString());
        }
      }
      else
        stringList.Add(string.Empty);
      return stringList;
    }
    /// <summary>
    /// The same greedy wrap without hyphenation. A word wider than maxWidth on an empty line is
    /// placed anyway, and it shows a warning dialog once. errorIngombro is static and this method
    /// only sets it, so the dialog shows again only if other code clears it.
    /// </summary>
    public static List<string> CalculateTextLines(this string text, Font textFont, float maxWidth)
    {
      List<string> stringList = new List<string>();
      if (!string.IsNullOrEmpty(text))
      {
        string[] strArray = text.Replace("\r\n", "\n").Replace("\r", "").Split(new char[2] { ' ', '\n' });
        StringBuilder stringBuilder = new StringBuilder();
        float num1 = 0.0f;
        for (int index1 = 0; index1 < strArray.Length; ++index1)
        {
          string str1 = strArray[index1].Trim();

          if (!string.IsNullOrEmpty(str1))
          {
            float num2 = TextUtils.MeasureStringWidth(textFont, str1);
            if (num1 + num2 <= maxWidth)
            {
              stringBuilder.AppendFormat("{0} ", str1);
              num1 += num2;
            }
            else if(stringBuilder.Length == 0)
            {
              if (!errorIngombro)
              {
                errorIngombro = true;
                MessageBox.Show("Attenzione il Font selezionato è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              }
              stringBuilder.AppendFormat("{0} ", str1);
              num1 += num2;
            }
            else
            {
              stringBuilder.Remove(stringBuilder.Length - 1, 1);
              stringList.Add(stringBuilder.ToString());
              stringBuilder = new StringBuilder(string.Format("{0} ", str1));
              num1 = num2;
            }
          }
        }
        if (stringBuilder.Length > 0)
        {
          stringBuilder.Remove(stringBuilder.Length - 1, 1);
          stringList.Add(stringBuilder.ToString());
        }
      }
      else
        stringList.Add(string.Empty);
      return stringList;
    }

    /// <summary>
    /// Only single-character separators can match, because each character is compared as a
    /// one-character string. Separators are kept as their own entries: "a+b" with "+" gives "a",
    /// "+", "b", and "a+" gives "a", "+", "".
    /// </summary>
    public static string[] Split(string expression, string[] separator)
    {
      ArrayList arrayList = new ArrayList();
      char[] charArray = expression.ToCharArray();
      int startIndex = 0;
      for (int index = 0; index < charArray.Length; ++index)
      {
        if (((IEnumerable<string>) separator).Contains<string>(charArray[index].ToString()))
        {
          arrayList.Add(expression.Substring(startIndex, index - startIndex));
          arrayList.Add(expression.Substring(index, 1));
          startIndex = index + 1;
        }
      }
      arrayList.Add(expression.Substring(startIndex, expression.Length - startIndex));
      string[] strArray = new string[arrayList.Count];
      arrayList.ToArray().CopyTo((Array) strArray, 0);
      return strArray;
    }

    /// <summary>
    /// A key built from the text, font family name, font size and width; the font style is not part
    /// of equality. An int width is stored as a float, and the one-argument constructor uses
    /// int.MaxValue.
    /// </summary>
    private class MeasureCacheKey
    {
      private string Text;
      public float Width;
      public Font Font;

      public MeasureCacheKey(Font font, string text)
      {
        this.Text = text;
        this.Font = font;
        this.Width = (float) int.MaxValue;
      }

      public MeasureCacheKey(Font font, string text, int width)
      {
        this.Text = text;
        this.Font = font;
        this.Width = width;
      }

      ~MeasureCacheKey()
      {
        this.Text = null;
        this.Font = null;
      }

      public override bool Equals(object obj)
      {
        TextUtils.MeasureCacheKey measureCacheKey = (TextUtils.MeasureCacheKey) obj;
        // The same reference counts as equal without comparing any fields.
        if ((TextUtils.MeasureCacheKey) obj != this)
        {
          if (measureCacheKey.Text != this.Text)
            return false;
          if (measureCacheKey.Font.FontFamily.Name != this.Font.FontFamily.Name || measureCacheKey.Font.Size != this.Font.Size)
            return false;
          if (measureCacheKey.Width != this.Width)
            return false;
        }
        return true;
      }

      public override int GetHashCode()
      {
        // The hash is built from the same four fields that Equals compares, so equal keys give
        // equal hashes. Each character is mixed in with shifts and a multiply by 11, and the
        // arithmetic wraps on overflow in the default unchecked context.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(this.Text);
        stringBuilder.Append(this.Font.FontFamily.Name);
        stringBuilder.Append(this.Font.Size);
        stringBuilder.Append(this.Width);
        int num1 = 0;
        for (int index = 0; index < stringBuilder.Length; ++index)
        {
          int num2 = (int) stringBuilder[index];
          int num3 = num1 + (num2 << 4);
          int num4 = num3 + (num2 >> 4);
          num1 = num4 * 11;
        }
        return num1;
      }
    }
  }
}
