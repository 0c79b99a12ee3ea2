/*
 * xUnit tests that reach private members of the UserInfo and scroll-bar singletons through
 * reflection, so they can check state those types do not expose. The assembly attribute turns off
 * parallel runs because every test shares the same singletons. The UserInfo tests load a user from
 * the LB_USERINFO environment variable, and they feed the private message handler strings built
 * from key=value pairs joined by "&&". The scroll-bar test opens the dialog, sets its progress,
 * and starts a new run from inside the FormClosed event while the old dialog is closing.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using FenteTec;
using FenteTec.Bill;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenteTec.Tests
{
    public class UserInfoTests
    {
        /// <summary>
        /// Reads the private m_UserInfo field so the tests can assert on parsed fields that have no
        /// public getter.
        /// </summary>
        private static Lb_UserInfo CurrentUser()
        {
            return (Lb_UserInfo)typeof(UserInfo).GetField("m_UserInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UserInfo.GetInstance());
        }

        private static void SendUserInfo(string strMsg)
        {
            // The text is copied to unmanaged UTF-16 memory, and its length is passed in
            // characters, so the handler is driven as it would be by a window message. The buffer
            // is freed after Invoke returns, so the handler must not keep the pointer.
            IntPtr pText = Marshal.StringToHGlobalUni(strMsg);
            typeof(UserInfo).GetMethod("OnUserInfoChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(UserInfo.GetInstance(), new object[] { pText, new IntPtr(strMsg.Length) });
            Marshal.FreeHGlobal(pText);
        }

        [Fact]
        public void SignInSetsUserUntilWindowProcIsRestored()
        {
            Environment.SetEnvironmentVariable("LB_USERINFO", "UserName=李工&&NickName=Li&&UserType=PersonUser&&ServiceCount=2&&OnlineService=true");
            UserInfo.GetInstance().ChangeLoginUser();
            Assert.Equal("李工", UserInfo.GetInstance().GetUserName());
            Assert.Equal(LB_USER_TYPE.PERSON_USER, CurrentUser().nUserType);
            Assert.Equal(2u, CurrentUser().nServiceCount);

            // Once the window procedure is restored, a second ChangeLoginUser leaves the user as
            // "李工". The variable is cleared so later tests do not read it.
            UserInfo.GetInstance().RestoreWindowProc();
            Environment.SetEnvironmentVariable("LB_USERINFO", "UserName=wang");
            UserInfo.GetInstance().ChangeLoginUser();
            Environment.SetEnvironmentVariable("LB_USERINFO", null);
            Assert.Equal("李工", UserInfo.GetInstance().GetUserName());
        }

        [Fact]
        public void LicenceServerRefusesExport()
        {
            Assert.False(UserInfo.GetInstance().CanExport());
        }

        [Fact]
        public void UserInfoMessageRules()
        {
            // "personuser" gives UNKNOW_USER, so matching the user type is case-sensitive. The
            // "Broken" part has no '=' and does not stop the later pairs from being read.
            // strCorpServiceDetail is still "" after this message.
            SendUserInfo("UserName=a&&NickName=n&&UserType=personuser&&Broken&&CorpServiceDetai=x=y");
            Assert.Equal("a", CurrentUser().strUserName);
            Assert.Equal("n", CurrentUser().strNickName);
            Assert.Equal(LB_USER_TYPE.UNKNOW_USER, CurrentUser().nUserType);
            Assert.Equal("", CurrentUser().strCorpServiceDetail);

            // NickName is missing here and comes back as "", so each message replaces the whole
            // record instead of merging into it.
            SendUserInfo("UserName=b&&UserType=CorpUser");
            Assert.Equal("b", CurrentUser().strUserName);
            Assert.Equal("", CurrentUser().strNickName);
            Assert.Equal(LB_USER_TYPE.CORP_USER, CurrentUser().nUserType);
        }
    }

    public class ScrollBarTests
    {
        /// <summary>
        /// Polls up to 200 times at 50 ms, about 10 seconds, and then checks the condition once
        /// more.
        /// </summary>
        internal static bool WaitFor(Func<bool> condition)
        {
            for (int ii = 0; ii < 200 && !condition(); ++ii)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        [Fact]
        public void ScrollBarShowsProgressAndClosesOnRequest()
        {
            FieldInfo formField = typeof(CScrollBarMgr).GetField("m_scrollBarForm", BindingFlags.NonPublic | BindingFlags.Static);
            // Clears the static form so that a dialog left over from an earlier run cannot satisfy
            // the waits below.
            formField.SetValue(null, null);
            FieldInfo threadField = typeof(CScrollBarMgr).GetField("m_thread", BindingFlags.NonPublic | BindingFlags.Instance);
            ManualResetEvent evtClosed = (ManualResetEvent)typeof(ScrollBarForm).GetField("m_evtClosed", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            CScrollBarMgr.GetInstance().StartScrollBar("计算", "正在计算工程量");
            // SetProcessValue returns true right after the start, before the form has been shown.
            Assert.True(CScrollBarMgr.GetInstance().SetProcessValue(30));

            Assert.True(WaitFor(() => formField.GetValue(null) is ScrollBarForm f && f.Visible));
            ScrollBarForm form = (ScrollBarForm)formField.GetValue(null);
            Assert.Equal("计算", form.Text);
            Assert.Equal("正在计算工程量", form.m_sTip);
            System.Windows.Forms.ProgressBar bar = (System.Windows.Forms.ProgressBar)typeof(ScrollBarForm)
                .GetField("progressBarProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.True(WaitFor(() => bar.Value == 30));

            // A new run started as the old dialog closes, before its thread has ended.
            Thread oldThread = (Thread)threadField.GetValue(CScrollBarMgr.GetInstance());
            // Resets evtClosed and restarts from inside FormClosed, so a new dialog is requested
            // while the old thread is still running.
            form.FormClosed += (s, e) => { evtClosed.Reset(); CScrollBarMgr.GetInstance().StartScrollBar("导出"); };
            CScrollBarMgr.GetInstance().CloseScrollBar();
            Assert.True(WaitFor(() => !form.Visible));
            // The old thread must still end within 10 seconds, even though a new run was started
            // while it was closing.
            Assert.True(oldThread.Join(10000));
            Assert.True(CScrollBarMgr.GetInstance().SetProcessValue(40));
            Assert.True(WaitFor(() => formField.GetValue(null) is ScrollBarForm f && f != form && f.Visible));
            CScrollBarMgr.GetInstance().CloseScrollBar();
            Assert.True(WaitFor(() => !((ScrollBarForm)formField.GetValue(null)).Visible));
            // After the second close, SetProcessValue reports false.
            Assert.False(CScrollBarMgr.GetInstance().SetProcessValue(60));
            // The close event has to be signalled again after the reset in the FormClosed handler.
            Assert.True(evtClosed.WaitOne(10000));
        }
    }
}
