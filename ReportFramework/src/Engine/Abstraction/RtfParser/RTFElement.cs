/*
 * Holds one run of parsed RTF text with its font, color, alignment and a repeat counter that
 * starts at 1. NewLine builds a line-break run in a small generic serif font from FontManager.
 * Equality compares font, text, color and alignment, but not the repeat counter.
 */
using System;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction.RtfParser.Core;
using System.Drawing;

namespace ReportFramework.Engine.Abstraction.RtfParser
{
  public class RTFElement
  {
    private Font _fontItem;
    private string _text;
    private Color _foreColor;
    private TextJustify _textAligment = TextJustify.LeftAligned;
    /// <summary>
    /// Starts at 1 for every new element.
    /// </summary>
    private int _repeatIxd = 1;

    ~RTFElement()
    {
      _fontItem = null;
      _text = null;
    }

    public Font FontItem
    {
      get { return _fontItem; }
      set { _fontItem = value; }
    }
    public string Text
    {
      get { return _text; }
      set { _text = value; }
    }
    public Color ForeColor
    {
      get { return _foreColor; }
      set { _foreColor = value; }
    }
    public TextJustify TextAlignment
    {
      get { return _textAligment; }
      set { _textAligment = value; }
    }

    public int RepeatIdx
    {
      get { return _repeatIxd; }
      set { _repeatIxd = value; }
    }


    public static RTFElement NewLine()
    {
      RTFElement tmp = new RTFElement();
      tmp.Text = ReportConstants.COMMON_NEW_LINE;
      tmp.FontItem = FontManager.Instance.GetFont(FontFamily.GenericSerif, 2);
      return tmp;
    }

    public override bool Equals(object other)
    {
      if (other == null)
        return false;

      RTFElement p = other as RTFElement;
      if ((Object)p == null)
        return false;

      return (this.FontItem.Equals(p.FontItem) && this.Text == p.Text &&
        this.ForeColor.Equals(p.ForeColor) && this.TextAlignment == p.TextAlignment);

    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// True for text that contains a line feed and nothing but whitespace: "\n" and " \r\n"
    /// qualify, "a\n" does not.
    /// </summary>
    public bool IsNewLine()
    {
      return (_text != null && _text.Contains("\x0A") && _text.Trim().Length < 1);
    }
  }
}
