/*
 * Tests ListView2's layout of fixed-pixel and percent columns, its cell text and colour setters,
 * per-cell styles, cells made on demand, its row collection, and AngleEditor's editing of a value
 * through fValueInput. Every grid test starts from Grid: 400x200, a 100 px column A, a 50 percent
 * column B and two empty rows. In SetText, SetColor, GetCell and GetStyle the first index is the
 * row and the second the column, as the pixel checks show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

namespace solmeLio.Tests
{
    public class ListView2Tests
    {
        // Header 35 px, rows 25 px: row r spans y 35 + 25r .. 60 + 25r.
        static ListView2 Grid()
        {
            // Column B's Width of 50 is read as a percent of the 400 px width, giving 200 px
            // placed after A at x 100, as the first test asserts.
            return new ListView2
            {
                Size = new Size(400, 200),
                Columns = new[]
                {
                    new ListView2.Column("A") { Width = 100 },
                    new ListView2.Column("B") { SizeOption = ListView2.ColumnSizeOption.Percent, Width = 50 }
                },
                Rows = new[] { new ListView2.Row(), new ListView2.Row() }
            };
        }

        [Fact]
        public void Grid_lays_out_pixel_and_percent_columns_and_paints_set_text_and_colours()
        {
            var grid = Grid();
            grid.ColumnStyle = new ListView2.ItemStyle { BackColor = Color.Navy, ForeColor = Color.White };
            grid.Columns[0].Style = new ListView2.ItemStyle { BackColor = Color.Yellow, ForeColor = Color.Black };
            grid.SetText(0, 0, "a");
            grid.SetText(1, 1, "WW");
            grid.SetColor(0, 1, new ListView2.ColorData { BackColor = Color.Red, BackColor2 = Color.Red, ForeColor = Color.White });
            // SetColor makes row 0 of column 1 red from x 100 up to the column's end at 300. The
            // header of column 1 takes ColumnStyle's navy, and row 1's cell there stays white with
            // "WW" drawn dark.
            Bitmap bmp = Ui.Look(grid);

            Assert.Equal(new RectangleF(0, 0, 100, 35), grid.Columns[0].Rect);
            Assert.Equal(new RectangleF(100, 0, 200, 35), grid.Columns[1].Rect);
            Assert.True(Ui.Near(bmp.GetPixel(105, 40), Color.Red));
            Assert.True(Ui.Near(bmp.GetPixel(295, 55), Color.Red));
            Assert.False(Ui.Near(bmp.GetPixel(305, 40), Color.Red));
            Assert.True(Ui.Near(bmp.GetPixel(200, 5), Color.Navy));
            Assert.True(Ui.Near(bmp.GetPixel(105, 70), Color.White));
            Assert.True(Ui.Count(bmp, new Rectangle(101, 61, 198, 23), Color.Black, 100) > 20);
            // Column 0's style colours its header (5, 5) and its row-0 cell (5, 40) yellow, while
            // the row-1 cell at (5, 70) stays white.
            Assert.True(Ui.Near(bmp.GetPixel(5, 5), Color.Yellow));
            Assert.True(Ui.Near(bmp.GetPixel(5, 40), Color.Yellow));
            Assert.True(Ui.Near(bmp.GetPixel(5, 70), Color.White));
            Assert.Equal("a", grid.GetCell(0, 0).Text);
            Assert.Equal("WW", grid.GetCell(1, 1).Text);

            // Setting null is accepted, and a later text replaces it.
            grid.SetText(0, 0, null);
            grid.SetText(0, 0, "b");
            Assert.Equal("b", grid.GetCell(0, 0).Text);
        }

        [Fact]
        public void SetColor_by_ColorList_index_and_GetStyle_give_one_cell_its_own_style()
        {
            var grid = Grid();
            grid.ColorList = new[] { new ListView2.ColorData(), new ListView2.ColorData { BackColor = Color.Blue, BackColor2 = Color.Blue } };
            // SetColor with an index applies ColorList[1] (blue) to row 1, column 0. GetStyle(0,
            // 1) gives that one cell its own style, so lime appears at (150, 45) while row 1 below
            // keeps the white RowStyle. Row 2 lies past the two rows, so GetStyle returns null.
            grid.SetColor(1, 0, 1);
            grid.GetStyle(0, 1).BackColor = Color.Lime;
            Bitmap bmp = Ui.Look(grid);

            Assert.True(Ui.Near(bmp.GetPixel(50, 70), Color.Blue));
            Assert.True(Ui.Near(bmp.GetPixel(150, 45), Color.Lime));
            Assert.True(Ui.Near(bmp.GetPixel(150, 70), Color.White));
            Assert.Equal(Color.White, grid.RowStyle.BackColor);
            Assert.Null(grid.GetStyle(2, 0));
        }

        [Fact]
        public void GetCell_makes_a_missing_cell_and_is_null_past_the_rows()
        {
            var grid = Grid();
            // Column 3 lies beyond the defined columns, yet GetCell makes an empty-text cell and
            // stores it in the row, so the same instance sits at Rows[0].Cells[3]. Row 2 lies past
            // the rows and gives null.
            ListView2.Cell cell = grid.GetCell(0, 3);
            Assert.Equal("", cell.Text);
            Assert.Same(cell, grid.Rows[0].Cells[3]);
            Assert.Null(grid.GetCell(2, 0));
        }

        [Fact]
        public void RowsCollection_takes_added_inserted_and_removed_rows()
        {
            // Insert at 0 puts b ahead of a, and Remove reports true for a row it holds. RemoveAt
            // and Clear each leave the collection empty.
            var rows = new ListView2.RowsCollection(Grid());
            ListView2.Row a = new ListView2.Row(), b = new ListView2.Row();
            rows.Add(a);
            rows.Insert(0, b);
            Assert.Equal(new[] { b, a }, rows);
            Assert.True(rows.Remove(b));
            rows.RemoveAt(0);
            Assert.Equal(0, rows.Count);
            rows.Add(a);
            rows.Clear();
            Assert.Empty(rows);
        }

        /// <summary>
        /// The editor service returns itself only when asked for IWindowsFormsEditorService and
        /// shows dialogs modally. The drop-down calls do nothing.
        /// </summary>
        class EditorService : IServiceProvider, IWindowsFormsEditorService
        {
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
            public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
        }

        [Fact]
        public void AngleEditor_returns_the_edited_text_after_OK_and_the_old_value_otherwise()
        {
            // The form shows the passed value, "old", in richTextBox1. Going through OK after
            // changing the text must return "new". Closing the form without OK must return the old
            // value unchanged.
            var editor = new ListView2.AngleEditor("edit the value");
            Ui.Answer("OK");
            Ui.WhenShown<solmeLio.Listview2.fValueInput>(f => true, f =>
            {
                Assert.Equal("old", f.richTextBox1.Text);
                f.richTextBox1.Text = "new";
                Ui.Click(f, "OK");
            });
            Assert.Equal("new", editor.EditValue(null, new EditorService(), "old"));

            Ui.Answer("OK");
            Ui.WhenShown<solmeLio.Listview2.fValueInput>(f => true, f => { f.richTextBox1.Text = "new"; f.Close(); });
            Assert.Equal("old", editor.EditValue(null, new EditorService(), "old"));
        }
    }
}
