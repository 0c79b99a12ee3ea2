/*
 * Progress window driven by a 50 ms timer: a caller hands it a shared CProcessValue, and each tick
 * copies that value into the bar or closes the form once the close flag is 1. A static event is
 * reset by callers and set when the form closes, so callers can block until the window is gone.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace FenteTec.Bill
{
    //进度条窗口：由CScrollBarMgr在自己的线程中显示
    public partial class ScrollBarForm : Form
    {
        public string m_sTip = null;
        public bool m_bHide = false;
        private CProcessValue m_ProcessValue = null;
        // Mono的WinForms不能在两个线程上同时创建窗口：启动进度条前复位，窗口关闭后置位，调用者关闭进度条后等待它
        internal static readonly ManualResetEvent m_evtClosed = new ManualResetEvent(true);

        public ScrollBarForm()
        {
            InitializeComponent();
        }

        public void SetProcessSpeed(ref CProcessValue processValue)
        {
            m_ProcessValue = processValue;
        }

        private void ScrollBarForm_Load(object sender, EventArgs e)
        {
            this.labelTip.Text = m_sTip;
            this.timerProcess.Start();
        }

        private void ScrollBarForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_evtClosed.Set();
        }

        private void ScrollBarForm_Resize(object sender, EventArgs e)
        {
            // 最小化即为隐藏
            m_bHide = (FormWindowState.Minimized == this.WindowState);
        }

        private void timerProcess_Tick(object sender, EventArgs e)
        {
            // Until SetProcessSpeed supplies a value there is nothing to show, so ticks do
            // nothing.
            if (null == m_ProcessValue)
            {
                return;
            }

            if (1 == m_ProcessValue.m_iCloseFlag)
            {
                this.timerProcess.Stop();
                this.Close();
                return;
            }

            // Clamp before casting because ProgressBar.Value throws outside 0..100: 150.7 becomes
            // 100, -3 becomes 0, 42.9 truncates to 42.
            int nValue = (int)Math.Max(0, Math.Min(100, m_ProcessValue.m_dbValue));
            this.progressBarProcess.Value = nValue;
        }
    }
}
