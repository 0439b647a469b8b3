// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Xml;

namespace CarlosAg.ExcelXmlWriter
{
    public class WorksheetCell
    {
        public string Text { get; set; }
        public DataType Type { get; set; }
        public string StyleID { get; set; }

        public WorksheetCell(string text, DataType type, string styleId)
        {
            Text = text;
            Type = type;
            StyleID = styleId;
        }

        public WorksheetCell(string text, string styleId) : this(text, DataType.String, styleId)
        {
        }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("Cell", Workbook.SS);
            if (StyleID != null) w.WriteAttributeString("StyleID", Workbook.SS, StyleID);
            w.WriteStartElement("Data", Workbook.SS);
            w.WriteAttributeString("Type", Workbook.SS, Type.ToString());
            w.WriteString(Text);
            w.WriteEndElement();
            w.WriteEndElement();
        }
    }
}
