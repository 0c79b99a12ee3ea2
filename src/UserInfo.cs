/*
 * Keeps one shared object that starts a native network and message service, hooks a hidden native
 * window to receive user-info broadcasts, and exposes login, certificate, update, help and logout
 * actions. GetInstance builds the object on first use; the constructor starts the services, swaps
 * the hidden window's procedure for HideWndProc and resets the cached user record. HideWndProc
 * forwards every message to the old procedure, then routes two custom message numbers: one to
 * OnUserInfoChanged, which copies a character buffer and parses it with StrToLbUserInfo into
 * m_UserInfo, the other to a native handler. Most public actions first run the native certificate
 * check with m_strVersion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace FenteTec
{

    //实现的是一个单实例类，接收广播消息
     public class UserInfo
    {
        /// <summary>
        /// Index passed to GetWindowLongPtr and SetWindowLongPtr to read or replace the window
        /// procedure.
        /// </summary>
        private const int GWL_WNDPROC = (-4);

        private const int WM_USER = 0x400;

        /// <summary>
        /// Equals 0x400 + 6188 = 7212; HideWndProc treats this message as a user-info update whose
        /// wparam points to the text and lparam holds its length.
        /// </summary>
        private const int UM_LBUSERINFO_CHANGED = WM_USER + 6188;

        /// <summary>
        /// Message 7213; HideWndProc passes its wparam and lparam unchanged to the native
        /// OnAccBarCustomMsg.
        /// </summary>
        private const int UM_CUSTOM_MESSAGE = WM_USER + 6189;

        /// <summary>
        /// Separator between key=value fields in the user-info text, held in an array because
        /// string.Split with string separators takes an array.
        /// </summary>
        private string[] FIELD_SPE_CODE = { "&&" };

        private string[] KEY_VALUE_CODE = { "=" };

        /// <summary>
        /// Key names looked up in the parsed user-info text; matching is exact and case-sensitive
        /// because the Hashtable uses default string comparison.
        /// </summary>
        private const string NICK_NAME_KEY = "NickName";
        private const string USER_NAME_KEY = "UserName";
        private const string USER_TYPE_KEY = "UserType";
        private const string UNKNOW_USER_STR = "UnKnowUser";
        private const string PERSON_USER_STR = "PersonUser";
        private const string CORP_USER_STR = "CorpUser";

        private const string SERVICE_COUNT_KEY = "ServiceCount";
        private const string ONLINE_SERVICE_KEY = "OnlineService";
        private const string VIP_SD_KEY = "VipServiceDetail";
        private const string CORP_SD_KEY = "CorpServiceDetai";

        /// <summary>
        /// Compared case-insensitively against the OnlineService field, so "TRUE" also counts as
        /// true.
        /// </summary>
        private const string TRUE_STR = "true";
        private const string FALSE_STR = "false";
        private Lb_UserInfo m_UserInfo;
        /// <summary>
        /// Sole instance, created lazily by GetInstance.
        /// </summary>
        static private UserInfo m_AppUI = null;

        /// <summary>
        /// Version string passed to every certificate check and to StartNetService.
        /// </summary>
        private static string m_strVersion = "3.3.0";

        public  delegate bool WNDENUMPROC (IntPtr hwnd, uint lParam);
        [DllImport("user32.dll", EntryPoint = "CallWindowProc")]
        private static extern IntPtr CallWindowProc(
                                IntPtr lpPrevWndFunc,
                                IntPtr hWnd,
                                int msg,
                                IntPtr wparam,
                                IntPtr lparam);


        /// <summary>
        /// Managed signature of a window procedure; an instance is marshaled to a native function
        /// pointer by ChangeWindowProc.
        /// </summary>
        public delegate IntPtr WNDPROC(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam);
        /// <summary>
        /// Same native entry as SetWindowLongPtr below, declared with a delegate parameter so the
        /// marshaler turns HideWndProc into a callable pointer; the other declaration takes a raw
        /// pointer for putting the saved procedure back.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="SetWindowLongPtr", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr ChangeWindowProc(
                                IntPtr hWnd,         // handle to window
                                int nIndex,           // offset of value to set
                                WNDPROC dwNewLong   // new value
                                );


        [DllImport("user32.dll", EntryPoint="SetWindowLongPtr", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr SetWindowLongPtr(
                                IntPtr hWnd,         // handle to window
                                int nIndex,           // offset of value to set
                                IntPtr dwNewLong   // new value
                                );


        [DllImport("user32.dll", EntryPoint="GetWindowLongPtr", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr GetWindowLongPtr(
                                IntPtr hWnd,         // handle to window
                                int nIndex           // offset of value to retrieve
                                );


        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
        static extern void CheckUpdate4App(bool bCheckByManual);

        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool ShowChangeAccountDlg();

        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool OpenHyperLink(int nLinkType);

        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern int OnAccBarCustomMsg (
            IntPtr wparam,
            IntPtr lparam
            );

        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CreateHideWndForRevit();

        // 检查证书文件
        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CheckCertFile(string szVersion);

        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool StartNetService(string szVersion);

        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern void StartMsgService();

        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool CloseNetService();

        [DllImport("NetProxy4LibTool.dll")]
        static extern void Logout();

        [DllImport("NetProxy4LibTool.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool SetLubanNetProcessMainWnd(IntPtr hWnd);

        //返回唯一实例
        public static UserInfo GetInstance( )
        {
            // Creation happens on the first call; later calls return the same object, so the
            // constructor's service start and window hook run once.
            if (m_AppUI == null)
            {
                m_AppUI = new UserInfo();
            }
            return m_AppUI;
        }

        private UserInfo()
        {
            // A failed start only shows a message; construction continues and the message service,
            // update check and window hook still run.
            if (!StartNetService(m_strVersion))
            {
                MessageBox.Show("NetService Start failed.", "ERROR");
            }
            StartMsgService();
            // false requests the automatic update check; CheckAppUpdate passes true for the manual
            // one.
            CheckUpdate4App(false);

            // The handle is kept so RestoreWindowProc can restore the original procedure on
            // the same window.
            handleHideWnd = CreateHideWndForRevit();
            // The old procedure is saved before the swap so HideWndProc can chain to it and
            // RestoreWindowProc can put it back.
            m_funOldProc = GetWindowLongPtr(handleHideWnd, GWL_WNDPROC);
            // Stored in a field so the delegate stays reachable while native code holds the
            // pointer made from it; a local would let the garbage collector reclaim it.
            m_pNewProc = HideWndProc;
            ChangeWindowProc(handleHideWnd, GWL_WNDPROC, m_pNewProc);

            // Starts the cache with empty strings, zero and unknown type so GetUserName returns an
            // empty string until the first user-info message arrives.
            m_UserInfo = new Lb_UserInfo();
            m_UserInfo.strNickName = "";
            m_UserInfo.strUserName = "";
          
            m_UserInfo.nUserType = LB_USER_TYPE.UNKNOW_USER;
            m_UserInfo.nServiceCount = 0;
            m_UserInfo.bOnlineService = false;
            m_UserInfo.strVipServiceDetail = "";
            m_UserInfo.strCorpServiceDetail = "";
        }

        public bool CanExport()
        {
            // True only when the native certificate check succeeds for m_strVersion.
            if (!CheckCertFile(m_strVersion))
            {
                return false;
            }
            return true;
        }

        public void Login()
        {
            // The message shows the fixed logged-in text, with ':' and the user name appended only
            // when the cached name is non-empty.
            if (CheckCertFile(m_strVersion))
            {
                string szMsg = "已登录";
                string szUserName = GetUserName();
                if (szUserName != null && szUserName.Length != 0)
                {
                    szMsg += (":" + szUserName);
                }
                MessageBox.Show(szMsg, "鲁班万通(Bentley版)");
            }
            CheckCertFile(m_strVersion);
        }

        public void Initialize()
        {
            CheckCertFile(m_strVersion);
        }

        public void ChangeLoginUser()
        {
            ShowChangeAccountDlg();
        }

        public void CheckAppUpdate()
        {
            if (CheckCertFile(m_strVersion))
            {
                CheckUpdate4App(true);
            }
        }

        public bool OpenMyLubanLink()
        {
            if (!CheckCertFile(m_strVersion))
            {
                return false;
            }
            // Link type 1 is passed to the native opener; a false result shows the same error text
            // as a failed service start and returns false.
            if (!OpenHyperLink(1))
            {
                MessageBox.Show("NetService Start failed.", "ERROR");
                return false;
            }

            return true;
        }

        public bool OpenHelp()
        {
            // Drops everything from the last backslash on, so a path ending in "\\folder\\lib.dll"
            // becomes one ending in "\\folder"; with no backslash the path is used as is.
            string szPath = Assembly.GetExecutingAssembly().Location;
            int nPos = szPath.LastIndexOf("\\");
            if (nPos != -1)
            {
                szPath = szPath.Remove(nPos, szPath.Length - nPos);
            }

            string szHelpName = "鲁班万通(Bentley版)使用手册.chm";
            string szHelpFilePath = szPath + "\\" + szHelpName;
            // Returns false without launching anything when the help file is missing next to the
            // assembly.
            if (!File.Exists(szHelpFilePath))
            {
                return false;
            }

            // Launches the help file by name with the assembly folder as working directory; true
            // is returned once Process.Start returns.
            ProcessStartInfo StartInfo = new ProcessStartInfo();
            StartInfo.FileName = szHelpName;
            StartInfo.WorkingDirectory = szPath;
            System.Diagnostics.Process.Start(StartInfo);
            return true;
        }

        public bool UpdateNote()
        {
            // Opens a fixed readme address through Process.Start; no result of the launch is
            // checked before returning true.
            System.Diagnostics.Process.Start("http://downloads.vendor.example/Trans_Bentley_Readme.htm");
            return true;
        }

        public string GetUserName()
        {
            // Returns the cached name, which is empty until a user-info message supplies UserName.
            return m_UserInfo.strUserName;
        }

        public void RestoreWindowProc()
        {
            // Skips the call when no hidden window was created; after the restore HideWndProc no
            // longer receives messages for that window.
            if (handleHideWnd != IntPtr.Zero)
            {
                SetWindowLongPtr(handleHideWnd, GWL_WNDPROC, m_funOldProc);
            }
        }

        /// <summary>
        /// Original window procedure saved before the hook; both HideWndProc and RestoreWindowProc
        /// depend on it.
        /// </summary>
        private IntPtr m_funOldProc;
        /// <summary>
        /// Hidden native window whose procedure is replaced.
        /// </summary>
        private IntPtr handleHideWnd;
        private WNDPROC m_pNewProc ;
        
        public IntPtr HideWndProc(
            IntPtr hWnd,
            int msg,
            IntPtr wparam,
            IntPtr lparam)
        {
        	// The original procedure runs first for every message, and its result is what the hook
        	// returns, so the custom handling below only adds side effects.
        	IntPtr result = CallWindowProc(m_funOldProc, hWnd, msg, wparam, lparam);
        	switch( msg )
        	{
                case UM_LBUSERINFO_CHANGED:
                    OnUserInfoChanged(wparam,lparam );
                    break;
                case UM_CUSTOM_MESSAGE:
                    OnAccBarCustomMsg(wparam,lparam);
                    break;
			}
            return result;
        }

        protected void OnUserInfoChanged(IntPtr wparam, IntPtr lparam)
        {
            //当USERINFO为空时，WPARAM为0，LPARAM指示LBUSERINFO是否为空（为空时为0，不空时，比如为20）
            if (wparam.ToInt64() == 0 || (lparam.ToInt64()) == 0)
            {
                return;
            }

            // The length counts characters, not bytes; the cast to int can make a very large value
            // zero or negative, which the next check rejects.
            int nLen = (int)lparam.ToInt64();
            if (nLen <= 0)
            {
                return;
            }

            // Fields are reset before parsing, so any key missing from the new text leaves its
            // field at the default rather than the old value.
            m_UserInfo.strNickName = "";
            m_UserInfo.strUserName = "";
            m_UserInfo.nUserType = LB_USER_TYPE.UNKNOW_USER;
            m_UserInfo.nServiceCount = 0;
            m_UserInfo.bOnlineService = false;
            m_UserInfo.strVipServiceDetail = "";
            m_UserInfo.strCorpServiceDetail = "";

            // Marshal.Copy into a char array copies nLen UTF-16 characters, that is 2 * nLen
            // bytes, from the address in wparam; lparam 20 reads 40 bytes.
            char[] chMsg = new char[nLen];
            Marshal.Copy(wparam, chMsg, 0, nLen);
            string strMsg = new string(chMsg);

            //strMsg等于NULL时，也清空
            StrToLbUserInfo(strMsg);
        }

        protected void StrToLbUserInfo(string strMsg)
        {
            if (strMsg == null)
            {
                return;
            }

            Hashtable htProperty = new Hashtable();
            // Example: "NickName=abc&&UserType=CorpUser&&x" splits into three fields; the first
            // two become entries and "x" is skipped because it has no '='. A field with two '='
            // signs splits into three parts and is dropped too.
            string[] astrSubString = strMsg.Split(FIELD_SPE_CODE, StringSplitOptions.None);
            foreach (string strField in astrSubString)
            {
                string[] astrKeyValue = strField.Split(KEY_VALUE_CODE, StringSplitOptions.None);
                if (astrKeyValue.Length == 2)
                {
                    // Hashtable.Add throws ArgumentException if the same key appears twice in one
                    // message.
                    htProperty.Add(astrKeyValue[0], astrKeyValue[1]);
                }
            }

            // With no valid field nothing is assigned, so the fields keep the values set by the
            // caller.
            if (htProperty.Count <= 0)
            {
                return;
            }
            {
                string szTemp = (string)htProperty[NICK_NAME_KEY];
                if (szTemp != null)
                {
                    m_UserInfo.strNickName = szTemp;
                }

                szTemp = (string)htProperty[USER_NAME_KEY];
                if (szTemp != null)
                {
                    m_UserInfo.strUserName = szTemp;
                }

                // A present UserType always sets the type; any value other than the two known
                // strings gives unknown.
                szTemp = (string)htProperty[USER_TYPE_KEY];
                if (szTemp != null)
                {
                    if (szTemp.CompareTo(PERSON_USER_STR) == 0)
                    {
                        m_UserInfo.nUserType = LB_USER_TYPE.PERSON_USER;
                    }
                    else if (szTemp.CompareTo(CORP_USER_STR) == 0)
                    {
                        m_UserInfo.nUserType = LB_USER_TYPE.CORP_USER;
                    }
                    else
                    {
                        m_UserInfo.nUserType = LB_USER_TYPE.UNKNOW_USER;
                    }
                }

                szTemp = (string)htProperty[SERVICE_COUNT_KEY];
                if (szTemp != null)
                {
                    // uint.Parse throws on text that is not an integer in the uint range, for
                    // example "-1" or "5000000000".
                    m_UserInfo.nServiceCount = uint.Parse(szTemp);
                }

                szTemp = (string)htProperty[ONLINE_SERVICE_KEY];
                if (szTemp != null)
                {
                    // Any value other than "true" in some letter case gives false.
                    m_UserInfo.bOnlineService = string.Compare(szTemp, TRUE_STR, true) == 0;
                }

                szTemp = (string)htProperty[VIP_SD_KEY];
                if (szTemp != null)
                {
                    m_UserInfo.strVipServiceDetail = szTemp;
                }

                szTemp = (string)htProperty[CORP_SD_KEY];
                if (szTemp != null)
                {
                    m_UserInfo.strCorpServiceDetail = szTemp;
                }

            }
        }

        public static void ShowHelp()
        {

        }

        /// <summary>
        /// Static, so it works without GetInstance: it starts the net service with the version
        /// string first, then asks the native library to log out.
        /// </summary>
        public static void LogOut()
        {
            StartNetService(m_strVersion);
            Logout();
        }
    }
}
