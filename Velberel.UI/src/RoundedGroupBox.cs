/*
 * A container drawn as a box with rounded corners: a background filled with a gradient from
 * BackgroundColor to BackgroundColorGradient, an optional caption band of CaptionHeight at the top
 * in CaptionBackColor with the Caption text in the control's Font and ForeColor, a border of
 * BorderWidth in BorderColor and, optionally, a drop shadow DropShadowThickness pixels to the lower
 * right. Only the corners named in Corners are rounded, with CornerRadius. It lives in the root
 * namespace so that the program's designers find it without a using.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Velberel
{
    public class RoundedGroupBox : Panel
    {
        #region Enums
        /// <summary>
        /// The direction of the background gradient; the values other than None are those of
        /// LinearGradientMode plus one.
        /// </summary>
        public enum GroupBoxGradientMode
        {
            None = 0,
            Horizontal = 1,
            Vertical = 2,
            ForwardDiagonal = 3,
            BackwardDiagonal = 4
        }

        public enum CaptionAlignmentEnum
        {
            Left,
            Center,
            Right
        }

        [Flags]
        public enum GroupBoxCorners
        {
            None = 0,
            NorthWest = 1,
            NorthEast = 2,
            SouthEast = 4,
            SouthWest = 8,
            North = NorthWest | NorthEast,
            South = SouthEast | SouthWest,
            All = North | South
        }
        #endregion

        private Color backgroundColor = Color.White;
        private Color backgroundColorGradient = Color.White;
        private GroupBoxGradientMode backgroundGradientMode = GroupBoxGradientMode.None;
        private Color borderColor = Color.Black;
        private float borderWidth = 1f;
        private string caption = String.Empty;
        private CaptionAlignmentEnum captionAlignment = CaptionAlignmentEnum.Left;
        private Color captionBackColor = Color.Transparent;
        private int captionHeight = 20;
        private bool captionVisible = true;
        private int cornerRadius = 5;
        private GroupBoxCorners corners = GroupBoxCorners.All;
        private int dropShadowThickness = 3;
        private bool dropShadowVisible = false;

        public RoundedGroupBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        #region Properties
        public Color BackgroundColor { get { return backgroundColor; } set { backgroundColor = value; Invalidate(); } }
        public Color BackgroundColorGradient { get { return backgroundColorGradient; } set { backgroundColorGradient = value; Invalidate(); } }
        public GroupBoxGradientMode BackgroundGradientMode { get { return backgroundGradientMode; } set { backgroundGradientMode = value; Invalidate(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }
        public float BorderWidth { get { return borderWidth; } set { borderWidth = value; Invalidate(); } }
        public string Caption { get { return caption; } set { caption = value; Invalidate(); } }
        public CaptionAlignmentEnum CaptionAlignment { get { return captionAlignment; } set { captionAlignment = value; Invalidate(); } }
        public Color CaptionBackColor { get { return captionBackColor; } set { captionBackColor = value; Invalidate(); } }
        public int CaptionHeight { get { return captionHeight; } set { captionHeight = value; Invalidate(); } }
        public bool CaptionVisible { get { return captionVisible; } set { captionVisible = value; Invalidate(); } }
        public int CornerRadius { get { return cornerRadius; } set { cornerRadius = value; Invalidate(); } }
        public GroupBoxCorners Corners { get { return corners; } set { corners = value; Invalidate(); } }
        public int DropShadowThickness { get { return dropShadowThickness; } set { dropShadowThickness = value; Invalidate(); } }
        public bool DropShadowVisible { get { return dropShadowVisible; } set { dropShadowVisible = value; Invalidate(); } }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            int shadow = dropShadowVisible ? dropShadowThickness : 0;
            int inset = (int)Math.Ceiling(borderWidth / 2f);
            Rectangle box = new Rectangle(inset, inset, Width - 2 * inset - shadow - 1, Height - 2 * inset - shadow - 1);
            if (box.Width <= 0 || box.Height <= 0)
                return;

            if (shadow > 0)
            {
                using (GraphicsPath shadowPath = RoundedPath(new Rectangle(box.X + shadow, box.Y + shadow, box.Width, box.Height)))
                using (Brush shadowBrush = new SolidBrush(Color.FromArgb(80, Color.Black)))
                {
                    g.FillPath(shadowBrush, shadowPath);
                }
            }

            using (GraphicsPath path = RoundedPath(box))
            {
                using (Brush background = backgroundGradientMode == GroupBoxGradientMode.None
                    ? (Brush)new SolidBrush(backgroundColor)
                    : new LinearGradientBrush(box, backgroundColor, backgroundColorGradient, (LinearGradientMode)(backgroundGradientMode - 1)))
                {
                    g.FillPath(background, path);
                }

                if (captionVisible)
                {
                    Rectangle band = new Rectangle(box.X, box.Y, box.Width, Math.Min(captionHeight, box.Height));
                    Region clip = g.Clip;
                    g.SetClip(path, CombineMode.Intersect);
                    using (Brush captionBrush = new SolidBrush(captionBackColor))
                    {
                        g.FillRectangle(captionBrush, band);
                    }
                    g.Clip = clip;

                    StringFormat format = new StringFormat();
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = captionAlignment == CaptionAlignmentEnum.Center ? StringAlignment.Center
                        : captionAlignment == CaptionAlignmentEnum.Right ? StringAlignment.Far : StringAlignment.Near;
                    band.Inflate(-Math.Max(cornerRadius, inset + 2), 0);
                    using (Brush textBrush = new SolidBrush(ForeColor))
                    {
                        g.DrawString(caption, Font, textBrush, band, format);
                    }
                }

                if (borderWidth > 0f)
                {
                    using (Pen pen = new Pen(borderColor, borderWidth))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        /// <summary>
        /// The outline of the box, with an arc at each corner named in Corners and a square corner
        /// elsewhere.
        /// </summary>
        private GraphicsPath RoundedPath(Rectangle r)
        {
            int d = Math.Min(2 * cornerRadius, Math.Min(r.Width, r.Height));
            GraphicsPath path = new GraphicsPath();
            AddCorner(path, GroupBoxCorners.NorthWest, new Rectangle(r.X, r.Y, d, d), 180, new Point(r.X, r.Y));
            AddCorner(path, GroupBoxCorners.NorthEast, new Rectangle(r.Right - d, r.Y, d, d), 270, new Point(r.Right, r.Y));
            AddCorner(path, GroupBoxCorners.SouthEast, new Rectangle(r.Right - d, r.Bottom - d, d, d), 0, new Point(r.Right, r.Bottom));
            AddCorner(path, GroupBoxCorners.SouthWest, new Rectangle(r.X, r.Bottom - d, d, d), 90, new Point(r.X, r.Bottom));
            path.CloseFigure();
            return path;
        }

        private void AddCorner(GraphicsPath path, GroupBoxCorners corner, Rectangle arc, float startAngle, Point square)
        {
            if ((corners & corner) != 0 && arc.Width > 0)
                path.AddArc(arc, startAngle, 90);
            else
                path.AddLine(square, square);
        }
    }
}
