/*
 * Renders the chart control. OnPaint recomputes the plot rectangle R_Chart from Padding and then
 * picks a drawing path from Scean. The two test scenes build demo labels or random data. The
 * message scenes paint a translucent layer with centred text. The default path draws background,
 * grid, data lines and labels in that order, so later layers cover earlier ones. Grid and data
 * turn values into pixels through GetYFromVal and GetXfromTime, so they depend on the Yaxis scales
 * and on the Time_Start..Time_End window, which Draw_Grid and Draw_Data may widen while painting.
 * Draw_Data and Draw_Label wait on the same ar event that AddPoint uses before reading the shared
 * point and label lists.
 */
namespace solmeLio
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;
    using System.Linq;
    using System.Windows.Forms;

    partial class arTrendChart
    {
        /// <summary>
        /// R_Chart is the client area minus Padding on every side. For example, a 400x300 client
        /// with padding (50,30,50,60) gives the rectangle (50,30,300,210). OnPaint and
        /// OnSizeChanged both rebuild it, so a padding change takes effect on the next paint.
        /// </summary>
        private void RemakeChartRect()
        {
            R_Chart = new RectangleF(Padding.Left, Padding.Top
                ,ClientRectangle.Width - Padding.Right-Padding.Left
                , ClientRectangle.Height - Padding.Bottom-Padding.Top);
        }



        /// <summary>
        /// Demo scene that wipes all labels and places a single label at the middle of the time
        /// window, then overlays a count and time caption and the State text.
        /// </summary>
        void Draw_TestLabel(Graphics g)
        {
            Draw_Background(g);
            Draw_Grid(g);

            Labels.Clear();
            // Halving the ticks gives the midpoint offset. A 60 s window puts the label 30 s after
            // Time_Start.
            TimeSpan ts_chart = this.Time_End - this.Time_Start;
            TimeSpan ts_harf = new TimeSpan(ts_chart.Ticks / 2);

            DateTime datetime_label = Time_Start.Add(ts_harf);

            Labels.Add(datetime_label, new SLabel("test label", Color.White, Color.Black));
            Draw_Label(g);
            g.DrawString("test labelmode(" + Labels.Count.ToString() + ")" + datetime_label.ToString(), this.Font, Brushes.White, 100, 100);
            Draw_State(g);
        }
        /// <summary>
        /// Demo scene that runs on every paint. It clears stored data, replaces the axes with a
        /// fixed left axis (0..100) and a fixed right axis (-10..50), rebuilds one ChartXaxis per
        /// axis, fills each with 21 random points and plots them. The data therefore changes on
        /// each repaint.
        /// </summary>
        void Draw_TestGraph(Graphics g)
        {
            Draw_Background(g);
            this.ClearData("VALLERO:DRAW_TESTGRAPH");
            //그리드를 그린다
            _yaxis = new ChartYaxis[2];
            _yaxis[0] = new ChartYaxis();
            _yaxis[0].Color = Color.Yellow;
            _yaxis[0].ScaleMin = 0;
            _yaxis[0].ScaleMax = 100;

            _yaxis[0].Visible = true;
            _yaxis[0].DrawLine = true;
            _yaxis[0].Sign = "Sign";
            _yaxis[0].Padding = new Point(0, -10);
            _yaxis[0].DashStyle = DashStyle.Dot;
            _yaxis[0].PointSize = 8;

            _yaxis[1] = new ChartYaxis();
            _yaxis[1].PointSize = 8;
            _yaxis[1].Color = Color.Lime;
            _yaxis[1].Align = ChartYaxis.axisAlgn.right;
            _yaxis[1].Padding = new Point(0, -10);
            _yaxis[1].ScaleMin = -10;
            _yaxis[1].ScaleMax = 50;
            _yaxis[1].Visible = true;
            _yaxis[1].DrawLine = false;
            _yaxis[1].Sign = "Sign";
            _yaxis[1].DashStyle = DashStyle.Dot;
            Draw_Grid(g);

            // Xaxis[i] holds the points plotted against Yaxis[i], so both arrays must have the
            // same length for Draw_Data to pair them.
            Xaxis = new ChartXaxis[Yaxis.Length];
            for (int i = 0; i < Xaxis.Length; i++)
                Xaxis[i] = new ChartXaxis();

            TimeSpan ts = this.Time_End - this.Time_Start;
            // A twentieth of the window per step means p = 0..20 yields 21 points, running from
            // Time_Start to Time_End inclusive.
            double term = ts.TotalSeconds / 20;

            Random r = new Random();
            for (int yaxis = 0; yaxis < Xaxis.Length; yaxis++)
            {
                ChartYaxis y = Yaxis[yaxis];
                for (int p = 0; p <= 20; p++)
                {
                    // The bounds are min + span*(k+1)/10 and 1.5 times that, where k is the axis
                    // index. Axis 0 (0..100) gives Next(10, 15). Axis 1 (-10..50) gives -10 +
                    // 60*2/10 = 2 and Next(2, 3). Random.Next excludes its upper bound.
                    double value = r.Next((int)(y.ScaleMin + (y.ScaleMax - y.ScaleMin) * (yaxis + 1) / 10.0f)
                        , (int)((y.ScaleMin + (y.ScaleMax - y.ScaleMin) * (yaxis + 1) / 10.0f) * 1.5));
                    AddPoint(this.Time_Start.AddSeconds(p * term), (float)value, yaxis);

                }
            }


            Draw_Data(g);
            using (Font f = new Font("Consolas", 15, FontStyle.Italic))
            { g.DrawString("Chart Demo Paint=" + paintcount.ToString(), f, Brushes.White, R_Chart.Left, R_Chart.Top); }
        }

        /// <summary>
        /// Antialiasing is set once here for every scene. R_Chart is rebuilt before drawing because
        /// padding may have changed without a resize. Any Scean value not tested below uses the
        /// plain chart path.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {

            base.OnPaint(pe);

            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            this.RemakeChartRect();

            // Each scene is wrapped so that an exception is written in red at (10,10) instead of
            // escaping the paint handler.
            if (Scean == ChartScean.TestLabel)
            {
                try { Draw_TestLabel(pe.Graphics); }
                catch (Exception ex) { pe.Graphics.DrawString("Draw_TestLabel\r\n" + ex.Message, this.Font, Brushes.Red, 10, 10); }
            }
            else if (Scean == ChartScean.TestGraph)
            {
                try { Draw_TestGraph(pe.Graphics); }
                catch (Exception ex) { pe.Graphics.DrawString("Draw_TestGraph\r\n" + ex.Message, this.Font, Brushes.Red, 10, 10); }
            }
            else if (Scean == ChartScean.Message)
            {
                try { Draw_SceanMessage(pe.Graphics); }
                catch (Exception ex) { pe.Graphics.DrawString("Draw_SceanMessage\r\n" + ex.Message, this.Font, Brushes.Red, 10, 10); }

            }
            else if (Scean == ChartScean.OverlayMessage)
            {
                // The overlay scenes draw the full chart first. Draw_SceanMessage only clears to
                // black in the Message scene, so here the chart stays visible under the
                // translucent layer.
                try
                {
                    Draw_Chart(pe.Graphics);
                    Draw_SceanMessage(pe.Graphics);
                }
                catch (Exception ex) { pe.Graphics.DrawString("OverlayMessage\r\n" + ex.Message, this.Font, Brushes.Red, 10, 10); }
            }
            else if (Scean == ChartScean.TestMessage)
            {
                try
                {
                    Draw_Chart(pe.Graphics);
                    Draw_SceanMessage(pe.Graphics);
                }
                catch (Exception ex) { pe.Graphics.DrawString("TestMessage\r\n" + ex.Message, this.Font, Brushes.Red, 10, 10); }
            }
            else
            {
                try
                {
                    Draw_Chart(pe.Graphics);
                }
                catch (Exception ex)
                {
                    pe.Graphics.DrawString("Draw_Chart\r\n" + ex.Message, this.Font, Brushes.Red, 10, 10);
                }
            }


            // The debug text comes after the scene so it sits on top. paintcount is incremented
            // afterwards, so the first paint reports 0.
            if (this.isDebugMode)
                Draw_DebugMessage(pe.Graphics);
            paintcount++;
        }

        /// <summary>
        /// Converts an integer Size to SizeF and forwards to the float overload.
        /// </summary>
        PointF GetTextPosition(Graphics g, Size ItemSize, Rectangle DispRect, ContentAlignment align, Padding Padding)
        { return this.GetTextPosition(g, new SizeF(ItemSize.Width, ItemSize.Height), DispRect, align, Padding); }

        /// <summary>
        /// Computes the top-left point of an item aligned inside DispRect. x and y are found
        /// relative to DispRect and offset by its Left/Top at the end. Padding applies only on the
        /// edges the alignment touches. For example, DispRect (0,0,100,50), a 20x10 item,
        /// BottomRight and padding 5 give (75,35). An alignment not listed returns DispRect's
        /// top-left corner.
        /// </summary>
        PointF GetTextPosition(Graphics g, SizeF ItemSize, Rectangle DispRect, ContentAlignment align, Padding Padding)
        {
            float x = 0, y = 0;
            if (align == ContentAlignment.MiddleCenter)
            {
                x = (DispRect.Width - ItemSize.Width) / 2f + Padding.Left - Padding.Right;
                y = (DispRect.Height - ItemSize.Height) / 2f + Padding.Top - Padding.Bottom;

            }
            else if (align == ContentAlignment.MiddleLeft)
            {
                x = Padding.Left;
                y = (DispRect.Height - ItemSize.Height) / 2f;
            }
            else if (align == ContentAlignment.MiddleRight)
            {
                x = DispRect.Width - ItemSize.Width - Padding.Right;
                y = (DispRect.Height - ItemSize.Height) / 2f;
            }
            else if (align == ContentAlignment.BottomLeft)
            {
                x = 0 + Padding.Left;
                y = DispRect.Height - ItemSize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.BottomRight)
            {
                x = DispRect.Width - ItemSize.Width - Padding.Right;
                y = DispRect.Height - ItemSize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.BottomCenter)
            {
                x = (DispRect.Width - ItemSize.Width) / 2.00f;
                y = DispRect.Height - ItemSize.Height - Padding.Bottom;
            }
            else if (align == ContentAlignment.TopLeft)
            {
                x = 0 + Padding.Left;
                y = 0 + Padding.Top;
            }
            else if (align == ContentAlignment.TopRight)
            {
                x = DispRect.Width - ItemSize.Width - Padding.Right;
                y = 0 + Padding.Top;
            }
            else if (align == ContentAlignment.TopCenter)
            {
                x = (DispRect.Width - ItemSize.Width) / 2f;
                y = 0 + Padding.Top;
            }

            return new PointF(x + DispRect.Left, y + DispRect.Top);
        }
        /// <summary>
        /// Only the Message scene clears to black; the overlay scenes keep the chart underneath.
        /// The colours, opacities, size and text fall back to the defaults below when SceanParam is
        /// null.
        /// </summary>
        void Draw_SceanMessage(Graphics g)
        {
            if (Scean == ChartScean.Message)
            {
                g.Clear(Color.Black);
            }

            #region scean color
            Color fCol = Color.HotPink;
            Color bCol = Color.Black;
            string text = string.Empty;
            int bOpacity = 150;
            int fOpacity = 100;
            float fSize = 12;
            if (this.SceanParam != null)
            {
                fCol = SceanParam.fColor;
                bCol = SceanParam.bColor;
                bOpacity = SceanParam.bOpacity;
                fOpacity = SceanParam.fOpacity;
                fSize = SceanParam.FontSize;
                text = SceanParam.Text;
            }
            #endregion
            // The font size is clamped to at least 2.
            if (fSize < 2)
                fSize = 2;
            // Color.FromArgb throws when the opacity is outside 0..255. That exception is caught
            // and shown by OnPaint.
            using (SolidBrush b = new SolidBrush(Color.FromArgb(bOpacity, bCol)))
            { g.FillRectangle(b, this.ClientRectangle); }

            if (!String.IsNullOrEmpty(text))
            {
                using (SolidBrush b = new SolidBrush(Color.FromArgb(fOpacity, fCol)))
                using (Font f = new Font("Consolas", fSize))
                {
                    SizeF tSize = g.MeasureString(text, f);
                    float x = (ClientRectangle.Width - tSize.Width) / 2.0f;
                    float y = (ClientRectangle.Height - tSize.Height) / 2.0f;

                    // The black copy offset by one pixel acts as a drop shadow under the coloured
                    // text.
                    g.DrawString(text, f, Brushes.Black, x + 1, y + 1);
                    g.DrawString(text, f, b, x, y);


                }
            }
        }

        /// <summary>
        /// Draws the State text in lime, right-aligned against R_Chart's right edge at its top.
        /// Nothing is drawn when State is null or empty.
        /// </summary>
        void Draw_State(Graphics g)
        {
            if (!String.IsNullOrEmpty(this.State))
            {
                using (Font fs = new Font("consolas", 10))
                {
                    SizeF ssize = g.MeasureString(this.State, fs);
                    float x = R_Chart.Right - ssize.Width;
                    float y = R_Chart.Top;
                    g.DrawString(this.State, fs, new SolidBrush(Color.Lime), x, y);
                }
            }
        }

        /// <summary>
        /// For each visible Y axis with a valid scale, draws horizontal grid lines and tick values
        /// in a column outside the plot. It then settles the time window and draws the X ticks,
        /// labelled in seconds from Time_Start. With no Y axes it only shows a centred message.
        /// </summary>
        void Draw_Grid(Graphics g)
        {
            if (Yaxis != null && Yaxis.Length != 0)
            {
                // These counters place the axis columns. The first left axis sits one Width to the
                // left of R_Chart; the first right axis starts at R_Chart.Right. With Width 40 and
                // R_Chart.Left 50, left columns begin at x=10, then x=-30.
                ushort vl_width = 1;
                ushort vr_width = 0;
                int c_yaxis = Yaxis.Length;
                for (int i = 0; i < c_yaxis; i++)
                {
                    ChartYaxis y = Yaxis[i];

                    if (!y.Visible)
                        continue;
                    // A zero or negative span would divide by zero in GetYFromVal. Such an axis is
                    // skipped before the column counters advance, so it takes no column.
                    if (y.ScaleMax <= y.ScaleMin)
                    {
                        g.DrawString(string.Format("Scale Min/Max Error({0}/{1})", y.ScaleMin, y.ScaleMax),
                            this.Font, Brushes.Red, R_Chart.Left, R_Chart.Top);
                        continue;
                    }
                    float vpos_x = R_Chart.Left - vl_width * y.Width;
                    if (y.Align == ChartYaxis.axisAlgn.right)
                        vpos_x = R_Chart.Right + vr_width * y.Width;

                    SizeF size = new SizeF(10, 10);
                    Rectangle disrect = new Rectangle((int)vpos_x, (int)R_Chart.Y, y.Width, (int)R_Chart.Height);

                    // A non-positive DisplayStep falls back to five steps. A 0..100 axis gets a
                    // step of 20 and labels 0, 20, ..., 100. A step as large as the span is
                    // rejected.
                    float ystep = y.DisplayStep;
                    if (ystep <= 0)
                    {
                        ystep = (y.ScaleMax - y.ScaleMin) / 5f;
                    }
                    if (ystep >= y.ScaleMax - y.ScaleMin)
                    {
                        g.DrawString(string.Format("Display Step Error ({0:})", y.DisplayStep), this.Font, Brushes.Red, R_Chart.Left, R_Chart.Top);
                        continue;
                    }

                    for (float vy = y.ScaleMin; vy <= (y.ScaleMax); vy += ystep)
                    {
                        float gridypos = GetYFromVal(vy, R_Chart, i);
                        using (Pen P = new Pen(Color.FromArgb(100, y.Color)))
                        {
                            P.DashStyle = Yaxis[i].DashStyle;
                            if (y.DrawLine)
                                g.DrawLine(P, R_Chart.Left, gridypos, R_Chart.Right, gridypos);
                        }
                        // Each tick label is centred across the axis column and shifted up half
                        // its height so it sits on its grid line.
                        size = g.MeasureString(vy.ToString(y.Displayformat), this.FontYaxis);
                        vpos_x = disrect.Left + (disrect.Width - size.Width) / 2f;
                        gridypos -= size.Height / 2;
                        using (SolidBrush b = new SolidBrush(y.Color))
                        { g.DrawString(vy.ToString(y.Displayformat), this.FontYaxis, b, vpos_x, gridypos); }
                    }
                    // The axis sign reuses the x position and text height of the last tick label.
                    // It is placed one label height above the chart top, then moved by the axis
                    // Padding, so (0,-10) lifts it another 10 px.
                    if (!string.IsNullOrEmpty(y.Sign))
                    {
                        float SignX = vpos_x;
                        float SignY = R_Chart.Top - size.Height;
                        SignX += Yaxis[i].Padding.X;
                        SignY += Yaxis[i].Padding.Y;
                        using (Font fSign = new Font(FontYaxis.FontFamily, FontYaxis.Size, FontStyle.Italic))
                        { g.DrawString(y.Sign, fSign, new SolidBrush(y.Color), SignX, SignY); }
                    }
                    if (y.Align == ChartYaxis.axisAlgn.left)
                        vl_width++;
                    else
                        vr_width++;
                }

                // A default DateTime (year 1), or the other year checked here, is treated as an
                // unset window: start becomes now and end becomes start + 10 s.
                if (this.Time_Start.Year == 1 || this.Time_Start.Year == 1982) //차트의 값이 없을경우는 현재값으로 표시한다
                    this.Time_Start = DateTime.Now;
                if (this.Time_End.Year == 1 || this.Time_End.Year == 1982)
                    this.Time_End = this.Time_Start.AddSeconds(10);

                //#3 차트의 표시 시간 Legend를 표시한다
                TimeSpan ts = (Time_End - Time_Start);
                // The window is widened to at least 5 s.
                if (ts.TotalSeconds < 5)
                {
                    this.Time_End = this.Time_Start.AddSeconds(5);
                    ts = (Time_End - Time_Start);
                }
                // Under 30 s the ticks are 5 s apart. Otherwise a fifth of the window is rounded
                // up to the next multiple of 5. A 60 s window gives 12, then step 3, so 15 s ticks
                // at 0, 15, 30, 45, 60. A 100 s window gives 20, which becomes 25.
                int yl_width = (int)(ts.TotalSeconds / 5); //total sec div 5, 보여지는 시간을 5 step으로 label 표시한다.
                if (ts.TotalSeconds < 30)
                {
                    //30초 이하면 5초 간격으로 표시 한다
                    yl_width = 5;
                }
                else
                {
                    if (yl_width < 5)
                        yl_width = 5;

                    int step = (int)(yl_width / 5.0f) + 1;
                    yl_width = step * 5;
                }
                if (ts.TotalSeconds >= 1)
                {
                    for (int i = 0; i <= ts.TotalSeconds; i += yl_width)
                    {
                        float x_pos = GetXfromTime(this.Time_Start.AddSeconds(i), R_Chart);
                        // No tick mark is drawn at offset 0, where the left border already runs,
                        // but its label still is.
                        if (i > 1)
                            using (Pen p = new Pen(this.GridColor, 1))
                            { g.DrawLine(p, x_pos, R_Chart.Bottom - 5, x_pos, R_Chart.Bottom + 5); }
                        DateTime t = Time_Start.AddSeconds(i);
                        // The format pads to three digits and appends a literal s, so 15 becomes
                        // "015s".
                        string tstr = i.ToString("000s");
                        SizeF tsize = g.MeasureString(tstr, FontXaxis);
                        using (SolidBrush b = new SolidBrush(this.FontColorX))
                        { g.DrawString(tstr, FontXaxis, b, x_pos - tsize.Width / 2, R_Chart.Bottom + 12); }
                    }

                }
                else
                {
                    g.DrawString("Display Term Error " + ts.TotalSeconds.ToString(), this.Font, Brushes.Red, R_Chart.Left, R_Chart.Top);
                }
            }
            else
            {
                string s = "No Y-axis Definition\nCheck Y-axis Properties";
                SizeF size = g.MeasureString(s, this.Font);
                float vpos_x = (ClientRectangle.Width - size.Width) / 2.00f;
                float vpos_y = (ClientRectangle.Height - size.Height) / 2.00f;
                g.DrawString(s, this.Font, Brushes.Red, vpos_x, vpos_y);

            }
        }

        /// <summary>
        /// Draws one polyline per visible axis. Xaxis is walked and each entry is paired with the
        /// Yaxis of the same index. The point list is read while holding ar, the event AddPoint
        /// also waits on. Points before Time_Start are skipped. A point after Time_End moves
        /// Time_End to 10 s past it and is left for a later paint.
        /// </summary>
        private void Draw_Data(Graphics g)
        {

            //X 축 데이터가 없으면 Draw Data를 RETURN 한다.
            if (Xaxis.Length < 1)
                return;

            for (int yaxis = 0; yaxis < Xaxis.Length; yaxis++)
            {
                var y = Yaxis[yaxis];
                if (!y.Visible) continue;
                var x = Xaxis[yaxis];
                List<PointF> dpoint = new List<PointF>();
                ar.WaitOne();
                int c_point = x.Data.Count;
                for (int i = 0; i < c_point; i++)
                {
                    var data = x.Data.ElementAt(i);
                    if (data.Key > Time_End)
                    {
                        Time_End = data.Key.AddSeconds(10);
                        continue;
                    }
                    if (data.Key < Time_Start)
                        continue;
                    float vpos_x = GetXfromTime(data.Key, R_Chart);
                    float vpos_y = GetYFromVal(data.Value, R_Chart, yaxis);
                    // An optional dot of PointSize diameter is drawn centred on the point.
                    if (y.PopintVisible)
                        using (SolidBrush b = new SolidBrush(y.Color))
                        { g.FillEllipse(b, vpos_x - y.PointSize / 2, vpos_y - y.PointSize / 2, y.PointSize, y.PointSize); }
                    dpoint.Add(new PointF(vpos_x, vpos_y));
                }
                ar.Set();
                // DrawLines needs at least two points, so a single point shows only its dot, if
                // enabled.
                if (dpoint.Count > 1)
                    using (Pen p = new Pen(y.Color, y.LineWidth))
                    { g.DrawLines(p, dpoint.ToArray()); }
            }
        }


        /// <summary>
        /// Each label is a vertical line running from halfway up the top padding to the chart
        /// bottom, with a box 10% larger than its text. Labels are drawn while holding the same
        /// lock used by AddPoint, which is released even when drawing a label throws.
        /// </summary>
        private void Draw_Label(Graphics g)
        {
            //#8
            ar.WaitOne();
            try
            {
                int c_points = Labels.Count;
                for (int yl = 0; yl < c_points; yl++)
                {
                    // Skips indexes past the current label count.
                    if (yl + 1 > Labels.Count)
                        continue;
                    var y = Labels.ElementAt(yl);
                    // For example, Padding.Top 30 puts the label line's top 15 px above the chart.
                    float y_pos = R_Chart.Top - Padding.Top / 2.0f;
                    float x_pos = GetXfromTime(y.Key, R_Chart);

                    g.DrawLine(new Pen(y.Value.bColor), x_pos, y_pos, x_pos, R_Chart.Bottom);
                    using (Font f = new Font("consolas", this.LabelFontSize))
                    {
                        SizeF tr = g.MeasureString(y.Value.Message, f);
                        // The box starts at the label's line and extends to the right, 10% larger
                        // than the measured text in both directions.
                        RectangleF r = new RectangleF(x_pos, y_pos, tr.Width * 1.1f, tr.Height * 1.1f);
                        g.FillRectangle(new SolidBrush(Color.FromArgb(180, y.Value.bColor)), r);

                        g.DrawString(y.Value.Message, f, new SolidBrush(y.Value.fColor), r.X + 1, r.Top + 1);
                    }
                }
            }
            finally
            {
                ar.Set();
            }
        }

        /// <summary>
        /// Writes paint count, rectangles, point counts per Xaxis entry, the time window and its
        /// length in seconds ("Realter"), Time_Term and LeftLimit in lime at (100,20).
        /// </summary>
        void Draw_DebugMessage(Graphics g)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Paint : " + paintcount.ToString());
            sb.AppendLine("Client Rect : " + this.ClientRectangle.ToString());
            sb.AppendLine("Display Rect : " + this.DisplayRectangle.ToString());
            sb.AppendLine("Padding : " + this.Padding.ToString());
            sb.AppendLine("Chart Rect : " + this.R_Chart.ToString());

            sb.AppendLine("Xaxis Count : " + this.Xaxis.Length.ToString());
            for (int i = 0; i < Xaxis.Length; i++)
            {
                sb.AppendLine("Xaxis=" + i.ToString() + " cnt=" + Xaxis[i].Data.Count.ToString());
            }
            sb.AppendLine("Start Time : " + this.Time_Start.ToString("yy-MM-dd HH:mm:ss") + ", End Time : " + this.Time_End.ToString("yy-MM-dd HH:mm:ss"));
            sb.AppendLine(this.Time_Start.ToString("yy-MM-dd HH:mm:ss") + "~" + this.Time_End.ToString("yy-MM-dd HH:mm:ss")
                + ",Realter=" + (this.Time_End - this.Time_Start).TotalSeconds.ToString() +
                ",Term=" + this.Time_Term.ToString());
            sb.AppendLine("Temp Limit " + this.LeftLimit.ToString());

            g.DrawString(sb.ToString(), this.Font, Brushes.Lime, 100, 20);
        }
        /// <summary>
        /// Fills the whole client area with BackColor, then draws the border around R_Chart and
        /// finally the title, so the title sits over the background.
        /// </summary>
        void Draw_Background(Graphics g)
        {

            using (SolidBrush b = new SolidBrush(this.BackColor))
            { g.FillRectangle(b, this.ClientRectangle); }

            // Padding.All is -1 when the four sides differ. A uniform BorderSize draws one
            // rectangle at that width; otherwise each side with a positive width is drawn on its
            // own. The default (2,1,1,2) takes the per-side path.
            if (!(this.BorderSize.All == -1))
                g.DrawRectangle(new Pen(Color_Border, this.BorderSize.All), R_Chart.Left, R_Chart.Top, R_Chart.Width, R_Chart.Height);
            else
            {
                if (this.BorderSize.Left > 0)
                    g.DrawLine(new Pen(Color_Border, this.BorderSize.Left), R_Chart.Left, R_Chart.Top, R_Chart.Left, R_Chart.Bottom);
                if (this.BorderSize.Top > 0)
                    g.DrawLine(new Pen(Color_Border, this.BorderSize.Top), R_Chart.Left, R_Chart.Top, R_Chart.Right, R_Chart.Top);
                if (this.BorderSize.Right > 0)
                    g.DrawLine(new Pen(Color_Border, this.BorderSize.Right), R_Chart.Right, R_Chart.Top, R_Chart.Right, R_Chart.Bottom);
                if (this.BorderSize.Bottom > 0)
                    g.DrawLine(new Pen(Color_Border, this.BorderSize.Bottom), R_Chart.Left, R_Chart.Bottom, R_Chart.Right, R_Chart.Bottom);
            }
            Draw_Title(g);
        }

        /// <summary>
        /// Places the title inside the whole client area, not R_Chart, according to TextAlign.
        /// Alignments not listed stay at top-left. The result is offset by Title.Padding Left/Top,
        /// given a backdrop of bOpacity alpha, and optionally a one-pixel black shadow. Nothing is
        /// drawn for a null Title or empty text.
        /// </summary>
        void Draw_Title(Graphics g)
        {
            //#2
            if (Title != null)
            {
                if (Title.Text != "")
                {
                    using (Font f = new Font("consolas", Title.FontSize))
                    {
                        SizeF size = g.MeasureString(Title.Text, f);
                        float x = ClientRectangle.Left;
                        float y = ClientRectangle.Top;
                        if (Title.TextAlign == ContentAlignment.TopCenter)
                        {
                            x = (ClientRectangle.Width - size.Width) / 2.0f;
                            y = ClientRectangle.Top;
                        }
                        else if (Title.TextAlign == ContentAlignment.TopRight)
                        {
                            x = ClientRectangle.Right - size.Width;
                            y = ClientRectangle.Top;

                        }
                        else if (Title.TextAlign == ContentAlignment.TopLeft)
                        {
                            x = ClientRectangle.Left;
                            y = ClientRectangle.Top;
                        }
                        else if (Title.TextAlign == ContentAlignment.BottomCenter)
                        {
                            x = ClientRectangle.Left + ((ClientRectangle.Width - size.Width) / 2f);
                            y = ClientRectangle.Bottom - size.Height;
                        }
                        else if (Title.TextAlign == ContentAlignment.BottomRight)
                        {
                            x = ClientRectangle.Right - size.Width;
                            y = ClientRectangle.Bottom - size.Height;
                        }
                        else if (Title.TextAlign == ContentAlignment.BottomLeft)
                        {
                            x = ClientRectangle.Left;
                            y = ClientRectangle.Bottom - size.Height;
                        }
                        else if (Title.TextAlign == ContentAlignment.MiddleCenter)
                        {
                            x = ClientRectangle.Left + (ClientRectangle.Width - size.Width) / 2f;
                            y = (ClientRectangle.Height - size.Height) / 2f;
                        }
                        else if (Title.TextAlign == ContentAlignment.MiddleRight)
                        {
                            x = ClientRectangle.Right - size.Width;
                            y = (ClientRectangle.Height - size.Height) / 2f;
                        }
                        else if (Title.TextAlign == ContentAlignment.MiddleLeft)
                        {
                            x = ClientRectangle.Left;
                            y = (ClientRectangle.Height - size.Height) / 2f;
                        }

                        RectangleF r = new RectangleF(x + Title.Padding.Left, y + Title.Padding.Top, size.Width, size.Height);

                        g.FillRectangle(new SolidBrush(Color.FromArgb(Title.bOpacity, Title.bColor)), r);
                        if (Title.TextShadow)
                            g.DrawString(Title.Text, f, new SolidBrush(Color.Black), r.Left + 1, r.Top + 1);
                        g.DrawString(Title.Text, f, new SolidBrush((Title.fColor)), r.Left, r.Top);
                    }
                }
            }
        }

        /// <summary>
        /// With no Y axes only Draw_Grid runs, which writes the missing-axis message. Otherwise
        /// background, grid, data and labels are drawn in order so each layer paints over the
        /// previous one.
        /// </summary>
        void Draw_Chart(Graphics g)
        {

            if (Yaxis != null && Yaxis.Length != 0)
                Draw_Background(g);
            Draw_Grid(g);
            if (Yaxis != null && Yaxis.Length != 0)
                Draw_Data(g);
            if (Yaxis != null && Yaxis.Length != 0)
                Draw_Label(g);
        }
    }
}
