/*
 * Exercises arDatagridView's spreadsheet and text exports, the saving and loading of column
 * widths, and its key handling, each on a grid built fresh by Grid. xUnit makes a new instance of
 * the class for every test, so each test gets its own form and its own temp folder, and Dispose
 * removes both afterwards. Row 1 of the grid holds "a,b" and "x\ty", so the CSV quoting and the
 * tab handling of the text export are both reached. The Ctrl+O test writes to the documents folder
 * instead, so it finds and deletes its own file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace solmeLio.Tests
{
    public class DatagridViewTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps runs and instances from sharing a folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "solmeLio.Tests." + Guid.NewGuid().ToString("N"));
        readonly Form form = new Form { Size = new Size(500, 300) };

        /// <summary>
        /// The folder exists only if the test called Grid, hence the check. The recursive delete
        /// also removes the widths subfolder.
        /// </summary>
        public void Dispose()
        {
            form.Dispose();
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        arDatagridView Grid()
        {
            // With AllowUserToAddRows off, Rows holds only the three data rows, so no blank
            // placeholder row reaches the exports or the row counts.
            var grid = new arDatagridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            form.Controls.Add(grid);
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Code", "Code");
            grid.Rows.Add("pen", "1.5");
            grid.Rows.Add("a,b", "x\ty");
            grid.Rows.Add("cup", "7");
            Directory.CreateDirectory(dir);
            return grid;
        }

        [Fact]
        public void SaveExcelXML_writes_the_header_and_cells_with_numbers_typed_Number()
        {
            var grid = Grid();
            // Replacing "x\ty" with "z" leaves plain text apart from "a,b". In the expected types,
            // 1.5 and 7 come out as Number and every other value as String, and all values keep
            // their text unchanged.
            grid.Rows[1].Cells[1].Value = "z";
            string file = Path.Combine(dir, "grid.xml");
            Ui.Answer("No");
            grid.SaveExcelXML(file);

            // The Data elements are read in the SpreadsheetML namespace. rows[0] is the header
            // row, taken from the column header texts.
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var rows = XDocument.Load(file).Descendants(ss + "Row")
                .Select(r => r.Elements(ss + "Cell").Select(c => c.Element(ss + "Data")).ToArray()).ToArray();
            Assert.Equal(new[] { "Name", "Code" }, rows[0].Select(d => d.Value));
            Assert.Equal(new[] { "pen", "1.5", "a,b", "z", "cup", "7" }, rows.Skip(1).SelectMany(r => r).Select(d => d.Value));
            Assert.Equal(new[] { "String", "Number", "String", "String", "String", "Number" },
                rows.Skip(1).SelectMany(r => r).Select(d => (string)d.Attribute(ss + "Type")));
        }

        [Fact]
        public void ExportData_writes_csv_with_quoted_commas_or_tab_text_with_the_time_header()
        {
            var grid = Grid();
            string csv = Path.Combine(dir, "grid.csv"), txt = Path.Combine(dir, "grid.txt");
            Ui.Answer("OK");
            Assert.Equal(csv, grid.ExportData(csv, false));
            // Every CSV line starts with an empty field, for example ",pen,1.5". "a,b" is written
            // quoted, while the tab in "x\ty" is kept as it is. ExportData returns the path it
            // wrote.
            Assert.Equal(new[] { ",Name,Code", ",pen,1.5", ",\"a,b\",x\ty", ",cup,7" }, File.ReadAllLines(csv));

            Ui.Answer("OK");
            grid.ExportData(txt);
            string[] lines = File.ReadAllLines(txt);
            Assert.Equal("\t====", lines[0]);
            Assert.StartsWith("\t파일생성일자\t'" + DateTime.Now.ToString("yyyy-MM-dd"), lines[1]);
            Assert.Equal(new[] { "\tName\tCode", "\tpen\t1.5", "\ta,b\tx_y", "\tcup\t7" }, lines.Skip(3));
        }

        [Fact]
        public void Column_widths_come_back_from_their_file_while_the_header_matches()
        {
            var grid = Grid();
            string file = Path.Combine(dir, "widths", "cols.txt");
            grid.Columns[0].Width = 120;
            grid.Columns[1].Width = 80;
            // The widths subfolder does not exist beforehand, so this save must create it for the
            // load below to restore 120.
            grid.Save_ColWidth(file);
            grid.Columns[0].Width = 50;
            grid.Columns[1].Width = 50;
            // Renaming column 1's header makes its saved line no longer match, so the load
            // restores only column 0 (120) and column 1 keeps 50.
            grid.Columns[1].HeaderText = "Renamed";
            grid.Load_ColWidth(file);
            Assert.Equal(120, grid.Columns[0].Width);
            Assert.Equal(50, grid.Columns[1].Width);

            // A line for a column the grid no longer has is passed over.
            grid.Columns.RemoveAt(1);
            grid.Columns[0].Width = 50;
            grid.Load_ColWidth(file);
            Assert.Equal(120, grid.Columns[0].Width);
        }

        [Fact]
        public void Enter_moves_to_the_next_cell_and_upper_fields_store_capitals()
        {
            var grid = Grid();
            // A_UpperField names the columns whose edits are stored in capitals: "abc" typed into
            // Code becomes "ABC", while the same text in Name stays "abc". Enter passed to
            // ProcessDialogKey moves the current cell from column 0 to column 1.
            grid.A_UpperField = new[] { "Code" };
            form.Show();
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Ui.Send(grid, "ProcessDialogKey", Keys.Enter);
            Assert.Equal(1, grid.CurrentCell.ColumnIndex);

            grid.BeginEdit(false);
            grid.EditingControl.Text = "abc";
            grid.EndEdit();
            Assert.Equal("ABC", grid.Rows[0].Cells[1].Value);
            grid.CurrentCell = grid.Rows[0].Cells[0];
            grid.BeginEdit(false);
            grid.EditingControl.Text = "abc";
            grid.EndEdit();
            Assert.Equal("abc", grid.Rows[0].Cells[0].Value);
        }

        [Fact]
        public void Delete_blanks_the_cell_and_Shift_Delete_removes_the_row()
        {
            var grid = Grid();
            form.Show();
            grid.CurrentCell = grid.Rows[1].Cells[0];
            Ui.Send(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            // Delete blanks the cell to DBNull.Value and keeps all three rows. Shift+Delete then
            // removes row 1, leaving pen and cup.
            Assert.Equal(DBNull.Value, grid.Rows[1].Cells[0].Value);
            Assert.Equal(3, grid.Rows.Count);
            Ui.Send(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete | Keys.Shift));
            Assert.Equal(new[] { "pen", "cup" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

            // The new-row placeholder, or no current row at all, is left as it is.
            grid.AllowUserToAddRows = true;
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[0];
            Ui.Send(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete | Keys.Shift));
            grid.CurrentCell = null;
            Ui.Send(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete | Keys.Shift));
            // With AllowUserToAddRows on, the count of 3 is two data rows plus the placeholder.
            // This shows that neither Shift+Delete, on the placeholder or with no current cell,
            // removed anything.
            Assert.Equal(3, grid.Rows.Count);
        }

        [Fact]
        public void Ctrl_O_exports_a_csv_into_the_documents_folder()
        {
            var grid = Grid();
            string docs = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string[] before = Directory.GetFiles(docs, "Export_*.csv");
            Ui.Answer("OK");
            Ui.Send(grid, "OnKeyDown", new KeyEventArgs(Keys.O | Keys.Control));
            // Comparing the file list before and after isolates the new export. Single fails if
            // none or several files appeared.
            string file = Directory.GetFiles(docs, "Export_*.csv").Except(before).Single();
            string[] lines = File.ReadAllLines(file);
            // The file is deleted before the assertion, so a failed check still leaves the
            // documents folder as it was.
            File.Delete(file);
            // Unlike the ExportData CSV above, this file has three lines ahead of the ",Name,Code"
            // header.
            Assert.Equal(new[] { ",Name,Code", ",pen,1.5" }, lines.Skip(3).Take(2));
        }

        [Fact]
        public void Row_headers_show_the_row_numbers()
        {
            var grid = Grid();
            form.Show();
            // Column index -1 gives the row-header rectangle of row 1. The two captures below are
            // compared inside it, before and after A_ViewRownumOnHeader is turned off.
            Rectangle header = grid.GetCellDisplayRectangle(-1, 1, false);
            Bitmap numbered = Ui.Look(grid);
            grid.A_ViewRownumOnHeader = false;
            Bitmap plain = Ui.Look(grid);
            Assert.False(Ui.Same(numbered, plain, header));
        }
    }
}
