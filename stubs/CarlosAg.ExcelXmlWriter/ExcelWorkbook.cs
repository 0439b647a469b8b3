// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Xml;

namespace CarlosAg.ExcelXmlWriter
{
    public class ExcelWorkbook
    {
        public int ActiveSheetIndex { get; set; }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("ExcelWorkbook", Workbook.X);
            w.WriteElementString("ActiveSheet", Workbook.X, ActiveSheetIndex.ToString());
            w.WriteEndElement();
        }
    }
}
