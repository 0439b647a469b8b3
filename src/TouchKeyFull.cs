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
    }
}
