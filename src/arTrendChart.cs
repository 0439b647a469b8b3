/*
 * A Windows Forms control that plots time-stamped values as lines against one or more Y axes
 * within a sliding time window. AddPoint stores a value in the Xaxis entry whose index matches a Y
 * axis. When a value lands past Time_End, the window moves forward so it spans Time_Term seconds,
 * and older points and labels are removed. AddLabel adds timestamped text markers. Painting reads
 * the same Xaxis, Labels and window, and the AutoResetEvent ar guards the stored points and labels
 * between AddPoint, AddLabel and the drawing code. Most property setters call Invalidate so a
 * change repaints the control.
 */
namespace solmeLio
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Linq;
	using System.Windows.Forms;
	using System.Threading;
	public partial class arTrendChart : Control
	{
		/// <summary>
		/// Enables user painting with double buffering and repaint on resize, and adds two context
		/// menu items: one toggles the debug overlay, the other opens the property dialog. Defaults
		/// are set here: black background, padding (50,30,50,60), and a 30-minute window starting
		/// now.
		/// </summary>
		public arTrendChart()
		{
			this.InitializeComponent();
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

			SceanParam = new ChartSceanParam();
			// This is the default message Draw_SceanMessage shows in the message scenes.
			SceanParam.Text = "arTrendChart Ver - 1704241700\r\n\r\n*Scean Mode 를 Normal 로 하면 이 메세지는 사라집니다.\r\n*Scean Param을 이용하여 표시되는 메세지 색상 및 글자크기를 변경할 수 있습니다.\r\n*UseY2 를 이용하여 오른쪽 Y(#2)축을 사용할 수 있습니다.\r\n*AddPoint 는 차트에 데이터를 입력합니다.\r\n*AddLabel 은 차트에 테스트를 표시합니다.";
			ToolStripItem ddebug = contextMenuStrip1.Items.Add("Show DebugMessage");
			ToolStripItem dProperty = contextMenuStrip1.Items.Add("Show DesignMode");
			ddebug.Click += (sender1, e1) =>
				{
					isDebugMode = !isDebugMode;
					this.Invalidate();
				};
			dProperty.Click += (sender1, e1) =>
				{
					fDesignMode fform = new fDesignMode();
					fform.propertyGrid1.SelectedObject = this;
					fform.ShowDialog();
				};
			//#10
			this.SceanParam.fColor = Color.HotPink;
			this.SceanParam.bColor = Color.Black;
			this.SceanParam.bOpacity = 150;
			this.SceanParam.fOpacity = 100;
			this.SceanParam.FontSize = 8;

			this.LeftLimit = 0f;
			this.BackColor = Color.Black;
			//#2
			this.Title = new ChartTitle();
			//#5
			this.Padding = new Padding(50, 30, 50, 60);
			this.Dock = DockStyle.Fill;
			//#7
			this.Labels = new SortedList<DateTime, SLabel>();
			this.Time_Term = 30 * 60;
			this.FontYaxis = new Font("verdana", 8.00f);
			this.FontXaxis = new Font("verdana", 8.00f);

			Time_Start = DateTime.Now;
			Time_End = Time_Start.AddSeconds(Time_Term);

			// This is only a starting value; RemakeChartRect replaces it on resize and on each
			// paint.
			this.R_Chart = this.DisplayRectangle;

			this.isTrend = false;

			// Any title property change repaints the control.
			this.Title.PropertyChanged += new ChartTitle.PropertyChangedEventHandler(Title_PropertyChanged);
		}

		void Title_PropertyChanged(string propertyname)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Only R_Chart is rebuilt here; the ResizeRedraw style already triggers the repaint.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			RemakeChartRect();
		}

		private int paintcount = 0;
		private Color _fontcolorx = Color.White;
		private Color _gridColor = Color.FromArgb(75, 75, 75);
		private string _state = string.Empty;
		private bool _isdebugmode = false;
		/// <summary>
		/// Starting in TestGraph means the demo graph is shown until Scean is changed.
		/// </summary>
		private ChartScean _scean = ChartScean.TestGraph;
		//#9
		private float _labelfsize = 8;
		private int _no = 1;

		
		private Color _colory1 = Color.Red;
		private Color _colory2 = Color.Yellow;
		private Color _colorbd = Color.FromArgb(64, 64, 64);
		/// <summary>
		/// Empty at first, so painting shows the missing-axis message and AddPoint throws until
		/// Xaxis is sized.
		/// </summary>
		private ChartYaxis[] _yaxis = new ChartYaxis[0];
		private List<SData2>[] _xDatas = new List<SData2>[0];
		private Padding _bordersize = new System.Windows.Forms.Padding(2, 1, 1, 2);
		public ChartXaxis[] Xaxis = new ChartXaxis[0];
		/// <summary>
		/// Created signalled so the first WaitOne passes. Each WaitOne resets it, so every wait
		/// needs a matching Set or the next caller blocks.
		/// </summary>
		private AutoResetEvent ar = new AutoResetEvent(true);
		public ChartSceanParam SceanParam = null;
		private double timeterm = 60;
		public SortedList<DateTime, SLabel> Labels = new SortedList<DateTime, SLabel>();
		/// <summary>
		/// Min_Date starts far in the future and Max_Date far in the past, so the first AddPoint or
		/// AddLabel sets both.
		/// </summary>
		public DateTime Min_Date = DateTime.Parse("2900-01-01");
		public DateTime Max_Date = DateTime.Parse("1900-01-01");


		public Padding BorderSize
		{ get { return _bordersize; } set { this._bordersize = value; this.Invalidate(); } }

			/// <summary>
			/// Hides the inherited ForeColor. Obsolete with error true makes any use a compile
			/// error, and Browsable false keeps it out of the property grid.
			/// </summary>
			[Obsolete("사용하지않습니다", true)]
		[Browsable(false)]
		private new Color ForeColor { get; set; }

		public ChartScean Scean
		{
			get { return _scean; }
			set { _scean = value; this.Invalidate(); }
		}
		public ChartYaxis[] Yaxis
		{
			get { return _yaxis; }
			set { _yaxis = value; Invalidate(); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("화면 중앙 상단에표시되는 제목표시줄의 옵션입니다 Text 속성에 값이 없다면 표시되지 않습니다.")]
		public ChartTitle Title { get; set; }

		public int No
		{ get { return this._no; } set { this._no = value; } }


		public float LabelFontSize
		{ get { return _labelfsize; } set { _labelfsize = value; Invalidate(); } }

		public bool isDebugMode
		{
			get { return this._isdebugmode; }
			set { this._isdebugmode = value; this.Invalidate(); }

		}
		/// <summary>
		/// Declared with new, so it runs only when called through an arTrendChart reference. It
		/// clears points and labels before releasing the axis arrays.
		/// </summary>
		public new void Dispose()
		{
			this.ClearData("dispose");
			this.Xaxis = null;
			this.Yaxis = null;
			base.Dispose();

		}
		public new Padding Padding
		{
			get { return base.Padding; }
			set { base.Padding = value; Invalidate(); }
		}
		public float LeftLimit { get; set; }
		public float RightLimit { get; set; }
		public Font FontYaxis { get; set; }
		public Font FontXaxis { get; set; }
		public Color FontColorX
		{ get { return _fontcolorx; } set { _fontcolorx = value; Invalidate(); } }

		public Color GridColor
		{
			get { return _gridColor; }
			set { _gridColor = value; Invalidate(); }
		}
		public Color Color_Border
		{
			get { return _colorbd; }
			set { _colorbd = value; Invalidate(); }
		}

		/// <summary>
		/// Setting the term moves Time_End to Time_Start + value; a 60 s term gives an end 60 s
		/// after the start.
		/// </summary>
		public double Time_Term
		{ get { return timeterm; } set { timeterm = value; Time_End = Time_Start.AddSeconds(value); } }

		public DateTime Time_Start { get; set; }
		public DateTime Time_End { get; set; }
		/// <summary>
		/// Repaints immediately only in design mode; at run time the new text appears on the next
		/// paint.
		/// </summary>
		public string State
		{ get { return _state; } set { _state = value; if (DesignMode) this.Invalidate(); } }


		public bool isTrend { get; set; }

		/// <summary>
		/// Resets the extremes to sentinel values so the next added time becomes both the minimum
		/// and the maximum.
		/// </summary>
		public void ClearMinDate()
		{
			Min_Date = DateTime.Parse("2900-11-23");
			Max_Date = DateTime.Parse("1982-11-23");
		}
		public void ClearData(string Sender)
		{
			for (int i = 0; i < Xaxis.Length; i++)
				Xaxis[i].ClearItem();
			Labels.Clear();
		}
		/// <summary>
		/// Throws when YaxisIdx has no Xaxis entry. Times at or before Time_Start are not stored.
		/// If AddItem reports false, the window is left alone. A time past Time_End extends the
		/// window. For example, with a 60 s term, a start at 0 s and an end at 60 s, a point at 75
		/// s moves the end to 75 s and the start to 15 s, and points and labels before 15 s are
		/// removed.
		/// </summary>
		public void AddPoint(DateTime SaveDataTime, float ValueL, int YaxisIdx)
		{
			if (YaxisIdx >= Xaxis.Length)
				throw new Exception("Error:AddPoint\r\nX축정보가 존재하지 않거나 지정한 인덱스양 만큼 준비되지 않았습니다.");

			if (SaveDataTime <= Min_Date)
				Min_Date = SaveDataTime;
			if (SaveDataTime >= Max_Date)
				Max_Date = SaveDataTime;

			var xl = Xaxis[YaxisIdx];
			if (SaveDataTime > Time_Start)
			{
				ar.WaitOne();
				bool isadd = xl.AddItem(SaveDataTime, ValueL);
				ar.Set();
				if (!isadd)
					return;
			}
			if (SaveDataTime > Time_End)
			{
				Time_End = SaveDataTime;

				if ((Time_End - Time_Start).TotalSeconds > Time_Term)
				{
					Time_Start = Time_End.AddSeconds(-1 * Time_Term);

					// Pruning waits on the same event as Draw_Data and Draw_Label.
					ar.WaitOne();
					foreach (var data in Xaxis)
						data.DeleteOldTime(Time_Start);
					var q_over = Labels.Where(x => x.Key < Time_Start).ToList();
					foreach (var dvalue in q_over)
						Labels.Remove(dvalue.Key);
					ar.Set();

				}
			}
		}

		/// <summary>
		/// Uses white as bcolor and black as fcolor.
		/// </summary>
		public void AddLabel(DateTime SaveDataTime, string Message)
		{
			AddLabel(SaveDataTime, Message, Color.White, Color.Black);
		}
		public void AddLabel(DateTime SaveDataTime, string Message, Color bcolor, Color fcolor)
		{
			if (SaveDataTime <= Min_Date)
				Min_Date = SaveDataTime;
			if (SaveDataTime >= Max_Date)
				Max_Date = SaveDataTime;


			// Labels at or before Time_Start are dropped. Labels is a SortedList keyed by time, so
			// adding a second label with the same time throws ArgumentException.
			if (SaveDataTime > Time_Start)
				Labels.Add(SaveDataTime, new SLabel(Message, bcolor, fcolor));
		}
		/// <summary>
		/// t is an offset from the chart's left edge. The fraction t / width of the window length
		/// is added to Time_Start.
		/// </summary>
		DateTime GetTimeFromX(float t, RectangleF crect)
		{
			double totalseconds = (Time_End - Time_Start).TotalSeconds;
			return Time_Start.AddSeconds(totalseconds * t / crect.Width);
		}
		/// <summary>
		/// Linear map from time to pixel. With a 60 s window, width 300 and left 50, Time_Start +
		/// 15 s gives 50 + 75 = 125. Times outside the window land outside the rectangle.
		/// </summary>
		float GetXfromTime(DateTime t, RectangleF crect)
		{
			double totalseconds = (Time_End - Time_Start).TotalSeconds;
			double xSec = (t - Time_Start).TotalSeconds;
			return (float)(crect.Width * xSec / totalseconds + crect.Left);
		}
		/// <summary>
		/// The top edge maps to ScaleMax and the bottom edge to ScaleMin.
		/// </summary>
		private double GetValueFromY(float yPos, RectangleF crect, int yaxisIndex)
		{
			double Val_Min = Yaxis[yaxisIndex].ScaleMin;
			double Val_Max = Yaxis[yaxisIndex].ScaleMax;
			return Val_Max - (Val_Max - Val_Min) * (yPos - crect.Top) / crect.Height;
		}
		/// <summary>
		/// Y grows downward, so the value fraction is subtracted from the height. With height 210,
		/// top 30 and scale 0..100, the value 25 gives 210 - 52.5 + 30 = 187.5. An equal ScaleMin
		/// and ScaleMax divides by zero, which Draw_Grid screens out.
		/// </summary>
		float GetYFromVal(float value, RectangleF crect, int yaxisIndex)
		{
			float Val_Min = Yaxis[yaxisIndex].ScaleMin;
			float Val_Max = Yaxis[yaxisIndex].ScaleMax;
			return (crect.Height) - crect.Height * (value - Val_Min) / (Val_Max - Val_Min) + crect.Top;
		}

		/// <summary>
		/// The plot area in client coordinates, built by RemakeChartRect.
		/// </summary>
		RectangleF R_Chart;
	}
}
