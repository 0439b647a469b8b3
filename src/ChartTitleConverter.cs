using System.ComponentModel;

namespace solmeLio
{
    /// <summary>
    /// Lets the property grid expand ChartTitle's settings under its ToString() text.
    /// </summary>
    public class ChartTitleConverter : ExpandableObjectConverter
    {
    }
}
