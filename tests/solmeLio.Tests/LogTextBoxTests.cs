/*
 * Tests a log text box by building one on a throwaway form, writing through the AddMsg overloads,
 * and reading back its visible lines and the colour of each line's text. With the display timer
 * off, lines are written at once. With it on, they wait in a queue until Pump runs the message
 * loop long enough for the timer to drain it. The tests cover gubun colours, ColorList, the two
 * size limits, and stopping the timer on disposal.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace solmeLio.Tests
{
    public class LogTextBoxTests
    {
        static LogTextBox Box(bool timer)
        {
            // ListFormat "{1}" leaves only the message text on each line, so Lines can be compared
            // with the message strings directly. Silver is the colour expected for a line without
            // a gubun.
            var box = new LogTextBox { ListFormat = "{1}", ForeColor = Color.Silver };
            // The form becomes the box's Parent, which the disposal test reaches and disposes.
            new Form().Controls.Add(box);
            box.EnableDisplayTimer = timer;
            return box;
        }

        static Color ColorOf(LogTextBox box, string line)
        {
            // Selects the first occurrence of the text, so each checked line must be unique in the
            // box or the first match's colour is reported.
            box.Select(box.Text.IndexOf(line), line.Length);
            return box.SelectionColor;
        }

        static void Pump(LogTextBox box)
        {
            // Runs the message loop in 20 ms steps until the queue is empty or 100 rounds pass. A
            // timer that never drains the queue ends the loop and fails the later assertions
            // instead of hanging.
            for (int i = 0; i < 100 && box.BufferCount > 0; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void AddMsg_writes_each_line_coloured_by_its_Gubun()
        {
            var box = Box(false);
            box.AddMsg("ERR", "e1");
            // The array form writes one line per element, and every element takes the ATT colour.
            box.AddMsg(DateTime.Now, "ATT", new[] { "a1", "a2" });
            box.AddMsg("INFO", "i1");
            box.AddMsg("NET", "n1");
            box.AddMsg("plain");
            // The explicit Lime beats the ERR colour.
            box.AddMsg(DateTime.Now, "ERR", "e2", Color.Lime);
            // Empty entries in Lines, such as after a final line break, are filtered out before
            // comparing.
            Assert.Equal(new[] { "e1", "a1", "a2", "i1", "n1", "plain", "e2" }, box.Lines.Where(l => l != "").ToArray());
            Assert.Equal(Color.Red, ColorOf(box, "e1"));
            Assert.Equal(Color.Orange, ColorOf(box, "a2"));
            Assert.Equal(Color.DeepSkyBlue, ColorOf(box, "i1"));
            Assert.Equal(Color.Magenta, ColorOf(box, "n1"));
            Assert.Equal(Color.Silver, ColorOf(box, "plain"));
            Assert.Equal(Color.Lime, ColorOf(box, "e2"));
        }

        [Fact]
        public void ColorList_goes_before_the_built_in_prefixes_and_Gubun_colour_can_be_off()
        {
            var box = Box(false);
            // Gubun "ERROR" is expected to get Blue from the "ERR" entry rather than the built-in
            // red. The default-constructed second entry is expected to give the gubun-less line
            // White.
            box.ColorList = new[] { new sLogMessageColor("ERR", Color.Blue), new sLogMessageColor() };
            box.AddMsg("ERROR", "e1");
            box.AddMsg("x1");
            // With gubun colouring off, even ERR falls back to DefaultColor.
            box.EnableGubunColor = false;
            box.AddMsg("ERR", "e2");
            Assert.Equal(Color.Blue, ColorOf(box, "e1"));
            Assert.Equal(Color.White, ColorOf(box, "x1"));
            Assert.Equal(box.DefaultColor, ColorOf(box, "e2"));
        }

        [Fact]
        public void With_the_timer_on_lines_wait_in_the_queue_until_it_ticks()
        {
            var box = Box(true);
            box.AddMsg("INFO", "q1");
            box.AddMsg("INFO", "q2");
            Assert.Equal(2, box.BufferCount);
            Assert.Equal("", box.Text);
            Pump(box);
            Assert.Equal(0, box.BufferCount);
            Assert.Equal(new[] { "q1", "q2" }, box.Lines.Where(l => l != "").ToArray());
            Assert.Equal(Color.DeepSkyBlue, ColorOf(box, "q2"));
        }

        [Fact]
        public void MaxListCount_drops_the_waiting_lines_and_MaxTextLength_clears_the_box()
        {
            // Three lines can wait even though the limit is 2. Adding d4 finds 3 > 2, drops the
            // waiting lines and keeps only d4.
            var box = Box(true);
            box.MaxListCount = 2;
            box.AddMsg(new[] { "d1", "d2", "d3" });
            Assert.Equal(3, box.BufferCount);
            box.AddMsg("d4");
            Assert.Equal(1, box.BufferCount);
            Pump(box);
            Assert.Equal(new[] { "d4" }, box.Lines.Where(l => l != "").ToArray());

            box.EnableDisplayTimer = false;
            // The ten-character line reaches the limit, so the next write clears the box before
            // adding "next".
            box.MaxTextLength = 10;
            box.AddMsg("0123456789");
            box.AddMsg("next");
            Assert.Equal(new[] { "next" }, box.Lines.Where(l => l != "").ToArray());
        }

        [Fact]
        public void Disposing_the_form_stops_the_display_timer()
        {
            var box = Box(true);
            box.Parent.Dispose();
            // tm is the box's display timer.
            Assert.False(box.tm.Enabled);
        }
    }
}
