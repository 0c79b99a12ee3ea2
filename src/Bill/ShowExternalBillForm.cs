/*
 * Shows the external bill records from the bill library manager in a list view and lets the user
 * add more from a CSV file. Loading and every import redraw the whole list from
 * GetExternalBillData; imports write into the dictionary it returns, keyed by item code, and
 * closing the form asks the setting manager to save recorded bill data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MSCEDataExport;

namespace FenteTec.Bill
{
    //外部清单：列出已导入的外部清单，并从CSV文件（项目编码,项目名称,计量单位,项目特征）导入
    public partial class ShowExternalBillForm : Form
    {
        public ShowExternalBillForm()
        {
            InitializeComponent();
        }

        private void RefreshExternalBillList()
        {
            // BeginUpdate and EndUpdate stop the list repainting for every row while it is
            // rebuilt.
            this.listViewExBill.BeginUpdate();
            this.listViewExBill.Items.Clear();
            foreach (SLBBillData bill in CLBBillLibMgr.GetInstancePtr().GetExternalBillData().Values)
            {
                ListViewItem lvItem = new ListViewItem(bill.m_strIndex);
                lvItem.SubItems.Add(bill.m_strName);
                lvItem.SubItems.Add(bill.m_strUnit);
                lvItem.SubItems.Add(bill.m_strCharacter);
                this.listViewExBill.Items.Add(lvItem);
            }
            this.listViewExBill.EndUpdate();
        }

        private void ImportExternalBill(string strFileName)
        {
            Dictionary<string, SLBBillData> dicExBill = CLBBillLibMgr.GetInstancePtr().GetExternalBillData();
            string[] astrLine = File.ReadAllLines(strFileName, Encoding.UTF8);
            // 第一行为表头
            for (int ii = 1; ii < astrLine.Length; ++ii)
            {
                // Split on commas only, with no quote handling, into at most four parts, so the
                // trait text in the last field may itself hold commas: "A1,Pipe,m,DN50, steel"
                // keeps "DN50, steel" whole.
                string[] astrField = astrLine[ii].Split(new char[] { ',' }, 4);
                // Lines with fewer than three fields or an empty code are skipped; a repeated code
                // overwrites the earlier entry, so the last line wins.
                if (astrField.Length < 3 || string.IsNullOrEmpty(astrField[0]))
                {
                    continue;
                }

                SLBBillData bill = new SLBBillData();
                bill.m_strIndex = astrField[0];
                bill.m_strName = astrField[1];
                bill.m_strUnit = astrField[2];
                bill.m_strCharacter = astrField.Length > 3 ? astrField[3] : "";
                bill.m_vItem = new List<SWTItemCharacter>();
                dicExBill[bill.m_strIndex] = bill;
            }
            RefreshExternalBillList();
        }

        private void ShowExternalBillForm_Load(object sender, EventArgs e)
        {
            RefreshExternalBillList();
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofDialog = new OpenFileDialog();
            ofDialog.Filter = "CSV文件 (*.csv)|*.csv";
            ofDialog.Title = "导入外部清单";
            if (DialogResult.OK == ofDialog.ShowDialog())
            {
                ImportExternalBill(ofDialog.FileName);
            }
            ofDialog.Dispose();
        }

        private void ShowExternalBillForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CMSCEBillSettingMgr.GetInstancePtr().SaveRecordedBillData();
        }
    }
}
