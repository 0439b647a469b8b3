/*
 * A WinForms control that draws a column header and a fixed number of row slots, and pages through
 * a longer list of rows with up and down buttons. Setting Cols or Rows, or calling AddRow, flags
 * the layout for rebuild; OnPaint calls Draw, which runs MakeRect to place columns, row slots and
 * cells, then draws background, headers, rows, grid lines and page buttons in that order. The
 * first MaxListCount entries of the row array act as on-screen slots, and each slot takes its text
 * from the entry at DisplayIndex plus its slot number. A mouse press either moves DisplayIndex by
 * one page or toggles selection of the row under the pointer and raises SelectedIndexChanded. The
 * page button rectangles are stored while painting and read by the mouse handlers, so button hit
 * tests depend on an earlier paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace solmeLio.TinyListview {
    public class TinyListview : Control {
        /// <summary>
        /// When set, DrawColumn fills the header with a vertical gradient from
        /// ColumnHeaderBackColor to this colour. When null, the fill is solid. Neither applies if
        /// the column has its own non-transparent BackColor or if ColumnHeaderBackColor is
        /// Transparent.
        /// </summary>
        public Color? ColumnHeaderBackColor2 { get; set; } = null;

        /// <summary>
        /// Hides Control.BackColor and reads and writes BGColor instead, which is the colour that
        /// DrawBackground paints.
        /// </summary>
        [Browsable(true)]
        public new Color BackColor { get { return BGColor; } set { BGColor = value; } }
        [Browsable(true)]
        public new Color ForeColor { get { return FGColor; } set { FGColor = value; } }

        /// <summary>
        /// Returns false when GetCell finds no cell. The row index is a position in the row array,
        /// which is the same index DrawRow uses to read an item's text, so the new value shows on
        /// the next paint.
        /// </summary>
        public bool SetValue(int row, int col, object value) {
            var c = GetCell(row, col);
            if (c == null) return false;
            c.value = value;
            Invalidate();
            return true;
        }
        public object GetValue(int row, int col) {
            var c = GetCell(row, col);
            if (c == null) return null;
            return c.value;
        }
        /// <summary>
        /// Checks only the upper bounds, against the array lengths, and returns null when row or
        /// col is past the end.
        /// </summary>
        public cell GetCell(int row, int col) {
            if (row >= Rows.Length) return null;
            if (col >= Cols.Length) return null;
            return Rows[row].cells[col];
        }
        /// <summary>
        /// This compares the length of the row array, which MakeRect pads to MaxListCount.
        /// </summary>
        public bool ShowPage { get { return Rows.Count() > MaxListCount; } }

        /// <summary>
        /// The setter flags the layout for rebuild and repaints. The Rows setter below only sets
        /// the flag, so new rows appear at the next paint.
        /// </summary>
        public Column[] Cols { get { return _cols; } set { _cols = value; bremakerect = true; Invalidate(); } }

        public Row[] Rows { get { return _rows; } set { _rows = value; bremakerect = true; } }
        /// <summary>
        /// The array grows by one element per call, and a row with idx -1 takes its position as
        /// idx. Layout is flagged for rebuild, so a row that lands in a slot is laid out.
        /// </summary>
        public void AddRow(Row row) {
            if (_rows == null) _rows = new Row[0];
            Array.Resize(ref _rows, _rows.Length + 1);
            if (row.idx == -1) row.idx = _rows.Length - 1;
            _rows[_rows.Length - 1] = row;
            bremakerect = true;
            Invalidate();
        }
        /// <summary>
        /// Wraps each value in a new cell and adds the resulting row through AddRow(Row).
        /// </summary>
        public void AddRow(object[] values) {
            var c = (from t in values select new cell { value = t }).ToArray();
            AddRow(new Row(c));
        }
        #region 프로퍼티

        /// <summary>
        /// MakeRect subtracts this height before it splits the rest among the slots. For example, a
        /// height of 275 with 10 slots gives rows 25 pixels tall.
        /// </summary>
        public int ColumnHeaderHeight { get; set; } = 25;
        public Color BorderColor { get; set; } = Color.DimGray;
        public Color CellBorderColor { get; set; } = Color.DimGray;
        public int BorderSize { get; set; } = 1;
        /// <summary>
        /// A value above 0 switches to rounded outlines. DrawBackground always uses radius 10,
        /// while DrawLines uses this value.
        /// </summary>
        public int BorderRadius { get; set; } = 0;
        public bool ShowColumnHeader { get; set; } = true;

        public Font Font_title { get; set; } = new Font("Consolas", 12, FontStyle.Bold);
        public Font Font_data { get; set; } = new Font("Consolas", 10, FontStyle.Regular);
        public Color ColumnHeaderBackColor { get; set; } = Color.Transparent;

        [Browsable(false)]
        public Color BGColor { get; set; } = Color.White;
        [Browsable(false)]
        public Color FGColor { get; set; } = Color.Black;

        /// <summary>
        /// The number of row slots laid out and drawn. It is also the step the page buttons move
        /// DisplayIndex by.
        /// </summary>
        public int MaxListCount { get; set; } = 10;

        Column[] _cols = null;
        /// <summary>
        /// The array index of the item shown in the first slot.
        /// </summary>
        public int DisplayIndex { get; set; } = 0;
        Row[] _rows = null;

        #endregion 프로퍼티

        #region 컨스트럭터~Dispose

        /// <summary>
        /// True until MakeRect finishes a layout. Cols, Rows and AddRow set it again.
        /// </summary>
        bool bremakerect = true;
        int resizecount = 0;
        int sizechagedcnt = 0;
        DateTime resizestart = DateTime.Now;
        /// <summary>
        /// Counts resizes for the design-mode overlay drawn by Draw.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            resizecount++;
            resizestart = DateTime.Now;

        }
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            sizechagedcnt++;
        }

        /// <summary>
        /// The style flags let OnPaint draw everything through a double buffer, take focus and
        /// repaint on every resize.
        /// </summary>
        public TinyListview() {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ContainerControl, false);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes the component container only when called from Dispose(), not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion 컨스트럭터~Dispose
        /// <summary>
        /// Raised after a click toggles a row's selection. It carries that row's idx, which after
        /// layout is its slot number.
        /// </summary>
        public event EventHandler<Listindexchange> SelectedIndexChanded;

        /// <summary>
        /// The rectangle of the last layout. DrawPage and DrawLines use it for the page buttons and
        /// the border.
        /// </summary>
        public RectangleF rect { get; private set; }
        /// <summary>
        /// Counts every array entry, including the empty slots that MakeRect pads in. ItemCount
        /// below returns the same number.
        /// </summary>
        public int RowCount { get { if (_rows == null) return 0; return _rows.Length; } }
        /// <summary>
        /// Compared with the requested rectangle so that an unchanged, unflagged layout is skipped.
        /// </summary>
        RectangleF makerect = RectangleF.Empty;
        protected void MakeRect(RectangleF rect_list) {
            // Layout is only rebuilt when Cols, Rows or AddRow has flagged it or the target
            // rectangle changed.
            if (!bremakerect)
                if (makerect.Equals(rect_list)) return;

            if (_rows == null) _rows = new Row[0];
            if (Cols == null) Cols = new Column[0];
            // With no columns, MakeRect returns before clearing the rebuild flag, and Draw shows
            // its notice panel instead.
            if (Cols.Any() == false) return;
            this.rect = rect_list;
            var index = 0;
            float rheight, ytop;
            if (ShowColumnHeader) {
                // The slot height is a float share of the space below the header, so slots tile
                // the area exactly.
                rheight = (rect_list.Height - ColumnHeaderHeight) / (MaxListCount * 1.0f);
                ytop = ColumnHeaderHeight;
            } else {
                rheight = (rect_list.Height) / (MaxListCount * 1.0f);
                ytop = 0;
            }

            #region 각 셀 너비 만들기
            // Every column except the last keeps its width and is placed left to right. The last
            // column takes what remains; for example, a 300-pixel area with columns of 100 and 80
            // gives the last one 120. If the fixed widths add up to more than the area, the last
            // width becomes negative.
            int cx = 0;
            for (int i = 0; i < Cols.Length - 1; i++) {
                int wincr;
                wincr = Cols[i].width;
                Cols[i].rect = new RectangleF(rect_list.X + cx, rect_list.Top, wincr, rect_list.Height);
                cx += wincr;
            }
            var left_width = rect_list.Width - cx;
            {
                // Writes the computed width back into the last column.
                Cols[Cols.Length-1].width = (int)left_width;
                Cols[Cols.Length - 1].rect = new RectangleF(rect_list.X + cx, rect_list.Top, left_width, rect_list.Height);
            }
            #endregion 각 셀 너비 만들기

            #region 각줄 만들기

            // Pads the row array to at least MaxListCount slots. Rows past that count are kept as
            // items for the later pages, and new slots start as null and are filled by the loop
            // below.
            if (RowCount < MaxListCount) Array.Resize(ref _rows, MaxListCount);//최대 표시되는 로우 만큼은 만든다.

            // Only the slots get rectangles; entries past MaxListCount keep whatever rectangle
            // they already have.
            for (int r = 0; r < MaxListCount; r++) {
                float rx, ry, rwidth;
                rx = rect_list.X;
                ry = rect_list.Y + ytop + (r * rheight);
                rwidth = rheight;
                var row = Rows[r];
                // A missing slot gets an empty row, so after layout every slot holds a row.
                if (row == null) row = new Row();

                var rc = row.cells;
                // Cuts or extends the cell array to the column count; new positions are null and
                // are filled in below.
                if ((rc?.Length ?? 0) != Cols.Length) Array.Resize(ref rc, Cols.Length); //컬럼 개수에 맞춘다

                float xwidth = 0;

                for (int k = 0; k < rc.Length; k++) {
                    var c = rc[k];
                    if (c == null) c = new cell();
                    int cwidth = Cols[k].width;
                    c.row = r;
                    c.col = k;
                    // A zero width is replaced by the remaining width. This only moves the x
                    // position of the next cell, because the cell's width is taken from the column
                    // rectangle.
                    if (cwidth == 0) cwidth = (int)(rect_list.Width - xwidth);
                    c.rect = new RectangleF(rect_list.X + xwidth, ry, Cols[k].rect.Width, rwidth);
                    // Numbers cells across all slots row by row. With 3 columns, slot 2 column 1
                    // gets 7.
                    c.idx = index++;
                    xwidth += cwidth;
                    rc[k] = c;
                }
                row.rect = new RectangleF(rx, ry, rect_list.Width, rwidth);
                // Overwrites idx with the slot number. Clicks report this value, and DrawRow adds
                // it to DisplayIndex.
                row.idx = r;
                row.cells = rc;
                Rows[r] = row;
            }
            #endregion 각줄 만들기
            makerect = rect_list;
            this.bremakerect = false;
        }

        #region Mouse Event

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            this.Process_MouseDown(e.Location);
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            this.Process_MouseMove(e.Location);
        }

        /// <summary>
        /// Shows a hand cursor only over page buttons that have been drawn while paging is shown.
        /// </summary>
        public void Process_MouseMove(Point mpos) {
            if (this.ShowPage && !pagerectu.IsEmpty && pagerectu.Contains(mpos)) {
                this.Cursor = Cursors.Hand;
            } else if (this.ShowPage && !pagerectd.IsEmpty && pagerectd.Contains(mpos)) {
                this.Cursor = Cursors.Hand;
            } else this.Cursor = Cursors.Arrow;
        }
        public int ItemCount { get { if (_rows == null) return 0; return _rows.Length; } }
        /// <summary>
        /// The up button moves back one page and stops at 0. The down button works only when items
        /// remain past the current page; for example, with 25 items and pages of 10, a DisplayIndex
        /// of 10 becomes 20, and the last slots show blank text.
        /// </summary>
        public void Process_MouseDown(Point mpos) {
            if (this.ShowPage && !pagerectu.IsEmpty && pagerectu.Contains(mpos)) {
                if (this.ShowUpButton) {
                    Console.WriteLine("up button click");
                    int di = this.DisplayIndex - this.MaxListCount;
                    if (di < 0) di = 0;
                    this.DisplayIndex = di;
                    Invalidate();
                }
            } else if (this.ShowPage && !pagerectd.IsEmpty && pagerectd.Contains(mpos)) {
                if (this.ShowDnButton) {
                    Console.WriteLine("down button click");
                    int di = this.DisplayIndex + this.MaxListCount;
                    if (di > ItemCount) di = ItemCount - this.MaxListCount;
                    if (di < 0) di = 0;
                    this.DisplayIndex = di;
                    Invalidate();
                }
            } else {
                if (Rows != null) {
                    // Picks the first row whose rectangle contains the point, which is normally a
                    // laid-out slot.
                    Row row = (from t in Rows where t.rect.Contains(mpos) select t).FirstOrDefault();
                    if (row != null) {
                        (from t in Rows where t.idx != row.idx && t.Selected == true select t).ToList().ForEach(t => t.Selected = false);
                        row.Selected = !row.Selected;
                        SelectedIndexChanded?.Invoke(this, new Listindexchange(row.idx));
                        Invalidate();
                    }
                }
            }
        }

        #endregion Mouse Event

        /// <summary>
        /// Paints into DisplayRectangle, so the layout follows the control's client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            Draw(e.Graphics, DisplayRectangle);
        }

        #region DrawBackground

        /// <summary>
        /// A Transparent BGColor skips the fill and a Transparent BorderColor skips the outline.
        /// The square outline is drawn 1 pixel smaller so it stays inside the area.
        /// </summary>
        public void DrawBackground(Graphics g, RectangleF rect) {
            if (BGColor != Color.Transparent) {
                using (SolidBrush brush = new SolidBrush(BGColor)) {
                    if (BorderRadius > 0) {
                        var rectPath = rect.GetRoundPath(10);
                        g.FillPath(brush, rectPath);
                    } else {
                        g.FillRectangle(brush, rect);
                    }
                }
            }

            if (BorderColor != Color.Transparent) {
                using (Pen pen = new Pen(BorderColor)) {
                    if (BorderRadius > 0) {
                        var rectPath = rect.GetRoundPath(10);
                        g.DrawPath(pen, rectPath);
                    } else {
                        g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    }
                }
            }
        }

        #endregion DrawBackground

        /// <summary>
        /// MakeRect runs first so that every later draw step and the mouse hit tests use the
        /// current rectangles.
        /// </summary>
        public void Draw(Graphics g, RectangleF rect) {
            MakeRect(rect);
            if (Cols.Any() == false) {
                using (Font font = new Font("맑은 고딕", 10, FontStyle.Bold)) {
                    string text = "arControl:MiniListView\n\n컨트롤 사용은 무료 입니다, 단 메인 소스의 개발자 정보 삭제 하지 말아주세요\n사용시 문의와 업데이트 요청은 메일로 보내주세요";
                    var rj = new RectangleF(rect.X, rect.Y, rect.Width, 80);
                    g.FillRectangle(Brushes.DimGray, rj);
                    g.DrawString(text, font, Brushes.White, rj, new StringFormat {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Center
                    });
                    rj = new RectangleF(rect.X, rect.Bottom - 30, rect.Width, 30);
                    g.FillRectangle(Brushes.DeepSkyBlue, rj);
                    text = "developer@mail.example";
                    g.DrawString(text, font, Brushes.White, rj, new StringFormat {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Center
                    });
                }
                using (Font font = new Font("맑은 고딕", 11, FontStyle.Bold)) {
                    string text = "열 정보가 설정되지 않습니다\n속성창의 Cols 에 열이름 및 크기정보를 설정하세요";
                    g.DrawString(text, font, Brushes.DarkMagenta, rect, new StringFormat {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Center
                    });
                }
                // With no columns, the edge is drawn in BackColor, which is BGColor.
                using (Pen pen = new Pen(this.BackColor, BorderSize))
                    g.DrawRectangle(pen, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
            } else {
                DrawBackground(g, rect);
                DrawColumns(g);
                DrawRows(g);
                DrawLines(g);
                DrawPage(g);
            }

            // In the designer, the overlay shows the last layout rectangle, the client rectangle
            // and the two resize counters.
            if (DesignMode) {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine(makerect.ToString());
                sb.AppendLine(this.DisplayRectangle.ToString());
                sb.AppendLine(resizecount.ToString());
                sb.AppendLine(sizechagedcnt.ToString());
                g.DrawString(sb.ToString(), this.Font, Brushes.Red, rect.Left, rect.Top);
            }
        }
        /// <summary>
        /// Set by DrawPage and stay empty until the first paint that shows paging.
        /// </summary>
        RectangleF pagerectu = RectangleF.Empty, pagerectd = RectangleF.Empty;
        /// <summary>
        /// True once the view has moved off the first page.
        /// </summary>
        public bool ShowUpButton { get { return this.DisplayIndex > 0; } }
        /// <summary>
        /// True while items remain past the current page. For example, 25 items with pages of 10
        /// from DisplayIndex 10 give 25 &gt; 20.
        /// </summary>
        public bool ShowDnButton { get { return (this.ItemCount > this.DisplayIndex + this.MaxListCount); } }

        /// <summary>
        /// Places two 50-pixel round buttons at the bottom right, 5 pixels from the edges and 3
        /// pixels apart. A grey button means it cannot move the view in that direction.
        /// </summary>
        public void DrawPage(Graphics g) {
            if (this.ShowPage == false) return;
            var p = (this.ItemCount > this.MaxListCount);
            int bsize = 50;
            pagerectu = new RectangleF(rect.Right - bsize - 5, rect.Bottom - (bsize * 2) - 3 - 5, bsize, bsize);
            pagerectd = new RectangleF(pagerectu.Left, pagerectu.Bottom + 3, bsize, bsize);

            if (p) {
                if (!this.ShowUpButton)
                    g.FillEllipse(Brushes.Gray, pagerectu);
                else
                    g.FillEllipse(Brushes.Tomato, pagerectu);
                if (!ShowDnButton)
                    g.FillEllipse(Brushes.Gray, pagerectd);
                else
                    g.FillEllipse(Brushes.DeepSkyBlue, pagerectd);
                g.DrawEllipse(Pens.DarkMagenta, pagerectu);
                g.DrawEllipse(Pens.DarkMagenta, pagerectd);
                using (Font font = new Font("Consolas", 25, FontStyle.Bold)) {
                    g.DrawString("▲", font, Brushes.Black, pagerectu, new StringFormat {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center
                    });
                    g.DrawString("▼", font, Brushes.Black, pagerectd, new StringFormat {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center
                    });

                }
            }
        }
        #region Draw Lines
        /// <summary>
        /// Draws a line under the header, then the bottom edge of every row except the last, the
        /// right edge of every column except the last, and finally the outer border. Rows and
        /// columns less than 1 pixel thick are skipped.
        /// </summary>
        public void DrawLines(Graphics g) {
            Pen cellpen = new Pen(CellBorderColor);
            if (ShowColumnHeader) {
                var row = Rows[0];
                g.DrawLine(cellpen, row.rect.X, row.rect.Top, row.rect.Right, row.rect.Top);
            }
            for (int i = 0; i < Rows.Length - 1; i++) {
                var row = Rows[i];
                if (row == null || row.rect.Height < 1) continue;
                g.DrawLine(cellpen, row.rect.X, row.rect.Bottom, row.rect.Right, row.rect.Bottom);
            }
            for (int i = 0; i < Cols.Length - 1; i++) {
                var col = Cols[i];
                if (col == null || col.rect.Width < 1) continue;
                g.DrawLine(cellpen, col.rect.Right, col.rect.Top, col.rect.Right, col.rect.Bottom);
            }
            cellpen.Dispose();
            if (BorderRadius > 0) {
                var rectPath = rect.GetRoundPath(BorderRadius);
                using (Pen pen = new Pen(BorderColor, BorderSize)) g.DrawPath(pen, rectPath);
            } else {
                using (Pen pen = new Pen(BorderColor, BorderSize)) g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            }
        }
        #endregion Draw Lines
        #region Draw Rows

        /// <summary>
        /// In the designer, Rows is replaced on every paint with sample rows and laid out again.
        /// Every array entry is then handed to DrawRow, which skips entries that are null or less
        /// than 1 pixel tall.
        /// </summary>
        public void DrawRows(Graphics g) {
            if (DesignMode) {
                // In the designer, Rows is replaced on every paint with MaxListCount sample rows
                // labelled R{i}C{k}, which are then laid out; any rows set before are discarded.
                Rows = new Row[MaxListCount];
                for (int i = 0; i < Rows.Length; i++) {
                    var rc = new List<cell>();
                    for (int k = 0; k < Cols.Length; k++) {
                        rc.Add(new cell() {
                            idx = k,
                            row = i,
                            col = k,
                            value = string.Format("R{0}C{1}", i, k)
                        });
                    }
                    Rows[i] = new Row((Rows.Length), rc.ToArray());
                }
                MakeRect(rect);
            }
            foreach (var r in Rows)
                DrawRow(g, r);
        }
        #endregion Draw Rows
        #region Draw Row

        /// <summary>
        /// In the designer, odd slots are shown as selected. A selected slot gets a
        /// semi-transparent blue gradient under its cells.
        /// </summary>
        public void DrawRow(Graphics g, Row row) {
            if (row == null || row.rect.Height < 1) return;
            if (DesignMode) row.Selected = (row.idx % 2 == 1);
            if (row.Selected) {
                using (LinearGradientBrush b = new LinearGradientBrush(row.rect, Color.FromArgb(150, Color.DeepSkyBlue), Color.FromArgb(150, Color.LightSkyBlue), LinearGradientMode.Vertical)) {
                    g.FillRectangle(b, row.rect);
                }
            }
            // The cell background comes from the slot's own cell, not from the item whose text is
            // shown.
            foreach (var c in row.cells) {
                if (c.BackColor != null)
                    if (c.BackColor != Color.Transparent)
                        using (var b = new SolidBrush(c.BackColor.Value))
                            g.FillRectangle(b, c.rect);

                // The text colour is taken from the first one that is set, in this order: cell,
                // row, column, then FGColor. The font follows the same order and ends with
                // Font_data.
                Color? fgc = c.ForeColor ?? row.ForeColor;
                if (!fgc.HasValue) fgc = row.ForeColor;
                if (!fgc.HasValue) fgc = Cols[c.col].ForeColor;
                if (!fgc.HasValue) fgc = this.FGColor;
                Font ft = null;
                if (c.Font != null) ft = c.Font;
                if (ft == null && row.Font != null) ft = row.Font;
                if (ft == null && Cols[c.col].Font != null) ft = Cols[c.col].Font;
                if (ft == null) {
                    ft = Font_data;
                } //폰트 결정

                using (var b = new SolidBrush(fgc.Value)) {
                    var s = "";
                    // The item is the entry at DisplayIndex plus the slot number. For example,
                    // DisplayIndex 10 and slot 3 read entry 13. Slots past ItemCount show empty
                    // text, and ValueIndex keeps its old value.
                    if (DisplayIndex + row.idx < ItemCount) {
                        row.ValueIndex = DisplayIndex + row.idx;
                        // The text comes from the item this slot shows, in the same column.
                        var item = Rows[row.ValueIndex];
                        var ic = item.cells[c.col];
                        string p = null;
                        // The format string is looked up on the item's cell first, then the item's
                        // row, then the column.
                        if (p == null && ic.FormatString != null) p = ic.FormatString;
                        if (p == null && item.FormatString != null) p = item.FormatString;
                        if (p == null && Cols[c.col].FormatString != null) p = Cols[c.col].FormatString;
                        // The format string is used only when the value's exact type is one of the
                        // listed numeric types, and formatting follows the current culture. Other
                        // types fall back to ToString, and a null value shows as empty.
                        if (p != null) {
                            var q = ic.value;
                            if (q != null) {
                                if (q.GetType() == typeof(int)) {
                                    s = ((int)q).ToString(p);
                                } else if (q.GetType() == typeof(Int64)) {
                                    s = ((Int64)q).ToString(p);
                                } else if (q.GetType() == typeof(uint)) {
                                    s = ((uint)q).ToString(p);
                                } else if (q.GetType() == typeof(UInt64)) {
                                    s = ((UInt64)q).ToString(p);
                                } else if (q.GetType() == typeof(UInt16)) {
                                    s = ((UInt16)q).ToString(p);
                                } else if (q.GetType() == typeof(Int16)) {
                                    s = ((Int16)q).ToString(p);
                                } else if (q.GetType() == typeof(float)) {
                                    s = ((float)q).ToString(p);
                                } else if (q.GetType() == typeof(double)) {
                                    s = ((double)q).ToString(p);
                                } else if (q.GetType() == typeof(Decimal)) {
                                    s = ((Decimal)q).ToString(p);
                                } else s = q.ToString();
                            } else s = string.Empty;
                        } else s = ic.value?.ToString() ?? string.Empty;
                    } else {
                        //빈행에는 디자인모드일 떄만 R#C# 표시
                        if (DesignMode) s = string.Format("R{0}C{1}", c.row, c.col);
                        else s = "";
                    }
                    // In the designer, the first column is prefixed with the item index that the
                    // slot shows.
                    if (DesignMode & c.col == 0) {
                        s = string.Format("[{0}] {1}", row.ValueIndex, s);
                    }
                    g.DrawString(s, ft, b, c.rect, new StringFormat {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center
                    });
                }
            }
        }
        #endregion Draw Row
        #region Draw Column

        /// <summary>
        /// The header cell is the top ColumnHeaderHeight pixels of the column's rectangle. A
        /// column's own non-transparent BackColor comes first; otherwise the shared header colours
        /// apply, and a Transparent header colour leaves the background showing.
        /// </summary>
        public void DrawColumn(Graphics g, Column col) {
            var rect = new RectangleF(col.rect.X, col.rect.Y, col.rect.Width, ColumnHeaderHeight);
            if (col.BackColor != null && col.BackColor != Color.Transparent) {
                var backcolor = col.BackColor.Value;
                using (var b = new SolidBrush(backcolor)) {
                    g.FillRectangle(b, rect);
                }
            }
            else if (this.ColumnHeaderBackColor != Color.Transparent) {
                if (this.ColumnHeaderBackColor2 != null) {
                    using (var b = new LinearGradientBrush(rect, ColumnHeaderBackColor, ColumnHeaderBackColor2.Value, LinearGradientMode.Vertical)) {
                        g.FillRectangle(b, rect);
                    }
                } else {
                    using (var b = new SolidBrush(ColumnHeaderBackColor)) {
                        g.FillRectangle(b, rect);
                    }
                }
            }
            // The title uses the column's ForeColor if it is set, otherwise FGColor, and is always
            // drawn in Font_title.
            var fgcolor = col.ForeColor;
            if (!fgcolor.HasValue) fgcolor = this.FGColor;
            using (var b = new SolidBrush(fgcolor.Value)) {
                g.DrawString(col.title ?? "", Font_title, b, rect, new StringFormat {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                });
            }
        }
        #endregion Draw Column
        #region Draw Colums

        /// <summary>
        /// With the header hidden, MakeRect starts the slots at the top, so nothing is drawn here.
        /// </summary>
        public void DrawColumns(Graphics g) {
            if (ShowColumnHeader == false) return;
            foreach (var c in Cols)
                DrawColumn(g, c);
        }
        #endregion Draw Colums
        /// <summary>
        /// Carries the idx of the row whose selection was toggled.
        /// </summary>
        public class Listindexchange : EventArgs {
            public int Index { get; set; }
            public Listindexchange(int index) {
                this.Index = index;
            }
        }
    }
}
