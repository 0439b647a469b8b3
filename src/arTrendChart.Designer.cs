namespace solmeLio
{
	using System.Windows.Forms;
	partial class arTrendChart
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SuspendLayout();

			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.ResumeLayout(false);

		}

	}
}
