// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Xml;

namespace CarlosAg.ExcelXmlWriter
{
    public class WorksheetRow
    {
        public bool AutoFitHeight { get; set; }
        public WorksheetCellCollection Cells { get; } = new WorksheetCellCollection();

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("Row", Workbook.SS);
            if (AutoFitHeight) w.WriteAttributeString("AutoFitHeight", Workbook.SS, "1");
            foreach (WorksheetCell cell in Cells) cell.Write(w);
            w.WriteEndElement();
        }
    }
}
