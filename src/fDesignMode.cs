using System.Windows.Forms;

namespace solmeLio
{
    /// <summary>
    /// Property grid window that arTrendChart opens from its "Show DesignMode" menu item.
    /// </summary>
    public partial class fDesignMode : Form
    {
        public fDesignMode()
        {
            InitializeComponent();
        }
    }
}
