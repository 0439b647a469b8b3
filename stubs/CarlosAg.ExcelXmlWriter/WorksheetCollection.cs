// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Collections.Generic;

namespace CarlosAg.ExcelXmlWriter
{
    public class WorksheetCollection : List<Worksheet>
    {
        public Worksheet Add(string name)
        {
            Worksheet sheet = new Worksheet(name);
            Add(sheet);
            return sheet;
        }
    }
}
