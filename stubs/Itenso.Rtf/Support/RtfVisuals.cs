// Stand-in for the Itenso RTF interpreter library (Itenso.Rtf, not served by any registry):
// the visuals and formats that the interpreter hands on.
using System.Collections.Generic;
using System.Drawing;

namespace Itenso.Rtf.Support
{
    internal sealed class RtfDocument : IRtfDocument
    {
        private readonly List<IRtfVisual> _visuals;

        public RtfDocument(List<IRtfVisual> visuals)
        {
            _visuals = visuals;
        }

        public IEnumerable<IRtfVisual> VisualContent
        {
            get { return _visuals; }
        }
    }

    internal sealed class RtfVisualText : IRtfVisualText
    {
        public RtfVisualText(string text, IRtfTextFormat format)
        {
            Text = text;
            Format = format;
        }

        public string Text { get; private set; }

        public IRtfTextFormat Format { get; private set; }

        public void Visit(IRtfVisualVisitor visitor)
        {
            visitor.VisitText(this);
        }
    }

    internal sealed class RtfVisualImage : IRtfVisualImage
    {
        public RtfVisualImage(byte[] data)
        {
            ImageDataBinary = data;
        }

        public byte[] ImageDataBinary { get; private set; }

        public void Visit(IRtfVisualVisitor visitor)
        {
            visitor.VisitImage(this);
        }
    }

    internal sealed class RtfVisualSpecialChar : IRtfVisualSpecialChar
    {
        public RtfVisualSpecialChar(RtfVisualSpecialCharKind kind)
        {
            CharKind = kind;
        }

        public RtfVisualSpecialCharKind CharKind { get; private set; }

        public void Visit(IRtfVisualVisitor visitor)
        {
            visitor.VisitSpecial(this);
        }
    }

    internal sealed class RtfVisualBreak : IRtfVisualBreak
    {
        public RtfVisualBreak(RtfVisualBreakKind kind)
        {
            BreakKind = kind;
        }

        public RtfVisualBreakKind BreakKind { get; private set; }

        public void Visit(IRtfVisualVisitor visitor)
        {
            visitor.VisitBreak(this);
        }
    }

    internal sealed class RtfFont : IRtfFont
    {
        public RtfFont(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    internal sealed class RtfColor : IRtfColor
    {
        public RtfColor(Color color)
        {
            AsDrawingColor = color;
        }

        public Color AsDrawingColor { get; private set; }
    }

    internal sealed class RtfTextFormat : IRtfTextFormat
    {
        public IRtfFont Font { get; set; }
        public int FontSize { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsUnderline { get; set; }
        public bool IsStrikeThrough { get; set; }
        public bool IsHidden { get; set; }
        public RtfTextAlignment Alignment { get; set; }
        public IRtfColor ForegroundColor { get; set; }
        public IRtfColor BackgroundColor { get; set; }

        public override bool Equals(object obj)
        {
            RtfTextFormat other = obj as RtfTextFormat;
            return other != null && Font.Name == other.Font.Name && FontSize == other.FontSize &&
                IsBold == other.IsBold && IsItalic == other.IsItalic && IsUnderline == other.IsUnderline &&
                IsStrikeThrough == other.IsStrikeThrough && IsHidden == other.IsHidden && Alignment == other.Alignment &&
                ForegroundColor.AsDrawingColor == other.ForegroundColor.AsDrawingColor &&
                BackgroundColor.AsDrawingColor == other.BackgroundColor.AsDrawingColor;
        }

        public override int GetHashCode()
        {
            return Font.Name.GetHashCode() ^ FontSize;
        }
    }
}
