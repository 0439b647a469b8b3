using System;
using System.Drawing;
using System.Windows.Forms;

namespace solmeLio.Example
{
    /// <summary>
    /// A form where the touch keyboard writes into the log and flashes the Rx lamp, while a timer
    /// feeds the trend chart and flashes the Tx lamp.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var form = new Form { Text = "solmeLio example", Size = new Size(1000, 650) };
            var chart = new arTrendChart { Scean = ChartScean.Normal, Time_Term = 60 };
            chart.Yaxis = new[] { new ChartYaxis { Sign = "value" } };
            chart.Xaxis = new[] { new ChartXaxis() };
            var txrx = new arTxRx { Dock = DockStyle.Top, TitleT = "LINK", TitleB = "demo" };
            var log = new LogTextBox { Dock = DockStyle.Right, Width = 260 };
            var keys = new TouchKeyFull { Dock = DockStyle.Bottom };
            form.Controls.AddRange(new Control[] { chart, txrx, log, keys });

            keys.KeyClick += key =>
            {
                log.AddMsg("INFO", "key " + key);
                txrx.ToggleRx();
            };
            var random = new Random();
            var timer = new Timer { Interval = 1000 };
            timer.Tick += (s, e) =>
            {
                chart.AddPoint(DateTime.Now, random.Next(20, 80), 0);
                chart.Invalidate();
                txrx.ToggleTx();
            };
            timer.Start();
            Application.Run(form);
        }
    }
}
