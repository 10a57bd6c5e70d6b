// Stand-in for the Itenso RTF interpreter library (Itenso.Rtf, not served by any registry):
// the visual model that ReportFramework's RTF converter visits. Only the members its callers use.
using System.Collections.Generic;
using System.Drawing;

namespace Itenso.Rtf
{
    /// <summary>
    /// An interpreted RTF document: its visible content in reading order.
    /// </summary>
    public interface IRtfDocument
    {
        IEnumerable<IRtfVisual> VisualContent { get; }
    }

    /// <summary>
    /// A visible piece of an RTF document.
    /// </summary>
    public interface IRtfVisual
    {
        void Visit(IRtfVisualVisitor visitor);
    }

    public interface IRtfVisualVisitor
    {
        void VisitText(IRtfVisualText visualText);
        void VisitImage(IRtfVisualImage visualImage);
        void VisitSpecial(IRtfVisualSpecialChar visualSpecialChar);
        void VisitBreak(IRtfVisualBreak visualBreak);
    }

    /// <summary>
    /// A run of text with one format.
    /// </summary>
    public interface IRtfVisualText : IRtfVisual
    {
        string Text { get; }
        IRtfTextFormat Format { get; }
    }

    public interface IRtfVisualImage : IRtfVisual
    {
        byte[] ImageDataBinary { get; }
    }

    public interface IRtfVisualSpecialChar : IRtfVisual
    {
        RtfVisualSpecialCharKind CharKind { get; }
    }

    public interface IRtfVisualBreak : IRtfVisual
    {
        RtfVisualBreakKind BreakKind { get; }
    }

    /// <summary>
    /// Character and paragraph format of a text run.
    /// </summary>
    public interface IRtfTextFormat
    {
        IRtfFont Font { get; }
        /// <summary>Font size in half-points (\fs).</summary>
        int FontSize { get; }
        bool IsBold { get; }
        bool IsItalic { get; }
        bool IsUnderline { get; }
        bool IsStrikeThrough { get; }
        bool IsHidden { get; }
        RtfTextAlignment Alignment { get; }
        IRtfColor ForegroundColor { get; }
        IRtfColor BackgroundColor { get; }
    }

    public interface IRtfFont
    {
        string Name { get; }
    }

    public interface IRtfColor
    {
        Color AsDrawingColor { get; }
    }

    public enum RtfTextAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    public enum RtfVisualSpecialCharKind
    {
        Tabulator,
        Bullet,
        EmDash,
        EnDash,
        EmSpace,
        EnSpace,
        LeftSingleQuote,
        RightSingleQuote,
        LeftDoubleQuote,
        RightDoubleQuote
    }

    public enum RtfVisualBreakKind
    {
        Line,
        Page,
        Paragraph,
        Section
    }

    public enum RtfVisualImageFormat
    {
        Jpg
    }
}
