/*
 * A RichTextBox that shows timestamped log lines, each colored by a prefix match on its category
 * string. The AddMsg overloads format a line and either append it at once or put it in a queue. A
 * WinForms timer takes one queued line per tick and appends it, so the default 50 ms interval
 * shows at most about twenty lines a second. A ManualResetEvent and a lock guard the queue, which
 * callers and the tick handler share. Appending is posted to the UI thread with BeginInvoke when
 * called from another thread, and the box is cleared once its text passes MaxTextLength.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace solmeLio
{
    public class LogTextBox : RichTextBox
    {
        /// <summary>
        /// Checked in order before the built-in defaults, and the first entry whose gubun is a
        /// prefix of the category wins.
        /// </summary>
        private sLogMessageColor[] _ColorList = new sLogMessageColor[0];

        private System.Threading.AutoResetEvent ar = new System.Threading.AutoResetEvent(true);

        /// <summary>
        /// When signaled, no caller is inside the queue section. AddMsg and tm_Tick each wait up to
        /// 2 s for it and give up their work if it stays reset.
        /// </summary>
        private System.Threading.ManualResetEvent mre = new System.Threading.ManualResetEvent(true);

        private delegate void AddMsgHandler(DateTime tm, string Gubun, string Msg, Color fColor);

        private delegate void AppedMessageHandler(string msg, Color fColor);

        private object lock_work = new object();

        private Queue messagebuffer = new Queue();

        private IContainer components = null;

        public System.Windows.Forms.Timer tm;

        /// <summary>
        /// Setting this to false makes AddMsg append directly, and lines already queued stay queued
        /// until the timer runs again.
        /// </summary>
        public bool EnableDisplayTimer
        {
            get
            {
                return this.tm.Enabled;
            }
            set
            {
                this.tm.Enabled = value;
                if (value)
                    this.tm.Start();
                else
                    this.tm.Stop();
            }
        }

        public string DateFormat { get; set; }

        public string ListFormat { get; set; }

        /// <summary>
        /// The whole queue is dropped, not trimmed. With 200, the call that finds 201 queued lines
        /// clears them and then enqueues its own line.
        /// </summary>
        public ushort MaxListCount { get; set; }

        /// <summary>
        /// Checked before each append, so with 4000 a box holding 4001 characters is emptied and
        /// then gets the new line.
        /// </summary>
        public uint MaxTextLength { get; set; }

        public int MessageInterval
        {
            get
            {
                return tm.Interval;
            }
            set
            {
                tm.Interval = value;
            }
        }

        public bool EnableGubunColor { get; set; }

        /// <summary>
        /// Stops the timer and detaches the handler before base disposal, so no tick touches a
        /// control that is being torn down.
        /// </summary>
        public void Dispose()
        {
            tm.Stop();
            tm.Tick -= tm_Tick;
            base.Dispose();
        }

        public sLogMessageColor[] ColorList
        {
            get
            {
                return _ColorList;
            }
            set
            {
                _ColorList = value;
            }
        }

        public LogTextBox()
        {
            InitializeComponent();

            EnableGubunColor = true;
            DateFormat = "yy-MM-dd HH:mm:ss";
            ListFormat = "[{0}] {1}";
            MaxListCount = 200;
            MaxTextLength = 4000;

            this.DefaultColor = Color.LightGray;
            this.BackColor = Color.FromArgb(24, 24, 24);
            this.Font = new Font("Consolas", 9.0f, FontStyle.Regular);

            // The timer is added to the components container, so Dispose(bool) disposes it along
            // with the container.
            tm = new Timer(components);
            tm.Interval = 50;
            tm.Tick += tm_Tick;
            EnableDisplayTimer = true;
            tm.Start();
        }

        [Description("기본 글자 색상")]
        [Browsable(true)]
        public Color DefaultColor { get; set; }

        /// <summary>
        /// Color is chosen from ColorList, then from the built-in ERR/ATT/INFO/NET prefixes, and
        /// otherwise ForeColor is used. When EnableGubunColor is off, DefaultColor is used. For
        /// example, "ERR_IO" with no matching ColorList entry gets Red. Gubun must be non-null
        /// while coloring is on, because StartsWith is called on it.
        /// </summary>
        public void AddMsg(DateTime tm, string Gubun, string Msg)
        {
            bool ExisitGubun = false;
            Color gcolor = DefaultColor;
            if (EnableGubunColor)
            {
                if (ColorList != null && ColorList.Length > 0)
                {
                    foreach (var MsgColor in ColorList)
                    {
                        if (Gubun.StartsWith(MsgColor.gubun))
                        {
                            ExisitGubun = true;
                            gcolor = MsgColor.color;
                            break;
                        }
                    }
                }
                if (!ExisitGubun)
                {
                    ExisitGubun = false;

                    sLogMessageColor[] basColor = new sLogMessageColor[]{
                        new sLogMessageColor("ERR",Color.Red),
                        new sLogMessageColor("ATT",Color.Orange),
                        new sLogMessageColor("INFO",Color.DeepSkyBlue),
                        new sLogMessageColor("NET",Color.Magenta)
                    };
                    foreach (var MsgColor in basColor)
                    {
                        if (Gubun.StartsWith(MsgColor.gubun))
                        {
                            ExisitGubun = true;
                            gcolor = MsgColor.color;
                            break;
                        }
                    }
                    if (!ExisitGubun)
                        gcolor = this.ForeColor;
                }
            }
            AddMsg(tm, Gubun, Msg, gcolor);
        }

        public int BufferCount { get { return messagebuffer.Count; } }

        /// <summary>
        /// Runs on the UI thread and moves at most one queued line per tick into the text.
        /// </summary>
        private void tm_Tick(object sender, EventArgs e)
        {
            if (!mre.WaitOne(2000))
                return;
            mre.Reset();
            lock (lock_work)
            {
                if (messagebuffer.Count > 0)
                {
                    sMessageData data = (sMessageData)messagebuffer.Dequeue();
                    this.AppendMessge(data.msg, data.fcolor);
                }
            }
            mre.Set();
        }

        /// <summary>
        /// The disposal check runs again when the posted call arrives on the UI thread.
        /// </summary>
        private void AppendMessge(string ListStr, Color fColor)
        {
            if (!this.Disposing && !this.IsDisposed)
            {
                if (this.InvokeRequired == true)
                {
                    this.BeginInvoke(
                        new AppedMessageHandler(AppendMessge), ListStr, fColor
                        );
                }
                else
                {
                    if (this.TextLength > MaxTextLength)
                    {
                        this.Clear();
                    }
                    // The start position is saved so that only the new message, without its line
                    // break, is selected and colored.
                    int pos = this.TextLength;
                    this.AppendText(ListStr + "\r\n");
                    this.Select(pos, ListStr.Length);
                    this.SelectionColor = fColor;
                    this.ScrollToCaret();
                    // Collapses the selection so the colored line is not left highlighted.
                    this.SelectionLength = 0;
                }
            }
        }

        private struct sMessageData
        {
            public DateTime date;
            public string msg;
            public Color fcolor;
        }

        /// <summary>
        /// Empty formats fall back to the defaults. {0} gets the formatted time and {1} the
        /// message, so with the defaults "ready" becomes "[time] ready". Gubun only affects color
        /// and does not appear in the text.
        /// </summary>
        public void AddMsg(DateTime tm, string Gubun, string Msg, Color fColor)
        {
            string dateFormat = DateFormat;
            if (string.IsNullOrEmpty(dateFormat))
                dateFormat = "yy-MM-dd HH:mm:ss";
            string listFormat = ListFormat;
            if (string.IsNullOrEmpty(listFormat))
                listFormat = "[{0}] {1}";
            string tstr = tm.ToString(dateFormat);
            string ListStr = string.Format(listFormat, tstr, Msg);


            // If the event stays reset for 2 s, the message is dropped without notice.
            if (!mre.WaitOne(2000))
                return;
            mre.Reset();
            lock (lock_work)
            {
                if (messagebuffer.Count > MaxListCount)
                {
                    messagebuffer.Clear();
                }
                if (EnableDisplayTimer == false)
                {
                    // The direct append happens while the lock is held. From another thread it
                    // only posts the work through BeginInvoke.
                    this.AppendMessge(ListStr, fColor);
                }
                else
                {
                    sMessageData data = new sMessageData()
                    {
                        msg = ListStr,
                        date = tm,
                        fcolor = fColor
                    };
                    messagebuffer.Enqueue(data);
                }
                mre.Set();
            }
        }

        public void AddMsg(DateTime tm, string Gubun, string[] Msg)
        {
            foreach (string msg in Msg)
                AddMsg(tm, Gubun, msg);
        }

        public void AddMsg(string Gubun, string Msg)
        {
            AddMsg(DateTime.Now, Gubun, Msg);
        }

        public void AddMsg(string Gubun, string[] Msg)
        {
            foreach (string msg in Msg)
                AddMsg(DateTime.Now, Gubun, msg);
        }

        public void AddMsg(string Msg)
        {
            // "NORMAL" matches none of the built-in prefixes, so it is shown in ForeColor unless a
            // ColorList entry matches.
            AddMsg(DateTime.Now, "NORMAL", Msg);
        }
        public void AddMsg(string[] Msg)
        {
            foreach (string msg in Msg)
                AddMsg(DateTime.Now, "NORMAL", msg);
        }

        /// <summary>
        /// Disposing the container also disposes the timer created in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }

    /// <summary>
    /// The ExpandableObjectConverter lets a property grid expand each ColorList entry into its
    /// gubun and color fields.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class sLogMessageColor
    {
        public string gubun { get; set; }
        public Color color { get; set; }
        public sLogMessageColor()
        {
            gubun = "NOR";
            color = Color.White;
        }
        public sLogMessageColor(string g, Color c)
        {
            gubun = g;
            color = c;
        }
    }
}
