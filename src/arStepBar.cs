/*
 * A Windows Forms control that paints a row of equal-width step boxes, each with its own colors,
 * title, font and border, over a background that is a plain color, a gradient, a mirrored gradient
 * or a progress bar. All drawing happens in OnPaint. Property setters store a value and mostly
 * call Invalidate, so the next paint shows the change. The mouse handlers set the hover and
 * pressed flags that OnPaint reads to pick the background, border and text colors. GetTextPosition
 * turns a measured string, a ContentAlignment and the control's Padding into a top-left point. It
 * places the corner sign first and then the text, in the area left over beside the sign.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using static solmeLio.StepBar;

namespace solmeLio
{
    public class arStepBar: Control
    {
        #region private field
        /// <summary>
        /// Set by the MouseDown and MouseUp handlers. While true, OnPaint draws Text in
        /// MouseDownColor instead of ForeColor.
        /// </summary>
        private bool isMouseDown = false;
        /// <summary>
        /// Set on MouseEnter and cleared on MouseLeave. OnPaint uses it to pick BorderColorOver
        /// and, when the cursor is Hand, MouseOverColor for the background.
        /// </summary>
        private bool isMouseOver = false;
        /// <summary>
        /// Only matters when GradientMode is Horizontal or Vertical and no progress bar is shown.
        /// </summary>
        private bool _gradientrepeatbg = true;
        private ContentAlignment _signposition = ContentAlignment.BottomRight;
        /// <summary>
        /// An empty sign is not drawn and leaves the whole client area for Text.
        /// </summary>
        private string _sign = string.Empty;
        private Font _signfont = new Font("Consolas", 7f, FontStyle.Italic);
        private Color _signcolor = Color.Yellow;
        private LinearGradientMode _gm = LinearGradientMode.Vertical;
        private Color _backcolor2 = Color.Transparent;
        private Color _shadowcolor = Color.Black;
        private Color _bordercolor = Color.DimGray;
        private Color _bordercolor_mover = Color.FromArgb(32,32,32);
        private bool _textshadow = false;
        private Padding _borderSize = new Padding(0);
        private ContentAlignment _textalign = ContentAlignment.MiddleCenter;
        private bool _UseProgressBar = false;
        private float _ProgressMin = 0f;
        private float _ProgressMax = 100f;
        private float _ProgressValue = 0f;
        private Color _ProgressColor1 = Color.LightSkyBlue;
        private Color _ProgressColor2 = Color.DeepSkyBlue;
        private bool _isbutton = false;
        private Padding _backgroundimagepadding = new Padding(0, 0, 0, 0);
        private delegate void TextHandler(string m);
        /// <summary>
        /// OnPaint reads this array on every paint. The setter does not call Invalidate, so new
        /// steps or edited elements appear on the next repaint from any other cause.
        /// </summary>
        private solmeLio.StepBar.StepDef[] _steps;
        private Color _mousedowncolor;
        private Color _mouseovercolor;
        #endregion
        /// <summary>
        /// One box per element, laid out left to right in array order. A null or empty array draws
        /// no boxes and makes Text return its fixed hint string.
        /// </summary>
        public solmeLio.StepBar.StepDef[] Steps { get { return _steps; } set { _steps = value; } }
        public Font SignFont { get { return _signfont; } set { _signfont = value; this.Invalidate(); } }
        public Color SignColor { get { return _signcolor; } set { _signcolor = value; this.Invalidate(); } }
        public string Sign { get { return _sign; } set { _sign = value; this.Invalidate() ; } }
        public ContentAlignment SignAlign { get { return _signposition; } set { _signposition = value; this.Invalidate(); } }
       
        /// <summary>
        /// When true, the background is split into two mirrored gradient halves instead of one
        /// gradient across the control.
        /// </summary>
        public bool GradientRepeatBG { get { return _gradientrepeatbg; }  set { _gradientrepeatbg = value; Invalidate(); } }

        /// <summary>
        /// Initializes a new instance of the <see cref="arStepBar" /> class.
        /// </summary>
        public arStepBar()
        {
            // Runs first so the components container exists before anything else in the
            // constructor.
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint makes OnPaint responsible for every pixel.
            // Double buffering keeps the layered fills from flickering, and ResizeRedraw repaints
            // after every size change.
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            MouseDown += new MouseEventHandler(arButton_MouseDown);
            MouseUp += new MouseEventHandler(arButton_MouseUp);
            MouseEnter += new EventHandler(arButton_MouseEnter);
            MouseLeave += new EventHandler(arButton_MouseLeave);
            // Also invalidates on resize, on top of ResizeRedraw, so that step widths are
            // recomputed from the new Width.
            this.Resize += new EventHandler(arLabel_Resize); 
            // Assigned on the base property, so the override's Invalidate is skipped while
            // constructing.
            base.BackColor = Color.FromArgb(32, 32, 32);
            _backcolor2 = Color.FromArgb(18, 18, 18);
            // The normal and hover border colors start equal, so hovering shows no border change
            // until BorderColorOver is set.
            _bordercolor = Color.Red;
            _bordercolor_mover = Color.Red;
            _mousedowncolor = Color.Yellow;
            _mouseovercolor = Color.FromArgb(64,64,64);
            ForeColor = Color.White;
            _shadowcolor = Color.WhiteSmoke;
            _textshadow = false;
            // With unequal sides, Padding.All is -1, so OnPaint takes its per-side branch and
            // draws only a 4-pixel bottom line.
            _borderSize = new Padding(0,0,0,4);
            Text = string.Empty;
            Font = new Font("맑은 고딕",10f);
            // Goes through the property so the cursor is set to Arrow. OnPaint's hover background
            // depends on that cursor.
            isButton = false;
            this.Size = new Size(150, 50);
            GradientRepeatBG = false;
        }

        #region [Properties]

        /// <summary>
        /// Only Left and Top are used, as the offset where BackgroundImage is drawn at its own
        /// size. Right and Bottom are ignored.
        /// </summary>
        public Padding BackgroundImagePadding { get { return _backgroundimagepadding; } set { _backgroundimagepadding = value; this.Invalidate(); } }
        /// <summary>
        /// Mouse Down Color.
        /// </summary>
        public Color MouseDownColor { get { return _mousedowncolor; } set { _mousedowncolor = value; this.Invalidate(); } }
        /// <summary>
        /// Mouse Over Color.
        /// </summary>
        public Color MouseOverColor { get { return _mouseovercolor; } set { _mouseovercolor = value; this.Invalidate(); } }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is button.
        /// </summary>
        /// <value><c>true</c> if this instance is button; otherwise, <c>false</c>.</value>
        public bool isButton
        {
            get { return _isbutton; }
            // The cursor set here also switches the hover background. OnPaint applies
            // MouseOverColor only while Cursor is Hand.
            set { _isbutton = value; if (_isbutton) { Cursor = Cursors.Hand; } else {  Cursor = Cursors.Arrow; } this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the linear gradient mode.
        /// </summary>
        /// <value>The linear gradient mode.</value>
        public LinearGradientMode GradientMode
        {
            get { return _gm; }
            // Applies to the control background only. Step boxes and the progress bar always use a
            // vertical gradient.
            set { _gm = value; this.Invalidate(); }
        }
        /// <summary>
        /// Gets or sets the color of the back.
        /// </summary>
        /// <value>The color of the back 2.</value>
        public Color BackColor2
        {
            // End color of the background gradient. Color.Transparent, or a color whose Name is
            // "0" (ARGB zero), turns the background into a solid BackColor fill.
            get { return _backcolor2; }
            set { _backcolor2 = value; this.Invalidate(); }
        }
        /// <summary>
        /// Gets or sets the color of the back.
        /// </summary>
        /// <value>The color of the back.</value>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the color of the shadow.
        /// </summary>
        /// <value>The color of the shadow.</value>
        public Color ShadowColor
        {
            get { return _shadowcolor; }
            set { _shadowcolor = value; this.Invalidate(); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [text shadow].
        /// </summary>
        /// <value><c>true</c> if [text shadow]; otherwise, <c>false</c>.</value>
        public bool TextShadow
        {
            get { return _textshadow; }
            set { _textshadow = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>The color of the border.</value>
        public Color BorderColor
        {
            get { return _bordercolor; }
            set { _bordercolor = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the color of the border-over.
        /// </summary>
        /// <value>The color of the border-over.</value>
        public Color BorderColorOver
        {
            get { return _bordercolor_mover; }
            // Used while the mouse is over the control, whether or not isButton is set.
            set { _bordercolor_mover = value; this.Invalidate(); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [use progress bar].
        /// </summary>
        /// <value><c>true</c> if [use progress bar]; otherwise, <c>false</c>.</value>
        public bool UseProgressBar
        {
            get { return _UseProgressBar; }
            // When true, the progress fill replaces the whole background step. BackColor,
            // BackColor2 and the gradient settings are then not painted.
            set { _UseProgressBar = value; this.Invalidate(); }
        }
        /// <summary>
        /// Gets or sets the progress Min.
        /// </summary>
        /// <value>ProgressBar Min Value</value>
        public float ProgressMin
        {
            get { return _ProgressMin; }
            // Min and Max set the range that ProgressValue is mapped onto. OnPaint divides by Max
            // - Min, so equal values give an infinite or NaN ratio rather than an exception.
            set { _ProgressMin = value; this.Invalidate(); }
        }
        /// <summary>
        /// Gets or sets the progress Max.
        /// </summary>
        /// <value>ProgressBar Max Value</value>
        public float ProgressMax
        {
            get { return _ProgressMax; }
            set { _ProgressMax = value; Invalidate(); }
        }
        /// <summary>
        /// Gets or sets the progress value.
        /// </summary>
        /// <value>ProgressBar Value</value>
        public float ProgressValue
        {
            get { return _ProgressValue; }
            // Not clamped to Min..Max. A value above Max gives a bar wider than the control, which
            // the paint area clips.
            set { _ProgressValue = value; Invalidate(); }
        }
        /// <summary>
        /// Gets or sets the color of the progress.
        /// </summary>
        /// <value>The color of the progress.</value>
        public Color ProgressColor1
        {
            get { return _ProgressColor1; }
            set { _ProgressColor1 = value; Invalidate(); }
        }
        /// <summary>
        /// Gets or sets the color of the progress.
        /// </summary>
        /// <value>The color of the progress.</value>
        public Color ProgressColor2
        {
            get { return _ProgressColor2; }
            set { _ProgressColor2 = value; Invalidate(); }
        }
        /// <summary>
        /// Gets or sets the size of the border.
        /// </summary>
        /// <value>The size of the border.</value>
        public Padding BorderSize
        {
            get { return _borderSize; }
            // Padding.All is used when all four sides are equal and gives one rectangle outline.
            // Otherwise each nonzero side is drawn as its own line.
            set { _borderSize = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the text align.
        /// </summary>
        /// <value>The text align.</value>
        public ContentAlignment TextAlign
        {
            get { return _textalign; }
            // Positions Text within the area not taken by the sign, through GetTextPosition.
            set { _textalign = value; this.Invalidate(); }
        }

        /// <summary>
        /// Sets the base text directly and repaints. The public Text setter does not repaint.
        /// </summary>
        private void SetText(string value)
        {
            base.Text = value;
            this.Invalidate();
        }
        /// <summary>
        /// Hidden from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public override string Text { get {
                // Returns a fixed hint string whenever no steps are defined. OnPaint therefore
                // draws that hint instead of base.Text.
                if (Steps == null || Steps.Any() == false) return "스텝이 정의되지 않았습니다. Steps 속성을 할당하세요.";
                return base.Text; } set { base.Text = value; } }
        #endregion
        #region [Public Methods]

        /// <summary>
        /// Raises Click through InvokeOnClick whether or not isButton is set.
        /// </summary>
        public void PerformClick()
        {
            base.InvokeOnClick(this, new EventArgs());
        }

        #endregion

        // Resize 이벤트 
        private void arLabel_Resize(object sender, EventArgs e) { this.Invalidate(); }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        /// <value>The padding.</value>
        private Padding Padding { get { return base.Padding; } set { base.Padding = value; this.Invalidate(); } }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.Paint" /> event.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Anti-aliasing and high-quality settings apply to every fill, line and string drawn
            // below.
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Color bordercolorvar;
            Rectangle displaySignRect;

            // 프로그래스바
            if (UseProgressBar)
            {
                // Ratio 계산
                float ratio = (ProgressValue - ProgressMin) / (ProgressMax - ProgressMin);

                // ProgressBar Width
                float progresswidth = Width * ratio;

                // Zero or negative ratios draw nothing, leaving the background unpainted by this
                // method.
                if (progresswidth > 0)
                {
                    // ProgressBar 그리기
                    RectangleF rProgress = new RectangleF(2, 2, progresswidth - 4, Height - 4);
                    using (LinearGradientBrush brProgress = new LinearGradientBrush(rProgress, ProgressColor1, ProgressColor2, LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(brProgress, rProgress);
                    }


                }
            }
            else
            { // 프로그래스바 사용않함.
                Color backcolorvar = BackColor2;
                // The hover color takes effect only when the cursor is Hand, which isButton and
                // the mouse handlers arrange.
                if (Cursor == Cursors.Hand)
                {
                    if (isMouseOver) backcolorvar = MouseOverColor;
                }

                // BackColor2 가 Transparent 가 아니면 GradientColor로 BackColor 그림.
                if (backcolorvar != Color.Transparent && backcolorvar.Name != "0")
                {
                    // Mirrored mode. The first half blends BackColor to BackColor2 and the second
                    // half blends back, so BackColor2 sits at the center. This path always uses
                    // BackColor2, so MouseOverColor has no effect here.
                    if (GradientRepeatBG == true && (GradientMode == LinearGradientMode.Horizontal ||
                        GradientMode == LinearGradientMode.Vertical))
                    {
                        Rectangle rclient;
                        Rectangle rclient2;
                        Point backrectpoint, backrectpoint2;

                        if (GradientMode == LinearGradientMode.Horizontal)
                        {
                            // Horizontal split, for example with Width 151: rclient has width 75,
                            // and rclient2 starts at x 75 with width 76, so the odd pixel goes to
                            // the right half.
                            rclient = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width / 2, ClientRectangle.Height);
                            rclient2 = new Rectangle(rclient.Right, ClientRectangle.Top, ClientRectangle.Width - rclient.Width, ClientRectangle.Height);
                            backrectpoint = new Point(rclient.Right, rclient.Top);
                            backrectpoint2 = new Point(rclient.Right, rclient.Bottom);
                        }
                        else
                        {
                            // Vertical split, for example with Height 50: two bands of height 25
                            // each, meeting at y 25.
                            rclient = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, ClientRectangle.Height / 2);
                            rclient2 = new Rectangle(ClientRectangle.Left, rclient.Bottom, ClientRectangle.Width, ClientRectangle.Height - rclient.Height);
                            backrectpoint = new Point(rclient.Left, rclient.Bottom);
                            backrectpoint2 = new Point(rclient.Right, rclient.Bottom);
                        }

                        // A half with no width or height, as at a size of 1 pixel, is skipped,
                        // because LinearGradientBrush rejects an empty rectangle.
                        if (rclient.Width > 0 && rclient.Height > 0)
                            using (LinearGradientBrush brback = new LinearGradientBrush(rclient, BackColor, BackColor2, GradientMode))
                            {
                                e.Graphics.FillRectangle(brback, rclient);
                            }

                        if (rclient2.Width > 0 && rclient2.Height > 0)
                            using (LinearGradientBrush brback = new LinearGradientBrush(rclient2, BackColor2, BackColor, GradientMode))
                            {
                                e.Graphics.FillRectangle(brback, rclient2);
                            }

                        // Draws a line in BackColor2 along the seam between the halves, vertical
                        // for Horizontal mode and horizontal for Vertical mode, so the center
                        // color shows as an unbroken line.
                        using (Pen pen = new Pen(BackColor2))
                            e.Graphics.DrawLine(pen, backrectpoint, backrectpoint2);
                    }
                    else
                    {
                        // A single gradient over the whole control. It is also used for the
                        // diagonal modes even when GradientRepeatBG is true. Here the end color is
                        // backcolorvar, so the hover color applies.
                        using (LinearGradientBrush brback = new LinearGradientBrush(DisplayRectangle, BackColor, backcolorvar, GradientMode))
                        {
                            e.Graphics.FillRectangle(brback, DisplayRectangle);
                        }
                    }
                }
                else
                {
                    using (SolidBrush back = new SolidBrush(BackColor))
                    {
                        e.Graphics.FillRectangle(back, DisplayRectangle);
                    }
                }                
            }


            // Drawn after the background and before the steps, so step boxes cover the image where
            // they overlap.
            if (BackgroundImage != null)
                e.Graphics.DrawImage(BackgroundImage, BackgroundImagePadding.Left, BackgroundImagePadding.Top);

            // Chosen here but only used after the steps are drawn, so the border sits on top of
            // the boxes.
            bordercolorvar = BorderColor;
            if (isMouseOver) bordercolorvar = BorderColorOver;
            

            if(Steps != null && Steps.Any())
            {
                // Every step gets the same share of Width. For example, Width 150 with 3 steps
                // gives 50 each.
                float kanwidth = Width * 1f / (Steps.Length * 1f);

                for(int i = 0; i < Steps.Length;i++)
                {
                    StepDef step = Steps[i];
                    // Box i starts at i * kanwidth. With the example above, box 1 starts at x 50,
                    // and the 1-pixel inset below makes fr x 51, width 48 and height kh - 2.
                    float kx = DisplayRectangle.X + (i * kanwidth);
                    int ky = DisplayRectangle.Y;
                    int kh = DisplayRectangle.Height;

                    RectangleF fr = new RectangleF(kx + 1, ky + 1, kanwidth - 2, kh - 2);
                    Color bc, cc;
                    // Only the ActiveColor state uses the active colors. DeActive and any other
                    // value fall back to the deactive pair.
                    if (step.ActiveState == eActiveState.ActiveColor)
                    {
                        bc = step.ActiveColor;
                        cc = step.ActiveColor2;

                    }
                    else if(step.ActiveState == eActiveState.DeActive)
                    {
                        bc = step.DeActiveColor;
                        cc = step.DeActiveColor2;
                    }
                    else
                    {
                        bc = step.DeActiveColor;
                        cc = step.DeActiveColor2;
                    }


                    // A transparent second color means a solid box in the first color.
                    if (cc == Color.Transparent)
                    {
                        using (SolidBrush brush = new SolidBrush(bc))
                            e.Graphics.FillRectangle(brush, fr);
                    }
                    else
                    {
                        // Both brushes span the whole box, but each fills only one half. The top
                        // half blends from bc toward the midpoint and the bottom half back to bc,
                        // so cc itself is never fully reached. Example: box height 48 gives fr1 =
                        // 24 and fr2 = 48 - 24 = 24, down to the bottom of the box.
                        RectangleF fr1 = new RectangleF(fr.X, fr.Y, fr.Width, fr.Height / 2);
                        // fr2 takes the remainder of the height, so an odd height loses no row
                        // between the halves.
                        RectangleF fr2 = new RectangleF(fr.X, fr1.Bottom, fr.Width, fr.Height - fr1.Height);
                        using (LinearGradientBrush brlg = new LinearGradientBrush(fr, bc, cc, LinearGradientMode.Vertical))
                        {
                            e.Graphics.FillRectangle(brlg, fr1);
                        }
                        using (LinearGradientBrush brlg = new LinearGradientBrush(fr, cc, bc, LinearGradientMode.Vertical))
                        {
                            e.Graphics.FillRectangle(brlg, fr2);
                        }
                    }

                    // A step without its own font uses the control's Font.
                    Font sf = step.Font;
                    if (sf == null) sf = this.Font;
                    // Titles always use ForeColor, centered in the box. MouseDownColor does not
                    // apply to them.
                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                    using (StringFormat format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        e.Graphics.DrawString(step.Title, sf, brush, fr, format);

                    // A step border is drawn only when its width is positive and its color is not
                    // Transparent. The pen is centered on the outline, so half its width falls
                    // outside fr, into the inset gap.
                    if (step.BorderSize > 0 &&
                        step.BorderColor != Color.Transparent)
                    {
                        using (Pen pen = new Pen(step.BorderColor, step.BorderSize))
                            e.Graphics.DrawRectangle(pen, fr.Left, fr.Top, fr.Width, fr.Height);
                    }
                }
            }


            // A transparent or ARGB-zero border color skips all border drawing, in both the normal
            // and hover states.
            if (bordercolorvar != Color.Transparent && bordercolorvar.Name != "0")
            {
                // 보더 그림.
                if (BorderSize.All > 0)
                {
                    // The pen is centered on the rectangle edge, so about half of a wide border is
                    // clipped outside the control.
                    using (Pen pen = new Pen(bordercolorvar, BorderSize.All))
                        e.Graphics.DrawRectangle(pen, 0, 0, DisplayRectangle.Width - 1, DisplayRectangle.Height - 1);
                }
                else
                {
                    if (BorderSize.Left > 0) using (Pen pen = new Pen(bordercolorvar, BorderSize.Left)) e.Graphics.DrawLine(pen,0, 0, 0, DisplayRectangle.Height - 1);
                    if (BorderSize.Right > 0) using (Pen pen = new Pen(bordercolorvar, BorderSize.Right)) e.Graphics.DrawLine(pen, DisplayRectangle.Width - 1, 0, DisplayRectangle.Width - 1, DisplayRectangle.Height - 1);
                    if (BorderSize.Top > 0) using (Pen pen = new Pen(bordercolorvar, BorderSize.Top)) e.Graphics.DrawLine(pen,0,0,DisplayRectangle.Width - 1, 0);
                    // With the default Padding(0,0,0,4), only this line is drawn. Its 4-pixel pen
                    // is centered on the last row, so roughly half of it shows.
                    if (BorderSize.Bottom > 0) using (Pen pen = new Pen(bordercolorvar, BorderSize.Bottom)) e.Graphics.DrawLine(pen,0, DisplayRectangle.Height - 1, DisplayRectangle.Width - 1, DisplayRectangle.Height - 1);
                }
            }

            // Starts as the whole client area. Text is placed in this rectangle after the sign has
            // taken its share.
            displaySignRect = ClientRectangle;
            if (!string.IsNullOrEmpty(Sign))
            {
                SizeF sdsize = new SizeF(0f, 0f);
                // The sign is positioned within the full client area using SignAlign, and its
                // measured size comes back through sdsize.
                PointF sdpoint = GetTextPosition(e.Graphics, Sign, SignFont, ClientRectangle, SignAlign, out sdsize);
                using (SolidBrush brush = new SolidBrush(SignColor))
                    e.Graphics.DrawString(Sign, SignFont, brush, sdpoint.X, sdpoint.Y);
                // The sign's width is always taken off the right side of the text area, whatever
                // SignAlign is. For example, width 150 with a sign 30 wide leaves 120 for Text.
                displaySignRect = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, (int)(ClientRectangle.Width - sdsize.Width), ClientRectangle.Height);
            }
            // When Steps is empty, Text yields the hint string, so it is drawn here over the
            // background.
            if (!string.IsNullOrEmpty(Text))
            {
                SizeF textsize = new SizeF(0f,0f);
                PointF textpoint = GetTextPosition(e.Graphics, Text, Font, displaySignRect, TextAlign, out textsize);
                Color textcolor = ForeColor;
                // The pressed color applies whenever the mouse is down. The handlers only repaint
                // on press and release when isButton is true.
                if (isMouseDown) textcolor = MouseDownColor;
                // shadow
                if (TextShadow && Enabled)
                    using (SolidBrush brush = new SolidBrush(ShadowColor))
                        e.Graphics.DrawString(Text, Font, brush, new PointF(textpoint.X + 1, textpoint.Y + 1));
                // 기본 Text
                using (SolidBrush brush = new SolidBrush(textcolor))
                    e.Graphics.DrawString(Text, Font, brush, new PointF(textpoint.X, textpoint.Y));
            }
        }

        /// <summary>
        /// Gets the left top position.
        /// </summary>
        /// <param name="g">The graphics</param>
        /// <param name="data">The text</param>
        /// <param name="f">The font</param>
        /// <param name="rect">The maximum size.</param>
        /// <returns>left top position.</returns>
        private PointF GetTextPosition(Graphics g, string data, Font f, Rectangle rect, ContentAlignment align, out SizeF fsize)
        {
            // Measures the string once. The size is returned through fsize so the caller can
            // reserve space for it, as OnPaint does for the sign.
            float px = 0f;
            float py = 0f;
            fsize = g.MeasureString(data, f);
            // Only MiddleCenter shifts by both Padding sides, Left minus Right and Top minus
            // Bottom. The other alignments use just the side they touch, and the center axes
            // ignore padding. For example, a 150x50 rectangle and a 40x15 string with zero padding
            // give px 55 and py 17.5.
            if (align == ContentAlignment.MiddleCenter)
            {
                px = ((rect.Width - fsize.Width) / 2) + Padding.Left - Padding.Right;
                py = ((rect.Height - fsize.Height) / 2) + Padding.Top - Padding.Bottom;
            }
            else if (align == ContentAlignment.MiddleLeft)
            {
                // Padding here reads base.Padding through the private property, so it is the
                // control's own Padding.
                px = Padding.Left;
                py = (rect.Height - fsize.Height) / 2;
            }
            else if (align == ContentAlignment.MiddleRight)
            {
                px = rect.Width - fsize.Width - Padding.Right;
                py = (rect.Height - fsize.Height) / 2;
            }
            else if (align == ContentAlignment.BottomLeft)
            {
                px = Padding.Left;
                py = rect.Height - fsize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.BottomRight)
            {
                px = rect.Width - fsize.Width - Padding.Right;
                py = rect.Height - fsize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.BottomCenter)
            {
                px = ((rect.Width - fsize.Width) / 2);
                py = rect.Height - fsize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.TopLeft)
            {
                px = Padding.Left;
                py = Padding.Top;
            }
            else if (align == ContentAlignment.TopRight)
            {
                px = rect.Width - fsize.Width - Padding.Right;
                py = Padding.Top;
            }
            else if (align == ContentAlignment.TopCenter)
            {
                px = ((rect.Width - fsize.Width) / 2);
                py = Padding.Top;
            }
            // The offsets are relative to rect, so the rectangle's origin is added back. Text
            // larger than rect gives negative offsets, which are not clamped.
            return new PointF(px + rect.Left, py + rect.Top);
        }




        #region [Mouse Events]

        /// <summary>
        /// The hover flag is always cleared, but the cursor reset and repaint happen only for
        /// buttons. A non-button control's hover border can stay drawn until something else
        /// invalidates.
        /// </summary>
        private void arButton_MouseLeave(object sender, EventArgs e)
        {
            this.isMouseOver = false;
            if (isButton)
            {
                // Default here, where the isButton setter uses Arrow. Either one stops OnPaint's
                // hover background.
                Cursor = Cursors.Default;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Sets Hand again for buttons, which re-enables the hover background in OnPaint.
        /// </summary>
        private void arButton_MouseEnter(object sender, EventArgs e)
        {
            isMouseOver = true;
            if (isButton)
            {
                Cursor = Cursors.Hand;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Clears the pressed flag so the next paint draws Text in ForeColor again.
        /// </summary>
        private void arButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.isMouseDown = false;
            if (isButton) this.Invalidate();
        }

        /// <summary>
        /// Repaints at once only for buttons. Otherwise the pressed color shows on the next
        /// repaint.
        /// </summary>
        private void arButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.isMouseDown = true;
            if (isButton) this.Invalidate();
        }

        #endregion
        /// <summary>
        /// Disposes the components container made in InitializeComponent, then lets the base
        /// control release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;
        

        #region [Component Designer generated code]
        /// <summary>
        /// Called first in the constructor, so components is non-null for Dispose.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }




}
