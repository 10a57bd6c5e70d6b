using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Text;

namespace ReportFramework.Utils
{
    public static class GraphicsExtension
    {
        #region ROUND EXTENSIONS
        public static void DrawRoundRectangle (this Graphics graphics, Pen pen, int x, int y, int width, int height, int radius)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            Rectangle area = new Rectangle(x, y, width, height);
            path.AddLine(area.X + radius, area.Y, area.X + area.Width - radius * 2, area.Y);
            path.AddArc(area.X + area.Width - radius * 2, area.Y, radius * 2, radius * 2, 270, 90);
            path.AddLine(area.X + area.Width, area.Y + radius, area.X + area.Width, area.Y + area.Height - radius);
            path.AddArc(area.X + area.Width - radius * 2, area.Y + area.Height - radius * 2, radius * 2, radius * 2, 0, 90);
            path.AddLine(area.X + area.Width - radius * 2, area.Y + area.Height, area.X + radius, area.Y + area.Height);
            path.AddArc(area.X, area.Y + area.Height - radius * 2, radius * 2, radius * 2, 90, 90);
            path.AddLine(area.X, area.Y + area.Height - radius, area.X, area.Y + radius);
            path.AddArc(area.X, area.Y, radius * 2, radius * 2, 180, 90);    

            graphics.DrawPath(pen, path);
            path.Dispose();
        }

        public static void FillRoundRectangle(this Graphics graphics, Brush brush, int x, int y, int width, int height, int radius)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            Rectangle area = new Rectangle(x, y, width, height);
            path.AddLine(area.X + radius, area.Y, area.X + area.Width - radius * 2, area.Y);
            path.AddArc(area.X + area.Width - radius * 2, area.Y, radius * 2, radius * 2, 270, 90);
            path.AddLine(area.X + area.Width, area.Y + radius, area.X + area.Width, area.Y + area.Height - radius);
            path.AddArc(area.X + area.Width - radius * 2, area.Y + area.Height - radius * 2, radius * 2, radius * 2, 0, 90);
            path.AddLine(area.X + area.Width - radius * 2, area.Y + area.Height, area.X + radius, area.Y + area.Height);
            path.AddArc(area.X, area.Y + area.Height - radius * 2, radius * 2, radius * 2, 90, 90);
            path.AddLine(area.X, area.Y + area.Height - radius, area.X, area.Y + radius);
            path.AddArc(area.X, area.Y, radius * 2, radius * 2, 180, 90);

            graphics.FillPath(brush, path);
            path.Dispose();
        }

        public static void FillRoundRectangle(this Graphics graphics, Brush brush, Rectangle bounds, int radius)
        {
            graphics.FillRoundRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height, radius);
        }
        #endregion

        #region FONT METRICS
        public static FontMetrics GetFontMetrics(this Graphics graphics, Font font)
        {
            return FontMetricsImpl.GetFontMetrics(graphics, font);
        }

        public static OutlineFontMetrics GetOutlineFontMetrics (this Graphics graphics, Font font)
        {
            return OutlineFontMetrics.GetFontMetrics(graphics, font);
        }

        public abstract class FontMetrics
        {
            public virtual int Height
            {
                get { return 0; }
            }

            public virtual int Ascent
            {
                get { return 0; }
            }

            public virtual int Descent
            {
                get { return 0; }
            }

            public virtual int InternalLeading
            {
                get { return 0; }
            }

            public virtual int ExternalLeading
            {
                get { return 0; }
            }

            public virtual int AverageCharacterWidth
            {
                get { return 0; }
            }

            public virtual int MaximumCharacterWidth
            {
                get { return 0; }
            }

            public virtual int Weight
            {
                get { return 0; }
            }

            public virtual int Overhang
            {
                get { return 0; }
            }

            public virtual int DigitizedAspectX
            {
                get { return 0; }
            }

            public virtual int DigitizedAspectY
            {
                get { return 0; }
            }
        }

        /// <summary>
        ///  Contains information describing a font.
        ///  Gets an instance of this class with GetFontMetrics()
        /// </summary>
        private class FontMetricsImpl : FontMetrics
        {
            private TEXTMETRIC metrics;

            [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

            [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
            public static extern bool GetTextMetrics(IntPtr hdc, out TEXTMETRIC lptm);

            [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
            public static extern bool DeleteObject(IntPtr hdc);

            private TEXTMETRIC GenerateTextMetrics(Graphics graphics, Font font)
            {
                IntPtr hdc = IntPtr.Zero;
                TEXTMETRIC metrics;
                IntPtr fontHandle = IntPtr.Zero;

                try
                {
                    hdc = graphics.GetHdc();

                    fontHandle = font.ToHfont();
                    IntPtr oldFont = SelectObject(hdc, fontHandle);

                    GetTextMetrics(hdc, out metrics);

                    SelectObject(hdc, oldFont);
                }
                finally
                {
                    if (fontHandle != IntPtr.Zero)
                        DeleteObject(fontHandle);

                    if (hdc != IntPtr.Zero)
                        graphics.ReleaseHdc(hdc);
                }

                return metrics;
            }

            #region Properties
            public override int Height
            {
                get { return metrics.tmHeight; }
            }

            public override int Ascent
            {
                get { return metrics.tmAscent; }
            }

            public override int Descent
            {
                get { return metrics.tmDescent; }
            }

            public override int InternalLeading
            {
                get { return metrics.tmInternalLeading; }
            }

            public override int ExternalLeading
            {
                get { return metrics.tmExternalLeading; }
            }

            public override int AverageCharacterWidth
            {
                get { return metrics.tmAveCharWidth; }
            }

            public override int MaximumCharacterWidth
            {
                get { return metrics.tmMaxCharWidth; }
            }

            public override int Weight
            {
                get { return metrics.tmWeight; }
            }

            public override int Overhang
            {
                get { return metrics.tmOverhang; }
            }

            public override int DigitizedAspectX
            {
                get { return metrics.tmDigitizedAspectX; }
            }

            public override int DigitizedAspectY
            {
                get { return metrics.tmDigitizedAspectY; }
            }
            #endregion

            /// <summary>
            /// constructor
            /// </summary>
            private FontMetricsImpl(Graphics graphics, Font font)
            {
                metrics = GenerateTextMetrics(graphics, font);
            }

            public static FontMetrics GetFontMetrics(Graphics graphics, Font font)
            {
                return new FontMetricsImpl(graphics, font);
            }
        }

        public class OutlineFontMetrics
        {
            private OUTLINETEXTMETRIC metrics;

            #region win32 dll
            [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
            private static extern uint GetOutlineTextMetrics(
                IntPtr hdc,    // handle to DC
                uint cbData,   // size of metric data array
                IntPtr ptrZero // address of metric data array
                );        

            [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

            [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
            public static extern bool DeleteObject(IntPtr hdc);
            #endregion

            private OUTLINETEXTMETRIC GenerateOutlineTextMetrics(Graphics graphics, Font font)
            {
                IntPtr hdc = IntPtr.Zero;
                OUTLINETEXTMETRIC metrics = new OUTLINETEXTMETRIC();
                IntPtr fontHandle = IntPtr.Zero;
                try
                {
                    hdc = graphics.GetHdc();

                    fontHandle = font.ToHfont();
                    IntPtr oldFont = SelectObject(hdc, fontHandle);

                    // Request metrics array size:
                    uint num = GetOutlineTextMetrics(hdc, 0, IntPtr.Zero);

                    // allocate non-managed memory
                    IntPtr ptr = Marshal.AllocHGlobal((int)num);
                    try
                    {
                        // Call with non-zero to load the structure:
                        if ((uint)GetOutlineTextMetrics(hdc, num, ptr) != 0)
                        {
                            metrics = (OUTLINETEXTMETRIC)Marshal.PtrToStructure(
                                ptr, typeof(OUTLINETEXTMETRIC));
                        }

                        
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(ptr);
                    }

                    SelectObject(hdc, oldFont);
                }
                finally
                {
                    if (fontHandle != IntPtr.Zero)
                        DeleteObject(fontHandle);

                    if (hdc != IntPtr.Zero)
                        graphics.ReleaseHdc(hdc);
                }

                return metrics;
            }

            private OutlineFontMetrics(Graphics graphics, Font font)
            {
                metrics = GenerateOutlineTextMetrics(graphics, font);
            }

            public static OutlineFontMetrics GetFontMetrics(Graphics graphics, Font font)
            {
                return new OutlineFontMetrics(graphics, font);
            }

            #region Properties
            public OUTLINETEXTMETRIC Metrics
            {
                get { return metrics; }
            }
            #endregion

        }
        #endregion

        #region STRUCTURES
        public struct OUTLINETEXTMETRIC
        {
            public uint otmSize;                   //----------------------- 4 byte - total size in byte of the structure (uint). 
            public TEXTMETRIC otmTextMetrics;      //----------------------- the TEXTMETRIC structure that contains basic information about a physical font.
            public byte otmFiller;                	/* Used to pad the rectangle defined by 
                                                   	   otmrcFontBox to a DWORD boundary. */	
            public PANOSE otmPanoseNumber;         //----------------------- PANOSE classification number for the font. 
            public uint otmfsSelection;            //----------------------- 4 byte - font selection flags (uint).
            public uint otmfsType;                 //----------------------- 4 byte - font type flags (uint).
            public int otmsCharSlopeRise;          //----------------------- 4 byte - cap stroke slope (rise). 
            public int otmsCharSlopeRun;           //----------------------- 4 byte - cap stroke slope (run). 
            public int otmItalicAngle;             //----------------------- 4 byte - italic angle counterclockwise from vertical in tenths of a degree.
            public uint otmEMSquare;               //----------------------- 4 byte - em square size for the font.
            public int otmAscent;                  //----------------------- 4 byte - maximum ascent for characters in the font. 
            public int otmDescent;                 //----------------------- 4 byte - maximum descent for characters in the font. 
            public uint otmLineGap;                //----------------------- 4 byte - recommended line spacing for the font.
            public uint otmsCapEmHeight;           //----------------------- 4 byte - height of capital letters in font.
            public uint otmsXHeight;               //----------------------- 4 byte - height of lowercase letters in font.
            public RECT otmrcFontBox;              //----------------------- 16 byte- font box for the font (enclosing rectangle large enough to contain any character).
            public int otmMacAscent;               /* ascender value from the 'hhea' TrueType table */
            public int otmMacDescent;              //----------------------- 4 byte - descender value from the 'hhea' TrueType table.
            public uint otmMacLineGap;             //----------------------- 4 byte - linegap value from the 'hhea' TrueType table.
            public uint otmusMinimumPPEM;          //----------------------- 4 byte - minimum ppem size for this Truetype font. 
            public POINT otmptSubscriptSize;       //----------------------- 8 byte - recommended horizontal and vertical values for subscripts.
            public POINT otmptSubscriptOffset;     //----------------------- 8 byte - for the subscript character size and offset. 
            public POINT otmptSuperscriptSize;     //----------------------- 8 byte - recommended horizontal and vertical values for superscripts.
            public POINT otmptSuperscriptOffset;   //----------------------- 8 byte - for the superscript character size and offset. 
            public uint otmsStrikeoutSize;         //----------------------- 4 byte - width in logical units of strikeouts.
            public int otmsStrikeoutPosition;      //----------------------- 4 byte - position in logical units of strikeouts.
            public int otmsUnderscoreSize;         //----------------------- 4 byte - thickness of a line for underlining.
            public int otmsUnderscorePosition;     //----------------------- 4 byte - position of a line for underlining.
            public uint otmpFamilyName;            //----------------------- 4 byte - offset to the family name.
            public uint otmpFaceName;              //----------------------- 4 byte - offset to the font face name.
            public uint otmpStyleName;             //----------------------- 4 byte - offset to the font style name.
            public uint otmpFullName;              //----------------------- 4 byte - offset to the full(unique) font name. 
            
        }
        /* otmfsSelection flags
           bit//
            0x01 - if set, font is italic.
            0x02 - if set, font is underscored.
            0x04 - if set, font is striked out.
            0x08 - if set, font is bold.
         */

        /* otmsCharSlopeRise & otmsCharSlopeRun:
           If the slope is vertical, otmsCharSlopeRun = 1 and otmsCharSlopeRise = 0.
         */

        /* otmusMinimumPPEM
          The minimum recommended size in pixels per Em square. 
          This is rounded up ( or ceiling)so that Windows will always use a larger font 
          than recommended when scaling. With this rounding, 
          Windows always uses ElfDesignVector font sizes if the desired font size is larger than the minimum PPEM size.
          Example:
          For Palatino, the minimum recommended PPEM size is 4.7 pixels per Em, which rounds up to 5. 
          This prevents Windows from using its scaling algorithms to scale the outline down past its recommended minimum.
        */

        public struct POINT
        {
            public int X;
            public int Y;
        }
        /* otmptSubscriptSize:
           When used as the font height (in logical units), these fields determine the size of the subscript glyphs with respect to the character size. 

            otmptSubscriptOffset:
           When used as a horizontal offset (in logical units), these fields determine the offset from the character cell origin to the subscript character origin.
         */

        public struct PANOSE
        {
            public byte bFamilyType;
            public byte bSerifStyle;
            public byte bWeight;
            public byte bProportion;
            public byte bContrast;
            public byte bStrokeVariation;
            public byte bArmStyle;
            public byte bLetterform;
            public byte bMidline;
            public byte bXHeight;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TEXTMETRIC
        {
            public int  tmHeight;                // 4 byte - Specifies the height (ascent + descent) of characters. 
            public int  tmAscent;                // 4 byte - Specifies the ascent (units above the baseline) of characters. 
            public int  tmDescent;               // 4 byte - Specifies the descent (units below the baseline) of characters. 
            public int  tmInternalLeading;       // 4 byte - Specifies the amount of leading (space inside the bounds set by the tmHeight member) that the application can designate for marks or accents.
            public int  tmExternalLeading;       // 4 byte - Specifies the amount of extra leading (space outside the bounds set by tmHeight) that the application adds between rows. Since this area is outside the font, it contains no marks and is not altered by text output calls in either OPAQUE or TRANSPARENT mode. The designer intends that no text be underlined in the space created by the external leading. 
            public int  tmAveCharWidth;          // 4 byte - Specifies the average width of characters in the font.
            public int  tmMaxCharWidth;          // 4 byte - Specifies the width of the widest character in the font.
            public int  tmWeight;                // 4 byte - Specifies the weight of the font. 
            public int  tmOverhang;              // 4 byte - Specifies the extra width per string that may be added to some synthesized fonts. When synthesizing some attributes, such as bold or italic, GDI or a device may have to add width to a string on both a per-character and per-string basis. 
            public int  tmDigitizedAspectX;      // 4 byte - Specifies the horizontal aspect of the device for which the font was designed. 
            public int  tmDigitizedAspectY;      // 4 byte - Specifies the vertical aspect of the device for which the font was designed. 
            public char tmFirstChar;             // 2 byte - Specifies the value of the first character defined in the font.
            public char tmLastChar;              // 2 byte - Specifies the value of the last character defined in the font. 
            public char tmDefaultChar;           // 2 byte - Specifies the value of the character to be substituted for characters not in the font.
            public char tmBreakChar;             // 2 byte - Specifies the value of the character that will be used to define word breaks for text justification. 
            public byte tmItalic;                // 1 byte - Specifies an italic font if it is nonzero. 
            public byte tmUnderlined;            // 1 byte - Specifies an underlined font if it is nonzero. 
            public byte tmStruckOut;             // 1 byte - Specifies a strikeout font if it is nonzero. 
            public byte tmPitchAndFamily;        // 1 byte - Specifies information about the pitch, the technology, and the family of a physical font. 
            public byte tmCharSet;               // 1 byte - Specifies the character set of the font. 
        }            
        /*
           tmPitchAndFamily
            The low-order bit of tmPitchAndFamily member can be checked for the value TMPF_FIXED_PITCH to determine if the font is a variable-pitch font. 
            If this bit is set, the font is a variable-pitch font. Note very carefully that those meanings are the opposite of what the constant name implies.
            TMPF_FIXED_PITCH	0x01	If this bit is set the font is a variable pitch font. If this bit is clear the font is a fixed pitch font. Note very carefully that those meanings are the opposite of what the constant name implies.
            TMPF_VECTOR	        0x02	If this bit is set the font is a vector font.
            TMPF_TRUETYPE	    0x04	If this bit is set the font is a TrueType font.
            TMPF_DEVICE	        0x08	If this bit is set the font is a device font. 
        */

        [StructLayout(LayoutKind.Sequential)]
        [Serializable] 
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        #endregion
    }
}
