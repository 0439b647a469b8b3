/*
 * Draws a panel entirely in OnPaint as four layers, each painted over the one before: a solid or
 * two-color gradient background, an optional border, an optional horizontal progress bar, and the
 * text with an optional one-pixel shadow. Every appearance property stores its value in a field
 * and calls Invalidate, and OnPaint rebuilds all layers from the current fields and size, caching
 * nothing between paints. The constructor turns on double-buffered user painting and replaces
 * several field initializers with its own defaults.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace solmeLio
{
    public class arPanel : Panel
    {
        /// <summary>
        /// Several of these initializers are overwritten in the constructor, for example the second
        /// background color and the border size, so the constructor values are what a new instance
        /// shows.
        /// </summary>
        LinearGradientMode _gm = LinearGradientMode.Vertical;
        Color _backcolor2 = Color.Transparent;
        Color shadowcolor = Color.Black;
        Color _bordercolor = Color.DimGray;
        Color _ProgressColor1 = Color.LightSkyBlue;
        Color _ProgressColor2 = Color.DeepSkyBlue;
        /// <summary>
        /// Insets the progress bar rectangle from the control's outer edges, one value per side.
        /// </summary>
        Padding _progressPadding = new Padding();
        bool _gradientrepeatbg = true;
        bool _textshadow = false;
        bool _showborder = true;
        /// <summary>
        /// Per-side border widths; when all four sides are equal the border is drawn as one
        /// rectangle, otherwise each nonzero side is drawn as its own line.
        /// </summary>
        Padding _borderSize = new Padding(0);
        ContentAlignment _textalign = ContentAlignment.MiddleRight; 
        bool _UseProgressBar = false;
        /// <summary>
        /// The bar fill fraction is (Value - Min) / (Max - Min), computed at paint time; the
        /// setters accept any value without clamping.
        /// </summary>
        float _ProgressMin = 0.0f;
        float _ProgressMax = 100.0f;
        float _ProgressValue = 0.0f;

        public LinearGradientMode GradientMode
        {
            get { return _gm; }
            set { _gm = value; this.Invalidate(); }
        }

        /// <summary>
        /// Only matters for Horizontal and Vertical modes; the diagonal modes always paint one
        /// gradient across the whole client area.
        /// </summary>
        public bool GradientRepeatBG
        {
            get { return _gradientrepeatbg; }
            set { _gradientrepeatbg = value; this.Invalidate(); }
        }

        /// <summary>
        /// Transparent, or any color whose Name is "0", makes OnPaint fill the background with
        /// plain BackColor instead of a gradient.
        /// </summary>
        public Color BackColor2
        {
            get { return _backcolor2; }
            set { _backcolor2 = value; this.Invalidate(); }
        }

        public Color ShadowColor
        {
            get { return shadowcolor; }
            set { shadowcolor = value; this.Invalidate(); }
        }

        public Color ProgressColor1
        {
            get { return _ProgressColor1; }
            set { _ProgressColor1 = value; this.Invalidate(); }
        }

        public Color ProgressColor2
        {
            get { return _ProgressColor2; }
            set { _ProgressColor2 = value; this.Invalidate(); }
        }

        public bool TextShadow
        {
            get { return _textshadow; }
            set { _textshadow = value; this.Invalidate(); }
        }

        public bool ShowBorder
        {
            get { return _showborder; }
            set { _showborder = value; this.Invalidate(); }
        }

        public Color BorderColor
        {
            get { return _bordercolor; }
            set { _bordercolor = value; this.Invalidate(); }
        }

        public bool UseProgressBar
        {
            get { return _UseProgressBar; }
            set { _UseProgressBar = value; this.Invalidate(); }
        }

        public float ProgressMin
        {
            get { return _ProgressMin; }
            set { _ProgressMin = value; this.Invalidate(); }
        }

        public float ProgressMax
        {
            get { return _ProgressMax; }
            set { _ProgressMax = value; this.Invalidate(); }
        }

        public float ProgressValue
        {
            get { return _ProgressValue; }
            set { _ProgressValue = value; this.Invalidate(); }
        }

        public Padding BorderSize
        {
            get { return _borderSize; }
            set { _borderSize = value; this.Invalidate(); }
        }

        public ContentAlignment TextAlign
        {
            get { return _textalign; }
            set { _textalign = value; this.Invalidate(); }
        }

        /// <summary>
        /// Browsable(true) keeps Text visible in the designer's property grid; the setter
        /// invalidates because OnPaint draws the text itself.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; this.Invalidate(); }
        }

        /// <summary>
        /// Repaints after a size change, since the gradient halves, border, bar and text positions
        /// all depend on the current size.
        /// </summary>
        private void arLabel_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        public Padding ProgressPadding
        {
            get { return _progressPadding; }
            set { _progressPadding = value; this.Invalidate(); }
        }

        /// <summary>
        /// Hides the base Padding with a private property whose setter also invalidates; inside
        /// this class Padding refers to this one, which OnPaint uses to offset the text.
        /// </summary>
        new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; this.Invalidate(); }
        }


        public arPanel()
            : base()
        {
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint sends all drawing, background included, through
            // OnPaint, and OptimizedDoubleBuffer composes the layered fills off screen before
            // showing them; SupportsTransparentBackColor allows a transparent BackColor.
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.ResizeRedraw, true);
            MouseDown += new MouseEventHandler(arButton_MouseDown);
            MouseUp += new MouseEventHandler(arButton_MouseUp);
            MouseEnter += new EventHandler(arButton_MouseEnter);
            MouseLeave += new EventHandler(arButton_MouseLeave);
            Resize += new EventHandler(arLabel_Resize);
            Size = new Size(300, 120);
            //---------------
            BackColor = Color.Black;
            // These assign fields directly and skip the setters' Invalidate, since the control has
            // not been painted yet.
            _backcolor2 = Color.FromArgb(32, 32, 32);
            GradientRepeatBG = true;
            shadowcolor = Color.Black;
            _bordercolor = Color.DimGray;
            _ProgressColor1 = Color.LightSkyBlue;
            _ProgressColor2 = Color.DeepSkyBlue;
            ForeColor = Color.Khaki;
            _gm = LinearGradientMode.Vertical;
            _borderSize = new Padding(1, 1, 1, 1);
            Font = new System.Drawing.Font("Consolas", 10f, System.Drawing.FontStyle.Italic);
            Padding = new Padding(0, 0, 0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Anti-aliasing and high-quality compositing apply to every fill, line and string
            // drawn below.
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            //---------------
            if (BackColor2 != Color.Transparent && BackColor2.Name != "0")
            {
                // Mirrored gradient: the area is split into two halves, the first blending
                // BackColor into BackColor2 and the second blending BackColor2 back into
                // BackColor, so BackColor2 meets at the center and BackColor sits at both outer
                // edges.
                if (GradientRepeatBG && (GradientMode == LinearGradientMode.Horizontal || GradientMode == LinearGradientMode.Vertical))
                {
                    Rectangle r1, r2;
                    Point p1, p2;
                    if (GradientMode == LinearGradientMode.Horizontal)
                    {
                        // Integer halving gives any odd pixel to the second half; for a width of
                        // 301, r1 spans 0 to 150 and r2 spans 150 to 301 with width 151.
                        r1 = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width / 2, ClientRectangle.Height);
                        r2 = new Rectangle(r1.Right, ClientRectangle.Top, ClientRectangle.Width - r1.Width, ClientRectangle.Height);
                        p1 = new Point(r1.Right, r1.Top);
                        p2 = new Point(r1.Right, r1.Bottom);
                    }
                    else
                    {
                        r1 = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, ClientRectangle.Height / 2);
                        r2 = new Rectangle(ClientRectangle.Left, r1.Bottom, ClientRectangle.Width, ClientRectangle.Height - r1.Height);
                        p1 = new Point(r1.Left, r1.Bottom);
                        p2 = new Point(r1.Right, r1.Bottom);
                    }
                    // LinearGradientBrush rejects a rectangle with zero width or height, so an
                    // empty half, as at a size of 1 pixel, is skipped.
                    if (r1.Width > 0 && r1.Height > 0)
                        using (LinearGradientBrush brush = new LinearGradientBrush(r1, BackColor, BackColor2, GradientMode))
                        {
                            e.Graphics.FillRectangle(brush, r1);
                        }
                    if (r2.Width > 0 && r2.Height > 0)
                        using (LinearGradientBrush brush = new LinearGradientBrush(r2, BackColor2, BackColor, GradientMode))
                        {
                            e.Graphics.FillRectangle(brush, r2);
                        }
                    // A one-pixel line in BackColor2 is drawn along the join of the two halves, so
                    // the seam row or column is exactly that color.
                    using (Pen pen = new Pen(BackColor2))
                        e.Graphics.DrawLine(pen, p1, p2);
                }
                else
                {
                    // Without a second half, a 1-pixel-wide or 1-pixel-high client area gets no
                    // background fill at all.
                    if (ClientRectangle.Width > 1 && ClientRectangle.Height > 1)
                        using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, BackColor, BackColor2, GradientMode))
                        {
                            e.Graphics.FillRectangle(brush, ClientRectangle);
                        }
                }
            }
            else
            {
                // Solid fill used when BackColor2 is Transparent or has the Name "0".
                using (SolidBrush brush = new SolidBrush(BackColor))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
            //---------------
            if (BorderColor != Color.Transparent && BorderColor.Name != "0" && ShowBorder == true)
            {
                // Padding.All returns -1 when the four sides differ, so only uniform widths take
                // the rectangle path; all four at zero give 0 and fall to the per-side branch,
                // which then draws nothing.
                if (BorderSize.All > 0)
                {
                    // The outline runs along the outermost pixels, and a pen wider than one pixel
                    // is centered on it, so part of its width falls outside the client area and is
                    // clipped.
                    using (Pen pen = new Pen(BorderColor, BorderSize.All))
                        e.Graphics.DrawRectangle(pen, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
                else
                {
                    // Each side is a separate line with its own width, drawn along the
                    // corresponding outer edge.
                    if (BorderSize.Left > 0)
                        using (Pen pen = new Pen(BorderColor, BorderSize.Left))
                            e.Graphics.DrawLine(pen, 0, 0, 0, ClientRectangle.Height - 1);
                    if (BorderSize.Right > 0)
                        using (Pen pen = new Pen(BorderColor, BorderSize.Right))
                            e.Graphics.DrawLine(pen, ClientRectangle.Width - 1, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                    if (BorderSize.Top > 0)
                        using (Pen pen = new Pen(BorderColor, BorderSize.Top))
                            e.Graphics.DrawLine(pen, 0, 0, ClientRectangle.Width - 1, 0);
                    if (BorderSize.Bottom > 0)
                        using (Pen pen = new Pen(BorderColor, BorderSize.Bottom))
                            e.Graphics.DrawLine(pen, 0, ClientRectangle.Height - 1, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
            }
            //---------------
            if (UseProgressBar == true)
            {
                // Uses the control's full Width and Height minus ProgressPadding, so the bar sits
                // inside any border drawn above only if the padding leaves room for it.
                Rectangle rectPB = new Rectangle(ProgressPadding.Left, ProgressPadding.Top, Width - ProgressPadding.Left - ProgressPadding.Right, Height - ProgressPadding.Top - ProgressPadding.Bottom);
                // For Min 0, Max 100, Value 25 and a 200-pixel rectangle, the fraction is 0.25 and
                // the fill is 50 pixels wide. Values above Max are capped to the full width by
                // Math.Min; values below Min give a negative width and no fill. With Max equal to
                // Min the float division gives infinity, drawn full width, or NaN or negative
                // infinity, drawn empty.
                float barvalue = (ProgressValue - ProgressMin) / (ProgressMax - ProgressMin);
                float barwidth = Math.Min(rectPB.Width * barvalue, rectPB.Width);
                if (barwidth > 0)
                {
                    RectangleF pbRect = new RectangleF(rectPB.Left, rectPB.Top, barwidth, rectPB.Height);

                    using (LinearGradientBrush brush = new LinearGradientBrush(pbRect, ProgressColor1, ProgressColor2, LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(brush, pbRect);
                    }
                }
                // The black outline is drawn after the fill so it stays visible over the colored
                // part and also marks an empty bar.
                e.Graphics.DrawRectangle(Pens.Black, rectPB);
            }
            //---------------
            if (!string.IsNullOrEmpty(Text))
            {
                float lx = 0; float ly = 0;
                // The measured string size drives every alignment below; for long text the
                // computed origin can be negative and the text is clipped.
                SizeF sz = e.Graphics.MeasureString(Text, Font);
                //------
                if (TextAlign == ContentAlignment.MiddleCenter)
                {
                    // Only MiddleCenter shifts the text by both padding pairs: with Width 300,
                    // text width 100 and Padding.Left 10, lx is (300 - 100) / 2 + 10 = 110.
                    lx = (Width - sz.Width) / 2 + Padding.Left - Padding.Right; ly = (Height - sz.Height) / 2 + Padding.Top - Padding.Bottom;
                }
                else if (TextAlign == ContentAlignment.MiddleLeft)
                {
                    // The Middle and Center cases center on the full Width or Height and ignore
                    // Padding on that axis; only the edge the text is aligned to uses its padding.
                    lx = Padding.Left; ly = (Height - sz.Height) / 2;
                }
                else if (TextAlign == ContentAlignment.MiddleRight)
                {
                    lx = Width - sz.Width - Padding.Right; ly =(Height - sz.Height) / 2;
                }
                //------
                else if (TextAlign == ContentAlignment.BottomLeft)
                {
                    lx = Padding.Left; ly = Height - sz.Height - Padding.Bottom;
                }
                else if (TextAlign == ContentAlignment.BottomRight)
                {
                    lx = Width - sz.Width - Padding.Right; ly = Height - sz.Height - Padding.Bottom;
                }
                else if (TextAlign == ContentAlignment.BottomCenter)
                {
                    lx = (Width - sz.Width) / 2; ly = Height - sz.Height - Padding.Bottom;
                }
                //------
                else if (TextAlign == ContentAlignment.TopLeft)
                {
                    lx = Padding.Left; ly = Padding.Top;
                }
                else if (TextAlign == ContentAlignment.TopRight)
                {
                    lx = Width - sz.Width - Padding.Right; ly = Padding.Top;
                }
                else if (TextAlign == ContentAlignment.TopCenter)
                {
                    lx = (Width - sz.Width) / 2; ly = Padding.Top;
                }
                //------
                if (TextShadow == true && Enabled == true)
                    using (SolidBrush brush = new SolidBrush(ShadowColor))
                        e.Graphics.DrawString(Text, Font, brush, new System.Drawing.PointF(lx + 1, ly + 1));
                // Drawn after the shadow so the text covers it; the shadow, offset one pixel right
                // and down in ShadowColor, is skipped while the control is disabled.
                using (SolidBrush brush = new SolidBrush(ForeColor))
                    e.Graphics.DrawString(Text, Font, brush, new System.Drawing.PointF(lx, ly));
            }
            //---------------
        }

        private void arButton_MouseLeave(object sender, EventArgs e)
        {
        }

        private void arButton_MouseEnter(object sender, EventArgs e)
        {
        }

        private void arButton_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void arButton_MouseDown(object sender, MouseEventArgs e)
        {
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container when one was created, then lets the base Panel release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
