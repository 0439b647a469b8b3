/*
 * Draws a two-part status indicator entirely in OnPaint: a grey gradient title strip carrying
 * Title, and a body whose vertical gradient ends in BackColor_On or backColor_Off depending on
 * Value. The body shows Text, or the msg lines one per line when Text is empty. Rect_Title and
 * Rect_Text are computed in the constructor and on each Resize, and OnPaint and GetTextPosition
 * read them. Most property setters call Invalidate so the next paint uses the new value. Borders
 * are drawn from BorderSize, and a disabled control is dimmed and crossed out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace solmeLio
{
    public class arIndiHW : Control
    {

        /// <summary>
        /// Shown only when Text is the empty string; each entry goes on its own line.
        /// </summary>
        public string[] msg{get;set;}
        Color _mousedowncolor;
        Color _mouseovercolor;
        public Color BackColor_On { get; set; }
        public Color backColor_Off { get; set; }


        /// <summary>
        /// Read only when the rectangles are rebuilt, so a new height takes effect at the next
        /// resize.
        /// </summary>
        public int Title_Height { get; set; }
        Rectangle Rect_Title { get; set; }
        Rectangle Rect_Text { get; set; }


        private bool value_ = false;
        /// <summary>
        /// Setting Value repaints at once; true paints the body toward BackColor_On and false
        /// toward backColor_Off.
        /// </summary>
        public bool Value
        {
            get { return value_; }
            set { value_ = value; Invalidate(); }
        }


        Color title_bg1 = Color.Gray;
        Color title_bg2 =  Color.FromArgb(100, 100, 100);



        public Font Font_Title { get; set; }



        protected Color _backcolor2 = Color.Transparent;
        /// <summary>
        /// Transparent here means no colour was set through BackColor, so the getter falls back to
        /// base.BackColor.
        /// </summary>
        protected Color _backcolor1 = Color.Transparent;

        private Color _bordercolor = Color.DimGray;
        /// <summary>
        /// Border widths in pixels for each side. Padding.All is -1 unless all four sides match,
        /// which decides in OnPaint between one rectangle and separate side lines.
        /// </summary>
        private Padding _borderSize = new Padding(0);
        private ContentAlignment _textalign = ContentAlignment.MiddleCenter;


        private bool _textvisible = true;





        #region 생성자





        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first so components exists. UserPaint, AllPaintingInWmPaint and
        /// OptimizedDoubleBuffer make OnPaint draw everything into a buffer without a separate
        /// background pass, and ResizeRedraw repaints on each size change. The Resize handler is
        /// attached before Size is set, so setting Size already rebuilds the rectangles, and the
        /// assignments after it repeat that work. With the defaults the title is 150 by 20 at the
        /// top, and the body is 150 by 30 starting at y = 20.
        /// </summary>
        public arIndiHW()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            this.MouseDown += arButton_MouseDown;
            this.Resize += arLabel_Resize;

            // base.BackColor is set directly so _backcolor1 stays Transparent and the BackColor
            // getter keeps returning the base value.
            base.BackColor = Color.FromArgb(32, 32, 32);
            Title_Height = 20;
            _backcolor2 = Color.FromArgb(18, 18, 18);
            _bordercolor = Color.FromArgb(64, 64, 64);

            _mousedowncolor = Color.Yellow;
            _mouseovercolor = Color.FromArgb(64, 64, 64);
            ForeColor = Color.White;

            // Left 0, top 0, right 1, bottom 1, so only a one-pixel right and bottom edge is
            // drawn.
            _borderSize = new Padding(0, 0, 1, 1);

            Font = new Font("Consolas", 8, FontStyle.Bold);
            Font_Title = new Font("Consolas", 10, FontStyle.Bold);

            Size = new Size(150, 50);

            BackColor_On = Color.Lime;
            backColor_Off = Color.Gray;
            Rect_Title = new Rectangle(this.DisplayRectangle.Left, DisplayRectangle.Top, DisplayRectangle.Width, Title_Height);
            Rect_Text = new Rectangle(this.DisplayRectangle.Left,  Title_Height, DisplayRectangle.Width, DisplayRectangle.Height - Title_Height);
            Title = "{TITLE}";
            Text = "--";
        }

        #endregion

        #region "속성들"



        public bool TextVisible
        {
            get { return _textvisible; }
            set { _textvisible = value; Invalidate(); }
        }

        /// <summary>
        /// Unlike the TextVisible setter this does not Invalidate, so the change appears only at
        /// the next repaint.
        /// </summary>
        public void setTextVisible(bool value)
        {
            _textvisible = value;
        }


        public Color MouseOverColor
        {
            get { return _mouseovercolor; }
            set { _mouseovercolor = value; Invalidate(); }
        }

        /// <summary>
        /// No Invalidate here; a new title appears at the next repaint.
        /// </summary>
        public string Title { get; set; }


            


        /// <summary>
        /// Hidden from the property grid. A set colour is stored and passed to the base;
        /// Transparent is accepted because SupportsTransparentBackColor is set.
        /// </summary>
        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                if (_backcolor1 == Color.Transparent) return base.BackColor;
                return _backcolor1;
            }
            set
            {
                _backcolor1 = value;
                base.BackColor = value;
                Invalidate();
            }
        }


        public Color BorderColor
        {
            get { return _bordercolor; }
            set { _bordercolor = value; Invalidate(); }
        }

        public Padding BorderSize
        {
            get { return _borderSize; }
            set { _borderSize = value; Invalidate(); }
        }

        public ContentAlignment TextAlign
        {
            get { return _textalign; }
            set { _textalign = value; Invalidate(); }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; this.Invalidate(); }
        }

        /// <summary>
        /// Hides the base property so that a padding change repaints; GetTextPosition reads it to
        /// offset the text.
        /// </summary>
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; this.Invalidate(); }
        }


        /// <summary>
        /// InvokeOnClick raises Click as a real click would; nothing happens while the control is
        /// disabled.
        /// </summary>
        public void PerformClick()
        {
            if (!Enabled) return;
            InvokeOnClick(this, new EventArgs());
        }
        #endregion

        #region "이벤트처리"

       
        /// <summary>
        /// Both rectangles use the full width. The body starts at y = Title_Height and takes the
        /// remaining height, which is zero or negative when the control is no taller than the
        /// title.
        /// </summary>
        private void arLabel_Resize(object sender, EventArgs e)
        {
            Rect_Title = new Rectangle(this.DisplayRectangle.Left, DisplayRectangle.Top, DisplayRectangle.Width, Title_Height);
            Rect_Text = new Rectangle(this.DisplayRectangle.Left, Title_Height, DisplayRectangle.Width, DisplayRectangle.Height - Title_Height);
            Invalidate();
        }

        /// <summary>
        /// Layers are painted in this order: title gradient, body gradient, border, title text,
        /// body text, and last the disabled overlay, so the overlay covers all the others.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            //바탕을 그린다
            using (LinearGradientBrush linearBrush = new LinearGradientBrush(Rect_Title,title_bg1,
                title_bg2, LinearGradientMode.ForwardDiagonal)
                )
            {
                e.Graphics.FillRectangle(linearBrush, this.Rect_Title);                
            }


            // The body gradient runs from dark grey at the top to the on or off colour at the
            // bottom. A control no taller than the title has no body to fill.
            Color color1 = backColor_Off;
            if (this.Value) color1 = BackColor_On;

            if (Rect_Text.Width > 0 && Rect_Text.Height > 0)
                using (LinearGradientBrush linearBrush = new LinearGradientBrush(Rect_Text, Color.FromArgb(64, 64, 64),
                    color1, LinearGradientMode.Vertical)
                    )
                {
                    e.Graphics.FillRectangle(linearBrush, this.Rect_Text);
                }




            // 테두리를 표시합니다
            Color c1 = BorderColor;
            if (c1 != Color.Transparent && c1.Name != "0")
            {
                // With the default BorderSize of 0,0,1,1, All is -1, so the else branch draws only
                // the right and bottom lines. A size of 2 on every side draws one rectangle
                // instead.
                if (BorderSize.All > 0)
                {
                    using (Pen pen = new Pen(c1, BorderSize.All))
                        e.Graphics.DrawRectangle(pen,
                         0, 0, this.DisplayRectangle.Width - 1, this.DisplayRectangle.Height - 1);
                }
                else
                {
                    if (BorderSize.Left > 0) using (Pen pen = new Pen(c1, BorderSize.Left)) e.Graphics.DrawLine(pen,
                        0, 0, 0, this.DisplayRectangle.Height - 1);

                    if (BorderSize.Right > 0) using (Pen pen = new Pen(c1, BorderSize.Right)) e.Graphics.DrawLine(pen, 
                        this.DisplayRectangle.Width - 1, 0, this.DisplayRectangle.Width - 1, this.DisplayRectangle.Height - 1);

                    if (BorderSize.Top > 0) using (Pen pen = new Pen(c1, BorderSize.Top)) e.Graphics.DrawLine(pen,
                        0, 0, this.DisplayRectangle.Width - 1, 0);

                    if (BorderSize.Bottom > 0) using (Pen pen = new Pen(c1, BorderSize.Bottom)) e.Graphics.DrawLine(pen,
                        0,this.DisplayRectangle.Height - 1, this.DisplayRectangle.Width - 1,this.DisplayRectangle.Height - 1);
                }
            }

            #region "텍스트표시"
            //Title을 표시합니다.
            if (TextVisible && !string.IsNullOrEmpty(this.Title))
            {
                SizeF szF;
                // The title is always centred in its strip with Font_Title, whatever TextAlign
                // says; a dark copy one pixel down and right is drawn first as a shadow.
                PointF tPosF = GetTextPosition(e.Graphics, this.Title, Font_Title, Rect_Title, ContentAlignment.MiddleCenter, out szF);

                //그림자를 표시합니다
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, 20, 20)))
                    e.Graphics.DrawString(Title, Font_Title, brush, new PointF(tPosF.X + 1, tPosF.Y + 1));

                using (SolidBrush brush = new SolidBrush(Color.Moccasin))
                    e.Graphics.DrawString(Title, Font_Title, brush, new PointF(tPosF.X, tPosF.Y));


            }


            // Example: with Text empty and msg holding A and B, the body shows A, a line break,
            // then B. Any non-empty Text is drawn as it is and msg is ignored.
            string text = this.Text;
            if (this.msg!=null && this.Text == "")
            {
                foreach (string ss in this.msg)
                {
                    if (text == "") text += ss;
                    else
                        text = text + "\r\n" + ss;
                }
            }else
                text = this.Text;
            if (TextVisible && !string.IsNullOrEmpty(text))
            {
                SizeF szF;
                // Body text follows TextAlign within Rect_Text and gets the same one-pixel shadow
                // as the title.
                PointF tPosF = GetTextPosition(e.Graphics, text, this.Font, Rect_Text, TextAlign, out szF);

                using (SolidBrush brush = new SolidBrush(Color.FromArgb(20, 20,20)))
                    e.Graphics.DrawString(text, this.Font, brush, new PointF(tPosF.X+ 1, tPosF.Y + 1));
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                    e.Graphics.DrawString(text, this.Font, brush, new PointF(tPosF.X, tPosF.Y));
            }

            #endregion
            // A disabled control gets a translucent grey wash, alpha 150, over the whole area,
            // plus two diagonal lines forming an X.
            if (!Enabled)
            {
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(150, Color.DimGray)))
                {
                    e.Graphics.FillRectangle(sb, this.DisplayRectangle);
                }
                using (Pen p2 = new Pen(Color.FromArgb(64, 64, 64)))
                {
                    e.Graphics.DrawLine(p2, 0, 0, DisplayRectangle.Right, DisplayRectangle.Bottom);
                    e.Graphics.DrawLine(p2, DisplayRectangle.Left, DisplayRectangle.Bottom, DisplayRectangle.Right, DisplayRectangle.Top);
                }
            }
        }




        /// <summary>
        /// Adds rect.Left and rect.Top within each branch. The Top alignments take y from
        /// Padding.Top alone, and TopLeft takes x from Padding.Left, without the rectangle's
        /// offset.
        /// </summary>
        private PointF GetTextPosition2(Graphics g, string data,
          Font f, Rectangle rect, ContentAlignment align, out SizeF fsize)
        {
            float x = 0;
            float y = 0;

            fsize = g.MeasureString(data, f);
            if (align == ContentAlignment.MiddleCenter)
            {
                //글씨 넓이 빼기
                x = (rect.Width - fsize.Width) / 2 ;
                y = (rect.Height - fsize.Height) / 2 ;
                x += rect.Left ;
                y += rect.Top;                
            }
            else if (align == ContentAlignment.MiddleLeft)
            {
                x = rect.Left;
                y = (rect.Height - fsize.Height) / 2 ;
                y += rect.Top;
            }
            else if (align == ContentAlignment.MiddleRight)
            {
                x = rect.Right - fsize.Width ;
                y = (rect.Height - fsize.Height) / 2 ;
                y += rect.Top;
            }
            else if (align == ContentAlignment.BottomLeft)
            {
                x = rect.Left;
                y = rect.Bottom - fsize.Height;
            }
            else if (align == ContentAlignment.BottomRight)
            {
                x = rect.Right - fsize.Width ;
                y = rect.Bottom - fsize.Height;
            }
            else if (align == ContentAlignment.BottomCenter)
            {
                x = (rect.Width - fsize.Width) / 2 ;
                y = rect.Bottom - fsize.Height;
                x += rect.Left;
            }
            else if (align == ContentAlignment.TopLeft)
            {
                x = this.Padding.Left;
                y = this.Padding.Top;
            }
            else if (align == ContentAlignment.TopRight)
            {
                x = rect.Right - fsize.Width;
                y = this.Padding.Top ;
            }
            else if (align == ContentAlignment.TopCenter)
            {
                x = (rect.Width - fsize.Width)/2 ;
                y = Padding.Top;
                x += rect.Left;
            }

            return new PointF(x, y);
        }


        /// <summary>
        /// Computes the text's offset inside rect, adjusted by Padding, then adds rect.Left and
        /// rect.Top once at the end. MiddleCenter shifts by Padding.Left - Padding.Right and
        /// Padding.Top - Padding.Bottom, while MiddleLeft and MiddleRight ignore vertical padding.
        /// Example: a body of 150 by 30 at y 20, text measuring 40 by 12, zero padding and
        /// MiddleCenter give x = (150-40)/2 = 55 and y = (30-12)/2 = 9, so the point is (55, 29).
        /// </summary>
        private PointF GetTextPosition(Graphics g, string data,
    Font f, Rectangle rect, ContentAlignment align, out SizeF fsize)
        {
            float x = 0;
            float y = 0;

            fsize = g.MeasureString(data, f);
            if (align == ContentAlignment.MiddleCenter)
            {
                //글씨 넓이 빼기
                x = (rect.Width - fsize.Width) / 2 +  Padding.Left - Padding.Right;
                y = (rect.Height - fsize.Height) / 2 + Padding.Top - Padding.Bottom;
            }
            else if (align == ContentAlignment.MiddleLeft)
            {
                x = Padding.Left;
                y = (rect.Height - fsize.Height) / 2;
            }
            else if (align == ContentAlignment.MiddleRight)
            {
                x = rect.Width - fsize.Width  - Padding.Right;
                y = (rect.Height - fsize.Height) / 2;
            }
            else if (align == ContentAlignment.BottomLeft)
            {
                x = Padding.Left;
                y = rect.Height - fsize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.BottomRight)
            {
                x = rect.Width - fsize.Width  - Padding.Right;
                y = rect.Height - fsize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.BottomCenter)
            {
                x = (rect.Width - fsize.Width) / 2;
                y = rect.Height - fsize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.TopLeft)
            {
                x = Padding.Left;
                y = Padding.Top;
            }
            else if (align == ContentAlignment.TopRight)
            {
                x = rect.Width - fsize.Width - Padding.Right;
                y = Padding.Top;
            }
            else if (align == ContentAlignment.TopCenter)
            {
                x = (rect.Width - fsize.Width) / 2;
                y = Padding.Top;
            }
            return new PointF(x + rect.Left, y + rect.Top);
        }


        /// <summary>
        /// A mouse press only repaints, and only while the control is enabled.
        /// </summary>
        private void arButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (!Enabled) return;
            Invalidate();
        }
        #endregion


        /// <summary>
        /// Disposes the components container, when it exists, before the base control is disposed.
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
            this.components = new System.ComponentModel.Container();
        }


    }
}
