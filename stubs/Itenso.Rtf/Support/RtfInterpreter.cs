// Stand-in for the Itenso RTF interpreter library (Itenso.Rtf, not served by any registry):
// a small RTF reader written from ReportFramework's calls. It reads groups, control words and symbols,
// the font and colour tables, character and paragraph formats, \par/\line/\page/\sect, \tab and the
// typographic special characters, \'hh (ANSI code page), \uN with \ucN, and pictures (\pict hex or \bin),
// skipping \* destinations and the document's non-visible tables.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace Itenso.Rtf.Support
{
    internal sealed class RtfInterpreter
    {
        private enum Destination
        {
            Text,
            FontTable,
            ColorTable,
            Picture,
            Skip
        }

        private sealed class State
        {
            public Destination Destination = Destination.Text;
            public int Font = -1;
            public int FontSize = 24;
            public bool Bold;
            public bool Italic;
            public bool Underline;
            public bool Strike;
            public bool Hidden;
            public int Fore;
            public int Back;
            public RtfTextAlignment Alignment = RtfTextAlignment.Left;
            public int UnicodeSkip = 1;

            public State Clone()
            {
                return (State)MemberwiseClone();
            }
        }

        private static readonly HashSet<string> SkippedDestinations = new HashSet<string>
        {
            "info", "stylesheet", "header", "headerl", "headerr", "headerf", "footer", "footerl", "footerr",
            "footerf", "listtable", "listoverridetable", "revtbl", "rsidtbl", "filetbl", "nonshppict",
            "footnote", "fldinst", "xmlnstbl", "latentstyles", "themedata", "colorschememapping", "datastore"
        };

        private readonly string _rtf;
        private int _pos;
        private State _state = new State();
        private readonly Stack<State> _stack = new Stack<State>();
        private readonly List<IRtfVisual> _visuals = new List<IRtfVisual>();
        private readonly Dictionary<int, string> _fonts = new Dictionary<int, string>();
        private readonly List<Color> _colors = new List<Color>();
        private Encoding _encoding = Encoding.GetEncoding(1252);
        private int _defaultFont;
        private bool _ignorable;
        private int _skipChars;

        private readonly StringBuilder _text = new StringBuilder();
        private RtfTextFormat _textFormat;

        private int _tableFont;
        private readonly StringBuilder _tableText = new StringBuilder();
        private bool _colorSet;
        private int _red, _green, _blue;

        private MemoryStream _picture;
        private int _pictureNibble = -1;

        public RtfInterpreter(string rtf)
        {
            _rtf = rtf;
        }

        public IRtfDocument Interpret()
        {
            while (_pos < _rtf.Length)
            {
                char c = _rtf[_pos++];
                switch (c)
                {
                    case '{':
                        _stack.Push(_state);
                        _state = _state.Clone();
                        break;
                    case '}':
                        EndGroup();
                        break;
                    case '\\':
                        ReadControl();
                        break;
                    case '\r':
                    case '\n':
                        break;
                    default:
                        AddChar(c);
                        break;
                }
            }
            FlushText();
            return new RtfDocument(_visuals);
        }

        private void EndGroup()
        {
            State outer = _stack.Count > 0 ? _stack.Pop() : new State();
            if (_state.Destination == Destination.Picture && outer.Destination != Destination.Picture && _picture != null)
            {
                FlushText();
                _visuals.Add(new RtfVisualImage(_picture.ToArray()));
                _picture = null;
            }
            _state = outer;
            _ignorable = false;
        }

        private void ReadControl()
        {
            if (_pos >= _rtf.Length)
                return;

            char c = _rtf[_pos];
            if (!IsAsciiLetter(c))
            {
                _pos++;
                ControlSymbol(c);
                return;
            }

            int start = _pos;
            while (_pos < _rtf.Length && IsAsciiLetter(_rtf[_pos]))
                _pos++;
            string word = _rtf.Substring(start, _pos - start);

            bool hasParam = false;
            int param = 0;
            int numStart = _pos;
            if (_pos < _rtf.Length && _rtf[_pos] == '-')
                _pos++;
            while (_pos < _rtf.Length && char.IsDigit(_rtf[_pos]))
                _pos++;
            if (_pos > numStart && (_pos - numStart > 1 || _rtf[numStart] != '-'))
            {
                hasParam = true;
                param = int.Parse(_rtf.Substring(numStart, _pos - numStart), CultureInfo.InvariantCulture);
            }
            else
            {
                _pos = numStart;
            }
            if (_pos < _rtf.Length && _rtf[_pos] == ' ')
                _pos++;

            ControlWord(word, hasParam, param);
        }

        private static bool IsAsciiLetter(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }

        private void ControlSymbol(char c)
        {
            switch (c)
            {
                case '\'':
                    if (_pos + 2 <= _rtf.Length)
                    {
                        byte b = byte.Parse(_rtf.Substring(_pos, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                        _pos += 2;
                        AddChar(_encoding.GetString(new byte[] { b })[0]);
                    }
                    break;
                case '*':
                    _ignorable = true;
                    break;
                case '~':
                    AddChar('\u00A0');
                    break;
                case '_':
                    AddChar('-');
                    break;
                case '\r':
                case '\n':
                    AddBreak(RtfVisualBreakKind.Paragraph);
                    break;
                case '\\':
                case '{':
                case '}':
                    AddChar(c);
                    break;
            }
        }

        private void ControlWord(string word, bool hasParam, int param)
        {
            bool on = !hasParam || param != 0;
            if (_ignorable)
            {
                _ignorable = false;
                if (word != "shppict")
                {
                    _state.Destination = Destination.Skip;
                    return;
                }
            }
            if (SkippedDestinations.Contains(word))
            {
                _state.Destination = Destination.Skip;
                return;
            }

            switch (word)
            {
                case "ansicpg":
                    try
                    {
                        _encoding = Encoding.GetEncoding(param);
                    }
                    catch (Exception)
                    {
                        // unknown code page: keep 1252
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
                    _colorSet = false;
                    break;
                case "pict":
                    _state.Destination = Destination.Picture;
                    _picture = new MemoryStream();
                    _pictureNibble = -1;
                    break;
                case "bin":
                    for (int i = 0; i < param && _pos < _rtf.Length; i++, _pos++)
                    {
                        if (_state.Destination == Destination.Picture)
                            _picture.WriteByte((byte)_rtf[_pos]);
                    }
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
                    _colorSet = true;
                    break;
                case "green":
                    _green = param;
                    _colorSet = true;
                    break;
                case "blue":
                    _blue = param;
                    _colorSet = true;
                    break;
                case "fs":
                    _state.FontSize = hasParam ? param : 24;
                    break;
                case "b":
                    _state.Bold = on;
                    break;
                case "i":
                    _state.Italic = on;
                    break;
                case "strike":
                case "striked":
                    _state.Strike = on;
                    break;
                case "v":
                    _state.Hidden = on;
                    break;
                case "ulnone":
                    _state.Underline = false;
                    break;
                case "cf":
                    _state.Fore = param;
                    break;
                case "cb":
                case "highlight":
                    _state.Back = param;
                    break;
                case "plain":
                    _state.Font = -1;
                    _state.FontSize = 24;
                    _state.Bold = _state.Italic = _state.Underline = _state.Strike = _state.Hidden = false;
                    _state.Fore = _state.Back = 0;
                    break;
                case "pard":
                case "ql":
                    _state.Alignment = RtfTextAlignment.Left;
                    break;
                case "qc":
                    _state.Alignment = RtfTextAlignment.Center;
                    break;
                case "qr":
                    _state.Alignment = RtfTextAlignment.Right;
                    break;
                case "qj":
                case "qd":
                    _state.Alignment = RtfTextAlignment.Justify;
                    break;
                case "uc":
                    _state.UnicodeSkip = param;
                    break;
                case "u":
                    AddChar((char)(param < 0 ? param + 65536 : param));
                    _skipChars = _state.UnicodeSkip;
                    break;
                case "par":
                    AddBreak(RtfVisualBreakKind.Paragraph);
                    break;
                case "line":
                    AddBreak(RtfVisualBreakKind.Line);
                    break;
                case "page":
                    AddBreak(RtfVisualBreakKind.Page);
                    break;
                case "sect":
                    AddBreak(RtfVisualBreakKind.Section);
                    break;
                case "tab":
                    AddSpecial(RtfVisualSpecialCharKind.Tabulator);
                    break;
                case "bullet":
                    AddSpecial(RtfVisualSpecialCharKind.Bullet);
                    break;
                case "emdash":
                    AddSpecial(RtfVisualSpecialCharKind.EmDash);
                    break;
                case "endash":
                    AddSpecial(RtfVisualSpecialCharKind.EnDash);
                    break;
                case "emspace":
                    AddSpecial(RtfVisualSpecialCharKind.EmSpace);
                    break;
                case "enspace":
                    AddSpecial(RtfVisualSpecialCharKind.EnSpace);
                    break;
                case "lquote":
                    AddSpecial(RtfVisualSpecialCharKind.LeftSingleQuote);
                    break;
                case "rquote":
                    AddSpecial(RtfVisualSpecialCharKind.RightSingleQuote);
                    break;
                case "ldblquote":
                    AddSpecial(RtfVisualSpecialCharKind.LeftDoubleQuote);
                    break;
                case "rdblquote":
                    AddSpecial(RtfVisualSpecialCharKind.RightDoubleQuote);
                    break;
                default:
                    if (word.StartsWith("ul", StringComparison.Ordinal) && word != "ulc")
                        _state.Underline = on;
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
                        _colors.Add(_colorSet ? Color.FromArgb(_red, _green, _blue) : Color.Empty);
                        _colorSet = false;
                        _red = _green = _blue = 0;
                    }
                    break;
                case Destination.Picture:
                    int nibble = Uri.IsHexDigit(c) ? Uri.FromHex(c) : -1;
                    if (nibble < 0)
                        break;
                    if (_pictureNibble < 0)
                    {
                        _pictureNibble = nibble;
                    }
                    else
                    {
                        _picture.WriteByte((byte)((_pictureNibble << 4) | nibble));
                        _pictureNibble = -1;
                    }
                    break;
                case Destination.Text:
                    if (c < ' ' && c != '\t')
                        break;
                    RtfTextFormat format = CurrentFormat();
                    if (_text.Length > 0 && !format.Equals(_textFormat))
                        FlushText();
                    _textFormat = format;
                    _text.Append(c);
                    break;
            }
        }

        private RtfTextFormat CurrentFormat()
        {
            string fontName;
            if (!_fonts.TryGetValue(_state.Font < 0 ? _defaultFont : _state.Font, out fontName) &&
                !_fonts.TryGetValue(_defaultFont, out fontName))
            {
                // a document without a font table: the usual RTF default face
                fontName = "Times New Roman";
            }

            return new RtfTextFormat
            {
                Font = new RtfFont(fontName),
                FontSize = _state.FontSize,
                IsBold = _state.Bold,
                IsItalic = _state.Italic,
                IsUnderline = _state.Underline,
                IsStrikeThrough = _state.Strike,
                IsHidden = _state.Hidden,
                Alignment = _state.Alignment,
                ForegroundColor = new RtfColor(TableColor(_state.Fore, Color.Black)),
                BackgroundColor = new RtfColor(TableColor(_state.Back, Color.Transparent))
            };
        }

        private Color TableColor(int index, Color automatic)
        {
            if (index < 0 || index >= _colors.Count || _colors[index].IsEmpty)
                return automatic;
            return _colors[index];
        }

        private void FlushText()
        {
            if (_text.Length == 0)
                return;
            _visuals.Add(new RtfVisualText(_text.ToString(), _textFormat));
            _text.Length = 0;
        }

        private void AddSpecial(RtfVisualSpecialCharKind kind)
        {
            if (_state.Destination != Destination.Text)
                return;
            FlushText();
            _visuals.Add(new RtfVisualSpecialChar(kind));
        }

        private void AddBreak(RtfVisualBreakKind kind)
        {
            if (_state.Destination != Destination.Text)
                return;
            FlushText();
            _visuals.Add(new RtfVisualBreak(kind));
        }
    }
}
