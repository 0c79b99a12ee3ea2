/*
 * These xUnit tests drive the add-in's WinForms dialogs directly. The forms are shown, their
 * private controls and handlers are reached through Field and Call, and results are checked in the
 * controls or the shared managers. CDialogAnswer answers or records any modal dialog that a step
 * raises.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FenteTec.Bill;
using MSCEDataExport;
using Xunit;

namespace FenteTec.Tests
{
    public class FormTests
    {
        /// <summary>
        /// This reads a private instance field by name. A wrong name makes GetField return null, so
        /// GetValue then throws NullReferenceException.
        /// </summary>
        internal static T Field<T>(object obj, string strName)
        {
            return (T)obj.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>
        /// This invokes a private instance method, and any exception thrown inside it comes back
        /// wrapped in TargetInvocationException.
        /// </summary>
        internal static void Call(object obj, string strName, params object[] args)
        {
            obj.GetType().GetMethod(strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
        }

        [Fact]
        public void TraitEditorGivesBackItsText()
        {
            using (ShowTraitEditForm form = new ShowTraitEditForm())
            {
                form.RichTextValue = "1.混凝土强度等级:";
                form.Show();
                // The text is appended to what RichTextValue put in, so OK has to read back the
                // box's current contents.
                Field<RichTextBox>(form, "richTextBoxTrait").AppendText("C30");
                Field<Button>(form, "buttonOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("1.混凝土强度等级:C30", form.RichTextValue);
            }
        }

        [Fact]
        public void FormulaEditorInsertsDimensionAtCaret()
        {
            using (ShowBillFormulaForm form = new ShowBillFormulaForm())
            {
                form.SetDimension(new List<string> { "长度", "高度" });
                form.SetRichTextBoxValue("*2");
                form.Show();
                // With the caret at 0 and the second entry chosen, 高度 goes in front of *2, giving
                // 高度*2.
                Field<RichTextBox>(form, "richTextBoxFormula").SelectionStart = 0;
                Field<ListBox>(form, "listBoxDimension").SelectedIndex = 1;
                Call(form, "listBoxDimension_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Field<Button>(form, "buttonOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("高度*2", form.GetFormulaExpressions());
            }
        }

        [Fact]
        public void ExternalCsvImportedListedAndSaved()
        {
            Assert.True(CMSCEBillSettingMgr.GetInstancePtr().InitializeData(CTestModel.Open(CTestModel.Wall)));
            Dictionary<string, SLBBillData> dicExBill = CLBBillLibMgr.GetInstancePtr().GetExternalBillData();
            dicExBill.Clear();
            // This stale B001 must be replaced by the one in the CSV.
            dicExBill["B001"] = new SLBBillData { m_strIndex = "B001", m_strName = "旧清单", m_strUnit = "m", m_strCharacter = "", m_vItem = new List<SWTItemCharacter>() };
            string strCsv = Path.GetTempFileName();
            // The B001 line has five comma-separated fields, and the expected characteristic
            // 1.涂料品种,颜色 shows that the fields after the third are joined back into it. B002 has an
            // empty characteristic.
            File.WriteAllText(strCsv, "项目编码,项目名称,计量单位,项目特征\nB001,外墙涂料,m2,1.涂料品种,颜色\nB002,内墙乳胶漆,m2,\n", Encoding.UTF8);

            using (ShowExternalBillForm form = new ShowExternalBillForm())
            {
                form.Show();
                // When the form is shown, the list holds the one external bill already present.
                Assert.Single(Field<ListView>(form, "listViewExBill").Items);
                Call(form, "ImportExternalBill", strCsv);
                ListView listView = Field<ListView>(form, "listViewExBill");
                Assert.Equal(2, listView.Items.Count);
                Assert.Equal(new[] { "B001", "外墙涂料", "m2", "1.涂料品种,颜色" }, new[] { 0, 1, 2, 3 }.Select(ii => listView.Items[0].SubItems[ii].Text));
                form.Close();
            }

            dicExBill.Clear();
            // The in-memory list is wiped and then reloaded, so both codes can only come back if
            // the import saved its record.
            CMSCEBillSettingMgr.GetInstancePtr().LoadRecordedBillData();
            Assert.Equal(new[] { "B001", "B002" }, dicExBill.Keys);
            Assert.Equal("外墙涂料", dicExBill["B001"].m_strName);
        }

        [Fact]
        public void ReportShowsLatestCalculatedLines()
        {
            QuantityTests.OpenQuantityModel();
            using (CalculationReportForm form = new CalculationReportForm())
            {
                // The second call must replace the placeholder set by the first.
                form.SetCalculatedQuantities(new Dictionary<string, List<SMergedBillQuantity>> { { "X", new List<SMergedBillQuantity> { new SMergedBillQuantity() } } });
                form.SetCalculatedQuantities(CMSCEBillSettingMgr.GetInstancePtr().CalculateBillQuantities(false, true));
                form.Show();
                DataGridView grid = Field<DataGridView>(form, "dataGridViewReport");
                // There are five rows: one for 010504001, two for 011702011 (双面 and 单面), and one
                // each for 010801001 and 011707001. The columns are serial, code, name,
                // characteristic, unit and quantity.
                Assert.Equal(5, grid.Rows.Count);
                Assert.Equal(new[] { "1", "010504001", "直形墙", "C30", "m3", "7.5" }, new[] { 0, 1, 2, 3, 4, 5 }.Select(ii => grid.Rows[0].Cells[ii].Value));
                Assert.Equal(new[] { "3", "011702011", "单面", "16" }, new[] { 0, 1, 3, 5 }.Select(ii => grid.Rows[2].Cells[ii].Value));
            }
        }

        [Fact]
        public void LicencedCommandsStopAtTheLicenceCheck()
        {
            Assert.True(CMSCEBillSettingMgr.GetInstancePtr().InitializeData(CTestModel.Open(CTestModel.Wall)));
            // This count is compared after the commands, so that no command may leave a form open.
            int nOpenForms = Application.OpenForms.Count;
            CmdEntry cmdEntry = new CmdEntry();
            // Any message box, or either of the listed forms, is answered with Cancel and its text
            // recorded.
            using (CDialogAnswer answer = new CDialogAnswer(DialogResult.Cancel, typeof(SetBillForm), typeof(ShowExternalBillForm)))
            {
                cmdEntry.CmdExportPds();
                cmdEntry.CmdAssociatedBill();
                cmdEntry.CmdExternalBill();
                cmdEntry.Command_Login();
                cmdEntry.Command_CheckUpdate();
                cmdEntry.Command_MyLuban();
                Application.DoEvents();
                // None of the commands may show a message box or one of the listed dialogs.
                Assert.Empty(answer.m_vMessage);
            }
            Assert.Equal(nOpenForms, Application.OpenForms.Count);
        }
    }
}
