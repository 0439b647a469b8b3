// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Collections.Generic;

namespace CarlosAg.ExcelXmlWriter
{
    /// <summary>
    /// Rows of a sheet. Columns holds only the columns added to it, so an index past them throws.
    /// </summary>
    public class WorksheetTable
    {
        public WorksheetRowCollection Rows { get; } = new WorksheetRowCollection();
        public List<WorksheetColumn> Columns { get; } = new List<WorksheetColumn>();
    }
}
