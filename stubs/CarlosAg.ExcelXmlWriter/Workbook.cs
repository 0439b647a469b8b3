// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Xml;

namespace CarlosAg.ExcelXmlWriter
{
    /// <summary>
    /// A workbook that Save writes as an XML Spreadsheet 2003 file.
    /// </summary>
    public class Workbook
    {
        internal const string SS = "urn:schemas-microsoft-com:office:spreadsheet";
        internal const string O = "urn:schemas-microsoft-com:office:office";
        internal const string X = "urn:schemas-microsoft-com:office:excel";

        public ExcelWorkbook ExcelWorkbook { get; } = new ExcelWorkbook();
        public DocumentProperties Properties { get; } = new DocumentProperties();
        public WorksheetStyleCollection Styles { get; } = new WorksheetStyleCollection();
        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();

        public void Save(string filename)
        {
            using (XmlWriter w = XmlWriter.Create(filename, new XmlWriterSettings { Indent = true }))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("Workbook", SS);
                w.WriteAttributeString("xmlns", "o", null, O);
                w.WriteAttributeString("xmlns", "x", null, X);
                w.WriteAttributeString("xmlns", "ss", null, SS);
                Properties.Write(w);
                ExcelWorkbook.Write(w);
                w.WriteStartElement("Styles", SS);
                foreach (WorksheetStyle style in Styles) style.Write(w);
                w.WriteEndElement();
                foreach (Worksheet sheet in Worksheets) sheet.Write(w);
                w.WriteEndElement();
            }
        }
    }
}
