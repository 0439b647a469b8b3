// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Collections.Generic;

namespace CarlosAg.ExcelXmlWriter
{
    public class WorksheetStyleCollection : List<WorksheetStyle>
    {
        public WorksheetStyle Add(string id)
        {
            WorksheetStyle style = new WorksheetStyle(id);
            Add(style);
            return style;
        }
    }
}
