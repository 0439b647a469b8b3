// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Collections.Generic;

namespace CarlosAg.ExcelXmlWriter
{
    public class WorksheetRowCollection : List<WorksheetRow>
    {
        public WorksheetRow Add()
        {
            WorksheetRow row = new WorksheetRow();
            Add(row);
            return row;
        }
    }
}
