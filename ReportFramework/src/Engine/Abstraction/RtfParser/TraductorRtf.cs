using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction.RtfParser.Core;
using ReportFramework.Engine.Abstraction.Utils;

namespace ReportFramework.Engine.Abstraction.RtfParser
{
  /// <summary>
  /// Translates an RTF text into RTFElements: one element a run of text with the same font, colour
  /// and alignment, and a new-line element at each paragraph or line end.
  /// </summary>
  public class TraductorRtf
  {
    private enum Destination
    {
      Text,
      FontTable,
      ColorTable,
      Skip,
    }

    private class RtfState
    {
      public Destination Destination = Destination.Text;
      public int Font = -1;
      public int FontSize = 24;
      public bool Bold;
      public bool Italic;
      public bool Underline;
      public bool Strike;
      public bool Hidden;
      public int ForeColor;
      public TextJustify Alignment = TextJustify.LeftAligned;
      public int UnicodeSkip = 1;

      public RtfState Clone()
      {
        return (RtfState)MemberwiseClone();
      }
    }

    private static readonly Dictionary<string, string> SpecialChars = new Dictionary<string, string>
    {
      { "tab", " " }, { "bullet", "\u2022" }, { "emdash", "\u2014" }, { "endash", "\u2013" },
      { "emspace", " " }, { "enspace", " " }, { "lquote", "\u2018" }, { "rquote", "\u2019" },
      { "ldblquote", "\u201C" }, { "rdblquote", "\u201D" },
    };

    private static readonly HashSet<string> SkippedDestinations = new HashSet<string>
    {
      "info", "stylesheet", "header", "footer", "pict", "listtable", "listoverridetable", "revtbl",
      "rsidtbl", "filetbl", "footnote", "fldinst", "latentstyles", "themedata", "datastore",
    };

    private readonly string _rtf;
    private RtfState _state;
    private Stack<RtfState> _stack;
    private List<RTFElement> _elements;
    private Dictionary<int, string> _fonts;
    private List<Color> _colors;
    private Encoding _encoding;
    private int _defaultFont;
    private int _skipChars;
    private bool _ignorable;
    private StringBuilder _text;
    private RTFElement _current;
    private int _tableFont;
    private StringBuilder _tableText;
    private int _red, _green, _blue;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="fromFile">true: rtf is the path of an RTF file; false: rtf is the RTF text</param>
    /// <param name="rtf">RTF text or path</param>
    public TraductorRtf(bool fromFile, string rtf)
    {
      _rtf = fromFile ? File.ReadAllText(rtf, Encoding.Default) : rtf;
    }

    /// <summary>
    /// Translates the RTF text.
    /// </summary>
    /// <returns>the elements in reading order</returns>
    public List<RTFElement> Translate()
    {
      _state = new RtfState();
      _stack = new Stack<RtfState>();
      _elements = new List<RTFElement>();
      _fonts = new Dictionary<int, string>();
      _colors = new List<Color>();
      _encoding = Encoding.GetEncoding(1252);
      _text = new StringBuilder();
      _tableText = new StringBuilder();
      _current = null;

      RtfLex lex = new RtfLex(_rtf);
      for (RtfToken token = lex.NextToken(); token.Type != RtfTokenType.Eof; token = lex.NextToken())
      {
        switch (token.Type)
        {
          case RtfTokenType.GroupStart:
            _stack.Push(_state);
            _state = _state.Clone();
            break;
          case RtfTokenType.GroupEnd:
            _state = _stack.Count > 0 ? _stack.Pop() : new RtfState();
            _ignorable = false;
            break;
          case RtfTokenType.Keyword:
            Keyword(token);
            break;
          case RtfTokenType.Control:
            Control(token);
            break;
          case RtfTokenType.Text:
            foreach (char c in token.Key)
              AddChar(c);
            break;
        }
      }
      Flush();
      return _elements;
    }

    private void Control(RtfToken token)
    {
      switch (token.Key)
      {
        case "'":
          if (token.HasParameter)
            AddChar(_encoding.GetString(new byte[] { (byte)token.Parameter })[0]);
          break;
        case "*":
          _ignorable = true;
          break;
        case "~":
          AddChar('\u00A0');
          break;
        case "_":
          AddChar('-');
          break;
        case "\\":
        case "{":
        case "}":
          AddChar(token.Key[0]);
          break;
      }
    }

    private void Keyword(RtfToken token)
    {
      int param = token.Parameter;
      bool on = !token.HasParameter || param != 0;

      if (_ignorable || SkippedDestinations.Contains(token.Key))
      {
        _ignorable = false;
        _state.Destination = Destination.Skip;
        return;
      }

      string special;
      if (SpecialChars.TryGetValue(token.Key, out special))
      {
        foreach (char c in special)
          AddChar(c);
        return;
      }

      switch (token.Key)
      {
        case "ansicpg":
          try
          {
            _encoding = Encoding.GetEncoding(param);
          }
          catch (Exception)
          {
            // code page unknown: keep 1252
          }
          break;
        case "deff":
          _defaultFont = param;
          break;
        case "fonttbl":
          _state.Destination = Destination.FontTable;
          break;
        case "colortbl":
          _state.Destination = Destination.ColorTable;
          break;
        case "f":
          if (_state.Destination == Destination.FontTable)
          {
            _tableFont = param;
            _tableText.Length = 0;
          }
          else
          {
            _state.Font = param;
          }
          break;
        case "red":
          _red = param;
          break;
        case "green":
          _green = param;
          break;
        case "blue":
          _blue = param;
          break;
        case "fs":
          _state.FontSize = token.HasParameter ? param : 24;
          break;
        case "b":
          _state.Bold = on;
          break;
        case "i":
          _state.Italic = on;
          break;
        case "ul":
          _state.Underline = on;
          break;
        case "ulnone":
          _state.Underline = false;
          break;
        case "strike":
          _state.Strike = on;
          break;
        case "v":
          _state.Hidden = on;
          break;
        case "cf":
          _state.ForeColor = param;
          break;
        case "plain":
          _state.Font = -1;
          _state.FontSize = 24;
          _state.Bold = _state.Italic = _state.Underline = _state.Strike = _state.Hidden = false;
          _state.ForeColor = 0;
          break;
        case "pard":
        case "ql":
          _state.Alignment = TextJustify.LeftAligned;
          break;
        case "qr":
          _state.Alignment = TextJustify.RightAligned;
          break;
        case "qc":
          _state.Alignment = TextJustify.Centered;
          break;
        case "qj":
          _state.Alignment = TextJustify.Justified;
          break;
        case "uc":
          _state.UnicodeSkip = param;
          break;
        case "u":
          AddChar((char)(param < 0 ? param + 65536 : param));
          _skipChars = _state.UnicodeSkip;
          break;
        case "par":
        case "line":
          if (_state.Destination == Destination.Text)
          {
            Flush();
            _elements.Add(RTFElement.NewLine());
          }
          break;
      }
    }

    private void AddChar(char c)
    {
      if (_skipChars > 0)
      {
        _skipChars--;
        return;
      }

      switch (_state.Destination)
      {
        case Destination.FontTable:
          if (c == ';')
            _fonts[_tableFont] = _tableText.ToString().Trim();
          else
            _tableText.Append(c);
          break;
        case Destination.ColorTable:
          if (c == ';')
          {
            _colors.Add(Color.FromArgb(_red, _green, _blue));
            _red = _green = _blue = 0;
          }
          break;
        case Destination.Text:
          if (_state.Hidden || c == '\t')
            break;
          RTFElement element = NewElement();
          if (_current == null || !_current.Equals(element))
          {
            Flush();
            _current = element;
          }
          _text.Append(c);
          break;
      }
    }

    private RTFElement NewElement()
    {
      string fontName;
      if (!_fonts.TryGetValue(_state.Font < 0 ? _defaultFont : _state.Font, out fontName))
        _fonts.TryGetValue(_defaultFont, out fontName);

      FontStyle style = FontStyle.Regular;
      if (_state.Bold)
        style |= FontStyle.Bold;
      if (_state.Italic)
        style |= FontStyle.Italic;
      if (_state.Underline)
        style |= FontStyle.Underline;
      if (_state.Strike)
        style |= FontStyle.Strikeout;

      // font sizes in half-points, drawn in millimetres
      float size = UnitConverter.PrinterPoint2Millimeter(_state.FontSize / 2f);

      RTFElement element = new RTFElement();
      element.FontItem = fontName != null
        ? FontManager.Instance.GetFont(fontName, size, style)
        : FontManager.Instance.GetFont(FontFamily.GenericSerif, size, style);
      element.ForeColor = _state.ForeColor > 0 && _state.ForeColor < _colors.Count ? _colors[_state.ForeColor] : Color.Black;
      element.TextAlignment = _state.Alignment;
      return element;
    }

    private void Flush()
    {
      if (_current != null && _text.Length > 0)
      {
        _current.Text = _text.ToString();
        _elements.Add(_current);
      }
      _current = null;
      _text.Length = 0;
    }
  }
}
