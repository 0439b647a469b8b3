/*
 * Checks that a new BufferdListview has both the OptimizedDoubleBuffer style and DoubleBuffered
 * set, reading them through reflection because Control.GetStyle and Control.DoubleBuffered are
 * protected.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace solmeLio.Tests
{
    public class BufferdListviewTests
    {
        [Fact]
        public void Listview_draws_through_a_double_buffer()
        {
            var list = new BufferdListview();
            MethodInfo getStyle = typeof(Control).GetMethod("GetStyle", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True((bool)getStyle.Invoke(list, new object[] { ControlStyles.OptimizedDoubleBuffer }));
            Assert.True((bool)typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list));
        }
    }
}
