/*
 * Draws the whole label in OnPaint, in a fixed order: background, progress bar, background image,
 * border, sign, and finally the text. Each later layer paints over the earlier ones. Every
 * property setter only stores its value and calls Invalidate, so any change shows on the next
 * paint. The four mouse handlers set the hover and pressed flags, and OnPaint reads them.
 * GetTextPosition places both the sign and the text, so both follow the same alignment and Padding
 * rules.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace solmeLio
{
    /// <summary>
    /// Label that paints itself: a gradient or solid background, a progress bar, a background
    /// image, a border per side, a sign and the text or msg lines. With isButton it also shows a
    /// hand cursor and hover and pressed colours.
    /// </summary>
    public class arLabel : Control
    {
        /// <summary>
        /// Custom is the only member, and OnPaint never reads ColorTheme, so this setting changes
        /// nothing that is drawn.
        /// </summary>
        public enum eColorTheme
        {
            Custom
        }

        #region private field
        private bool isMouseDown = false;
        private bool isMouseOver = false;
        private eColorTheme _colortheme = eColorTheme.Custom;
        private bool _gradientenable = true;
        private bool _gradientrepeatbg = false;
        private ContentAlignment _signposition = ContentAlignment.BottomRight;
        private string _sign = string.Empty;
        private Font _signfont = new Font("Consolas", 7f, FontStyle.Italic);
        private Color _signcolor = Color.Yellow;
        private LinearGradientMode _gm = LinearGradientMode.Vertical;
        /// <summary>
        /// Transparent here stands for "no colour given yet", which makes the BackColor getter fall
        /// back to base.BackColor.
        /// </summary>
        protected Color _backcolor1 = Color.Transparent;
        protected Color _backcolor2 = Color.Transparent;
        private Color _shadowcolor = Color.Black;
        private Color _bordercolor = Color.DimGray;
        private Color _bordercolor_mover = Color.FromArgb(32, 32, 32);
        private bool _textshadow = false;
        private bool _textvisible = true;
        private Padding _borderSize = new Padding(0);
        private ContentAlignment _textalign = ContentAlignment.MiddleCenter;
        private bool _ProgressEnable = false;
        private float _ProgressMin = 0f;
        private float _ProgressMax = 100f;
        private float _ProgressValue = 0f;
        private Color _ProgressColor1 = Color.LightSkyBlue;
        private Color _ProgressColor2 = Color.DeepSkyBlue;
        private Font _ProgressFont = new Font("Consolas", 10f);
        private Color _ProgressForeColor = Color.Black;
        private Padding _progressPadding = new Padding(0);
        private bool _isbutton = false;
        private Padding _backgroundimagepadding = new Padding(0, 0, 0, 0);
        private Color _mousedowncolor;
        private Color _mouseovercolor;
        #endregion

        /// <summary>
        /// Lines shown only while Text is null or empty; OnPaint joins them with CRLF into one
        /// block of text.
        /// </summary>
        public string[] msg { get; set; }

        /// <summary>
        /// The styles make the control paint itself fully in OnPaint with double buffering and
        /// repaint on every resize. SupportsTransparentBackColor must be set before a Transparent
        /// back colour is accepted.
        /// </summary>
        public arLabel()
        {
            InitializeComponent();
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            MouseDown += new MouseEventHandler(arButton_MouseDown);
            MouseUp += new MouseEventHandler(arButton_MouseUp);
            MouseEnter += new EventHandler(arButton_MouseEnter);
            MouseLeave += new EventHandler(arButton_MouseLeave);
            // Writes base.BackColor directly, so _backcolor1 stays Transparent and the getter
            // returns this dark grey until BackColor is assigned.
            base.BackColor = Color.FromArgb(32, 32, 32);
            _backcolor2 = Color.FromArgb(18, 18, 18);
            _bordercolor = Color.Red;
            _bordercolor_mover = Color.Red;
            _mousedowncolor = Color.Yellow;
            _mouseovercolor = Color.FromArgb(64, 64, 64);
            ForeColor = Color.White;
            _shadowcolor = Color.WhiteSmoke;
            _textshadow = false;
            // Padding.All is -1 when the four sides differ, so this default draws only a 4-pixel
            // bottom line, not a full rectangle.
            _borderSize = new Padding(0, 0, 0, 4);
            Text = string.Empty;
            Font = new Font("맑은 고딕", 10f);
            isButton = false;
            this.Size = new Size(150, 50);
        }

        #region [Properties]

        /// <summary>
        /// Each setter below stores its value and repaints; none of them checks ranges, so limits
        /// such as ProgressMin below ProgressMax are up to the caller.
        /// </summary>
        public eColorTheme ColorTheme { get { return _colortheme; } set { _colortheme = value; this.Invalidate(); } }
        public Font SignFont { get { return _signfont; } set { _signfont = value; this.Invalidate(); } }
        public Color SignColor { get { return _signcolor; } set { _signcolor = value; this.Invalidate(); } }
        public string Sign { get { return _sign; } set { _sign = value; this.Invalidate(); } }
        public ContentAlignment SignAlign { get { return _signposition; } set { _signposition = value; this.Invalidate(); } }
        public bool GradientEnable { get { return _gradientenable; } set { _gradientenable = value; this.Invalidate(); } }
        public bool GradientRepeatBG { get { return _gradientrepeatbg; } set { _gradientrepeatbg = value; this.Invalidate(); } }
        public LinearGradientMode GradientMode { get { return _gm; } set { _gm = value; this.Invalidate(); } }
        public Padding BackgroundImagePadding { get { return _backgroundimagepadding; } set { _backgroundimagepadding = value; this.Invalidate(); } }
        public Color MouseDownColor { get { return _mousedowncolor; } set { _mousedowncolor = value; this.Invalidate(); } }
        public Color MouseOverColor { get { return _mouseovercolor; } set { _mouseovercolor = value; this.Invalidate(); } }
        public Color ShadowColor { get { return _shadowcolor; } set { _shadowcolor = value; this.Invalidate(); } }
        public bool TextShadow { get { return _textshadow; } set { _textshadow = value; this.Invalidate(); } }
        public bool TextVisible { get { return _textvisible; } set { _textvisible = value; this.Invalidate(); } }
        public Color BorderColor { get { return _bordercolor; } set { _bordercolor = value; this.Invalidate(); } }
        public Color BorderColorOver { get { return _bordercolor_mover; } set { _bordercolor_mover = value; this.Invalidate(); } }
        public Padding BorderSize { get { return _borderSize; } set { _borderSize = value; this.Invalidate(); } }
        public ContentAlignment TextAlign { get { return _textalign; } set { _textalign = value; this.Invalidate(); } }
        public bool ProgressEnable { get { return _ProgressEnable; } set { _ProgressEnable = value; this.Invalidate(); } }
        public float ProgressMin { get { return _ProgressMin; } set { _ProgressMin = value; this.Invalidate(); } }
        public float ProgressMax { get { return _ProgressMax; } set { _ProgressMax = value; this.Invalidate(); } }
        public float ProgressValue { get { return _ProgressValue; } set { _ProgressValue = value; this.Invalidate(); } }
        public Color ProgressColor1 { get { return _ProgressColor1; } set { _ProgressColor1 = value; this.Invalidate(); } }
        public Color ProgressColor2 { get { return _ProgressColor2; } set { _ProgressColor2 = value; this.Invalidate(); } }
        public Font ProgressFont { get { return _ProgressFont; } set { _ProgressFont = value; this.Invalidate(); } }
        public Color ProgressForeColor { get { return _ProgressForeColor; } set { _ProgressForeColor = value; this.Invalidate(); } }
        public Padding ProgressPadding { get { return _progressPadding; } set { _progressPadding = value; this.Invalidate(); } }

        /// <summary>
        /// Button mode shows the hand cursor and turns on the hover and pressed colours.
        /// </summary>
        public bool isButton
        {
            get { return _isbutton; }
            set { _isbutton = value; if (_isbutton) { Cursor = Cursors.Hand; } else { Cursor = Cursors.Arrow; } this.Invalidate(); }
        }

        /// <summary>
        /// Reads back the colour last given, or base.BackColor while none is set.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                // This covers both an unset colour and one set to Transparent, because the setter
                // also writes Transparent into base.BackColor.
                if (_backcolor1 == Color.Transparent) return base.BackColor;
                return _backcolor1;
            }
            set
            {
                _backcolor1 = value;
                base.BackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Far end of the gradient. With the gradient off, it is not drawn at all; only BackColor
        /// fills the control.
        /// </summary>
        public Color BackColor2
        {
            get { return _backcolor2; }
            set { _backcolor2 = value; this.Invalidate(); }
        }

        /// <summary>
        /// Browsable(true) lists Text in the property grid, and the setter repaints because OnPaint
        /// draws the text itself.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; this.Invalidate(); }
        }
        #endregion

        #region [Public Methods]

        /// <summary>
        /// Sets both background colours at once and repaints.
        /// </summary>
        public void SetBGColor(Color color1, Color color2)
        {
            // Each of the two setters invalidates on its own.
            BackColor = color1;
            BackColor2 = color2;
        }

        #endregion

        /// <summary>
        /// The order of the blocks below is the z-order: the progress bar covers the background,
        /// and the border, sign and text cover the progress bar.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Color bordercolorvar;
            Rectangle displaySignRect;

            // 배경
            Color backcolorvar = BackColor2;
            // The hover colour replaces only the far end of the gradient, and only in button mode.
            if (isButton && isMouseOver) backcolorvar = MouseOverColor;
            // Widths or heights of 1 or less skip the gradient and use a solid fill.
            if (GradientEnable && ClientRectangle.Width > 1 && ClientRectangle.Height > 1)
            {
                // Repeat mode splits the client area into two halves and mirrors the gradient, so
                // the colour goes BackColor, then backcolorvar at the middle, then BackColor
                // again. It only works for Horizontal and Vertical; the diagonal modes fall
                // through to a single gradient.
                if (GradientRepeatBG && (GradientMode == LinearGradientMode.Horizontal || GradientMode == LinearGradientMode.Vertical))
                {
                    Rectangle rclient, rclient2;
                    if (GradientMode == LinearGradientMode.Horizontal)
                    {
                        // Integer halving puts any odd pixel in the second half: a width of 151
                        // gives halves of 75 and 76.
                        rclient = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width / 2, ClientRectangle.Height);
                        rclient2 = new Rectangle(rclient.Right, ClientRectangle.Top, ClientRectangle.Width - rclient.Width, ClientRectangle.Height);
                    }
                    else
                    {
                        rclient = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, ClientRectangle.Height / 2);
                        rclient2 = new Rectangle(ClientRectangle.Left, rclient.Bottom, ClientRectangle.Width, ClientRectangle.Height - rclient.Height);
                    }
                    using (LinearGradientBrush brback = new LinearGradientBrush(rclient, BackColor, backcolorvar, GradientMode))
                    {
                        e.Graphics.FillRectangle(brback, rclient);
                    }
                    // The colours are swapped compared to the first half, so the two halves meet
                    // on the same colour.
                    using (LinearGradientBrush brback = new LinearGradientBrush(rclient2, backcolorvar, BackColor, GradientMode))
                    {
                        e.Graphics.FillRectangle(brback, rclient2);
                    }
                }
                else
                {
                    using (LinearGradientBrush brback = new LinearGradientBrush(ClientRectangle, BackColor, backcolorvar, GradientMode))
                    {
                        e.Graphics.FillRectangle(brback, ClientRectangle);
                    }
                }
            }
            else
            {
                // The solid fill uses BackColor only, so neither BackColor2 nor the hover colour
                // shows without a gradient.
                using (SolidBrush back = new SolidBrush(BackColor))
                {
                    e.Graphics.FillRectangle(back, ClientRectangle);
                }
            }

            // 프로그래스바
            if (ProgressEnable)
            {
                // The bar area is the control minus ProgressPadding on each side.
                Rectangle rectPB = new Rectangle(ProgressPadding.Left, ProgressPadding.Top, Width - ProgressPadding.Left - ProgressPadding.Right, Height - ProgressPadding.Top - ProgressPadding.Bottom);
                // Example: Min 0, Max 100, Value 25 gives a ratio of 0.25, so a bar area 200 wide
                // fills 50 pixels.
                float ratio = (ProgressValue - ProgressMin) / (ProgressMax - ProgressMin);
                // Values above Max are clipped to the full width. Values below Min give a negative
                // width, and the check below skips drawing.
                float progresswidth = Math.Min(rectPB.Width * ratio, rectPB.Width);
                if (progresswidth > 0)
                {
                    RectangleF rProgress = new RectangleF(rectPB.Left, rectPB.Top, progresswidth, rectPB.Height);
                    using (LinearGradientBrush brProgress = new LinearGradientBrush(rProgress, ProgressColor1, ProgressColor2, LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(brProgress, rProgress);
                    }
                }
            }

            // The image is drawn once at its own size, offset by the left and top padding; it is
            // neither stretched nor tiled.
            if (BackgroundImage != null)
                e.Graphics.DrawImage(BackgroundImage, BackgroundImagePadding.Left, BackgroundImagePadding.Top);

            bordercolorvar = BorderColor;
            // The border hover colour applies whenever the mouse is over the control, in button
            // mode or not, but only button mode repaints on enter and leave.
            if (isMouseOver) bordercolorvar = BorderColorOver;

            // No border is drawn at all when the colour is Transparent or its Name is "0".
            if (bordercolorvar != Color.Transparent && bordercolorvar.Name != "0")
            {
                // 보더 그림.
                if (BorderSize.All > 0)
                {
                    // Equal sizes on all four sides draw one rectangle; the pen is centred on the
                    // edge, so part of a thick line falls outside the client area.
                    e.Graphics.DrawRectangle(new Pen(bordercolorvar, BorderSize.All), 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
                else
                {
                    // Otherwise each side with a positive size draws its own line along that edge.
                    if (BorderSize.Left > 0) e.Graphics.DrawLine(new Pen(bordercolorvar, BorderSize.Left), 0, 0, 0, ClientRectangle.Height - 1);
                    if (BorderSize.Right > 0) e.Graphics.DrawLine(new Pen(bordercolorvar, BorderSize.Right), ClientRectangle.Width - 1, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                    if (BorderSize.Top > 0) e.Graphics.DrawLine(new Pen(bordercolorvar, BorderSize.Top), 0, 0, ClientRectangle.Width - 1, 0);
                    if (BorderSize.Bottom > 0) e.Graphics.DrawLine(new Pen(bordercolorvar, BorderSize.Bottom), 0, ClientRectangle.Height - 1, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
            }

            // The text area starts as the whole client area.
            displaySignRect = ClientRectangle;
            if (!string.IsNullOrEmpty(Sign))
            {
                SizeF sdsize;
                PointF sdpoint = GetTextPosition(e.Graphics, Sign, SignFont, ClientRectangle, SignAlign, out sdsize);
                e.Graphics.DrawString(Sign, SignFont, new SolidBrush(SignColor), sdpoint.X, sdpoint.Y);
                // The sign's measured width is taken off the right of the text area, whatever
                // SignAlign is. Example: a width of 150 and a sign 30 wide leave 120 for the text.
                displaySignRect = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, (int)(ClientRectangle.Width - sdsize.Width), ClientRectangle.Height);
            }

            string text = Text;
            // Text takes priority; msg is used only when Text is null or empty.
            if (string.IsNullOrEmpty(text) && msg != null) text = string.Join("\r\n", msg);
            if (TextVisible && !string.IsNullOrEmpty(text))
            {
                // While the progress bar is on, the progress font and colour replace Font and
                // ForeColor for the text.
                Font textfont = ProgressEnable ? ProgressFont : Font;
                Color textcolor = ProgressEnable ? ProgressForeColor : ForeColor;
                // The pressed colour is chosen whenever the mouse button is down, but only button
                // mode repaints on press and release.
                if (isMouseDown) textcolor = MouseDownColor;
                SizeF textsize;
                PointF textpoint = GetTextPosition(e.Graphics, text, textfont, displaySignRect, TextAlign, out textsize);
                // shadow
                if (TextShadow && Enabled)
                    e.Graphics.DrawString(text, textfont, new SolidBrush(ShadowColor), new PointF(textpoint.X + 1, textpoint.Y + 1));
                // Drawn after the shadow so the text sits on top of its one-pixel offset copy.
                e.Graphics.DrawString(text, textfont, new SolidBrush(textcolor), new PointF(textpoint.X, textpoint.Y));
            }
        }

        /// <summary>
        /// Gets the left top position of data inside rect, moved inward by the Padding.
        /// </summary>
        private PointF GetTextPosition(Graphics g, string data, Font f, Rectangle rect, ContentAlignment align, out SizeF fsize)
        {
            float px = 0f;
            float py = 0f;
            // The size is passed back to the caller because OnPaint also needs the sign width to
            // shrink the text area.
            fsize = g.MeasureString(data, f);
            if (align == ContentAlignment.MiddleCenter)
            {
                // MiddleCenter offsets by Left minus Right and Top minus Bottom, so equal padding
                // on both sides leaves the text centred.
                px = ((rect.Width - fsize.Width) / 2) + Padding.Left - Padding.Right;
                py = ((rect.Height - fsize.Height) / 2) + Padding.Top - Padding.Bottom;
            }
            else if (align == ContentAlignment.MiddleLeft)
            {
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
                // The centre alignments keep the text centred across the full width and apply no
                // horizontal padding.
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
            // The offsets are relative to rect, so adding its origin gives client coordinates.
            // Text larger than rect gets a negative offset and is clipped.
            return new PointF(px + rect.Left, py + rect.Top);
        }

        #region [Mouse Events]

        /// <summary>
        /// The hover flag is always cleared, but the cursor and the repaint change only in button
        /// mode.
        /// </summary>
        private void arButton_MouseLeave(object sender, EventArgs e)
        {
            this.isMouseOver = false;
            if (isButton)
            {
                Cursor = Cursors.Default;
                this.Invalidate();
            }
        }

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
        /// The flag is always updated, so the pressed colour is correct whenever the next paint
        /// happens.
        /// </summary>
        private void arButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.isMouseDown = false;
            if (isButton) this.Invalidate();
        }

        private void arButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.isMouseDown = true;
            if (isButton) this.Invalidate();
        }

        #endregion
        /// <summary>
        /// Disposes the container created in InitializeComponent, then the base control.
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
        /// Only creates the components container; all other setup is in the constructor, which
        /// calls this first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
