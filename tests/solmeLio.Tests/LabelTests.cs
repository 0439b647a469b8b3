/*
 * Renders arLabel and controls that use or sit beside it (arIndiOnOff, arTxRx, TouchKeyFull,
 * arStepBar) into bitmaps and checks pixel colours, counts of white pixels, and raised events.
 * arLabel is checked for gradient, right-side border, progress fill and the choice between Text
 * and msg lines, then in button mode for hover, press and click. arTxRx is checked by toggling
 * each lamp through its on and off colour pairs, TouchKeyFull by the key text its KeyClick passes,
 * and arStepBar by each step's state colour.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace solmeLio.Tests
{
    public class LabelTests
    {
        [Fact]
        public void Label_paints_gradient_border_progress_and_text_or_msg_lines()
        {
            var label = new arLabel
            {
                Size = new Size(200, 100),
                BackColor = Color.Blue,
                BackColor2 = Color.Red,
                GradientMode = LinearGradientMode.Vertical,
                BorderColor = Color.Lime,
                BorderSize = new Padding(0, 0, 4, 0),
                ProgressEnable = true,
                ProgressPadding = new Padding(0, 80, 0, 0),
                ProgressValue = 25,
                ProgressColor1 = Color.Yellow,
                ProgressColor2 = Color.Yellow,
                ProgressForeColor = Color.White,
                ProgressFont = new Font("DejaVu Sans", 16f),
                Text = "WW"
            };
            Bitmap bmp = Ui.Look(label);
            // On the vertical gradient, (150, 3) is strongly blue and (150, 75) is redder than
            // blue. BorderSize 0,0,4,0 borders only the right edge, so (198, 40) is lime.
            Color top = bmp.GetPixel(150, 3), low = bmp.GetPixel(150, 75);
            Assert.True(top.B > 200 && top.R < 40);
            Assert.True(low.R > low.B);
            Assert.True(Ui.Near(bmp.GetPixel(198, 40), Color.Lime));
            // The progress bar starts 80 px down and spans the full width. A value of 25 reaches x
            // 20 but not x 80.
            Assert.True(Ui.Near(bmp.GetPixel(20, 90), Color.Yellow));
            Assert.False(Ui.Near(bmp.GetPixel(80, 90), Color.Yellow));
            // middle stays clear of the bar and the border. It holds white with Text "WW", again
            // with empty Text and msg lines, and none once msg is null.
            var middle = new Rectangle(60, 20, 80, 60);
            Assert.True(Ui.Count(bmp, middle, Color.White) > 20);

            label.Text = "";
            label.msg = new[] { "W", "W" };
            Assert.True(Ui.Count(Ui.Look(label), middle, Color.White) > 20);
            label.msg = null;
            Assert.Equal(0, Ui.Count(Ui.Look(label), middle, Color.White));
        }

        [Fact]
        public void Button_mode_hovers_presses_and_clicks()
        {
            var button = new arLabel
            {
                Size = new Size(100, 40),
                isButton = true,
                BackColor = Color.Blue,
                BackColor2 = Color.Blue,
                MouseOverColor = Color.Red,
                MouseDownColor = Color.Yellow,
                BorderColor = Color.Black,
                BorderColorOver = Color.Lime,
                BorderSize = new Padding(2),
                Font = new Font("DejaVu Sans", 14f),
                Text = "WW"
            };
            // Button mode sets a hand cursor. At rest, the background at (50, 36) is blue.
            Assert.Equal(Cursors.Hand, button.Cursor);
            Assert.True(Ui.Near(Ui.Look(button).GetPixel(50, 36), Color.Blue, 40));

            // After OnMouseEnter the background takes MouseOverColor (red) and the left edge takes
            // BorderColorOver (lime).
            Ui.Send(button, "OnMouseEnter", EventArgs.Empty);
            Bitmap hover = Ui.Look(button);
            Assert.True(Ui.Near(hover.GetPixel(50, 36), Color.Red, 40));
            Assert.True(Ui.Near(hover.GetPixel(0, 20), Color.Lime));

            // A left press fills the middle with MouseDownColor (yellow). The Click handler is
            // attached after the press, so the one counted click comes from OnClick alone.
            Ui.Send(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 20, 0));
            Assert.True(Ui.Count(Ui.Look(button), new Rectangle(20, 5, 60, 30), Color.Yellow) > 20);
            int clicks = 0;
            button.Click += (s, e) => clicks++;
            Ui.Send(button, "OnClick", EventArgs.Empty);
            Assert.Equal(1, clicks);

            // Out of button mode the hover colour leaves the background alone.
            button.isButton = false;
            Assert.True(Ui.Near(Ui.Look(button).GetPixel(50, 36), Color.Blue, 40));
        }

        [Fact]
        public void Repeated_gradient_mirrors_the_halves_and_solid_fill_without_gradient()
        {
            var label = new arLabel
            {
                Size = new Size(100, 100),
                BackColor = Color.Blue,
                BackColor2 = Color.Red,
                GradientMode = LinearGradientMode.Vertical,
                GradientRepeatBG = true,
                BorderSize = new Padding(0)
            };
            // With the repeated vertical gradient on 100 px, the ends (y 2 and y 97) are blue and
            // the middle (y 50) red.
            Bitmap bmp = Ui.Look(label);
            Assert.True(bmp.GetPixel(50, 2).B > 200);
            Assert.True(bmp.GetPixel(50, 50).R > 200);
            Assert.True(bmp.GetPixel(50, 97).B > 200);

            // With GradientEnable off, BackColor alone fills the label, exactly blue.
            label.GradientEnable = false;
            Assert.True(Ui.Near(Ui.Look(label).GetPixel(50, 50), Color.Blue, 0));
        }

        [Fact]
        public void IndiOnOff_paints_the_pair_of_its_value()
        {
            // Only the second colour of each pair is set. The checks show on as lime at the
            // top-left (1, 1) and off as gray, while the bottom-right (57, 27) takes BackColorOn2
            // or BackColorOff2.
            var lamp = new arIndiOnOff { Size = new Size(60, 30), BackColorOn2 = Color.Blue, BackColorOff2 = Color.Red };
            lamp.Value = true;
            Bitmap on = Ui.Look(lamp);
            Assert.True(Ui.Near(on.GetPixel(1, 1), Color.Lime, 30));
            Assert.True(Ui.Near(on.GetPixel(57, 27), Color.Blue, 30));
            lamp.Value = false;
            Bitmap off = Ui.Look(lamp);
            Assert.True(Ui.Near(off.GetPixel(1, 1), Color.Gray, 30));
            Assert.True(Ui.Near(off.GetPixel(57, 27), Color.Red, 30));
        }

        [Fact]
        public void TxRx_toggles_each_lamp_between_on_and_off_pairs()
        {
            var txrx = new arTxRx();
            // The two lamps are found by position in the control's single TableLayoutPanel: tx in
            // column 0 and rx in column 1.
            var table = txrx.Controls.OfType<TableLayoutPanel>().Single();
            var tx = (arLabel)table.GetControlFromPosition(0, 0);
            var rx = (arLabel)table.GetControlFromPosition(1, 0);

            // Each toggle flips only its own lamp. The first ToggleTx puts tx on
            // ColorONT/ColorON2T while rx stays black. ToggleRx turns rx on. The second ToggleTx
            // returns tx to ColorOF/ColorOF2 and leaves rx on.
            txrx.ToggleTx();
            Assert.Equal(txrx.ColorONT, tx.BackColor);
            Assert.Equal(txrx.ColorON2T, tx.BackColor2);
            Assert.True(Ui.Near(Ui.Look(tx).GetPixel(tx.Width - 2, 1), Color.Orange, 40));
            Assert.Equal(Color.Black, rx.BackColor);

            txrx.ToggleRx();
            Assert.Equal(txrx.ColorONR, rx.BackColor);
            Assert.Equal(txrx.ColorON2R, rx.BackColor2);

            txrx.ToggleTx();
            Assert.Equal(txrx.ColorOF, tx.BackColor);
            Assert.Equal(txrx.ColorOF2, tx.BackColor2);
            Assert.Equal(txrx.ColorONR, rx.BackColor);
            txrx.ToggleRx();
            Assert.Equal(txrx.ColorOF, rx.BackColor);
        }

        [Fact]
        public void TouchKeyFull_raises_KeyClick_with_the_pressed_key()
        {
            var form = new Form();
            var keyboard = new TouchKeyFull();
            form.Controls.Add(keyboard);
            // The keyboard holds 59 arLabel keys in one TableLayoutPanel. KeyClick passes the
            // clicked key's text, so CLR then BACK are recorded in that order.
            var keys = keyboard.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<arLabel>().ToList();
            Assert.Equal(59, keys.Count);

            var pressed = new System.Collections.Generic.List<string>();
            keyboard.KeyClick += key => pressed.Add(key);
            Ui.Send(keys.Single(k => k.Text == "CLR"), "OnClick", EventArgs.Empty);
            Ui.Send(keys.Single(k => k.Text == "BACK"), "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { "CLR", "BACK" }, pressed);
        }

        [Fact]
        public void StepBar_paints_each_step_in_its_state_colours_or_a_notice()
        {
            var bar = new arStepBar { Size = new Size(300, 50) };
            // With no Steps set, the bar still draws white in its upper 45 px.
            Assert.True(Ui.Count(Ui.Look(bar), new Rectangle(0, 0, 300, 45), Color.White) > 20);

            // Three steps over 300 px give 100 px each. The bare first step shows DimGray, the
            // second in ActiveColor state shows blue, and the third shows its DeActiveColor
            // (maroon). Every step's 96x40 inner area holds white title pixels.
            bar.Steps = new[]
            {
                new StepBar.StepDef { Title = "W" },
                new StepBar.StepDef { Title = "W", ActiveState = StepBar.eActiveState.ActiveColor, ActiveColor = Color.Blue },
                new StepBar.StepDef { Title = "W", DeActiveColor = Color.Maroon }
            };
            Bitmap bmp = Ui.Look(bar);
            Assert.True(Ui.Near(bmp.GetPixel(10, 10), Color.DimGray, 0));
            Assert.True(Ui.Near(bmp.GetPixel(110, 10), Color.Blue, 0));
            Assert.True(Ui.Near(bmp.GetPixel(210, 10), Color.Maroon, 0));
            Assert.True(Ui.Count(bmp, new Rectangle(2, 2, 96, 40), Color.White) > 10);
            Assert.True(Ui.Count(bmp, new Rectangle(102, 2, 96, 40), Color.White) > 10);
            Assert.True(Ui.Count(bmp, new Rectangle(202, 2, 96, 40), Color.White) > 10);

            // One pixel high, the repeated background has no first half, only the second.
            var thin = new arStepBar { Size = new Size(100, 1), BorderColor = Color.Transparent, BackColor = Color.Blue, BackColor2 = Color.Red, GradientRepeatBG = true, GradientMode = LinearGradientMode.Vertical };
            Assert.True(Ui.Look(thin).GetPixel(50, 0).R > 200);
        }
    }
}
