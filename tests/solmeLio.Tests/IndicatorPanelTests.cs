/*
 * Renders arIndiHW and arPanel into bitmaps and checks colours at chosen pixels and counts of
 * coloured pixels in chosen areas. arIndiHW is checked for its Value colour, for Click gated by
 * Enabled, for msg lines versus Text and for its disabled look. arPanel is checked for mirrored
 * and single gradients, for per-side borders, for progress fills at in-range and out-of-range
 * values, and for where its text lands. Each probe point sits where a single property decides the
 * colour, so moving margins or the title height can put a probe on something else.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xunit;

namespace solmeLio.Tests
{
    public class IndicatorPanelTests
    {
        // Body of a 150x50 arIndiHW: below the 20 px title, its bottom in the Value colour.
        static readonly Rectangle body = new Rectangle(0, 20, 149, 29);

        [Fact]
        public void IndiHW_colours_its_body_by_Value_and_clicks_only_while_enabled()
        {
            var hw = new arIndiHW { BackColor_On = Color.Lime, backColor_Off = Color.Blue };
            int clicks = 0;
            hw.Click += (s, e) => clicks++;

            // (5, 47) lies in the bottom rows of the body, which follow Value: Lime while true and
            // Blue while false.
            hw.Value = true;
            Assert.True(Ui.Near(Ui.Look(hw).GetPixel(5, 47), Color.Lime, 30));
            hw.Value = false;
            Assert.True(Ui.Near(Ui.Look(hw).GetPixel(5, 47), Color.Blue, 30));
            hw.PerformClick();
            Assert.Equal(1, clicks);

            // Once disabled, PerformClick no longer raises Click, so the count stays at 1.
            hw.Enabled = false;
            hw.PerformClick();
            Assert.Equal(1, clicks);

            // No room is left for the body under the title; the title still paints.
            var title = new arIndiHW { Size = new Size(150, 20), Title = "", Text = "" };
            Assert.True(Ui.Near(Ui.Look(title).GetPixel(5, 15), Color.Gray, 40));
        }

        [Fact]
        public void IndiHW_shows_msg_lines_only_while_Text_is_empty()
        {
            var hw = new arIndiHW { Font = new Font("DejaVu Sans", 9f) };
            // With Text cleared and no msg the body has no white. Two "WW" msg lines give more
            // than 20 white pixels. Setting Text to "W" gives fewer than the lines but more than
            // none, so Text is drawn instead of the msg lines, not on top of them.
            hw.Text = "";
            Assert.Equal(0, Ui.Count(Ui.Look(hw), body, Color.White));
            hw.msg = new[] { "WW", "WW" };
            int lines = Ui.Count(Ui.Look(hw), body, Color.White);
            Assert.True(lines > 20);
            hw.Text = "W";
            int text = Ui.Count(Ui.Look(hw), body, Color.White);
            Assert.True(text > 0 && text < lines);
        }

        [Fact]
        public void IndiHW_disabled_is_veiled_grey_and_crossed()
        {
            // Disabled while on, the lime body must lose green (G under 200) and gain red (R over
            // 40). The point (2, 1) near the top-left corner must be close to 64,64,64.
            var hw = new arIndiHW { BackColor_On = Color.Lime, Value = true, Title = "", Text = "" };
            hw.Enabled = false;
            Bitmap bmp = Ui.Look(hw);
            Color veiled = bmp.GetPixel(5, 47);
            Assert.True(veiled.G < 200 && veiled.R > 40);
            Assert.True(Ui.Near(bmp.GetPixel(2, 1), Color.FromArgb(64, 64, 64), 40));
        }

        [Fact]
        public void Panel_paints_mirrored_gradient_border_progress_and_text()
        {
            var panel = new arPanel
            {
                Size = new Size(200, 100),
                BackColor = Color.Blue,
                BackColor2 = Color.Red,
                BorderColor = Color.Lime,
                BorderSize = new Padding(3),
                UseProgressBar = true,
                ProgressPadding = new Padding(10, 80, 10, 5),
                ProgressValue = 50,
                ProgressColor1 = Color.Yellow,
                ProgressColor2 = Color.Yellow,
                ForeColor = Color.White,
                Font = new Font("DejaVu Sans", 14f),
                TextAlign = ContentAlignment.TopLeft,
                Text = "WW"
            };
            // On the mirrored vertical gradient, the top (150, 5) is strongly blue and the middle
            // (150, 50) strongly red. The 3 px border makes both side edges at y 50 lime.
            Bitmap bmp = Ui.Look(panel);
            Assert.True(bmp.GetPixel(150, 5).B > 200);
            Assert.True(bmp.GetPixel(150, 50).R > 200);
            Assert.True(Ui.Near(bmp.GetPixel(0, 50), Color.Lime));
            Assert.True(Ui.Near(bmp.GetPixel(199, 50), Color.Lime));
            // The progress area starts 80 px down, with 10 px side padding. A value of 50 fills
            // (50, 88) but not (150, 88), so it covers only part of the width.
            Assert.True(Ui.Near(bmp.GetPixel(50, 88), Color.Yellow));
            Assert.False(Ui.Near(bmp.GetPixel(150, 88), Color.Yellow));
            // TopLeft text puts white pixels in the upper-left area and none in the lower-right
            // one.
            Assert.True(Ui.Count(bmp, new Rectangle(3, 3, 60, 30), Color.White) > 20);
            Assert.Equal(0, Ui.Count(bmp, new Rectangle(100, 40, 97, 57), Color.White));
        }

        [Fact]
        public void Panel_fills_solid_without_BackColor2_and_draws_a_single_gradient_without_repeat()
        {
            var panel = new arPanel { Size = new Size(100, 100), BackColor = Color.Blue, BackColor2 = Color.Transparent, BorderSize = new Padding(0) };
            // A Transparent BackColor2 gives a solid fill, exactly blue with zero tolerance.
            Assert.True(Ui.Near(Ui.Look(panel).GetPixel(50, 95), Color.Blue, 0));

            panel.BackColor2 = Color.Red;
            // With GradientRepeatBG off and horizontal mode, the gradient runs once: blue at x 2
            // and red at x 97.
            panel.GradientRepeatBG = false;
            panel.GradientMode = LinearGradientMode.Horizontal;
            Bitmap bmp = Ui.Look(panel);
            Assert.True(bmp.GetPixel(2, 50).B > 200);
            Assert.True(bmp.GetPixel(97, 50).R > 200);

            // One pixel high, the repeated gradient has no first half, only the second.
            var thin = new arPanel { Size = new Size(100, 1), BackColor = Color.Blue, BackColor2 = Color.Red, ShowBorder = false };
            Assert.True(Ui.Look(thin).GetPixel(50, 0).R > 200);
        }

        [Fact]
        public void Panel_border_draws_only_the_sides_given_and_progress_stops_at_full()
        {
            var panel = new arPanel
            {
                Size = new Size(100, 60),
                BackColor = Color.Black,
                BackColor2 = Color.Black,
                BorderColor = Color.Lime,
                BorderSize = new Padding(0, 2, 0, 0),
                UseProgressBar = true,
                ProgressPadding = new Padding(0, 30, 0, 0),
                ProgressValue = 300,
                ProgressColor1 = Color.Yellow,
                ProgressColor2 = Color.Yellow
            };
            // BorderSize 0,2,0,0 draws only the top edge: lime at (50, 0) but not at (0, 20).
            Bitmap bmp = Ui.Look(panel);
            Assert.True(Ui.Near(bmp.GetPixel(50, 0), Color.Lime));
            Assert.False(Ui.Near(bmp.GetPixel(0, 20), Color.Lime));
            // A value of 300 fills the bar out to (98, 45). A value of -10 leaves the whole area
            // from y 30 to 60 without yellow.
            Assert.True(Ui.Near(bmp.GetPixel(98, 45), Color.Yellow));

            panel.ProgressValue = -10;
            bmp = Ui.Look(panel);
            Assert.Equal(0, Ui.Count(bmp, new Rectangle(0, 30, 100, 30), Color.Yellow));
        }
    }
}
