// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Collections.Generic;

namespace CarlosAg.ExcelXmlWriter
{
    public class WorksheetCellCollection : List<WorksheetCell>
    {
        /// <summary>
        /// Adds a String cell without a style.
        /// </summary>
        public WorksheetCell Add(string text)
        {
            WorksheetCell cell = new WorksheetCell(text, null);
            Add(cell);
            return cell;
        }
    }
}
