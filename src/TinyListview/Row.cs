using System.Drawing;

namespace solmeLio.TinyListview {
    /// <summary>
    /// A row slot of TinyListview. idx -1 means AddRow gives the row its position.
    /// </summary>
    public class Row {
        public cell[] cells { get; set; }
        public RectangleF rect { get; set; }
        public int idx { get; set; }
        public bool Selected { get; set; }
        public Color? ForeColor { get; set; }
        public Font Font { get; set; }
        public string FormatString { get; set; }
        public int ValueIndex { get; set; }

        public Row() : this(-1, null) {
        }
        public Row(cell[] cells) : this(-1, cells) {
        }
        public Row(int idx, cell[] cells) {
            this.idx = idx;
            this.cells = cells;
        }
    }
}
