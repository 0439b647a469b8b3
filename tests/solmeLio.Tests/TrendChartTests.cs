/*
 * Tests a trend chart whose plot maps Time_Start .. Time_Start + Time_Term across and the Y scale
 * up. It checks the chart by painting it and counting coloured pixels at positions worked out from
 * that mapping, and by reading its axis data and labels. The tests cover the window sliding when a
 * point passes its end, clearing, scene modes and their demo data, the context menu, refusal of
 * points at or before Time_Start, a failing label paint, a negative axis, and ChartXaxis storage
 * on its own.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace solmeLio.Tests
{
    public class TrendChartTests
    {
        /// <summary>
        /// An hour ahead of now, so every data time here is later than DateTime.Now. The last test
        /// uses that to tell an emptied axis apart.
        /// </summary>
        static readonly DateTime t0 = DateTime.Now.AddHours(1);

        // The plot area is (50,30,400,210): 1800 s across, 0..100 up.
        static arTrendChart Chart()
        {
            // Dock None keeps the 500 x 300 size. The window is 1800 s wide.
            var chart = new arTrendChart { Dock = DockStyle.None, Size = new Size(500, 300), Scean = ChartScean.Normal };
            chart.Yaxis = new[] { new ChartYaxis { DrawLine = false } };
            chart.Xaxis = new[] { new ChartXaxis() };
            chart.Time_Start = t0;
            chart.Time_Term = 1800;
            return chart;
        }

        /// <summary>
        /// Matches the pinkish text that the message scenes draw.
        /// </summary>
        static bool Pink(Color c) { return c.R > 70 && c.B > 40 && c.G < c.R; }

        [Fact]
        public void Normal_scene_plots_points_and_labels_slides_and_clears()
        {
            var chart = Chart();
            chart.AddPoint(t0.AddSeconds(60), 5, 0);
            chart.AddPoint(t0.AddSeconds(600), 20, 0);
            chart.AddPoint(t0.AddSeconds(1200), 80, 0);
            chart.AddLabel(t0.AddSeconds(50), "old");
            chart.AddLabel(t0.AddSeconds(1500), "L", Color.Red, Color.White);
            Bitmap bmp = Ui.Look(chart);
            // The yellow line from (600 s, 20) to (1200 s, 80) passes its midpoint (900 s, 50).
            // That point sits at x = 50 + 400·900/1800 = 250 and y = 240 − 210·50/100 = 135.
            Assert.True(Ui.Count(bmp, new Rectangle(247, 132, 7, 7), Color.Yellow, 60) > 2);
            // The label at 1500 s sits at x = 50 + 400·1500/1800 ≈ 383, near the bottom of the
            // plot.
            Assert.True(Ui.Count(bmp, new Rectangle(380, 190, 7, 20), Color.Red, 100) > 10);

            // 1900 s is 100 s past the 1800 s end, so the window slides 100 s. The point at 60 s
            // and the label at 50 s now lie before the new start and are dropped.
            chart.AddPoint(t0.AddSeconds(1900), 10, 0);
            Assert.Equal(t0.AddSeconds(100), chart.Time_Start);
            Assert.Equal(t0.AddSeconds(1900), chart.Time_End);
            Assert.Equal(new[] { t0.AddSeconds(600), t0.AddSeconds(1200), t0.AddSeconds(1900) }, chart.Xaxis[0].Data.Keys);
            Assert.Equal(new[] { "L" }, chart.Labels.Values.Select(l => l.Message));

            chart.ClearData("test");
            Assert.Empty(chart.Xaxis[0].Data);
            Assert.Empty(chart.Labels);
            Bitmap cleared = Ui.Look(chart);
            // The plot interior, inset by 1 px, must lose both the line and the label.
            Assert.Equal(0, Ui.Count(cleared, new Rectangle(51, 31, 398, 208), Color.Yellow, 60));
            Assert.Equal(0, Ui.Count(cleared, new Rectangle(51, 31, 398, 208), Color.Red, 100));
        }

        [Fact]
        public void Message_scenes_show_the_scene_text_and_test_scenes_draw_their_demos()
        {
            var chart = Chart();
            // Counts pink pixels over the whole chart, repainting it each time.
            Func<int> pink = () => Ui.Count(Ui.Look(chart), new Rectangle(0, 0, 500, 300), Pink);
            Assert.Equal(0, pink());
            foreach (var scean in new[] { ChartScean.Message, ChartScean.OverlayMessage, ChartScean.TestMessage })
            {
                chart.Scean = scean;
                Assert.True(pink() > 100, scean.ToString());
            }

            // The test demos build their data during painting, so each is painted before it is
            // checked.
            chart.Scean = ChartScean.TestGraph;
            Ui.Look(chart);
            Assert.Equal(2, chart.Yaxis.Length);
            Assert.Equal(20, chart.Xaxis[0].Data.Count);
            chart.Scean = ChartScean.TestLabel;
            Ui.Look(chart);
            Assert.Equal("test label", chart.Labels.Values.Single().Message);
        }

        [Fact]
        public void Context_menu_toggles_debug_text_and_opens_the_property_grid_on_the_chart()
        {
            var chart = Chart();
            // The first menu item toggles debug mode, which draws lime text. The second opens the
            // design form.
            ToolStripItem debug = chart.ContextMenuStrip.Items[0], design = chart.ContextMenuStrip.Items[1];
            debug.PerformClick();
            Assert.True(chart.isDebugMode);
            Assert.True(Ui.Count(Ui.Look(chart), new Rectangle(100, 20, 200, 60), Color.Lime, 40) > 20);
            debug.PerformClick();
            Assert.False(chart.isDebugMode);

            object shown = null;
            // The watcher is armed before the click so its timer can find the form even if the
            // click returns only after the form closes.
            Ui.WhenShown<fDesignMode>(f => true, f => { shown = f.propertyGrid1.SelectedObject; f.Close(); });
            design.PerformClick();
            Assert.Same(chart, shown);
        }

        [Fact]
        public void AddPoint_needs_an_Xaxis_and_keeps_nothing_at_or_before_Time_Start()
        {
            var chart = Chart();
            // Axis index 1 names a second X axis, which the chart lacks.
            Assert.ThrowsAny<Exception>(() => chart.AddPoint(t0.AddSeconds(10), 1, 1));
            // A point and a label exactly at Time_Start are both dropped.
            chart.AddPoint(t0, 1, 0);
            chart.AddLabel(t0, "start");
            Assert.Empty(chart.Xaxis[0].Data);
            Assert.Empty(chart.Labels);
        }

        [Fact]
        public void A_label_that_fails_to_paint_leaves_AddPoint_free()
        {
            var chart = Chart();
            chart.AddLabel(t0.AddSeconds(60), "L");
            // A font size of 0 makes the label's paint fail.
            chart.LabelFontSize = 0;
            Ui.Look(chart);
            // Running AddPoint on a worker with a 3 s limit turns a blocked AddPoint into a failed
            // assertion instead of a hung test run.
            Assert.True(Task.Run(() => chart.AddPoint(t0.AddSeconds(120), 5, 0)).Wait(3000));
        }

        [Fact]
        public void An_axis_below_zero_gets_its_grid_labels_and_reports_ScaleMin_by_name()
        {
            var chart = Chart();
            var y = new ChartYaxis { ScaleMin = -100, ScaleMax = 0 };
            var names = new List<string>();
            y.PropertyChanged += name => names.Add(name);
            // Only the changed property is reported, once.
            y.ScaleMin = -50;
            Assert.Equal(new[] { "ScaleMin" }, names);
            chart.Yaxis = new[] { y };
            // The axis now spans −50..0, and its grid labels must still appear in the left margin,
            // x 0..50.
            Assert.True(Ui.Count(Ui.Look(chart), new Rectangle(0, 25, 50, 220), Color.Yellow, 60) > 20);
        }

        [Fact]
        public void Xaxis_refuses_a_repeat_of_the_newest_time_and_DeleteOldTime_keeps_the_start()
        {
            var x = new ChartXaxis();
            Assert.True(x.AddItem(t0.AddSeconds(20), 1));
            // A time equal to the newest one is refused, while an older one is accepted and leaves
            // MaxDateTime at the newest.
            Assert.False(x.AddItem(t0.AddSeconds(20), 2));
            Assert.True(x.AddItem(t0.AddSeconds(10), 3));
            Assert.Equal(t0.AddSeconds(20), x.MaxDateTime);

            // A time equal to the cutoff is kept. Cutting at 30 s then removes everything.
            x.DeleteOldTime(t0.AddSeconds(10));
            Assert.Equal(new[] { t0.AddSeconds(10), t0.AddSeconds(20) }, x.Data.Keys);
            x.DeleteOldTime(t0.AddSeconds(30));
            Assert.Empty(x.Data);
            // None of the removed times was earlier than now, so a value below now shows
            // MaxDateTime moved away from the old data.
            Assert.True(x.MaxDateTime < DateTime.Now);
        }
    }
}
