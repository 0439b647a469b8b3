/*
 * Builds a small status control from a top title label, a bottom title label and a two-column
 * table holding two equal label panels side by side. ToggleTx and ToggleRx switch the left and
 * right panels between an "on" color pair and a shared "off" pair, deciding from each panel's
 * current BackColor. The title properties pass straight through to the two labels' Text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace solmeLio
{
    public class arTxRx : UserControl
    {
        /// <summary>
        /// Color pairs handed to the panels: a transmit on pair, a receive on pair, and one off
        /// pair shared by both panels.
        /// </summary>
        Color _coloron2t;
        Color _coloront;
        Color _coloron2r;
        Color _coloronr;
        Color _colorof2;
        Color _colorof;

        public string TitleT{
            get { return arLabel1.Text; }
            set { arLabel1.Text  = value; }
        }

        public string TitleB
        {
            get { return arLabel2.Text; }
            set { arLabel2.Text = value; }
        }

        public Color ColorONR
        {
            get { return _coloronr; }
            set { _coloronr = value; this.Invalidate(); }
        }

        public Color ColorON2R
        {
            get { return _coloron2r; }
            set { _coloron2r = value; this.Invalidate(); }
        }

        public Color ColorONT
        {
            get { return _coloront; }
            set { _coloront = value; this.Invalidate(); }
        }

        public Color ColorON2T
        {
            get { return _coloron2t; }
            set { _coloron2t = value; this.Invalidate(); }
        }

        public Color ColorOF
        {
            get { return _colorof; }
            set { _colorof = value; this.Invalidate(); }
        }

        public Color ColorOF2
        {
            get { return _colorof2; }
            set { _colorof2 = value; this.Invalidate(); }
        }

        /// <summary>
        /// The colors are set after InitializeComponent, so until then the fields hold default
        /// (empty) colors.
        /// </summary>
        public arTxRx():base()
        {
            InitializeComponent();
            _coloront = Color.Orange;
            _coloron2t = Color.Red;

            _coloronr = Color.Green;
            _coloron2r = Color.PaleGreen;

            _colorof = Color.Black;
            _colorof2 = Color.FromArgb(64, 64, 64);
        }

        /// <summary>
        /// Reads the state from panel1.BackColor: if it equals ColorONT the off pair is passed,
        /// otherwise the on pair. The designer starts panel1 on Black, so the first call switches
        /// it on. The color properties are read only here, so a changed color reaches the panels on
        /// the next toggle.
        /// </summary>
        public void ToggleTx()
        {
            if (panel1.BackColor == ColorONT)
            {
                panel1.SetBGColor(ColorOF,ColorOF2); 
            }
            else
            {
                panel1.SetBGColor(ColorONT, ColorON2T); 
            }
        }

        public void ToggleRx()
        {
            if (panel2.BackColor == ColorONR)
            {
                panel2.SetBGColor(ColorOF, ColorOF2); 
            }
            else
            {
                panel2.SetBGColor(ColorONR,ColorON2R); 
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table is added first so it is docked last, letting Fill take the space left after
        /// arLabel1 docks to the top and arLabel2 to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panel1 = new arLabel();
            panel2 = new arLabel();
            arLabel2 = new arLabel();
            arLabel1 = new arLabel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = Color.FromArgb(57, 66, 100);
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Controls.Add(panel2, 1, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(1, 21);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(84, 23);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Black;
            panel1.BackColor2 = Color.FromArgb(64, 64, 64);
            panel1.BackgroundImagePadding = new System.Windows.Forms.Padding(0);
            panel1.BorderColor = Color.Red;
            panel1.BorderColorOver = Color.Red;
            panel1.BorderSize = new System.Windows.Forms.Padding(0);
            panel1.ColorTheme = arLabel.eColorTheme.Custom;
            panel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Font = new System.Drawing.Font("Consolas", 12F);
            panel1.ForeColor = Color.White;
            panel1.GradientEnable = true;
            panel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            panel1.GradientRepeatBG = false;
            panel1.isButton = false;
            panel1.Location = new System.Drawing.Point(1, 2);
            panel1.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            panel1.MouseDownColor = Color.Yellow;
            panel1.MouseOverColor = Color.FromArgb(64, 64, 64);
            panel1.Name = "panel1";
            panel1.ProgressColor1 = Color.LightSkyBlue;
            panel1.ProgressColor2 = Color.DeepSkyBlue;
            panel1.ProgressEnable = false;
            panel1.ProgressMax = 100F;
            panel1.ProgressMin = 0F;
            panel1.ProgressPadding = new System.Windows.Forms.Padding(0);
            panel1.ProgressValue = 0F;
            panel1.ShadowColor = Color.WhiteSmoke;
            panel1.Sign = "";
            panel1.SignAlign = System.Drawing.ContentAlignment.BottomRight;
            panel1.SignColor = Color.Yellow;
            panel1.SignFont = new System.Drawing.Font("Consolas", 7F, System.Drawing.FontStyle.Italic);
            panel1.Size = new System.Drawing.Size(40, 19);
            panel1.TabIndex = 1;
            panel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            panel1.TextShadow = false;
            panel1.TextVisible = true;
            // 
            // panel2
            // 
            panel2.BackColor = Color.Black;
            panel2.BackColor2 = Color.FromArgb(64, 64, 64);
            panel2.BackgroundImagePadding = new System.Windows.Forms.Padding(0);
            panel2.BorderColor = Color.Red;
            panel2.BorderColorOver = Color.Red;
            panel2.BorderSize = new System.Windows.Forms.Padding(0);
            panel2.ColorTheme = arLabel.eColorTheme.Custom;
            panel2.Cursor = System.Windows.Forms.Cursors.Arrow;
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Font = new System.Drawing.Font("Consolas", 12F);
            panel2.ForeColor = Color.White;
            panel2.GradientEnable = true;
            panel2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            panel2.GradientRepeatBG = false;
            panel2.isButton = false;
            panel2.Location = new System.Drawing.Point(43, 2);
            panel2.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            panel2.MouseDownColor = Color.Yellow;
            panel2.MouseOverColor = Color.FromArgb(64, 64, 64);
            panel2.Name = "panel2";
            panel2.ProgressColor1 = Color.LightSkyBlue;
            panel2.ProgressColor2 = Color.DeepSkyBlue;
            panel2.ProgressEnable = false;
            panel2.ProgressMax = 100F;
            panel2.ProgressMin = 0F;
            panel2.ProgressPadding = new System.Windows.Forms.Padding(0);
            panel2.ProgressValue = 0F;
            panel2.ShadowColor = Color.WhiteSmoke;
            panel2.Sign = "";
            panel2.SignAlign = System.Drawing.ContentAlignment.BottomRight;
            panel2.SignColor = Color.Yellow;
            panel2.SignFont = new System.Drawing.Font("Consolas", 7F, System.Drawing.FontStyle.Italic);
            panel2.Size = new System.Drawing.Size(40, 19);
            panel2.TabIndex = 1;
            panel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            panel2.TextShadow = false;
            panel2.TextVisible = true;
            // 
            // arLabel2
            // 
            arLabel2.BackColor = Color.FromArgb(12, 36, 64);
            arLabel2.BackColor2 = Color.FromArgb(2, 26, 40);
            arLabel2.BackgroundImagePadding = new System.Windows.Forms.Padding(0);
            arLabel2.BorderColor = Color.Black;
            arLabel2.BorderColorOver = Color.DarkBlue;
            arLabel2.BorderSize = new System.Windows.Forms.Padding(0);
            arLabel2.ColorTheme = arLabel.eColorTheme.Custom;
            arLabel2.Cursor = System.Windows.Forms.Cursors.Arrow;
            arLabel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            arLabel2.Font = new System.Drawing.Font("Consolas", 8F);
            arLabel2.ForeColor = Color.White;
            arLabel2.GradientEnable = true;
            arLabel2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            arLabel2.GradientRepeatBG = false;
            arLabel2.isButton = false;
            arLabel2.Location = new System.Drawing.Point(1, 44);
            arLabel2.MouseDownColor = Color.Yellow;
            arLabel2.MouseOverColor = Color.FromArgb(64, 64, 64);
            arLabel2.Name = "arLabel2";
            arLabel2.ProgressColor1 = Color.LightSkyBlue;
            arLabel2.ProgressColor2 = Color.DeepSkyBlue;
            arLabel2.ProgressEnable = false;
            arLabel2.ProgressMax = 100F;
            arLabel2.ProgressMin = 0F;
            arLabel2.ProgressPadding = new System.Windows.Forms.Padding(0);
            arLabel2.ProgressValue = 0F;
            arLabel2.ShadowColor = Color.FromArgb(20, 20, 20);
            arLabel2.Sign = "";
            arLabel2.SignAlign = System.Drawing.ContentAlignment.BottomRight;
            arLabel2.SignColor = Color.Yellow;
            arLabel2.SignFont = new System.Drawing.Font("Consolas", 7F, System.Drawing.FontStyle.Italic);
            arLabel2.Size = new System.Drawing.Size(84, 13);
            arLabel2.TabIndex = 1;
            arLabel2.Text = "COM1";
            arLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            arLabel2.TextShadow = true;
            arLabel2.TextVisible = true;
            // 
            // arLabel1
            // 
            arLabel1.BackColor = Color.FromArgb(23, 55, 93);
            arLabel1.BackColor2 = Color.FromArgb(12, 36, 64);
            arLabel1.BackgroundImagePadding = new System.Windows.Forms.Padding(0);
            arLabel1.BorderColor = Color.Black;
            arLabel1.BorderColorOver = Color.DarkBlue;
            arLabel1.BorderSize = new System.Windows.Forms.Padding(0);
            arLabel1.ColorTheme = arLabel.eColorTheme.Custom;
            arLabel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            arLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            arLabel1.Font = new System.Drawing.Font("Consolas", 9F);
            arLabel1.ForeColor = Color.White;
            arLabel1.GradientEnable = true;
            arLabel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            arLabel1.GradientRepeatBG = false;
            arLabel1.isButton = false;
            arLabel1.Location = new System.Drawing.Point(1, 1);
            arLabel1.MouseDownColor = Color.Yellow;
            arLabel1.MouseOverColor = Color.FromArgb(64, 64, 64);
            arLabel1.Name = "arLabel1";
            arLabel1.ProgressColor1 = Color.LightSkyBlue;
            arLabel1.ProgressColor2 = Color.DeepSkyBlue;
            arLabel1.ProgressEnable = false;
            arLabel1.ProgressMax = 100F;
            arLabel1.ProgressMin = 0F;
            arLabel1.ProgressPadding = new System.Windows.Forms.Padding(0);
            arLabel1.ProgressValue = 0F;
            arLabel1.ShadowColor = Color.FromArgb(20, 20, 20);
            arLabel1.Sign = "";
            arLabel1.SignAlign = System.Drawing.ContentAlignment.BottomRight;
            arLabel1.SignColor = Color.Yellow;
            arLabel1.SignFont = new System.Drawing.Font("Consolas", 7F, System.Drawing.FontStyle.Italic);
            arLabel1.Size = new System.Drawing.Size(84, 20);
            arLabel1.TabIndex = 0;
            arLabel1.Text = "BCD";
            arLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            arLabel1.TextShadow = true;
            arLabel1.TextVisible = true;
            // 
            // arTxRx
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            Controls.Add(tableLayoutPanel1);
            Controls.Add(arLabel2);
            Controls.Add(arLabel1);
            Name = "arTxRx";
            Padding = new System.Windows.Forms.Padding(1);
            Size = new System.Drawing.Size(86, 58);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private arLabel arLabel1;
        private arLabel arLabel2;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The two toggle panels; panel1 sits in the left column for ToggleTx and panel2 in the
        /// right column for ToggleRx.
        /// </summary>
        private arLabel panel1;
        private arLabel panel2;
    }
}
