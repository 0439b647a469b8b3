/*
 * Draws a label-based on/off indicator whose background colour pair follows a boolean state.
 * Setting Value stores the state and requests a repaint. On each paint, OnPaint copies either the
 * On or the Off colour pair into the base label's background fields, then lets the base label
 * draw. The constructor sets default colours, border, shadow and a diagonal gradient, and starts
 * in the Off state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace solmeLio
{
	public class arIndiOnOff : arLabel
	{
		/// <summary>
		/// On시 배경색
		/// </summary>
		public Color BackColorOn { get; set; }

		/// <summary>
		/// On시 그라데이션 배경색
		/// </summary>
		public Color BackColorOn2 { get; set; }

		/// <summary>
		/// Off시 배경색
		/// </summary>
		public Color BackColorOff { get; set; }

		/// <summary>
		/// Off시 그라데이션 배경색
		/// </summary>
		public Color BackColorOff2 { get; set; }

		/// <summary>
		/// On,Off 여부
		/// </summary>
		private bool _value = false;

		public bool Value
		{
			get { return _value; }
			set
			{
				// Invalidate runs after storing the state so the next paint already picks the
				// matching colour pair; without it the old colours stay until something else
				// repaints.
				_value = value;
				this.Invalidate();
			}
		}



		#region 사용하지 않는적용값

		/// <summary>
		/// [사용되지 않음]
		/// </summary>
		[Browsable(false)]
		[ObsoleteAttribute("사용되지 않음 On/Off 별 컬러값을 지정하세요", false)]
		public Color BackColor { get; set; }

		/// <summary>
		/// [사용되지 않음]
		/// </summary>
		[Browsable(false)]
		[ObsoleteAttribute("사용되지 않음 On/Off 별 컬러값을 지정하세요", false)]
		public Color BackColor2 { get; set; }

		#endregion



		private System.ComponentModel.IContainer components = null;

		public arIndiOnOff()
		{
			this.InitializeComponent();
			//설정값 초기화
			this.BackColorOn = Color.Lime;
			this.BackColorOn2 = Color.FromArgb(100, 100, 100);
			this.BackColorOff = Color.Gray;
			this.BackColorOff2 = Color.FromArgb(100, 100, 100);


			this.BorderColor = Color.FromArgb(90, 90, 90);
			this.BorderColorOver = Color.FromArgb(90, 90, 90);
			this.BorderSize = new System.Windows.Forms.Padding(0, 0, 1, 1);
			this.ForeColor = Color.WhiteSmoke;
			this.ShadowColor = Color.FromArgb(20, 20, 20);
			this.TextShadow = true;

			this.GradientEnable = true;
			this.GradientMode = LinearGradientMode.ForwardDiagonal;

			// Going through the property rather than the field also queues a repaint.
			this.Value = false;
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			//on/off에따른 색변경
			if (this.Value)
			{
				// These fields are rewritten on every paint before base.OnPaint, so the On/Off
				// properties decide the drawn background each time.
				this._backcolor1 = this.BackColorOn;
				this._backcolor2 = this.BackColorOn2;
			}
			else
			{
				this._backcolor1 = this.BackColorOff;
				this._backcolor2 = this.BackColorOff2;
			}

			base.OnPaint(e);
		}

		protected override void Dispose(bool disposing)
		{
			// The container made in InitializeComponent is released only on an explicit dispose,
			// not from a finalizer call.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
