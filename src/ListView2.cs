/*
 * A Windows Forms control that paints a grid of text cells: header columns laid out left to right
 * with pixel or percent widths, rows stacked below them at a fixed height, and grid lines over the
 * result. Callers fill the Columns and Rows arrays, then change content through SetText, SetColor
 * and GetStyle, which reach into Row, whose cell array grows on demand. SetText and SetColor call
 * Invalidate, so OnPaint runs Draw again. Each paint recomputes the column, row and cell
 * rectangles before cells and headers draw themselves, so the Rect values are only current after a
 * paint. Colors resolve per cell from the cell's own ItemStyle, then the column's Style, then the
 * control's RowStyle or ColumnStyle. Alongside sit two ArrayList-based collections that number
 * their items and raise change events, a list wrapper for rows, and a property-grid editor that
 * opens a text dialog.
 */
using System;
using System.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace solmeLio
{
    public class ListView2 : Control
    {
        /// <summary>
        /// Value kind kept on Cell.Valuetype; a new Cell starts as String.
        /// </summary>
        public enum eCellValueType
        {
            Number,
            String,
            Lines
        }
        /// <summary>
        /// Palette read by SetColor(row, col, index), which copies the entry at that index into the
        /// cell's style.
        /// </summary>
        public ColorData[] ColorList { get; set; }
        /// <summary>
        /// When false, Draw gives the header a height of zero, so the first row starts at the top
        /// of the drawing area and the headers are not painted.
        /// </summary>
        public bool ColumnHeaderVisible
        { get; set; } = true;

        /// <summary>
        /// Color of the pen Draw uses for both the horizontal and the vertical grid lines.
        /// </summary>
        public Color BorderColor { get; set; } = Color.WhiteSmoke;
        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose(bool).
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// A named set of cell colors. Because BackColor2 here is a plain Color and not nullable,
        /// passing one to SetColor always gives the cell a BackColor2 value, so Cell.Draw fills it
        /// with a vertical gradient; with both back colors left at white the result looks flat
        /// white.
        /// </summary>
        public class ColorData
        {
            public Color BackColor { get; set; } = Color.White;

            /// <summary>
            /// Bottom color of the vertical gradient when copied into a cell style; BackColor is
            /// the top color.
            /// </summary>
            public Color BackColor2 { get; set; } = Color.White;
            public Color ForeColor { get; set; } = Color.Black;
            public string Tag { get; set; } = string.Empty;
        }

        /// <summary>
        /// Sets the drawing flags, the default font, the dark control background, the header and
        /// row heights, and the two shared styles that drawing falls back on.
        /// </summary>
        public ListView2()
        {
            InitializeComponent();

            // The control paints everything itself in OnPaint, with WM_ERASEBKGND skipped and the
            // output double-buffered, so a repaint goes to screen in one step without flicker.
            SetStyle(
                   ControlStyles.UserPaint |
                   ControlStyles.AllPaintingInWmPaint |
                   ControlStyles.OptimizedDoubleBuffer |
                   ControlStyles.SupportsTransparentBackColor
                  , true);
            // Not a container, but able to take focus; ResizeRedraw repaints the whole control on
            // each resize, which the layout needs because percent column widths and the number of
            // grid lines both depend on the control's size.
            SetStyle(ControlStyles.ContainerControl, false);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            // The control font is used for the centered status text in Draw; cells and headers use
            // their style fonts or a built-in 9-point font.
            Font = new Font("맑은 고딕", 9.0f);
            MinimumSize = new Size(30, 30);
            BackColor = Color.FromArgb(32, 32, 32);
            ForeColor = Color.White;
            // Header band of 35 pixels and rows of 25 pixels; Draw places row n at header height
            // plus n times RowHeight.
            ColumnHeight = 35;
            RowHeight = 25;
            // Fallback passed to Column.Draw for any column whose own Style is null.
            ColumnStyle = new ItemStyle
            {
                BackColor = Color.White,
                ForeColor = Color.Black,
                Font = new Font("맑은 고딕", 9.0f, FontStyle.Bold)
            };
            // Shared row style: Draw fills the data area and any empty cell slot with its
            // BackColor, passes it to Cell.Draw as the last fallback, and GetStyle clones it for
            // cells that get their own style.
            RowStyle = new ItemStyle
            {
                BackColor = Color.White,
                ForeColor = Color.Black,
                Font = new Font("맑은 고딕", 9.0f)
            };
        }

        /// <summary>
        /// Stores text in one cell and repaints. The row's cell array is grown and the Cell created
        /// if needed, so any column index at or above zero is accepted.
        /// </summary>
        public void SetText(int rowindex, int colindex, string value)
        {
            // A row index past the end of Rows is ignored quietly; nothing is stored and there is
            // no repaint.
            if (rowindex >= Rows.Length) return;
            var row = Rows[rowindex];
            row.SetText(colindex, value);
            Invalidate();
        }
        /// <summary>
        /// Copies the back, gradient and fore colors of a ColorData into the cell's own style and
        /// repaints. The font of that style is left as it was.
        /// </summary>
        public void SetColor(int rowindex, int colindex, ColorData color)
        {
            if (rowindex >= Rows.Length) return;
            // GetStyle gives the cell a private clone of RowStyle if it has none yet, so these
            // writes change only this one cell and not the shared RowStyle.
            var cell = GetStyle(rowindex, colindex);
            cell.BackColor = color.BackColor;
            cell.BackColor2 = color.BackColor2;
            cell.ForeColor = color.ForeColor;
            Invalidate();
        }
        /// <summary>
        /// Looks the colors up in ColorList by position and delegates to the ColorData overload.
        /// </summary>
        public void SetColor(int rowindex, int colindex, int colorindex)
        {
            var color = ColorList[colorindex];
            SetColor(rowindex, colindex, color);
        }
        /// <summary>
        /// Returns the cell's own style, creating it first when missing, so a caller can edit the
        /// returned object in place. It returns null only when rowindex is past the end of Rows. It
        /// does not repaint; call Invalidate after editing.
        /// </summary>
        public ItemStyle GetStyle(int rowindex, int cellindex)
        {
            if (rowindex >= Rows.Length) return null;
            var row = Rows[rowindex];
            var style = row.GetStyle(cellindex);
            // The clone copies the colors and the Font reference of RowStyle, so the cell's style
            // starts looking like the row default but later color edits stay local to the cell.
            if (style == null) row.SetStyle(cellindex, RowStyle.Clone());
            return row.GetStyle(cellindex);
        }
        /// <summary>
        /// Returns the Cell at that position. Through Row.GetCell this may grow the row's cell
        /// array and create an empty Cell, so even a read changes the row's data.
        /// </summary>
        public Cell GetCell(int rowindex, int cellindex)
        {
            if (rowindex >= Rows.Length) return null;
            var row = Rows[rowindex];
            return row.GetCell(cellindex);
        }


        /// <summary>
        /// Sets high quality drawing on the Graphics and hands Draw the client area minus Padding.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Inner rectangle: for a 200x100 control with Padding 5 on every side this is (5, 5,
            // 190, 90).
            RectangleF rc = new RectangleF(
                DisplayRectangle.Left + Padding.Left, DisplayRectangle.Top + Padding.Top,
                DisplayRectangle.Width - Padding.Left - Padding.Right,
                DisplayRectangle.Height - Padding.Top - Padding.Bottom
            );
            Draw(e.Graphics, rc);
        }

        /// <summary>
        /// Style for header cells that have no Style of their own.
        /// </summary>
        public ItemStyle ColumnStyle { get; set; }
        /// <summary>
        /// Height of the header band in pixels, used only while ColumnHeaderVisible is true.
        /// </summary>
        public int ColumnHeight { get; set; }
        public ItemStyle RowStyle { get; set; }
        /// <summary>
        /// Fixed height of each drawn row, also the spacing of the horizontal grid lines.
        /// </summary>
        public int RowHeight { get; set; }
        /// <summary>
        /// Column layout in display order; Draw returns early with only a message when this is null
        /// or empty.
        /// </summary>
        public Column[] Columns { get; set; }
        /// <summary>
        /// Rows in display order; null entries are skipped by Draw and do not take up a row slot.
        /// </summary>
        public Row[] Rows { get; set; }

        /// <summary>
        /// Paints the whole grid onto g in this order: background, status text, column layout, data
        /// area fill, cells, headers, grid lines. The parameter named DisplayRectangle hides the
        /// control property of the same name; where the code writes this.DisplayRectangle it means
        /// the control's own unpadded rectangle.
        /// </summary>
        public void Draw(Graphics g, RectangleF DisplayRectangle)
        {
            // Client rectangle one pixel smaller on the right and bottom, so lines drawn at its
            // edges stay inside the control.
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            g.FillRectangle(new SolidBrush(BackColor), DisplayRectangle);
            // Without columns there is no layout to compute, so only a centered message is drawn
            // on the background.
            if (Columns == null || Columns.Length < 1)
            {
                g.DrawString(
                    "열 정보가 설정되지 않았습니다",
                    Font,
                    Brushes.White,
                    DisplayRectangle,
                    new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }
                    );
                return;
            }

            g.DrawString(
                string.Format("열 수량 : {0}", Columns.Length),
                Font,
                Brushes.White,
                DisplayRectangle,
                new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }
                );

            // Lays the columns out left to right from the padded left edge. Each Column.Rect is
            // rewritten on every paint and later serves as the x position and width for that
            // column's cells.
            float left = DisplayRectangle.Left;
            int headerHeight = ColumnHeaderVisible ? ColumnHeight : 0;
            foreach (var col in Columns)
            {
                // Pixel width is used as given. Percent width is a share of the control's full
                // display width, with integer division: a 400-pixel-wide control and Width 25 give
                // 400 * 25 / 100 = 100 pixels, and Width 33 on a 250-pixel control gives 82.
                int colWidth = col.SizeOption == ColumnSizeOption.Pixel ? col.Width : this.DisplayRectangle.Width * col.Width / 100;
                col.Rect = new RectangleF(left, DisplayRectangle.Top, colWidth, headerHeight);
                left += colWidth;
            }

            // Area bounded by the padded client rectangle; it sets the extent of the horizontal
            // grid lines and the bottom of the vertical ones.
            RectangleF area = new RectangleF(
                rect.Left + Padding.Left, rect.Top + Padding.Top,
                rect.Width - Padding.Left - Padding.Right,
                rect.Height - Padding.Top - Padding.Bottom
            );
            // The data area is filled with the row background first, so space below the last row,
            // or the whole grid when there are no rows, shows that color.
            g.FillRectangle(new SolidBrush(RowStyle.BackColor), area);

            if (Rows != null && Rows.Length != 0)
            {
                int rowIndex = 0;
                foreach (var row in Rows)
                {
                    // A null row is skipped before rowIndex is incremented, so the rows after it
                    // move up and leave no empty band.
                    if (row == null) continue;
                    // Row top is the area top plus the header height plus rowIndex times
                    // RowHeight: with top 0, header 35 and RowHeight 25, the third drawn row
                    // (rowIndex 2) starts at 85.
                    row.Rect = new RectangleF(DisplayRectangle.Left, DisplayRectangle.Top + headerHeight + rowIndex * RowHeight, DisplayRectangle.Width, RowHeight);
                    for (int colIndex = 0; colIndex < Columns.Length; colIndex++)
                    {
                        var col = Columns[colIndex];
                        // Cell rectangle takes its x and width from the column and its y and
                        // height from the row, so cells line up with the headers above them.
                        RectangleF cellRect = new RectangleF(col.Rect.Left, row.Rect.Top, col.Rect.Width, row.Rect.Height);
                        // A row may have fewer cells than there are columns, or null slots; those
                        // positions are painted as plain row background instead.
                        if (row.Cells != null && colIndex < row.Cells.Length && row.Cells[colIndex] != null)
                        {
                            var cell = row.Cells[colIndex];
                            // Cell.Draw paints into Rect, so Rect must be assigned before the
                            // call; the column's own Style goes in as the column fallback.
                            cell.Rect = cellRect;
                            cell.Draw(g, RowStyle, col.Style);
                        }
                        else
                        {
                            // Fill for a column position that has no Cell object in this row.
                            if (RowStyle != null) g.FillRectangle(new SolidBrush(RowStyle.BackColor), cellRect);
                        }
                    }
                    rowIndex++;
                }
            }

            // Headers are painted after the cells so they sit on top of anything drawn in the
            // header band.
            if (Columns != null && ColumnHeaderVisible)
            {
                foreach (var col in Columns)
                    col.Draw(g, ColumnStyle);
            }

            if (Rows != null && Columns != null)
            {
                // Number of horizontal lines is the height below the header divided by RowHeight,
                // rounded up. A 200-pixel-high control with no padding gives an area height of
                // 199; (199 - 35) / 25 = 6.56, so 7 lines are drawn, filling the area whether or
                // not there are rows.
                int lineCount = (int)Math.Ceiling((area.Height - headerHeight) / RowHeight);
                Pen pen = new Pen(BorderColor);
                for (int i = 0; i < lineCount; i++)
                {
                    // First line at the bottom of the header band, then one every RowHeight: with
                    // the numbers above, y = 35, 60, 85 up to 185.
                    float y = area.Top + i * RowHeight + headerHeight;
                    g.DrawLine(pen, area.Left, y, area.Right, y);
                }
                // Vertical lines appear only when at least one row exists; each runs along a
                // column's right edge from the header top down to the area bottom.
                if (Rows != null && Rows.Length != 0)
                {
                    foreach (var col in Columns)
                        g.DrawLine(pen, col.Rect.Right, col.Rect.Top, col.Rect.Right, area.Bottom);
                }
                // The pen is created once for all lines and released here.
                pen.Dispose();
            }
        }

        /// <summary>
        /// Disposes the component container on explicit dispose, then lets the base control release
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

        /// <summary>
        /// Creates the container that Dispose(bool) releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// How Column.Width is read during layout: Pixel as pixels, Percent as a share of the
        /// control's display width.
        /// </summary>
        public enum ColumnSizeOption
        {
            Pixel,
            Percent
        }
        /// <summary>
        /// One drawn text cell. Its Rect is set by ListView2.Draw right before each Cell.Draw call,
        /// and its Style, when set, takes priority over every shared style.
        /// </summary>
        public class Cell
        {
            public ItemStyle Style { get; set; }
            /// <summary>
            /// Owner, display position and list position are set by CellCollection.Add and
            /// AddRange; Clear sets the owner back to null.
            /// </summary>
            public ListView2 DataGridViewInternal { get; set; }
            public int DisplayIndex { get; set; }
            public int IndexInternal { get; set; }
            public string Text { get; set; }

            /// <summary>
            /// Delegates to the string constructor with null, so Text starts as an empty string.
            /// </summary>
            public Cell()
                : this(null)
            {
            }

            public eCellValueType Valuetype { get; set; } = eCellValueType.String;
            /// <summary>
            /// A null value becomes an empty string, so Text starts non-null; Style starts null so
            /// the cell draws with the column or row fallback.
            /// </summary>
            public Cell(string value)
            {
                Style = null;
                if (value == null)
                    Text = string.Empty;
                else
                    Text = value;
            }
            /// <summary>
            /// Area the cell last painted into, assigned by ListView2.Draw on each paint.
            /// </summary>
            public RectangleF Rect { get; set; }
            public override string ToString()
            {
                return "Cell - " + Text;
            }
            /// <summary>
            /// Reading gives black while the cell has no Style; writing creates a new ItemStyle
            /// first, which starts with white back, black fore and no gradient.
            /// </summary>
            public Color ForeColor
            {
                get
                {
                    if (Style == null) return Color.Black;
                    else return Style.ForeColor;
                }
                set
                {
                    // Once this creates a Style, Cell.Draw uses it for all colors, so the column
                    // and row fallbacks stop applying to this cell.
                    if (Style == null) Style = new ItemStyle();
                    Style.ForeColor = value;
                }
            }
            public Color BackColor
            {
                get
                {
                    if (Style == null) return Color.White;
                    else return Style.BackColor;
                }
                set
                {
                    if (Style == null) Style = new ItemStyle();
                    Style.BackColor = value;
                }
            }
            /// <summary>
            /// Reading with no Style gives white rather than null. Writing null stores null in the
            /// style, which makes Cell.Draw fill with a solid color again.
            /// </summary>
            public Color? BackColor2
            {
                get
                {
                    if (Style == null) return Color.White;
                    else return Style.BackColor2;
                }
                set
                {
                    if (Style == null) Style = new ItemStyle();
                    Style.BackColor2 = value;
                }
            }
            /// <summary>
            /// The fill and text come from the first source that is set: the cell's own Style, then
            /// colstyle, then rowstyle, then white, black and the built-in font. ListView2.Draw
            /// passes the column's own Style as colstyle, so a styled column wins over RowStyle.
            /// </summary>
            public void Draw(Graphics g, ItemStyle rowstyle, ItemStyle colstyle)
            {
                // Defaults for the case where no style at all is given: white fill, black text, no
                // gradient, built-in font.
                Color backcolor = Color.White;
                Color? backcolor2 = null;
                Color forecolor = Color.Black;
                Font font = null;
                if (Style != null)
                {
                    forecolor = Style.ForeColor;
                    backcolor = Style.BackColor;
                    if (Style.Font != null) font = Style.Font;
                    if (Style.BackColor2.HasValue)
                        backcolor2 = this.Style.BackColor2.Value;

                }
                else if (colstyle != null)
                {
                    forecolor = colstyle.ForeColor;
                    backcolor = colstyle.BackColor;
                    if (colstyle.Font != null) font = colstyle.Font;
                    if (colstyle.BackColor2.HasValue)
                        backcolor2 = colstyle.BackColor2.Value;
                }
                else if (rowstyle != null)
                {
                    forecolor = rowstyle.ForeColor;
                    backcolor = rowstyle.BackColor;
                    if (rowstyle.Font != null) font = rowstyle.Font;
                    if (rowstyle.BackColor2.HasValue)
                        backcolor2 = rowstyle.BackColor2.Value;
                }

                // A gradient is used only when the chosen style has BackColor2 set; white to white
                // still goes through the gradient brush.
                if (backcolor2.HasValue)
                {

                    // Vertical gradient over Rect: BackColor at the top edge, BackColor2 at the
                    // bottom edge.
                    using (var brush = new LinearGradientBrush(Rect, backcolor, backcolor2.Value, LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, this.Rect);
                    }
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(backcolor))
                    { g.FillRectangle(brush, Rect); }
                }

                // The built-in font is made only when no style gives one, and only it is disposed.
                bool bMade = font == null;
                if (bMade) font = new Font("맑은 고딕", 9.0f);
                using (SolidBrush brush = new SolidBrush(forecolor))
                    g.DrawString(
                        Text ?? "",
                        font,
                        brush,
                        Rect,
                        new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }
                        );
                if (bMade) font.Dispose();
            }
        }
        /// <summary>
        /// One header column. Its Width and SizeOption drive layout in ListView2.Draw, which also
        /// writes Rect on each paint before calling Draw.
        /// </summary>
        public class Column
        {
            /// <summary>
            /// Visibility, frozen and selected flags read by ColumnCollection.UpdateColumnCaches
            /// when this column is added.
            /// </summary>
            public DataGridViewElementStates State { get; set; }
            public int IndexInternal { get; set; }
            public int DisplayIndex { get; set; }
            public string Text { get; set; }


            public ItemStyle Style { get; set; }
            public ColumnSizeOption SizeOption { get; set; }
            public int Width { get; set; }
            public RectangleF Rect { get; set; }
            public Column()
                : this(string.Empty)
            {

            }
            /// <summary>
            /// New columns are 50 pixels wide in Pixel mode, with DisplayIndex 0 and no own style,
            /// so they draw with ColumnStyle.
            /// </summary>
            public Column(string columnText)
            {
                Text = columnText;
                DisplayIndex = 0;
                Style = null;
                SizeOption = ColumnSizeOption.Pixel;
                Width = 50;
            }
            public ListView2 DataGridViewInternal { get; set; }
            /// <summary>
            /// Paints the header box and its centered text into Rect. The fallback is
            /// all-or-nothing: when the column's own Style is set, the passed style is not read at
            /// all, not even for a missing font.
            /// </summary>
            public void Draw(Graphics g, ItemStyle style = null)
            {
                // With no style at all the header is white text on black, the reverse of the cell
                // defaults.
                Color forecolor = Color.White,
                    backcolor = Color.Black;
                Color? backcolor2 = null;
                Font font = null;
                // BackColor2 is copied as it stands, null included, unlike Cell.Draw, which copies
                // it only when it has a value.
                if (Style != null)
                {
                    forecolor = Style.ForeColor;
                    backcolor = Style.BackColor;
                    font = Style.Font;
                    backcolor2 = Style.BackColor2;
                }
                else if (style != null)
                {
                    forecolor = style.ForeColor;
                    backcolor = style.BackColor;
                    backcolor2 = style.BackColor2;
                    font = style.Font;
                }
                // A gradient needs a second color that is present and not Transparent; either case
                // falls back to a solid fill with the back color.
                if (backcolor2 != null && backcolor2 != Color.Transparent)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(Rect, backcolor, backcolor2.Value, LinearGradientMode.Vertical))
                        g.FillRectangle(brush,
                            Rect.Left,
                            Rect.Top,
                            Rect.Width,
                            Rect.Height
                        );
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(backcolor))
                        g.FillRectangle(brush,
                            Rect.Left,
                            Rect.Top,
                            Rect.Width,
                            Rect.Height
                        );
                }

                // The built-in font is created only when neither style gives one, and only that
                // font is disposed after drawing; a style's font belongs to the style.
                bool bMade = false;
                if (font == null)
                {
                    bMade = true;
                    font = new System.Drawing.Font("맑은 고딕", 9.0f);
                }
                using (SolidBrush brush = new SolidBrush(forecolor))
                    g.DrawString(
                        Text,
                        font,
                        brush,
                        Rect,
                        new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }
                        );


                if (bMade) font.Dispose();
            }
        }
        /// <summary>
        /// Colors and font for a cell or header. The type converter lets a property grid expand it
        /// into its four parts.
        /// </summary>
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class ItemStyle
        {
            public Color BackColor { get; set; }
            public Color? BackColor2 { get; set; }
            public Color ForeColor { get; set; }

            public Font Font { get; set; }

            public ItemStyle()
            {
                BackColor = Color.White;
                ForeColor = Color.Black;
                BackColor2 = null;
            }
            /// <summary>
            /// Copies the three colors and the Font reference into a new ItemStyle, so both objects
            /// share the same Font instance while their colors can change apart.
            /// </summary>
            public ItemStyle Clone()
            {
                return new ItemStyle { BackColor = this.BackColor, ForeColor = this.ForeColor, BackColor2 = this.BackColor2, Font = this.Font };
            }
        }
        /// <summary>
        /// One grid row. Its cells are stored by column position, and each accessor goes through
        /// CheckArray, which grows the array and creates a missing Cell first.
        /// </summary>
        public class Row
        {
            public ItemStyle Style { get; set; }
            public void SetText(int colindex, string value)
            {
                var cell = CheckArray(colindex);
                // A null value is stored as null, and Cell.Draw shows that as empty. The static
                // Equals lets a later call replace a null Text.
                if (false == string.Equals(cell.Text, value))
                {
                    cell.Text = value;
                }
            }
            /// <summary>
            /// Replaces the cell's style object; passing null returns that cell to the column and
            /// row fallbacks.
            /// </summary>
            public void SetStyle(int cellindex, ItemStyle style)
            {
                var cell = CheckArray(cellindex);
                cell.Style = style;
            }
            /// <summary>
            /// Returns the cell's own style, which is null until something assigns one; the cell is
            /// created if it was missing.
            /// </summary>
            public ItemStyle GetStyle(int cellindex)
            {
                var cell = CheckArray(cellindex);
                return cell.Style;
            }
            /// <summary>
            /// Returns the cell at that position, creating it first if needed, so the result is a
            /// Cell even for a new index.
            /// </summary>
            public Cell GetCell(int cellindex)
            {
                var cell = CheckArray(cellindex);
                return cell;
            }
            /// <summary>
            /// Unlike ListView2.SetColor, this copies only the two back colors and writes into the
            /// style the cell already has, without cloning RowStyle first.
            /// </summary>
            public void SetColor(int cellindex, ColorData color)
            {
                var style = GetStyle(cellindex);
                style.BackColor = color.BackColor;
                style.BackColor2 = color.BackColor2;
            }
            /// <summary>
            /// Makes sure Cells has a non-null Cell at colindex and returns it. The array only
            /// grows, to exactly colindex + 1, keeping the existing cells at their positions.
            /// </summary>
            private Cell CheckArray(int colindex)
            {
                // For a null array this first makes an array of length colindex, which the next
                // check then grows to colindex + 1: colindex 0 gives a one-element array.
                if (this.Cells == null) this.Cells = new Cell[colindex];
                if (colindex >= this.Cells.Length)
                {
                    // With a 2-element array and colindex 4, the new array has 5 slots; slots 0
                    // and 1 are copied over, slots 2 and 3 stay null, and slot 4 is filled just
                    // below.
                    Cell[] temp = new Cell[colindex + 1];
                    Array.Copy(this.Cells, temp, this.Cells.Length);
                    this.Cells = temp;
                }
                var cell = this.Cells[colindex];
                // Empty slots get a fresh Cell, so gaps left by growing are filled only when each
                // index is first used.
                if (cell == null)
                {
                    cell = new Cell();
                    this.Cells[colindex] = cell;
                }
                return cell;
            }
            public RectangleF Rect { get; set; }
            /// <summary>
            /// Cells by column position; ListView2.Draw treats a short array or a null slot as an
            /// empty cell.
            /// </summary>
            public Cell[] Cells { get; set; }
        }
        /// <summary>
        /// ArrayList-backed list of Cell objects. Add numbers each item by its position and raises
        /// a change event; AddRange orders items by DisplayIndex before appending them. The
        /// ListBindable(false) attribute keeps it from being offered as a data source.
        /// </summary>
        [System.ComponentModel.ListBindable(false)]
        public class CellCollection : BaseCollection, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
        {
            /// <summary>
            /// Backing store, also exposed through the base class's List property, so the base
            /// Count and CopyTo read from it.
            /// </summary>
            private ArrayList items = new ArrayList();
            private CollectionChangeEventHandler onCollectionChanged;

            /// <summary>
            /// Items in display order; set to null whenever the order may have changed.
            /// VerifyColumnOrderCache checks it only when it is non-null.
            /// </summary>
            private ArrayList itemsSorted;

            /// <summary>
            /// Cached counts and widths; -1 means not computed. The constructor and the Invalidate
            /// methods set them to -1.
            /// </summary>
            private int columnCountsVisible;
            private int columnCountsVisibleSelected;

            private int columnsWidthVisible;
            private int columnsWidthVisibleFrozen;

            /// <summary>
            /// Owning control, handed to every added item as its DataGridViewInternal.
            /// </summary>
            private ListView2 dataGridView;

            /// <summary>
            /// Caches start at -1; the owner is stored after that.
            /// </summary>
            public CellCollection(ListView2 dataGridView)
            {
                InvalidateCachedColumnCounts();
                InvalidateCachedColumnsWidths();
                this.dataGridView = dataGridView;
            }
            internal void InvalidateCachedColumnsWidths()
            {
                this.columnsWidthVisible = this.columnsWidthVisibleFrozen = -1;
            }
            internal void InvalidateCachedColumnCounts()
            {
                this.columnCountsVisible = this.columnCountsVisibleSelected = -1;
            }
            internal void InvalidateCachedColumnsOrder()
            {
                this.itemsSorted = null;
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            protected override ArrayList List
            {
                get
                {
                    return this.items;
                }
            }

            protected ListView2 DataGridView
            {
                get
                {
                    return this.dataGridView;
                }
            }
            /// <summary>
            /// Same as Count, the number of items in the ArrayList.
            /// </summary>
            public int Length
            {
                get { return this.Count; }
            }
            public Cell this[int index]
            {
                get
                {
                    return (Cell)this.items[index];
                }
            }

            /// <summary>
            /// Finds the first cell whose Text equals the name, ignoring case with ordinal
            /// comparison. It returns null when nothing matches and throws for a null name.
            /// </summary>
            public Cell this[string columnName]
            {
                get
                {
                    if (columnName == null)
                    {
                        throw new ArgumentNullException("columnName");
                    }
                    int count = this.items.Count;
                    for (int i = 0; i < count; i++)
                    {
                        Cell cell = (Cell)this.items[i];
                        if (string.Equals(cell.Text, columnName, StringComparison.OrdinalIgnoreCase))
                        {
                            return cell;
                        }
                    }
                    return null;
                }
            }
            /// <summary>
            /// Explicit add and remove accessors that store handlers in the private delegate raised
            /// by OnCollectionChanged.
            /// </summary>
            public event CollectionChangeEventHandler CollectionChanged
            {
                add
                {
                    this.onCollectionChanged += value;
                }
                remove
                {
                    this.onCollectionChanged -= value;
                }
            }

            /// <summary>
            /// Creates a Cell with the given text and adds it through Add(Cell), so it gets the
            /// same numbering and event.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public virtual int Add(string headerText)
            {
                Cell dataGridViewColumn = new Cell();
                dataGridViewColumn.Text = headerText;
                return this.Add(dataGridViewColumn);
            }

            /// <summary>
            /// Appends a cell and returns its position. Both DisplayIndex and IndexInternal are set
            /// to that position, so cells added only through this method have display order equal
            /// to list order.
            /// </summary>
            public virtual int Add(Cell dataGridViewColumn)
            {
                Debug.Assert(this.DataGridView != null);
                InvalidateCachedColumnsOrder();
                int index = this.items.Add(dataGridViewColumn);
                // A cell added at position 3 gets DisplayIndex 3 and IndexInternal 3, which keeps
                // GetColumnAtDisplayIndex on its fast path.
                dataGridViewColumn.DisplayIndex = index;
                dataGridViewColumn.IndexInternal = index;
                dataGridViewColumn.DataGridViewInternal = this.dataGridView;
                UpdateColumnCaches(dataGridViewColumn, true /*adding*/);

                // Raises an Add event carrying the new cell; the insertion flag is false and the
                // current-cell point (-1, -1) means none.
                OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, dataGridViewColumn), false, new Point(-1, -1));

                Debug.Assert(this.itemsSorted == null || this.VerifyColumnOrderCache());

                return index;
            }

            /// <summary>
            /// Appends several cells in display order. Cells with a DisplayIndex other than -1 come
            /// first, sorted ascending; cells with -1 follow in their given order. The sorted order
            /// is also written back into the caller's array, so the argument is reordered.
            /// </summary>
            public virtual void AddRange(params Cell[] dataGridViewColumns)
            {
                if (dataGridViewColumns == null)
                {
                    throw new ArgumentNullException("dataGridViewColumns");
                }
                Debug.Assert(this.DataGridView != null);
                ArrayList columnsWithDisplayIndexSet = new ArrayList(dataGridViewColumns.Length);
                ArrayList sortedDataGridViewColumns = new ArrayList(dataGridViewColumns.Length);
                foreach (Cell dataGridViewColumn in dataGridViewColumns)
                {
                    // DisplayIndex -1 marks a cell with no requested position; a new Cell has 0,
                    // so it goes into this sorted group.
                    if (dataGridViewColumn.DisplayIndex != -1)
                    {
                        columnsWithDisplayIndexSet.Add(dataGridViewColumn);
                    }
                }
                // Selection sort: each pass takes the smallest remaining DisplayIndex. The strict
                // less-than keeps the first of equal values, so ties keep their input order. Input
                // display indexes 2, -1, 0 give the order 0, 2, then the -1 cell.
                while (columnsWithDisplayIndexSet.Count > 0)
                {
                    int minDisplayIndex = int.MaxValue;
                    int minDisplayIndexPosition = -1;
                    for (int columnAheadPosition = 0; columnAheadPosition < columnsWithDisplayIndexSet.Count; columnAheadPosition++)
                    {
                        Cell columnAhead = (Cell)columnsWithDisplayIndexSet[columnAheadPosition];
                        if (columnAhead.DisplayIndex < minDisplayIndex)
                        {
                            minDisplayIndex = columnAhead.DisplayIndex;
                            minDisplayIndexPosition = columnAheadPosition;
                        }
                    }
                    Debug.Assert(minDisplayIndexPosition >= 0);
                    sortedDataGridViewColumns.Add(columnsWithDisplayIndexSet[minDisplayIndexPosition]);
                    columnsWithDisplayIndexSet.RemoveAt(minDisplayIndexPosition);
                }
                // Cells without a requested position go after all positioned ones, in the order
                // they were passed.
                foreach (Cell dataGridViewColumn in dataGridViewColumns)
                {
                    if (dataGridViewColumn.DisplayIndex == -1)
                    {
                        sortedDataGridViewColumns.Add(dataGridViewColumn);
                    }
                }
                // Copies the sorted order back into the argument array, which has the same length
                // as the sorted list.
                int i = 0;
                foreach (Cell dgvc in sortedDataGridViewColumns)
                {
                    dataGridViewColumns[i] = dgvc;
                    ++i;
                }
                // Each cell is appended in sorted order and gets its list position as
                // IndexInternal; unlike Add, DisplayIndex keeps the value the caller set.
                foreach (Cell dataGridViewColumn in dataGridViewColumns)
                {
                    InvalidateCachedColumnsOrder();
                    int index = this.items.Add(dataGridViewColumn);
                    dataGridViewColumn.IndexInternal = index;
                    dataGridViewColumn.DataGridViewInternal = this.dataGridView;
                    UpdateColumnCaches(dataGridViewColumn, true /*adding*/);
                }

                // One Refresh event for the whole batch, raised straight through the protected
                // overload, so the debug check of display indexes done by the private overload is
                // not run here.
                OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, /*proposedNewColumn*/ null));

                Debug.Assert(this.itemsSorted == null || this.VerifyColumnOrderCache());
            }

            /// <summary>
            /// Calls every subscribed handler with this collection as sender; with no subscribers
            /// nothing happens. Subclasses can override it to react before or after raising.
            /// </summary>
            protected virtual void OnCollectionChanged(CollectionChangeEventArgs e)
            {
                if (this.onCollectionChanged != null)
                {
                    this.onCollectionChanged(this, e);
                }
            }

            /// <summary>
            /// True when each display index from 0 to Count - 1 belongs to some item. Items
            /// numbered 0, 1, 1 fail, because index 2 is not found.
            /// </summary>
            internal bool VerifyColumnDisplayIndexes()
            {
                // Debug-only method: verify that the column DisplayIndexes make sense

                for (int j = 0; j < this.items.Count; j++)
                {
                    if (GetColumnAtDisplayIndex(j) == null)
                    {
                        return false;
                    }
                }
                return true;
            }
            /// <summary>
            /// Finds the item whose DisplayIndex equals the argument. The item at that list
            /// position is checked first, which hits when display order matches list order;
            /// otherwise the whole list is scanned. Out-of-range values give null.
            /// </summary>
            internal Cell GetColumnAtDisplayIndex(int displayIndex)
            {
                // Go straight at it
                if (displayIndex < 0 || displayIndex >= this.items.Count)
                {
                    return null;
                }

                Cell dataGridViewColumn = (Cell)this.items[displayIndex];
                if (dataGridViewColumn.DisplayIndex == displayIndex)
                {
                    // One lucky guess
                    return dataGridViewColumn;
                }

                //search rest of collection
                for (int index = 0; index < this.items.Count; index++)
                {
                    dataGridViewColumn = (Cell)this.items[index];
                    if (dataGridViewColumn.DisplayIndex == displayIndex)
                    {
                        //found proper index
                        return dataGridViewColumn;
                    }
                }
                //couldn't find the column in the collection
                return null;
            }

            /// <summary>
            /// Runs the change in three steps in a fixed order: the pre-notification hook, then the
            /// public event, then the post-notification hook with the insertion flag and new
            /// current cell. In debug builds it first asserts that the display indexes are
            /// consistent.
            /// </summary>
            private void OnCollectionChanged(
                CollectionChangeEventArgs ccea,
                bool changeIsInsertion,
                Point newCurrentCell)
            {
                Debug.Assert(VerifyColumnDisplayIndexes());

                this.OnCollectionChanged_PreNotification(ccea);
                // Raise the event to notify the interested parties
                this.OnCollectionChanged(ccea);
                this.OnCollectionChanged_PostNotification(ccea, changeIsInsertion, newCurrentCell);
            }

            private void OnCollectionChanged_PreNotification(CollectionChangeEventArgs ccea)
            {
                Debug.Assert(this.DataGridView != null);
            }

            private void OnCollectionChanged_PostNotification(CollectionChangeEventArgs ccea,
                    bool changeIsInsertion, Point newCurrentCell)
            {
                Debug.Assert(this.DataGridView != null);
                Cell dataGridViewColumn = (Cell)ccea.Element;

                if (ccea.Action == CollectionChangeAction.Add && changeIsInsertion)
                {
                }
                else if (ccea.Action == CollectionChangeAction.Remove)
                {
                }
            }

            /// <summary>
            /// True only when the sorted cache holds every item and display indexes rise by exactly
            /// 1 from one entry to the next; a null cache counts as not valid.
            /// </summary>
            private bool VerifyColumnOrderCache()
            {
                if (this.itemsSorted == null)
                {
                    return false;
                }
                if (this.itemsSorted.Count != this.items.Count)
                {
                    return false;
                }
                for (int i = 0; i < this.itemsSorted.Count - 1; i++)
                {
                    if (((Cell)this.itemsSorted[i + 1]).DisplayIndex !=
                        ((Cell)this.itemsSorted[i]).DisplayIndex + 1)
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Removes all items and raises one Refresh event; on an empty collection nothing
            /// happens and no event is raised.
            /// </summary>
            public virtual void Clear()
            {
                if (this.Count > 0)
                {
                    // Cache the columns in a temp array
                    Cell[] oldArray = new Cell[this.items.Count];

                    for (int index = 0; index < this.Count; index++)
                    {
                        Cell dataGridViewColumn = this[index];
                        // Each removed item is detached from the owning control before the list is
                        // emptied.
                        dataGridViewColumn.DataGridViewInternal = null;
                    }
                    // Copy the contents from this collection to the new array
                    this.CopyTo(oldArray, 0);

                    this.InvalidateCachedColumnsOrder();

                    // Clear the collection
                    this.items.Clear();

                    // Force recalculation of cached values when next accessed
                    InvalidateCachedColumnCounts();
                    InvalidateCachedColumnsWidths();

                    OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, /*proposedNewColumn*/null),
                                        changeIsInsertion: false,
                                        newCurrentCell: new Point(-1, -1));

                    Debug.Assert(this.itemsSorted == null || this.VerifyColumnOrderCache());
                }
            }

            /// <summary>
            /// Reference search in the list; true if the same Cell object is present.
            /// </summary>
            public virtual bool Contains(Cell dataGridViewColumn)
            {
                return (this.items.IndexOf(dataGridViewColumn) != -1);
            }

            private void UpdateColumnCaches(Cell dataGridViewColumn, bool adding)
            {

            }

            /// <summary>
            /// True when any cell's Text matches the name, ignoring case with invariant-culture
            /// comparison; a null name throws.
            /// </summary>
            public virtual bool Contains(string columnName)
            {
                if (columnName == null)
                {
                    throw new ArgumentNullException("columnName");
                }
                int count = this.items.Count;
                for (int i = 0; i < count; i++)
                {
                    Cell dataGridViewColumn = (Cell)this.items[i];
                    if (string.Compare(dataGridViewColumn.Text, columnName, true /* ignoreCase */, CultureInfo.InvariantCulture) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Copies the list into the array starting at index, through ArrayList.CopyTo.
            /// </summary>
            public void CopyTo(Column[] array, int index)
            {
                this.items.CopyTo(array, index);
            }
            bool System.Collections.IList.IsFixedSize
            {
                get
                {
                    return false;
                }
            }
            bool System.Collections.IList.IsReadOnly
            {
                get
                {
                    return false;
                }
            }
            /// <summary>
            /// Reading returns the typed indexer's result; replacing an item through IList throws
            /// NotSupportedException.
            /// </summary>
            object System.Collections.IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    throw new NotSupportedException();
                }
            }
            /// <summary>
            /// Casts to Cell, so a value of another type throws InvalidCastException, then runs the
            /// normal Add with numbering and event.
            /// </summary>
            int System.Collections.IList.Add(object value)
            {
                return this.Add((Cell)value);
            }
            void System.Collections.IList.Clear()
            {
                this.Clear();
            }
            bool System.Collections.IList.Contains(object value)
            {
                return this.items.Contains(value);
            }
            int System.Collections.IList.IndexOf(object value)
            {
                return this.items.IndexOf(value);
            }
            /// <summary>
            /// Insert, Remove and RemoveAt act on the ArrayList directly; they do not renumber
            /// DisplayIndex or IndexInternal, touch the caches or raise CollectionChanged.
            /// </summary>
            void System.Collections.IList.Insert(int index, object value)
            {
                this.items.Insert(index, (Cell)value);
            }
            void System.Collections.IList.Remove(object value)
            {
                this.items.Remove((Cell)value);
            }
            void System.Collections.IList.RemoveAt(int index)
            {
                this.items.RemoveAt(index);
            }
            int System.Collections.ICollection.Count
            {
                get
                {
                    return this.items.Count;
                }
            }
            bool System.Collections.ICollection.IsSynchronized
            {
                get
                {
                    return false;
                }
            }
            /// <summary>
            /// The collection itself serves as the lock object.
            /// </summary>
            object System.Collections.ICollection.SyncRoot
            {
                get
                {
                    return this;
                }
            }
            void System.Collections.ICollection.CopyTo(Array array, int index)
            {
                this.items.CopyTo(array, index);
            }
            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.items.GetEnumerator();
            }
        }

        /// <summary>
        /// ArrayList-backed list of Column objects with the same numbering, ordering, lookup and
        /// event rules as CellCollection. Unlike it, this adjusts its cached visible counts and
        /// widths as columns are added.
        /// </summary>
        [System.ComponentModel.ListBindable(false)]
        public class ColumnCollection : BaseCollection, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
        {
            private ArrayList items = new ArrayList();
            private CollectionChangeEventHandler onCollectionChanged;

            private ArrayList itemsSorted;

            private int columnCountsVisible;
            private int columnCountsVisibleSelected;

            private int columnsWidthVisible;
            private int columnsWidthVisibleFrozen;

            private ListView2 dataGridView;

            /// <summary>
            /// Caches start at -1, meaning not computed; the owner is stored after that.
            /// </summary>
            public ColumnCollection(ListView2 dataGridView)

            {
                InvalidateCachedColumnCounts();
                InvalidateCachedColumnsWidths();
                this.dataGridView = dataGridView;
            }
            internal void InvalidateCachedColumnsWidths()
            {
                this.columnsWidthVisible = this.columnsWidthVisibleFrozen = -1;
            }
            internal void InvalidateCachedColumnCounts()
            {
                this.columnCountsVisible = this.columnCountsVisibleSelected = -1;
            }
            internal void InvalidateCachedColumnsOrder()
            {
                this.itemsSorted = null;
            }

            protected override ArrayList List
            {
                get
                {
                    return this.items;
                }
            }

            protected ListView2 DataGridView
            {
                get
                {
                    return this.dataGridView;
                }
            }

            public Column this[int index]
            {
                get
                {
                    return (Column)this.items[index];
                }
            }

            /// <summary>
            /// First column whose Text matches the name, ignoring case with ordinal comparison;
            /// null when none match; a null name throws.
            /// </summary>
            public Column this[string columnName]
            {
                get
                {
                    if (columnName == null)
                    {
                        throw new ArgumentNullException("columnName");
                    }
                    int count = this.items.Count;
                    for (int i = 0; i < count; i++)
                    {
                        Column dataGridViewColumn = (Column)this.items[i];
                        if (string.Equals(dataGridViewColumn.Text, columnName, StringComparison.OrdinalIgnoreCase))
                        {
                            return dataGridViewColumn;
                        }
                    }
                    return null;
                }
            }
            public event CollectionChangeEventHandler CollectionChanged
            {
                add
                {
                    this.onCollectionChanged += value;
                }
                remove
                {
                    this.onCollectionChanged -= value;
                }
            }
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public virtual int Add(string headerText)
            {
                Column dataGridViewColumn = new Column();
                dataGridViewColumn.Text = headerText;
                return this.Add(dataGridViewColumn);
            }

            /// <summary>
            /// Appends a column and returns its position; DisplayIndex and IndexInternal both get
            /// that position, then caches are adjusted and an Add event is raised.
            /// </summary>
            public virtual int Add(Column dataGridViewColumn)
            {
                Debug.Assert(this.DataGridView != null);
                InvalidateCachedColumnsOrder();
                int index = this.items.Add(dataGridViewColumn);
                dataGridViewColumn.DisplayIndex = index;
                dataGridViewColumn.IndexInternal = index;
                dataGridViewColumn.DataGridViewInternal = this.dataGridView;
                UpdateColumnCaches(dataGridViewColumn, true /*adding*/);

                OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, dataGridViewColumn), false, new Point(-1, -1));

                Debug.Assert(this.itemsSorted == null || this.VerifyColumnOrderCache());

                return index;
            }

            /// <summary>
            /// Same ordering as CellCollection.AddRange: columns with DisplayIndex other than -1
            /// sorted ascending, then the -1 ones in input order. The argument array is reordered
            /// in place and one Refresh event follows.
            /// </summary>
            public virtual void AddRange(params Column[] dataGridViewColumns)
            {
                if (dataGridViewColumns == null)
                {
                    throw new ArgumentNullException("dataGridViewColumns");
                }
                Debug.Assert(this.DataGridView != null);
                ArrayList columnsWithDisplayIndexSet = new ArrayList(dataGridViewColumns.Length);
                ArrayList sortedDataGridViewColumns = new ArrayList(dataGridViewColumns.Length);
                foreach (Column dataGridViewColumn in dataGridViewColumns)
                {
                    if (dataGridViewColumn.DisplayIndex != -1)
                    {
                        columnsWithDisplayIndexSet.Add(dataGridViewColumn);
                    }
                }
                while (columnsWithDisplayIndexSet.Count > 0)
                {
                    int minDisplayIndex = int.MaxValue;
                    int minDisplayIndexPosition = -1;
                    for (int columnAheadPosition = 0; columnAheadPosition < columnsWithDisplayIndexSet.Count; columnAheadPosition++)
                    {
                        Column columnAhead = (Column)columnsWithDisplayIndexSet[columnAheadPosition];
                        if (columnAhead.DisplayIndex < minDisplayIndex)
                        {
                            minDisplayIndex = columnAhead.DisplayIndex;
                            minDisplayIndexPosition = columnAheadPosition;
                        }
                    }
                    Debug.Assert(minDisplayIndexPosition >= 0);
                    sortedDataGridViewColumns.Add(columnsWithDisplayIndexSet[minDisplayIndexPosition]);
                    columnsWithDisplayIndexSet.RemoveAt(minDisplayIndexPosition);
                }
                foreach (Column dataGridViewColumn in dataGridViewColumns)
                {
                    if (dataGridViewColumn.DisplayIndex == -1)
                    {
                        sortedDataGridViewColumns.Add(dataGridViewColumn);
                    }
                }
                int i = 0;
                foreach (Column dgvc in sortedDataGridViewColumns)
                {
                    dataGridViewColumns[i] = dgvc;
                    ++i;
                }
                foreach (Column dataGridViewColumn in dataGridViewColumns)
                {
                    InvalidateCachedColumnsOrder();
                    int index = this.items.Add(dataGridViewColumn);
                    dataGridViewColumn.IndexInternal = index;
                    dataGridViewColumn.DataGridViewInternal = this.dataGridView;
                    UpdateColumnCaches(dataGridViewColumn, true /*adding*/);
                }

                OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, /*proposedNewColumn*/ null));

                Debug.Assert(this.itemsSorted == null || this.VerifyColumnOrderCache());
            }

            protected virtual void OnCollectionChanged(CollectionChangeEventArgs e)
            {
                if (this.onCollectionChanged != null)
                {
                    this.onCollectionChanged(this, e);
                }
            }

            internal bool VerifyColumnDisplayIndexes()
            {
                // Debug-only method: verify that the column DisplayIndexes make sense

                for (int j = 0; j < this.items.Count; j++)
                {
                    if (GetColumnAtDisplayIndex(j) == null)
                    {
                        return false;
                    }
                }
                return true;
            }
            internal Column GetColumnAtDisplayIndex(int displayIndex)
            {
                // Go straight at it
                if (displayIndex < 0 || displayIndex >= this.items.Count)
                {
                    return null;
                }

                Column dataGridViewColumn = (Column)this.items[displayIndex];
                if (dataGridViewColumn.DisplayIndex == displayIndex)
                {
                    // One lucky guess
                    return dataGridViewColumn;
                }

                //search rest of collection
                for (int index = 0; index < this.items.Count; index++)
                {
                    dataGridViewColumn = (Column)this.items[index];
                    if (dataGridViewColumn.DisplayIndex == displayIndex)
                    {
                        //found proper index
                        return dataGridViewColumn;
                    }
                }
                //couldn't find the column in the collection
                return null;
            }

            private void OnCollectionChanged(
                CollectionChangeEventArgs ccea,
                bool changeIsInsertion,
                Point newCurrentCell)
            {
                Debug.Assert(VerifyColumnDisplayIndexes());

                this.OnCollectionChanged_PreNotification(ccea);
                // Raise the event to notify the interested parties
                this.OnCollectionChanged(ccea);
                this.OnCollectionChanged_PostNotification(ccea, changeIsInsertion, newCurrentCell);
            }

            private void OnCollectionChanged_PreNotification(CollectionChangeEventArgs ccea)
            {
                Debug.Assert(this.DataGridView != null);
            }

            private void OnCollectionChanged_PostNotification(CollectionChangeEventArgs ccea,
                    bool changeIsInsertion, Point newCurrentCell)
            {
                Debug.Assert(this.DataGridView != null);
                Column dataGridViewColumn = (Column)ccea.Element;

                if (ccea.Action == CollectionChangeAction.Add && changeIsInsertion)
                {
                }
                else if (ccea.Action == CollectionChangeAction.Remove)
                {
                }
            }

            private bool VerifyColumnOrderCache()
            {
                if (this.itemsSorted == null)
                {
                    return false;
                }
                if (this.itemsSorted.Count != this.items.Count)
                {
                    return false;
                }
                for (int i = 0; i < this.itemsSorted.Count - 1; i++)
                {
                    if (((DataGridViewColumn)this.itemsSorted[i + 1]).DisplayIndex !=
                        ((DataGridViewColumn)this.itemsSorted[i]).DisplayIndex + 1)
                    {
                        return false;
                    }
                }
                return true;
            }

            public virtual void Clear()
            {
                if (this.Count > 0)
                {
                    // Cache the columns in a temp array
                    Column[] oldArray = new Column[this.items.Count];

                    for (int index = 0; index < this.Count; index++)
                    {
                        Column dataGridViewColumn = this[index];
                        dataGridViewColumn.DataGridViewInternal = null;
                    }
                    // Copy the contents from this collection to the new array
                    this.CopyTo(oldArray, 0);

                    this.InvalidateCachedColumnsOrder();

                    // Clear the collection
                    this.items.Clear();

                    // Force recalculation of cached values when next accessed
                    InvalidateCachedColumnCounts();
                    InvalidateCachedColumnsWidths();

                    OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, /*proposedNewColumn*/null),
                                        changeIsInsertion: false,
                                        newCurrentCell: new Point(-1, -1));

                    Debug.Assert(this.itemsSorted == null || this.VerifyColumnOrderCache());
                }
            }

            public virtual bool Contains(Column dataGridViewColumn)
            {
                return (this.items.IndexOf(dataGridViewColumn) != -1);
            }

            /// <summary>
            /// Adjusts each cached value that is not -1 for a column being added or removed,
            /// instead of recomputing it. Only visible columns count: each adds 1 to the visible
            /// count and its Width to the visible width sum. A cached width of 300 plus a visible
            /// column 50 wide becomes 350; removing it takes the total back to 300.
            /// </summary>
            private void UpdateColumnCaches(Column dataGridViewColumn, bool adding)
            {
                // Does anything only when at least one of the four caches holds a value; with
                // every cache at -1 there is nothing to keep current.
                if (!(this.columnCountsVisible == -1 && this.columnCountsVisibleSelected == -1 && this.columnsWidthVisible == -1) || !(this.columnsWidthVisibleFrozen == -1))
                {
                    DataGridViewElementStates state = dataGridViewColumn.State;
                    if ((state & DataGridViewElementStates.Visible) != 0)
                    {
                        // Removing gives negative changes, so the same code keeps the caches
                        // correct in both directions.
                        int countChange = adding ? 1 : -1;
                        int widthChange = 0;
                        // The width change is worked out only when a width cache will use it: the
                        // visible width, or the frozen width for a column that is both frozen and
                        // visible.
                        if (this.columnsWidthVisible != -1 || (this.columnsWidthVisibleFrozen != -1 && (state & (DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible)) == (DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible)))
                        {
                            widthChange = adding ? dataGridViewColumn.Width : -dataGridViewColumn.Width;
                        }
                        if (this.columnCountsVisible != -1)
                        {
                            this.columnCountsVisible += countChange;
                        }
                        if (this.columnsWidthVisible != -1)
                        {
                            Debug.Assert(widthChange != 0);
                            this.columnsWidthVisible += widthChange;
                        }
                        // Frozen width only counts columns that are both frozen and visible.
                        if ((state & (DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible)) == (DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible))
                        {
                            if (this.columnsWidthVisibleFrozen != -1)
                            {
                                Debug.Assert(widthChange != 0);
                                this.columnsWidthVisibleFrozen += widthChange;
                            }
                        }
                        // Selected count only counts columns that are both selected and visible.
                        if ((state & (DataGridViewElementStates.Selected | DataGridViewElementStates.Visible)) == (DataGridViewElementStates.Selected | DataGridViewElementStates.Visible))
                        {
                            if (this.columnCountsVisibleSelected != -1)
                            {
                                this.columnCountsVisibleSelected += countChange;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// True when any column's Text matches the name, ignoring case with invariant-culture
            /// comparison; a null name throws.
            /// </summary>
            public virtual bool Contains(string columnName)
            {
                if (columnName == null)
                {
                    throw new ArgumentNullException("columnName");
                }
                int count = this.items.Count;
                for (int i = 0; i < count; i++)
                {
                    Column dataGridViewColumn = (Column)this.items[i];
                    if (string.Compare(dataGridViewColumn.Text, columnName, true /* ignoreCase */, CultureInfo.InvariantCulture) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            public void CopyTo(Column[] array, int index)
            {
                this.items.CopyTo(array, index);
            }
            bool System.Collections.IList.IsFixedSize
            {
                get
                {
                    return false;
                }
            }
            bool System.Collections.IList.IsReadOnly
            {
                get
                {
                    return false;
                }
            }
            object System.Collections.IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    throw new NotSupportedException();
                }
            }
            int System.Collections.IList.Add(object value)
            {
                return this.Add((Column)value);
            }
            void System.Collections.IList.Clear()
            {
                this.Clear();
            }
            bool System.Collections.IList.Contains(object value)
            {
                return this.items.Contains(value);
            }
            int System.Collections.IList.IndexOf(object value)
            {
                return this.items.IndexOf(value);
            }
            /// <summary>
            /// Insert, Remove and RemoveAt act on the ArrayList directly, without renumbering
            /// DisplayIndex or IndexInternal, updating the caches or raising CollectionChanged.
            /// </summary>
            void System.Collections.IList.Insert(int index, object value)
            {
                this.items.Insert(index, (Column)value);
            }
            void System.Collections.IList.Remove(object value)
            {
                this.items.Remove((Column)value);
            }
            void System.Collections.IList.RemoveAt(int index)
            {
                this.items.RemoveAt(index);
            }
            int System.Collections.ICollection.Count
            {
                get
                {
                    return this.items.Count;
                }
            }
            bool System.Collections.ICollection.IsSynchronized
            {
                get
                {
                    return false;
                }
            }
            object System.Collections.ICollection.SyncRoot
            {
                get
                {
                    return this;
                }
            }
            void System.Collections.ICollection.CopyTo(Array array, int index)
            {
                this.items.CopyTo(array, index);
            }
            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.items.GetEnumerator();
            }
        }
        /// <summary>
        /// This wraps a list of rows; Count is the number of rows in it.
        /// </summary>
        public class RowsCollection : IList<Row>, ICollection<Row>, IEnumerable<Row>, System.Collections.IEnumerable
        {
            /// <summary>
            /// Owning control, stored from the constructor.
            /// </summary>
            protected ListView2 _parent;

            public int Count
            {
                get
                {
                    return this._items.Count;
                }
            }

            /// <summary>
            /// Reports the read-only flag of the underlying List&lt;Row&gt;.
            /// </summary>
            public bool IsReadOnly => ((ICollection<Row>)_items).IsReadOnly;

            /// <summary>
            /// The IList indexer can replace a row; the public indexer below only reads.
            /// </summary>
            Row IList<Row>.this[int index] { get => _items[index]; set => _items[index] = value; }

            protected List<Row> _items { get; set; } = new List<Row>();

            public RowsCollection(ListView2 lv2)
            {
                this._parent = lv2;
            }
            /// <summary>
            /// Returns the row at that position; a bad index throws like List&lt;Row&gt; does.
            /// </summary>
            public Row this[int index]
            {
                get
                {
                    return this._items[index];
                }
            }

            public int IndexOf(Row item)
            {
                return _items.IndexOf(item);
            }

            /// <summary>
            /// These members forward straight to the inner List&lt;Row&gt;; none of them calls
            /// Invalidate on the owning control.
            /// </summary>
            public void Insert(int index, Row item)
            {
                _items.Insert(index, item);
            }

            public void RemoveAt(int index)
            {
                _items.RemoveAt(index);
            }

            public void Add(Row item)
            {
                _items.Add(item);
            }

            public void Clear()
            {
                _items.Clear();
            }

            public bool Contains(Row item)
            {
                return _items.Contains(item);
            }

            public void CopyTo(Row[] array, int arrayIndex)
            {
                _items.CopyTo(array, arrayIndex);
            }

            public bool Remove(Row item)
            {
                return _items.Remove(item);
            }

            /// <summary>
            /// Both enumerators walk the inner list in order; changing the list during a walk makes
            /// the enumerator throw.
            /// </summary>
            IEnumerator<Row> IEnumerable<Row>.GetEnumerator()
            {
                return _items.GetEnumerator();
            }

            public System.Collections.IEnumerator GetEnumerator()
            {
                return this._items.GetEnumerator();
            }
        }

        /// <summary>
        /// Property-grid editor that opens a modal text dialog for a value and paints a small round
        /// swatch beside it in the grid.
        /// </summary>
        public class AngleEditor : UITypeEditor
        {
            /// <summary>
            /// Text shown in a message box at the start of each edit.
            /// </summary>
            public string _extra = string.Empty;
            public AngleEditor(string x)
            {
                this._extra = x;
            }
            /// <summary>
            /// Modal tells the property grid to show an ellipsis button that calls EditValue.
            /// </summary>
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }
            /// <summary>
            /// Shows the stored text, then opens the input dialog with the current value as text
            /// (empty for null). OK returns the text typed in the dialog; Cancel, or no editor
            /// service from the provider, returns the value unchanged.
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                MessageBox.Show(_extra);
                // The property grid provides this service when editing; without it the value is
                // returned as it came in.
                IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (editorService != null)
                {
                    // The dialog is disposed when the using block ends, after its text has been
                    // read.
                    using (solmeLio.Listview2.fValueInput fValueInput = new solmeLio.Listview2.fValueInput(value == null ? string.Empty : value.ToString()))
                    if (fValueInput.ShowDialog() == DialogResult.OK)
                    {
                        return fValueInput.richTextBox1.Text;
                    }
                    else
                        return value;

                }
                else
                    return value;
            }
            /// <summary>
            /// Paints the swatch: a dark blue box, a white ellipse inset by one pixel, and a 3x3
            /// slate gray dot near the center.
            /// </summary>
            public override void PaintValue(PaintValueEventArgs e)
            {
                // Center offset inside the bounds: for a 20x14 box at the origin this is (10, 7),
                // and the dot covers 9 to 12 across and 6 to 9 down.
                int nx = e.Bounds.Width / 2;
                int ny = e.Bounds.Height / 2;

                e.Graphics.FillRectangle(new SolidBrush(Color.DarkBlue), e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                e.Graphics.FillEllipse(new SolidBrush(Color.White), e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 3, e.Bounds.Height - 3);
                e.Graphics.FillEllipse(new SolidBrush(Color.SlateGray), nx + e.Bounds.X - 1, ny + e.Bounds.Y - 1, 3, 3);

            }
            /// <summary>
            /// Returning true makes the property grid call PaintValue for this property.
            /// </summary>
            public override bool GetPaintValueSupported(ITypeDescriptorContext context)
            {
                return true;
            }
        }
    }
}
