/*
 * Tests a self-drawn grid holding two rows of three columns. Each test paints it with Ui.Look and
 * counts or compares pixels inside known cell rectangles to check text, colours, selection,
 * borders and paging. Clicks go through the protected OnMouseDown via reflection, so no window or
 * real mouse is needed. Several tests paint once before changing data, because what they check is
 * how rows set or added after the first paint are laid out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using solmeLio.TinyListview;
using Xunit;
using TinyList = solmeLio.TinyListview.TinyListview;

namespace solmeLio.Tests
{
    public class TinyListviewTests
    {
        // 300x275 with a 25 px header and 10 slots: slot r spans y 25 + 25r .. 50 + 25r.
        static TinyList Listview()
        {
            // The third column has no width. Its header text is expected at x 170..290, in the
            // space after the first two columns' 160 px. Its "0.00" format shows 1.5 as "1.50".
            var list = new TinyList
            {
                Size = new Size(300, 275),
                Cols = new[]
                {
                    new Column { title = "No", width = 60 },
                    new Column { title = "Name", width = 100 },
                    new Column { title = "Value", FormatString = "0.00" }
                }
            };
            list.AddRow(new object[] { 1, "one", 1.5 });
            list.AddRow(new object[] { 2, "two", 2.25 });
            return list;
        }

        static void Press(TinyList list, int x, int y)
        {
            // A single left-button press at (x, y), in control coordinates.
            Ui.Send(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void Listview_shows_formatted_rows_selects_on_click_and_edits_cells()
        {
            var list = Listview();
            var selected = new List<int>();
            list.SelectedIndexChanded += (s, e) => selected.Add(e.Index);
            Bitmap shown = Ui.Look(list);
            // The value cell's rectangle is shrunk by 2 px on each side, so comparisons skip the
            // grid lines around it.
            var valueCell = Rectangle.Round(list.GetCell(0, 2).rect);
            valueCell.Inflate(-2, -2);
            // y 2..22 lies in the 25 px header, where the "Value" title is drawn in black.
            Assert.True(Ui.Count(shown, new Rectangle(170, 2, 120, 20), Color.Black) > 20);

            // The list is placed on a shown form before Invalidated events are counted.
            var form = new Form { ClientSize = list.Size };
            form.Controls.Add(list);
            form.Show();
            int repaints = 0;
            list.Invalidated += (s, e) => repaints++;
            // The string "1.50" draws the same pixels as the formatted 1.5 and causes exactly one
            // invalidation.
            list.SetValue(0, 2, "1.50");
            Assert.Equal(1, repaints);
            Assert.True(Ui.Same(shown, Ui.Look(list), valueCell));
            // The string "1.5" is not reformatted, so the cell changes, and GetValue returns the
            // string as stored.
            list.SetValue(0, 2, "1.5");
            Assert.False(Ui.Same(shown, Ui.Look(list), valueCell));
            Assert.Equal("1.5", list.GetValue(0, 2));
            Assert.Equal("two", list.GetValue(1, 1));

            // (100, 60) falls in slot 1 (y 50..75) and the Name column, so row 1 is selected. The
            // pixel at (100, 53), inside that slot, is then no longer white.
            Press(list, 100, 60);
            Assert.True(list.Rows[1].Selected);
            Assert.False(Ui.Near(Ui.Look(list).GetPixel(100, 53), Color.White, 30));
            // A second press on the selected row deselects it. Both presses report index 1.
            Press(list, 100, 60);
            Assert.False(list.Rows[1].Selected);
            Assert.Equal(new[] { 1, 1 }, selected);
        }

        [Fact]
        public void Cells_outside_the_grid_are_null_and_refuse_a_value()
        {
            var list = Listview();
            // Painting first makes sure the cells exist. Column 3 and row 10 are outside the 3 x 2
            // grid.
            Ui.Look(list);
            Assert.Null(list.GetCell(0, 3));
            Assert.Null(list.GetCell(10, 0));
            Assert.False(list.SetValue(10, 0, 1));
            Assert.Null(list.GetValue(0, 3));
        }

        [Fact]
        public void Fore_colour_comes_from_the_cell_then_the_row_then_the_column()
        {
            var list = Listview();
            Ui.Look(list);
            list.Cols[1].ForeColor = Color.Red;
            list.Rows[1].ForeColor = Color.Blue;
            // The cell's Lime must beat the row's Blue and the column's Red. "WW" gives enough ink
            // to count.
            list.GetCell(0, 0).ForeColor = Color.Lime;
            list.SetValue(0, 0, "WW");
            Bitmap bmp = Ui.Look(list);
            // Each predicate requires one channel to lead the others by 80, so anti-aliased text
            // pixels still count.
            Func<Color, bool> red = c => c.R > c.G + 80 && c.R > c.B + 80, blue = c => c.B > c.R + 80 && c.B > c.G + 80;
            Assert.True(Ui.Count(bmp, new Rectangle(62, 27, 96, 21), red) > 10);
            Assert.True(Ui.Count(bmp, new Rectangle(62, 52, 96, 21), blue) > 10);
            // Row 1's Blue must replace column 1's Red completely in that cell.
            Assert.Equal(0, Ui.Count(bmp, new Rectangle(62, 52, 96, 21), red));
            Assert.True(Ui.Count(bmp, new Rectangle(2, 27, 56, 21), c => c.G > c.R + 80 && c.G > c.B + 80) > 10);
        }

        [Fact]
        public void BorderRadius_rounds_the_border()
        {
            var list = Listview();
            list.BorderColor = Color.Red;
            Assert.True(Ui.Near(Ui.Look(list).GetPixel(0, 0), Color.Red));
            // A radius of 10 leaves the corner pixel unpainted. The left, right and bottom edges
            // stay red over their outer 2 px.
            list.BorderRadius = 10;
            Bitmap bmp = Ui.Look(list);
            Assert.False(Ui.Near(bmp.GetPixel(0, 0), Color.Red));
            Assert.True(Ui.Count(bmp, new Rectangle(0, 100, 2, 50), Color.Red) > 40);
            Assert.True(Ui.Count(bmp, new Rectangle(298, 100, 2, 50), Color.Red) > 40);
            Assert.True(Ui.Count(bmp, new Rectangle(100, 273, 50, 2), Color.Red) > 40);
        }

        [Fact]
        public void Page_buttons_show_the_next_items_a_page_within_bounds()
        {
            var list = Listview();
            // A limit of 2 with exactly two rows needs no page buttons.
            list.MaxListCount = 2;
            Ui.Look(list);
            Assert.False(list.ShowPage);
            list.AddRow(new object[] { 3, "three", 3.0 });
            list.AddRow(new object[] { 4, "four", 4.0 });
            list.AddRow(new object[] { 5, "five", 5.0 });
            // Five rows now exceed the limit, so slots grow to 250 / 2 = 125 px.
            Assert.True(list.ShowPage);
            Bitmap first = Ui.Look(list);
            // Slot 0 spans y 25 .. 150, slot 1 y 150 .. 275; the page buttons lie in slot 1's last
            // column.
            Rectangle slot0 = new Rectangle(2, 27, 296, 121), slot1 = new Rectangle(2, 152, 156, 121);

            // The up button's top is 108 px above the bottom, the down button is 53 px lower.
            Point up = new Point(300 - 30, 275 - 80), down = new Point(300 - 30, 275 - 30);
            // Up at the first page stays at 0. Down steps by MaxListCount: 0 → 2 → 4.
            Press(list, up.X, up.Y);
            Assert.Equal(0, list.DisplayIndex);
            Press(list, down.X, down.Y);
            Assert.Equal(2, list.DisplayIndex);
            Bitmap second = Ui.Look(list);
            Assert.False(Ui.Same(first, second, slot0));
            Press(list, down.X, down.Y);
            Assert.Equal(4, list.DisplayIndex);
            // The last page holds only item 4, so slot 1 shows no text.
            Assert.Equal(0, Ui.Count(Ui.Look(list), slot1, Color.Black, 100));
            // Item 4 is the last one, so down stays at 4.
            Press(list, down.X, down.Y);
            Assert.Equal(4, list.DisplayIndex);
            Press(list, up.X, up.Y);
            Assert.Equal(2, list.DisplayIndex);
            Press(list, up.X, up.Y);
            Assert.Equal(0, list.DisplayIndex);
            Assert.True(Ui.Same(first, Ui.Look(list), slot0));

            // The second page's first slot shows item 2 as it would stand in slot 0.
            list.SetValue(0, 0, 3);
            list.SetValue(0, 1, "three");
            list.SetValue(0, 2, 3.0);
            Assert.True(Ui.Same(second, Ui.Look(list), slot0));

            // Items added before the first paint stay, past the first page too.
            var early = Listview();
            // With a limit of 1 set before the first paint, both earlier rows are expected to
            // remain, and row 1 is reachable by GetValue.
            early.MaxListCount = 1;
            Ui.Look(early);
            Assert.True(early.ShowPage);
            Assert.Equal("two", early.GetValue(1, 1));
        }

        [Fact]
        public void Rows_set_or_added_after_the_first_paint_are_laid_out_and_drawn()
        {
            var list = Listview();
            Ui.Look(list);
            // Replacing Rows after painting must still lay out and draw the new row in slot 0.
            list.Rows = new[] { new Row(new[] { new cell { value = "WW" }, new cell(), new cell() }) };
            Assert.True(Ui.Count(Ui.Look(list), new Rectangle(2, 27, 56, 21), Color.Black, 100) > 10);

            // Eleven slots of 250 / 11 px: the last one spans y 252 .. 275.
            list.MaxListCount = 11;
            // The check looks for "WW" in column 0 of the last of the eleven slots.
            list.AddRow(new object[] { "WW", "", "" });
            Assert.True(Ui.Count(Ui.Look(list), new Rectangle(2, 254, 56, 19), Color.Black, 100) > 10);
        }
    }
}
