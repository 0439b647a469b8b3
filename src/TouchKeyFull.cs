using System.Windows.Forms;

namespace solmeLio
{
    /// <summary>
    /// アルファベットキーボードコントロール　ユーザーコントロール
    /// </summary>
    public  partial class TouchKeyFull : UserControl
    {

        //Event:
        public delegate void KeyClickHandler ( string key);
        public event KeyClickHandler KeyClick;

        public TouchKeyFull()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every key shares this handler. Tags repeat across keys, so the key is the label's Text.
        /// </summary>
        private void arLabel1_Click(object sender, System.EventArgs e)
        {
            KeyClick?.Invoke(((arLabel)sender).Text);
        }
    }
}
