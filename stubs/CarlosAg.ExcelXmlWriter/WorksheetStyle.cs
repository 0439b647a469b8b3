// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
using System.Xml;

namespace CarlosAg.ExcelXmlWriter
{
    /// <summary>
    /// A named style; cells refer to it by its ID.
    /// </summary>
    public class WorksheetStyle
    {
        public string ID { get; private set; }
        public WorksheetStyleFont Font { get; } = new WorksheetStyleFont();
        public WorksheetStyleAlignment Alignment { get; } = new WorksheetStyleAlignment();
        public WorksheetStyleInterior Interior { get; } = new WorksheetStyleInterior();

        public WorksheetStyle(string id)
        {
            ID = id;
        }

        /// <summary>
        /// Writes only alignment, font and interior. The library's WorksheetStyle also carries
        /// borders and a number format, which this stub has no properties for.
        /// </summary>
        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("Style", Workbook.SS);
            w.WriteAttributeString("ID", Workbook.SS, ID);
            if (Alignment.Horizontal.HasValue)
            {
                w.WriteStartElement("Alignment", Workbook.SS);
                w.WriteAttributeString("Horizontal", Workbook.SS, Alignment.Horizontal.ToString());
                w.WriteEndElement();
            }
            w.WriteStartElement("Font", Workbook.SS);
            if (Font.FontName != null) w.WriteAttributeString("FontName", Workbook.SS, Font.FontName);
            if (Font.Size > 0) w.WriteAttributeString("Size", Workbook.SS, Font.Size.ToString());
            if (Font.Bold) w.WriteAttributeString("Bold", Workbook.SS, "1");
            w.WriteEndElement();
            if (Interior.Color != null || Interior.Pattern.HasValue)
            {
                w.WriteStartElement("Interior", Workbook.SS);
                if (Interior.Color != null) w.WriteAttributeString("Color", Workbook.SS, Interior.Color);
                if (Interior.Pattern.HasValue) w.WriteAttributeString("Pattern", Workbook.SS, Interior.Pattern.ToString());
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }
}
