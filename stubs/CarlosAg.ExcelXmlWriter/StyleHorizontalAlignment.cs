// Stand-in for the CarlosAg.ExcelXmlWriter library, which no registry here serves: written from
// the calls that solmeLio's arDatagridView.SaveExcelXML makes, not from the library itself.
namespace CarlosAg.ExcelXmlWriter
{
    public enum StyleHorizontalAlignment
    {
        Center
    }
}
