// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Xml;

namespace CarlosAg.ExcelXmlWriter
{
    public class Worksheet
    {
        public string Name { get; private set; }
        public WorksheetTable Table { get; } = new WorksheetTable();

        public Worksheet(string name)
        {
            Name = name;
        }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("Worksheet", Workbook.SS);
            w.WriteAttributeString("Name", Workbook.SS, Name);
            w.WriteStartElement("Table", Workbook.SS);
            foreach (WorksheetRow row in Table.Rows) row.Write(w);
            w.WriteEndElement();
            w.WriteEndElement();
        }
    }
}
