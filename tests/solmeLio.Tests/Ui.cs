using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace solmeLio.Tests
{
    /// <summary>
    /// What a user does with a control: looks at it, points and clicks, types, answers a dialog.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// The control as it paints itself.
        /// </summary>
        public static Bitmap Look(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }

        /// <summary>
        /// Delivers input the way the message loop does, through the control's protected handler
        /// (OnClick, OnMouseDown, OnKeyDown, ProcessDialogKey ...).
        /// </summary>
        public static object Send(Control c, string handler, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            return m.Invoke(c, args);
        }

        public static bool Near(Color a, Color b, int tol = 12)
        {
            return Math.Abs(a.R - b.R) <= tol && Math.Abs(a.G - b.G) <= tol && Math.Abs(a.B - b.B) <= tol;
        }

        /// <summary>
        /// How many pixels of area are close to color.
        /// </summary>
        public static int Count(Bitmap bmp, Rectangle area, Color color, int tol = 12)
        {
            return Count(bmp, area, c => Near(c, color, tol));
        }

        public static int Count(Bitmap bmp, Rectangle area, Func<Color, bool> fits)
        {
            int n = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (fits(bmp.GetPixel(x, y))) n++;
            return n;
        }

        public static bool Same(Bitmap a, Bitmap b, Rectangle area)
        {
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }

        /// <summary>
        /// Once a form of type T that fits shows up, hands it to act; polled by a timer of this
        /// thread, so it runs inside the modal loop of ShowDialog or MessageBox.Show.
        /// </summary>
        public static void WhenShown<T>(Func<T, bool> fits, Action<T> act) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && fits(f));
                if (form == null) return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Clicks the button captioned button on the next message box.
        /// </summary>
        public static void Answer(string button)
        {
            WhenShown<Form>(f => f.GetType().Name == "MessageBoxForm", f => Click(f, button));
        }

        public static void Click(Form form, string button)
        {
            form.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
        }
    }
}
