/*
 * Holds the value records, label and image settings, and the title, x-axis and y-axis settings
 * used by a chart. The title and y-axis settings raise PropertyChanged with the property's name on
 * every set, even when the value is unchanged, so a listener can react to each edit. The x-axis
 * object keeps samples sorted by time in a SortedList and tracks the newest time in MaxDateTime.
 * AddItem uses MaxDateTime to refuse a repeat of the latest time, and DeleteOldTime recomputes it
 * after trimming. The image setting takes over the image it is given and disposes the one it
 * replaces.
 */
using System.Collections.Generic;
using System.Linq;

namespace solmeLio
{
    /// <summary>
    ///     日時、定量単位の左右値（デジタル値）とリミットを含む構造。
    /// </summary>
    public struct SData
    {
        public System.DateTime ticktime;
        public float valueL, valueR;
        public int LimitL, LimitR;

        /// <summary>
        /// Arguments come in the order time, left value, right value, left limit, right limit,
        /// matching the field declarations.
        /// </summary>
        public SData(System.DateTime _t, float _vLeft, float _vRight, int _limitL, int _limitR)
        {
            ticktime = _t;
            valueL = _vLeft;
            valueR = _vRight;
            LimitL = _limitL;
            LimitR = _limitR;
        }
    }

    /// <summary>
    ///     日時と任意単位の汎用値のみを格納する構造。
    /// </summary>
    public struct SData2
    {
        public System.DateTime ticktime;
        public float value;

        public SData2(System.DateTime _t, float _vLeft)
        {
            ticktime = _t;
            value = _vLeft;
        }
    }

    /// <summary>
    ///     ラベル文字列およびその文字色・背景色を含む構造。
    /// </summary>
    public struct SLabel
    {
        public string Message;
        public System.Drawing.Color bColor, fColor;

        public SLabel(string _m, System.Drawing.Color _b, System.Drawing.Color _f)
        {
            Message = _m;
            bColor = _b;
            fColor = _f;
        }
    }

    /// <summary>
    ///     ChartControl上にイメージプロパティを設定する場合のプロパティビルダーに含まれるプロパティ
    /// </summary>
    public class ChartSceanParam
    {
        /// <summary>
        /// Setting a new image disposes the previous one first, so this object owns its image:
        /// after setting A and then B, A is disposed and must not be used again; setting null
        /// disposes the current image and leaves none.
        /// </summary>
        public System.Drawing.Image img
        {
            get => _img;
            set
            {
                if (_img != null) _img.Dispose();
                _img = value;
            }
        }

        public float FontSize { get; set; }
        public System.Drawing.Color fColor { get; set; }
        public System.Drawing.Color bColor { get; set; }
        /// <summary>
        /// Opacity values are stored as given; no range is enforced in this class.
        /// </summary>
        public int bOpacity { get; set; }
        public int fOpacity { get; set; }
        public string Text { get; set; }
        public bool TextShadow { get; set; }
        public System.Windows.Forms.Padding ImgPadding { get; set; }
        public System.Windows.Forms.Padding TextPadding { get; set; }
        public System.Drawing.ContentAlignment ImgAlign { get; set; }
        public System.Drawing.ContentAlignment TextAlign { get; set; }

        /// <summary>
        /// Starts as null, so the first assignment to img has nothing to dispose.
        /// </summary>
        private System.Drawing.Image _img = null;
    }

    /// <summary>
    /// Title-bar settings; every setter stores the value and then raises PropertyChanged with a
    /// literal name string.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(ChartTitleConverter))]
    public class ChartTitle
    {
        public delegate void PropertyChangedEventHandler(string propertyname);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The designer treats TopCenter as the default, which matches the _TextAlign initializer;
        /// the two must be kept in agreement.
        /// </summary>
        [System.ComponentModel.DefaultValue(System.Drawing.ContentAlignment.TopCenter)]
        public System.Drawing.ContentAlignment TextAlign
        {
            get => _TextAlign;
            set
            {
                _TextAlign = value;
                // The string passed must equal the property name so a listener can tell which
                // setting changed; renaming a property means updating this string too.
                PropertyChanged?.Invoke("TextAlign");
            }
        }

        public System.Windows.Forms.Padding Padding
        {
            get => _padding;
            set
            {
                _padding = value;
                PropertyChanged?.Invoke("Padding");
            }
        }

        public float FontSize
        {
            get => _fontsize;
            set
            {
                _fontsize = value;
                PropertyChanged?.Invoke("FontSize");
            }
        }

        public System.Drawing.Color fColor
        {
            get => _fcolor;
            set
            {
                _fcolor = value;
                PropertyChanged?.Invoke("fColor");
            }
        }

        public System.Drawing.Color bColor
        {
            get => _bcolor;
            set
            {
                _bcolor = value;
                PropertyChanged?.Invoke("bColor");
            }
        }

        public int bOpacity
        {
            get => _bopacity;
            set
            {
                _bopacity = value;
                PropertyChanged?.Invoke("bOpacity");
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                PropertyChanged?.Invoke("Text");
            }
        }

        public bool TextShadow
        {
            get => _textshadow;
            set
            {
                _textshadow = value;
                PropertyChanged?.Invoke("TextShadow");
            }
        }

        /// <summary>
        /// Defaults give a 12-point black title on a yellow background with background opacity 150
        /// and no shadow.
        /// </summary>
        private float _fontsize = 12.0f;
        private System.Drawing.Color _fcolor = System.Drawing.Color.Black;
        private System.Drawing.Color _bcolor = System.Drawing.Color.Yellow;
        private int _bopacity = 150;
        private string _text = string.Empty;
        private bool _textshadow = false;
        private System.Drawing.ContentAlignment _TextAlign = System.Drawing.ContentAlignment.TopCenter;

        /// <summary>
        /// Padding arguments are left, top, right, bottom, so the title starts 10 pixels below the
        /// top edge.
        /// </summary>
        private System.Windows.Forms.Padding _padding = new System.Windows.Forms.Padding(0, 10, 0, 0);

        public ChartTitle()
        {
        }

        ~ChartTitle()
        {
        }

        /// <summary>
        ///     プロパティビルダーの概要表示文字。
        /// </summary>
        public override string ToString()
        {
            return "Chart Title Bar Setting";
        }
    }

    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this object and edit its public
    /// members in place.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ChartXaxis
    {
        public delegate void PropertyChangedEventHandler(string propertyname);

        /// <summary>
        /// Newest stored time; it starts 5 seconds before the moment the object is created.
        /// </summary>
        public System.DateTime MaxDateTime = System.DateTime.Now.AddSeconds(-5);
        /// <summary>
        /// Samples are kept in ascending time order with at most one value per time.
        /// </summary>
        public SortedList<System.DateTime, float> Data = new SortedList<System.DateTime, float>();

        /// <summary>
        /// MaxDateTime is left unchanged here, so after clearing, AddItem still refuses that exact
        /// time.
        /// </summary>
        public void ClearItem()
        {
            Data.Clear();
        }

        /// <summary>
        /// Example with MaxDateTime at 10:00:00: adding 10:00:00 returns false; adding 10:00:01
        /// stores it and moves MaxDateTime to 10:00:01; then adding 09:59:59 stores it and leaves
        /// MaxDateTime alone.
        /// </summary>
        public bool AddItem(System.DateTime dt, float value)
        {
            // Only the latest time is checked; an earlier time that is already stored reaches
            // SortedList.Add, which throws ArgumentException for a duplicate key.
            if (dt == MaxDateTime) return false;
            Data.Add(dt, value);
            if (dt >= MaxDateTime) MaxDateTime = dt;
            return true;
        }

        public void DeleteOldTime(System.DateTime Time_Start)
        {
            // Matching entries are copied to a list first because removing from the SortedList
            // while enumerating it throws InvalidOperationException; a key equal to Time_Start is
            // kept.
            var oldItems = Data.Where(x => x.Key < Time_Start).ToList();
            foreach (var item in oldItems) Data.Remove(item.Key);
            // If nothing is left, MaxDateTime resets to 5 seconds before now; otherwise Last() is
            // the greatest key because the list is sorted. For example, with keys 10:00, 10:01 and
            // 10:02 and a start of 10:01, only 10:00 is removed and MaxDateTime becomes 10:02.
            if (Data.Count < 1) MaxDateTime = System.DateTime.Now.AddSeconds(-5);
            else MaxDateTime = Data.Last().Key;
        }
    }

    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ChartYaxis
    {
        public delegate void PropertyChangedEventHandler(string propertyname);

        public enum axisAlgn
        {
            left,
            right
        }

        /// <summary>
        /// Raised after each setter stores its value, with the property name as written in the
        /// setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private float _scaleMin = 0;
        private float _scaleMax = 100;
        private System.Drawing.Color _color = System.Drawing.Color.Yellow;
        private float _lineWidth = 1;
        private axisAlgn _align = axisAlgn.left;
        private float _displaystep = 5;
        /// <summary>
        /// "N0" is the standard numeric format with group separators and no decimals; for example,
        /// 1234.5 shows as "1,235" under an en-US culture.
        /// </summary>
        private string _displayformat = "N0";
        private string _sign = "";
        private bool _drawline = true;
        private ushort _width = 30;
        private System.Drawing.Drawing2D.DashStyle _dashstyle = System.Drawing.Drawing2D.DashStyle.Solid;
        private System.Drawing.Point _signpadding = new System.Drawing.Point(0, 0);
        private bool _visible = true;
        private bool _pointvisible = true;
        private int _pointsize = 2;

        public ChartYaxis()
        {
        }

        public int PointSize
        {
            get => _pointsize;
            set
            {
                _pointsize = value;
                PropertyChanged?.Invoke("PointSize");
            }
        }

        /// <summary>
        /// The event string uses the same spelling as the property, so a listener must compare
        /// against "PopintVisible" exactly.
        /// </summary>
        public bool PopintVisible
        {
            get => _pointvisible;
            set
            {
                _pointvisible = value;
                PropertyChanged?.Invoke("PopintVisible");
            }
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                PropertyChanged?.Invoke("Visible");
            }
        }

        /// <summary>
        /// Unlike ChartTitle.Padding, this is a Point kept in _signpadding, giving an x and y
        /// offset.
        /// </summary>
        public System.Drawing.Point Padding
        {
            get => _signpadding;
            set
            {
                _signpadding = value;
                PropertyChanged?.Invoke("Padding");
            }
        }

        public System.Drawing.Drawing2D.DashStyle DashStyle
        {
            get => _dashstyle;
            set
            {
                _dashstyle = value;
                PropertyChanged?.Invoke("DashStyle");
            }
        }

        public ushort Width
        {
            get => _width;
            set
            {
                _width = value;
                PropertyChanged?.Invoke("Width");
            }
        }

        public bool DrawLine
        {
            get => _drawline;
            set
            {
                _drawline = value;
                PropertyChanged?.Invoke("DrawLine");
            }
        }

        public string Sign
        {
            get => _sign;
            set
            {
                _sign = value;
                PropertyChanged?.Invoke("Sign");
            }
        }

        public string Displayformat
        {
            get => _displayformat;
            set
            {
                _displayformat = value;
                PropertyChanged?.Invoke("Displayformat");
            }
        }

        public float DisplayStep
        {
            get => _displaystep;
            set
            {
                _displaystep = value;
                PropertyChanged?.Invoke("DisplayStep");
            }
        }

        public axisAlgn Align
        {
            get => _align;
            set
            {
                _align = value;
                PropertyChanged?.Invoke("Align");
            }
        }

        public float LineWidth
        {
            get => _lineWidth;
            set
            {
                _lineWidth = value;
                PropertyChanged?.Invoke("LineWidth");
            }
        }

        public System.Drawing.Color Color
        {
            get => _color;
            set
            {
                _color = value;
                PropertyChanged?.Invoke("Color");
            }
        }

        /// <summary>
        /// ScaleMin and ScaleMax are set independently, and nothing here checks that the minimum
        /// stays below the maximum.
        /// </summary>
        public float ScaleMin
        {
            get => _scaleMin;
            set
            {
                _scaleMin = value;
                PropertyChanged?.Invoke("ScaleMin");
            }
        }

        public float ScaleMax
        {
            get => _scaleMax;
            set
            {
                _scaleMax = value;
                PropertyChanged?.Invoke("ScaleMax");
            }
        }
    }
}
