using System.Windows.Forms;

namespace solmeLio.Listview2
{
    /// <summary>
    /// Text editing dialog of ListView2.AngleEditor. OK closes it with DialogResult.OK; any other
    /// way out keeps the old value.
    /// </summary>
    public partial class fValueInput : Form
    {
        public fValueInput(string value)
        {
            InitializeComponent();
            this.richTextBox1.Text = value;
        }
    }
}
