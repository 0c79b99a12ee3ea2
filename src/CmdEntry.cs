/*
 * Holds the plug-in's command entry points. Export and bill commands first check the shared
 * UserInfo instance and stop when export is not allowed. PDS export needs the active DGN file to
 * be an i-model. It then warns if no custom bill data exists, builds a default name from the file
 * name, and asks the user where to save. The chosen path goes into m_strPDSFileName, which the
 * export call then reads. The two bill commands call BeginBillSet, which loads the bill-setting
 * manager for the active file before either form opens; the remaining commands hand off directly
 * to UserInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.MstnPlatformNET;
using Microsoft.Win32;
using MSCEDataExport;
using FenteTec.Bill;

namespace FenteTec
{
    public class CmdEntry
    {
        /// <summary>
        /// Set only by ShowUIForUserSelected when the user confirms the dialog, and read right
        /// after by CmdExportPds. A cancelled dialog leaves the earlier value in place.
        /// </summary>
        private string m_strPDSFileName;

        /// <summary>
        /// 导出方法
        /// </summary>
        public void CmdExportPds()
        {
            if (!UserInfo.GetInstance().CanExport())
            {
                return;
            }


            DgnFile dgnFile = Session.Instance.GetActiveDgnFile();
            if (!dgnFile.IsIModel)
            {
                MessageBox.Show("当前文件不是imodel文件，请导出imodel后重新导出！", "导出PDS");
                return;
            }

            // A null or empty map only produces a warning. Choosing OK lets the export go on
            // without custom bill codes.
            Dictionary<string, SElementTypeBillData> idToElementTypeBill = CMSCEBillSettingMgr.GetInstancePtr().GetElementTypeIDCustomBillData();

            if (idToElementTypeBill == null || idToElementTypeBill.Count == 0)
            {
                DialogResult result = MessageBox.Show("建议清单编码完善后再进行输出!", "蓝图通-提示", MessageBoxButtons.OKCancel);
                if (DialogResult.OK != result)
                {
                    return;
                }
            }

            //根据dgn文件名取得待导出的pds的文件名
            string strDgnFileName = dgnFile.GetFileName();
            int nSlashPos = strDgnFileName.LastIndexOf("\\");
            // The longest suffix is tried first. For "C:\p\a.dgn.i.dgn", searching ".i.dgn" first
            // would match after "a.dgn" and give the title "a.dgn" instead of "a".
            int nSuffixPos = strDgnFileName.IndexOf(".dgn.i.dgn", nSlashPos);//以此形式结尾的
            if (nSuffixPos < 0)
            {
                nSuffixPos = strDgnFileName.IndexOf(".i.dgn", nSlashPos);
                if (nSuffixPos < 0)
                {
                    nSuffixPos = strDgnFileName.IndexOf(".dgn", nSlashPos);//以此形式结尾的
                }
            }
            // Without a backslash, nSlashPos is -1 and no title can be cut, so the command ends without
            // any message.
            if (nSuffixPos < 0 || nSlashPos < 0)
            {
                return;
            }

            // The title runs between the backslash and the suffix. For "C:\p\a.i.dgn", nSlashPos is 4
            // and nSuffixPos is 6, so the length is 1 and the title is "a".
            string title = strDgnFileName.Substring(nSlashPos + 1, nSuffixPos - nSlashPos - 1);
            // Returns false when the save dialog is cancelled, which ends the command before any
            // export.
            if (!ShowUIForUserSelected(title))
            {
                return;
            }

            // Timing starts after the dialog closes, so time the user spends picking a path is not
            // counted.
            DateTime d1 = DateTime.Now;
            if (!new CLBExportPDS().MSCEExportPDS(m_strPDSFileName))
            {
                MessageBox.Show("导出失败！", "蓝图通-Bentley");
            }
            else
            {
                TimeSpan ts1 = DateTime.Now - d1;

                // The "c" format gives hh:mm:ss plus any fraction. For spans under a day, the
                // first eight characters keep only the whole seconds; for example,
                // 00:01:05.1234567 becomes "00:01:05".
                MessageBox.Show(@"导出完成,运行时间" + ts1.ToString("c").Substring(0, 8), "蓝图通-Bentley");
            }
        }

        public void CmdAssociatedBill()
        {
            if (!UserInfo.GetInstance().CanExport())
            {
                return;
            }

            if (!BeginBillSet())
            {
                return;
            }
            // The catalogue and the saved match data given to the form come from the manager that
            // BeginBillSet just initialized and loaded.
            SetBillForm form = new SetBillForm();

            form.ElementCatalogueData = CMSCEBillSettingMgr.GetInstancePtr().GetElementClassifiedCatalogue();
            // 从文件中加载已保存的匹配数据值
            form.IDToElementTypeBill = CMSCEBillSettingMgr.GetInstancePtr().GetElementTypeIDCustomBillData();
            form.ShowDialog();
            // Forms shown with ShowDialog are not disposed on close, so each modal form here is
            // disposed explicitly.
            form.Dispose();
        }

        public void CmdExternalBill()
        {
            if (!UserInfo.GetInstance().CanExport())
            {
                return;
            }
            if (!BeginBillSet())
            {
                return;
            }
            ShowExternalBillForm form = new ShowExternalBillForm();
            form.ShowDialog();
            form.Dispose();
        }


        /// <summary>
        /// These commands carry no checks of their own and pass straight to the UserInfo singleton.
        /// </summary>
        public void Command_ChangeAccount()
        {
            UserInfo.GetInstance().ChangeLoginUser();
        }

        public void Command_CheckUpdate()
        {
            UserInfo.GetInstance().CheckAppUpdate();
        }

        public void Command_LbAbout()
        {
            AboutForm form = new AboutForm();
            form.ShowDialog();
            form.Dispose();
        }

        public void Command_LbHelp()
        {
            UserInfo.GetInstance().OpenHelp();
        }

        public void Command_LbLayout()
        {
            UserInfo.GetInstance().RestoreWindowProc();
        }

        public void Command_LbUpdateNote()
        {
            UserInfo.GetInstance().UpdateNote();
        }

        public void Command_Login()
        {
            UserInfo.GetInstance().Login();
        }

        public void Command_MyLuban()
        {
            UserInfo.GetInstance().OpenMyLubanLink();
        }

        public void Initialize()
        {
            UserInfo.GetInstance().Initialize();
        }
        public string GetUserName()
        {
            return UserInfo.GetInstance().GetUserName();
        }

        /// <summary>
        /// 当前文件中专业停用后，需要将那些标记为已绑定删除，所以需要将自定义模型状态设置为已改变
        /// </summary>
        public void SetDgnModelChanged()
        {
            CMSCEBillSettingMgr.GetInstancePtr().SetDgnModelChanged();
        }

        #region 工作函数
        /// <summary>
        /// 是否可以设置构件相关的清单
        /// </summary>
        /// <returns></returns>
        private bool BeginBillSet()
        {
            DgnFile dgnFile = Session.Instance.GetActiveDgnFile();
            if (!dgnFile.IsIModel)
            {
                MessageBox.Show("当前文件不是imodel文件，请导出imodel后重新导出！", "蓝图通-提示");
                return false;
            }

            // The manager must be initialized with the active file's name before recorded data is
            // loaded; if that fails, the caller stops without another message.
            if (!CMSCEBillSettingMgr.GetInstancePtr().InitializeData(dgnFile.GetFileName()))
            {
                return false;
            }
            // Loading recorded bill data comes after initialization, so forms opened next see the
            // saved bindings.
            CMSCEBillSettingMgr.GetInstancePtr().LoadRecordedBillData();

            return true;
        }

        private bool ShowUIForUserSelected(string strTitle)
        {
            SaveFileDialog sfDialog = new SaveFileDialog();
            sfDialog.Filter = "Bentley PDS files (*.pds)|*.pds";
            sfDialog.FilterIndex = 2;
            sfDialog.RestoreDirectory = true;
            sfDialog.DefaultExt = ".pds";
            // The dialog opens with the derived title, and DefaultExt adds ".pds" when the user
            // types no extension.
            sfDialog.FileName = strTitle;//文件取默认
            sfDialog.CreatePrompt = false;
            sfDialog.OverwritePrompt = true;
            sfDialog.Title = "保存PDS文件路径";

            // The dialog is disposed on both the OK and the cancel path; only OK stores the chosen
            // path.
            if (sfDialog.ShowDialog() == DialogResult.OK)
            {
                m_strPDSFileName = sfDialog.FileName;
                sfDialog.Dispose();
                return true;
            }
            sfDialog.Dispose();
            return false;
        }

        #endregion
    }
}
