using System.Drawing;

namespace solmeLio.TinyListview {
    /// <summary>
    /// One cell of TinyListview. Unset colours, font and format fall back to the row, the column
    /// and then the control.
    /// </summary>
    public class cell {
        public object value { get; set; }
        public int row { get; set; }
        public int col { get; set; }
        public int idx { get; set; }
        public RectangleF rect { get; set; }
        public Color? BackColor { get; set; }
        public Color? ForeColor { get; set; }
        public Font Font { get; set; }
        public string FormatString { get; set; }
    }
}
