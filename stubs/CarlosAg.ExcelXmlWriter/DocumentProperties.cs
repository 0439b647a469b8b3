// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System;
using System.Xml;

namespace CarlosAg.ExcelXmlWriter
{
    public class DocumentProperties
    {
        public string Author { get; set; }
        public string Title { get; set; }
        public string Company { get; set; }
        public DateTime Created { get; set; }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("DocumentProperties", Workbook.O);
            w.WriteElementString("Author", Workbook.O, Author);
            w.WriteElementString("Title", Workbook.O, Title);
            w.WriteElementString("Company", Workbook.O, Company);
            w.WriteElementString("Created", Workbook.O, Created.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"));
            w.WriteEndElement();
        }
    }
}
