/*
 * A ListView that turns on optimized double buffering in its constructor to reduce flicker when it
 * redraws.
 */
using System.Windows.Forms;

namespace solmeLio
{
    public class BufferdListview : ListView
    {
        public BufferdListview()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
        }
    }
}
