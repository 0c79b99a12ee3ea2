using System;

using System.Threading;
using System.Windows.Forms;

namespace FenteTec.Bill
{
    //进度条管理类
    public class CScrollBarMgr
    {
        static string m_strTitle = null;
        static string m_strTip = null;
        static CProcessValue m_ProcessValue = new CProcessValue();
        static ScrollBarForm m_scrollBarForm = null;
        static CScrollBarMgr m_scrollBarMgr = null;

        //启动进度条
        Thread m_thread;
        public void StartScrollBar()
        {
            // Each run gets its own value object before the new thread starts, so the previous
            // dialog thread, which raises its own close flag when its dialog returns, cannot close
            // the new dialog.
            m_ProcessValue = new CProcessValue();

            m_thread = new Thread(new ThreadStart(RunScrollBarForm));  //创建线程
            m_thread.Start();
        }

        public void StartScrollBar(String sTitle)
        {
            m_strTitle = sTitle;
            m_strTip = null;
            m_ProcessValue = new CProcessValue();

            m_thread = new Thread(new ThreadStart(RunScrollBarForm));  //创建线程
            m_thread.Start();
        }

        public void StartScrollBar(String sTitle,String sTip)
        {
            m_strTitle = sTitle;
            m_strTip = sTip;
            m_ProcessValue = new CProcessValue();

            m_thread = new Thread(new ThreadStart(RunScrollBarForm));  //创建线程
            m_thread.Start();
        }

        //关闭进度条
        public void CloseScrollBar()
        {
            // Only raises the flag; the form must poll it to close, so the dialog does not end
            // inside this call.
            Interlocked.Exchange(ref m_ProcessValue.m_iCloseFlag, 1);   //原子操作关闭线程
        }

        //设置进度条信息
        public bool SetProcessValue(double dbValue)
        {
            // Once closing is requested, further values are refused unless the form reports itself
            // hidden; this dereferences the form, so it must run after the dialog thread has
            // created it.
            if (m_ProcessValue.m_iCloseFlag == 1 && !m_scrollBarForm.m_bHide) //适配进度条隐藏的情况
            {
                return false;
            }
            Interlocked.Exchange(ref m_ProcessValue.m_dbValue, dbValue);    //设置进度值
            return true;
        }

        //运行线程函数
        private static void RunScrollBarForm()
        {
            CProcessValue processValue = m_ProcessValue;
            m_scrollBarForm = new ScrollBarForm();
            if (!String.IsNullOrEmpty(m_strTitle))
            {
                m_scrollBarForm.Text = m_strTitle;
            }
            m_scrollBarForm.m_sTip = m_strTip;
            // The form is handed this run's value object by reference, so progress written here is
            // seen without calling into the form's thread.
            m_scrollBarForm.SetProcessSpeed(ref processValue);

            m_scrollBarForm.ShowDialog(); //显示窗口
            // Raised again after the dialog returns, so a user-closed dialog also reads as closed
            // to SetProcessValue while no new run has started.
            Interlocked.Exchange(ref processValue.m_iCloseFlag, 1);   //原子操作关闭线程
        }

        //进度条管理类：单例实现
        public static CScrollBarMgr GetInstance()
        {
            // Not locked; two threads calling at first use can each create an instance.
            if (m_scrollBarMgr == null)
                m_scrollBarMgr = new CScrollBarMgr();
            return m_scrollBarMgr;
        }
    }


    //进度条进度值数据类
    public  class CProcessValue
    {
        public Double m_dbValue;
        public int m_iCloseFlag;
    }
}
