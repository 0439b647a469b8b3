using System.Drawing;

namespace solmeLio.TinyListview {
    /// <summary>
    /// A column of TinyListview, set through Cols in the property window. The last column takes
    /// whatever width is left.
    /// </summary>
    public class Column {
        public string title { get; set; } = string.Empty;
        public int width { get; set; } = 100;
        public RectangleF rect { get; set; }
        public Color? BackColor { get; set; }
        public Color? ForeColor { get; set; }
        public Font Font { get; set; }
        public string FormatString { get; set; }
    }
}
