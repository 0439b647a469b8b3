/*
 * Extends DataGridView with keyboard and editing helpers plus file import and export. The
 * constructor turns on double buffering and wires painting, editing and key handlers. Those
 * handlers read the private setting fields that the A_ properties expose, so a changed property
 * affects the next event without rewiring. Column lists for upper-case and Hangul input are
 * matched against column HeaderText, not column Name. Text export goes through ExportData, which
 * picks a file and separator and hands off to SaveTextfile. Column widths round-trip through a
 * tab-separated file keyed by index and header text, and ImportExcel and SaveExcelXML read and
 * write spreadsheets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OleDb = System.Data.OleDb;

namespace solmeLio
{


    public class arDatagridView : DataGridView
    {
        /// <summary>
        /// Header texts of columns that switch the grid's IME to Hangul on entry; a null or empty
        /// list leaves ImeMode alone.
        /// </summary>
        private string[] v_KoreanField;
        /// <summary>
        /// Defaults to true, so Enter moves to the next cell unless A_EnterToTab is turned off.
        /// </summary>
        private bool v_EnterToTab = true;
        /// <summary>
        /// Header texts of columns whose edits are upper-cased, both while typing and when the edit
        /// ends.
        /// </summary>
        private string[] v_UpperFiled;
        /// <summary>
        /// Handlers are attached once here; each one checks its setting field when it runs, rather
        /// than being attached or detached as settings change.
        /// </summary>
        public arDatagridView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
            this.RowPostPaint += arindv_RowPostPaint;
            this.CellEndEdit += arindv_CellEndEdit;
            this.CellEnter += arindv_CellEnter;
            this.EditingControlShowing += arindv_EditingControlShowing;
            this.KeyDown += arindv_KeyDown;
        }

        /// <summary>
        /// With Enter-to-Tab on, Enter becomes a move to the next cell as Tab would make. Returning
        /// true marks the key handled, so the grid's own Enter behaviour of moving down a row does
        /// not run. Other keys fall through to the base.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (v_EnterToTab)
            {
                if (keyData == Keys.Enter)
                {
                    this.ProcessTabKey(Keys.Tab);
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Same Enter handling on the grid's own key path, so Enter acts as Tab whether it arrives
        /// as a dialog key or as a grid key.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (v_EnterToTab)
            {
                if (e.KeyCode == Keys.Return)
                {
                    this.ProcessTabKey(Keys.Tab);
                    return true;
                }
            }
            return base.ProcessDataGridViewKey(e);
        }
        private bool v_DeleteKey = true;
        /// <summary>
        /// Defaults to true; the setter does not repaint, so a change shows on the next row paint.
        /// </summary>
        private bool v_ViewRownumOnHeader = true;
        [Description("줄번호를 헤더에 표시할까요?")]
        public bool A_ViewRownumOnHeader
        {
            get
            {
                return this.v_ViewRownumOnHeader;
            }

            set
            {
                this.v_ViewRownumOnHeader = value;
            }
        }

        /// <summary>
        /// Runs after each row is painted and writes the 1-based row number over the row header,
        /// right-aligned and vertically centred, so the first row shows 1. The rectangle is the
        /// header width less 4 pixels, which keeps the number a little away from the header's right
        /// edge. Nothing is drawn when the setting is off or row headers are hidden.
        /// </summary>
        private void arindv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (v_ViewRownumOnHeader && this.RowHeadersVisible)
            {
                Rectangle rt = new  Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.RowHeadersWidth - 4, e.RowBounds.Height);

                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                this.RowHeadersDefaultCellStyle.Font,
                rt,
                this.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter); 
            }
        }

        /// <summary>
        /// After an edit, a non-null value in a listed column is replaced by its upper-case string,
        /// so a typed abc is stored as ABC. GetUpperBound(0) &gt;= 0 means the list has at least
        /// one entry.
        /// </summary>
        private void arindv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (v_UpperFiled != null && v_UpperFiled.GetUpperBound(0) >= 0)
            {
                if (Array.IndexOf(v_UpperFiled, this.Columns[e.ColumnIndex].HeaderText) >= 0 && this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                {
                    this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().ToUpper();
                }
            }

        }
        /// <summary>
        /// On entering a cell, the grid's ImeMode is set to Hangul for listed columns and to Alpha
        /// for all others; with no list, the mode stays as it was.
        /// </summary>
        private void arindv_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (v_KoreanField != null && v_KoreanField.GetUpperBound(0) >= 0)
            {
                if (Array.IndexOf(v_KoreanField, this.Columns[e.ColumnIndex].HeaderText) >= 0)
                {
                    this.ImeMode = ImeMode.Hangul;
                }
                else
                {
                    this.ImeMode = ImeMode.Alpha;
                }
            }
        }

        /// <summary>
        /// Only TextBox editors get CharacterCasing; combo, check and other editors return early.
        /// The grid can reuse its editing TextBox, so casing goes back to Normal before a listed
        /// column sets Upper. Any exception is swallowed so showing the editor is not interrupted.
        /// </summary>
        private void arindv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try {
                TextBox ctrlTextBox = e.Control as TextBox;
                if (ctrlTextBox == null) return;
                ctrlTextBox.CharacterCasing = CharacterCasing.Normal;
                if (v_UpperFiled != null && v_UpperFiled.GetUpperBound(0) >= 0)
                {
                    if (Array.IndexOf(v_UpperFiled, this.Columns[this.CurrentCell.ColumnIndex].HeaderText) >= 0)
                    {
                        ctrlTextBox.CharacterCasing = CharacterCasing.Upper;
                    }
                }
            } catch {
            }
        }


        /// <summary>
        /// Shift+Delete removes the current row, unless there is none or it is the new-row
        /// placeholder. Plain Delete blanks the cell unless
        /// A_DelCurrentCell is false or the cell is read-only. Ctrl+O exports a CSV without a
        /// dialog into the user's Documents folder, named with a 14-digit timestamp so each second
        /// gets its own file.
        /// </summary>
        private void arindv_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // 엔터키를 눌렀을때 탭키 효과
                case Keys.Enter:
                    // This path sends a Tab keystroke through SendKeys, separately from the two
                    // key-processing overrides; e.Handled stops further handling of this Enter.
                    if (v_EnterToTab)
                    {
                        SendKeys.Send("{TAB}");
                        e.Handled = true;
                    }
                    break;
                case Keys.Delete:
                    if (e.Shift)
                    {
                        // 그리드 현재바운드라인 삭제
                        if (CurrentRow != null && !CurrentRow.IsNewRow) Rows.Remove(CurrentRow);
                    }
                    else
                    {
                        if (v_DeleteKey && this.RowCount > 0)
                        {
                            // DBNull rather than null is written, so a cell bound to a DataTable
                            // column takes an empty database value.
                            if (!CurrentCell.ReadOnly) CurrentCell.Value = System.DBNull.Value;
                        }
                    }
                    break;
                case Keys.O:
                    if (e.Control)
                    {
                        // Passing a file name makes ExportData skip the save dialog, and the .csv
                        // ending picks the comma separator; the time header block and the
                        // completion message from SaveTextfile still appear.
                        ExportData(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Export_" + DateTime.Now.ToString("yyyyMMddHHmmss")+ ".csv"));
                    }
                    break;
            }
        }        
        /// <summary>
        /// Governs only plain Delete; Shift+Delete row removal ignores this setting.
        /// </summary>
        [Description("뷰에서 발생하는 메세지를 표시할 라벨입니다.")]
        public bool A_DelCurrentCell
        {
            get
            {
                return v_DeleteKey;
            }
            set { v_DeleteKey = value; }
        }


        #region "배분기능"
        /// <summary>
        /// Writes one line per column in Columns order as index, header text and width separated by
        /// tabs, creating the folder first if needed and overwriting any existing file.
        /// Encoding.Default is the system ANSI code page, the same encoding Load_ColWidth reads
        /// with.
        /// </summary>
        public void Save_ColWidth(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            if (!fi.Directory.Exists) fi.Directory.Create();
            StringBuilder sbw = new StringBuilder();
            foreach (DataGridViewColumn dc in this.Columns)
            {
                sbw.AppendLine(dc.Index.ToString() + "\t" + dc.HeaderText + "\t" + dc.Width.ToString());
            }
            File.WriteAllText(fi.FullName, sbw.ToString(), Encoding.Default);
        }

        public void Load_ColWidth(string filename)
        {
            if (!File.Exists(filename)) return;
            string source = File.ReadAllText(filename, Encoding.Default);
            Int16 index = 0;
            string headertext = null;
            Int16 width = 0;
            foreach (string s in source.Split('\n'))
            {
                string[] lists = s.Split('\t');
                if (lists.GetUpperBound(0) == 2)
                {
                    index = Int16.Parse(lists[0]);
                    headertext = lists[1];
                    width = Int16.Parse(lists[2]);
                    // A width is applied only while the grid has that index and its header still
                    // matches, so a renamed or moved column keeps its current width.
                    if (index < this.Columns.Count && this.Columns[index].HeaderText == headertext) this.Columns[index].Width = width;
                }

            }
        }
        /// <summary>
        /// Matched against HeaderText on each cell entry, so a column whose header is renamed drops
        /// out of the list.
        /// </summary>
        [Description("커서가왓을때 한글로 변환할 필드명을 입력하세요")]        public string[] A_KoreanField
        {
            get
            {
                return v_KoreanField;
            }

            set
            {
                v_KoreanField = value;
            }
        }

        /// <summary>
        /// Read by both CellEndEdit and EditingControlShowing and matched by HeaderText.
        /// </summary>
        [Description("대문자입력필드입니다.")]
        public string[] A_UpperField
        {
            get
            {
                return v_UpperFiled;
            }

            set
            {
                v_UpperFiled = value;
            }
        }

        [Description("엔터키를 누를때 탭키를 발생합니다")]
        public bool A_EnterToTab
        {
            get
            {
                return v_EnterToTab;
            }

            set
            {
                v_EnterToTab = value;
            }
        }

        /// <summary>
        /// Returns the written path, or an empty string when there are no rows or the dialog is
        /// cancelled. With no file name a save dialog opens; FilterIndex is 1-based, so 2
        /// preselects the CSV filter. The separator comes from the name's ending, ignoring case:
        /// data.TXT or data.tab give tab, while data.csv or any other ending gives comma.
        /// UserTimeHeader is passed on as SaveTextfile's useHeader.
        /// </summary>
        public string ExportData(string Filename = "", bool UserTimeHeader = true)
        {
            if (this.RowCount < 1)
            {
                MessageBox.Show("저장가능한 목록이 없습니다", "OK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return "";
            }

            if (Filename == "")
            {
                SaveFileDialog FDial = new SaveFileDialog();
                FDial.Filter = "탭으로 분리된 텍스트파일(*.TXT)|*.TXT|콤마로 분리된 텍스트파일(*.CSV)|*.CSV|모든파일(*.*)|*.*";
                FDial.FilterIndex = 2;
                FDial.RestoreDirectory = true;
                if (!(FDial.ShowDialog() == System.Windows.Forms.DialogResult.OK)) return "";
                Filename = FDial.FileName;
            }
            char FileSplitter = ',';
            if (Filename.ToLower().EndsWith("txt") || Filename.ToLower().EndsWith("tab")) FileSplitter = '\t';
            this.SaveTextfile(Filename, FileSplitter, UserTimeHeader);
            return Filename;
        }
        #endregion

        #region "익셀처리부분"
        /// <summary>
        /// Opens the file through Jet with Excel 8.0 properties, so only the .xls worksheet format
        /// opens. Hdr picks HDR=YES or NO, which decides whether row one becomes column names. Only
        /// the table at SheetIndex, counted in schema-table order, is read and named after the
        /// sheet. This returns null if opening or filling fails, and an empty DataSet if the schema
        /// lists no table at SheetIndex.
        /// </summary>
        public DataSet ImportExcel(string Filename, Int16 SheetIndex = 0, bool Hdr = false)
        {
            OleDb.OleDbConnection conn = new OleDb.OleDbConnection();
            DataSet ds = new DataSet();
            string SheetName = "";
            OleDb.OleDbDataAdapter Adapter = null;
            DataTable dt = new DataTable();
            bool blnError = false;
            // 첫번째 줄이 해더인가?
            if (Hdr)
            {
                conn = new OleDb.OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;Data Source=" + Filename + ";Extended Properties='Excel 8.0;HDR=YES;'");
            }
            else
            {
                conn = new OleDb.OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;Data Source=" + Filename + ";Extended Properties='Excel 8.0;HDR=NO;'");
            }
            
            try
            {
                conn.Open();
            }
            catch (Exception E)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(E.Message.ToString());
                sb.AppendLine();
                sb.AppendLine("파일형식이 ExcelWorkSheet 만 사용가능합니다.");
                sb.AppendLine("ExcelSpreadSheet 파일일 경우 엑셀에서 불러온후 워크시트파일로 다시 저장하세요");
                MessageBox.Show(sb.ToString(), "확인", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            
            // The restriction array keeps only schema entries of type TABLE, and their order in
            // this table decides which sheet SheetIndex selects.
            dt = conn.GetOleDbSchemaTable(OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            DataTable ExpTable = new DataTable();
            if (dt.Rows.Count > SheetIndex)
            {
                SheetName = dt.Rows[SheetIndex]["table_name"].ToString();
                // The sheet name is wrapped in square brackets so that names with spaces or
                // symbols still form a valid query.
                Adapter = new OleDb.OleDbDataAdapter("select * from [" + SheetName + "]", conn);
                ExpTable = new DataTable();
                ExpTable.TableName = SheetName;
                try {
                    Adapter.Fill(ExpTable);
                    ds.Tables.Add(ExpTable); 
                }
                catch(Exception E) {
                    blnError = true;
                    MessageBox.Show(E.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Also reached after a fill failure, so the connection is closed before null is
            // returned.
            if (conn.State == ConnectionState.Open) conn.Close();
            if (blnError) return null;
            return ds;
        }


        /// <summary>
        /// Builds a single-sheet workbook: the first row holds every column's header text, then one
        /// row per grid row, with the new-row placeholder skipped. Cell text is each cell's
        /// FormattedValue, so values appear as displayed. The file is saved to the given path, and
        /// a Yes/No prompt then offers to open it with the program registered for its type.
        /// </summary>
        public void SaveExcelXML(string FUllFileName)
        {
            CarlosAg.ExcelXmlWriter.Workbook book = new CarlosAg.ExcelXmlWriter.Workbook();
            CarlosAg.ExcelXmlWriter.WorksheetStyle deftStyle = null;
            CarlosAg.ExcelXmlWriter.WorksheetCell ocell = null;

            //익셀에서 처음 표시되는 시트를 지정합니다
            book.ExcelWorkbook.ActiveSheetIndex = 0;

            //문서등록자입니다.
            book.Properties.Author = "Example Author";
            book.Properties.Title = "New Spread Sheet by Data Export";
            book.Properties.Company = "Example Company";
            book.Properties.Created = System.DateTime.Now;

            // Two named styles are registered here, and each data cell refers to Default by name.
            deftStyle = book.Styles.Add("HeaderStyle");
            deftStyle.Font.FontName = "맑은 고딕";
            deftStyle.Font.Size = 14;
            deftStyle.Font.Bold = true;
            deftStyle.Alignment.Horizontal = CarlosAg.ExcelXmlWriter.StyleHorizontalAlignment.Center;
            deftStyle.Interior.Color = "blue";
            deftStyle.Interior.Pattern = CarlosAg.ExcelXmlWriter.StyleInteriorPattern.DiagCross ;


            deftStyle = book.Styles.Add("Default");
            deftStyle.Font.FontName = "맑은 고딕";
            deftStyle.Font.Size = 10;
            deftStyle.Font.Bold = false;            

            CarlosAg.ExcelXmlWriter.Worksheet sheet = book.Worksheets.Add("NewWorkSheet");
            CarlosAg.ExcelXmlWriter.WorksheetRow irow = sheet.Table.Rows.Add();
            irow.AutoFitHeight = true;
            // The column auto-fit settings sit in a try with an empty catch, so any exception from
            // them is ignored and the export continues.
            try
            {
                sheet.Table.Columns[0].AutoFitWidth = true;
                sheet.Table.Columns[1].AutoFitWidth = true;
                sheet.Table.Columns[2].AutoFitWidth = true;
                sheet.Table.Columns[3].AutoFitWidth = true;
            }
            catch { }
            foreach (DataGridViewColumn dc in this.Columns)
                irow.Cells.Add(dc.HeaderText);
            foreach (DataGridViewRow dr in Rows)
            {
                if (dr.IsNewRow) continue;
                irow = sheet.Table.Rows.Add();
                for (int k = 0; k <= this.Columns.Count - 1; k++)
                {
                    double dd;
                    string sz = dr.Cells[k].FormattedValue.ToString();
                    // A value that parses as a double is written with the Number type so the
                    // spreadsheet treats it as numeric; 12.5 becomes a number while A-1 stays
                    // text. The written text is the same either way.
                    if (Double.TryParse(sz, out dd))
                        ocell = new CarlosAg.ExcelXmlWriter.WorksheetCell(sz, CarlosAg.ExcelXmlWriter.DataType.Number, "Default");
                    else
                        ocell = new CarlosAg.ExcelXmlWriter.WorksheetCell(sz, "Default");
                    irow.Cells.Add(ocell);
                }
            }
            book.Save(FUllFileName);
            DialogResult DR = MessageBox.Show("저장완료\r\n파일을 확인하시겠습니까?", "OK", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (DR == System.Windows.Forms.DialogResult.Yes)
            {
                System.Diagnostics.Process.Start(FUllFileName);
            } 
        }

        /// <summary>
        /// Obsolete with error set to true makes any call to this method a compile error.
        /// </summary>
        [Obsolete("사용안됨",true)]
        public void SaveExcel(string filename)
        {
        }
        #endregion

        #region "텍스트처리"
        /// <summary>
        /// Creates or truncates the file and writes UTF-8 through a StreamWriter. Every line,
        /// header rows included, begins with the separator, so the first field is always empty:
        /// columns Name and Qty give ,Name,Qty. Rows are built from FormattedValue over all
        /// columns, hidden or not, and the new-row placeholder is skipped.
        /// </summary>
        public void SaveTextfile(string FUllFileName, char Splitter, bool useHeader = true, bool prompt = true, bool removenewline = true)
        {
            FileStream fs = new FileStream(FUllFileName, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
            string sntmp = "";
            if (useHeader)
            {
                // The optional header block is three lines: a rule, a label with the creation
                // time, and another rule.
                sw.WriteLine(Splitter.ToString() + "====");
                sw.WriteLine(Splitter.ToString() + "파일생성일자" + Splitter.ToString() + "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                sw.WriteLine(Splitter.ToString() + "====");
            }
            foreach (DataGridViewColumn c in this.Columns)
            {
                sntmp += Splitter.ToString() + c.HeaderText;
            }
            sw.WriteLine(sntmp);
            sntmp = "";
            foreach (DataGridViewRow r in Rows)
            {
                if (r.IsNewRow) continue;
                for (int i = 0; i <= Columns.Count - 1; i++)
                {
                    string ssItem = r.Cells[i].FormattedValue.ToString();
                    // In a tab file, a tab inside a value becomes '_'. In a comma file, a value
                    // containing a comma is wrapped in quotes, and its quotes are doubled, so a,b is
                    // written as "a,b" and a,"b" as "a,""b""".
                    if (ssItem.Contains(Splitter))
                    {
                        // 같은 문자열일 경우 ,문자열을 대체
                        if (!(Splitter == ',')) ssItem = ssItem.Replace(Splitter, '_');
                        // comma일 경우 문자열을 따옴표로 둘러싼다
                        else ssItem = "\"" + ssItem.Replace("\"", "\"\"") + "\"";
                    }
                    // Line breaks are removed after quoting so each grid row stays one line in the
                    // file; with removenewline false, an embedded break splits the record.
                    if (removenewline) ssItem = ssItem.Replace("\r", "").Replace("\n", "");
                    sntmp += Splitter.ToString() + ssItem;
                }
                sw.WriteLine(sntmp);
                sntmp = "";
            }
            // The writer is disposed first so its buffer is flushed before the stream is closed.
            sw.Dispose();
            fs.Dispose();
            // With prompt on, a message box shows the saved path once the file is closed.
            if (prompt) System.Windows.Forms.MessageBox.Show("저장완료\r\n" + FUllFileName, "OK", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
        #endregion
    }
}
