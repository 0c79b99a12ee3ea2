/*
 * These xUnit tests cover SetBillForm, the dialog in which library bills are attached to element
 * types. ShowForm initialises the shared manager from the active model, loads its record and gives
 * the form the manager's catalogue and bill dictionary. The tests then check the form's edits by
 * reading the manager. Helpers find tree nodes and list items by key or text and call the form's
 * private handlers, with CDialogAnswer answering its confirmation boxes. The tests cover restoring
 * the last selection, listing and searching bills, adding bills to checked types, editing grid
 * rows, switching libraries, calculating quantities and saving on close.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenteTec.Bill;
using MSCEDataExport;
using Xunit;

namespace FenteTec.Tests
{
    public class SetBillFormTests
    {
        /// <summary>
        /// This is the name under which the external bill list appears in the library combo box and
        /// in the chapter tree.
        /// </summary>
        private const string ExLib = "外部导入清单";
        /// <summary>
        /// W1 fills both concrete parameters. W2 has no 长度, names its grade 强度等级 and carries 模板面积,
        /// so the two types get different defaults.
        /// </summary>
        private const string W1 = "专业=结构;类别=墙;名称=W1;长度=6;高度=3;体积=3.6;混凝土种类=商品混凝土;混凝土强度等级=C30";
        private const string W2 = "专业=结构;类别=墙;名称=W2;高度=3;体积=1.2;模板面积=10;强度等级=C35";

        private static CMSCEBillSettingMgr Mgr
        {
            get { return CMSCEBillSettingMgr.GetInstancePtr(); }
        }

        // As BeginBillSet and CmdAssociatedBill go on behind the licence check.
        private static SetBillForm ShowForm()
        {
            // This uses the model that CTestModel made active and loads the saved record before
            // the form is built.
            Assert.True(Mgr.InitializeData(Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnFile().GetFileName()));
            Mgr.LoadRecordedBillData();
            SetBillForm form = new SetBillForm();
            form.ElementCatalogueData = Mgr.GetElementClassifiedCatalogue();
            form.IDToElementTypeBill = Mgr.GetElementTypeIDCustomBillData();
            form.Show();
            return form;
        }

        private static T Field<T>(object obj, string strName)
        {
            return FormTests.Field<T>(obj, strName);
        }

        private static void SelectType(SetBillForm form, string strTypeID)
        {
            TreeView tree = Field<TreeView>(form, "treeViewEleCategory");
            // Type IDs sit in the nodes' Name, which is searched at every depth, and exactly one
            // match is required.
            tree.SelectedNode = tree.Nodes.Find(strTypeID, true).Single();
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            // This is a pre-order walk: each node comes first, then all of its descendants.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        private static void ClickChapter(SetBillForm form, string strChapterName)
        {
            // Chapters are found by their shown text, and the click handler is called directly as
            // a left click.
            TreeNode node = AllNodes(Field<TreeView>(form, "treeViewBillLib").Nodes).Single(n => n.Text == strChapterName);
            FormTests.Call(form, "treeViewBillLib_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        private static string[] ListedCodes(SetBillForm form)
        {
            return Field<ListView>(form, "listViewBillInfo").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static void AddListedBill(SetBillForm form, string strCode, params string[] astrTypeID)
        {
            TreeView tree = Field<TreeView>(form, "treeViewEleCategory");
            foreach (TreeNode node in AllNodes(tree.Nodes))
            {
                // Exactly the listed types are checked and every other node is unchecked, so
                // earlier calls leave no checks behind.
                node.Checked = astrTypeID.Contains(node.Name);
            }
            ListView list = Field<ListView>(form, "listViewBillInfo");
            // The item with this code is made the focused one before the double-click handler
            // runs.
            list.FocusedItem = list.Items.Cast<ListViewItem>().Single(i => i.Text == strCode);
            using (new CDialogAnswer(DialogResult.Yes))
            {
                FormTests.Call(form, "listViewBillInfo_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            }
        }

        private static SCustomBillData Bill(string strTypeID, string strCode)
        {
            // This returns the last bill under that code for the type, which is the one added most
            // recently.
            return Mgr.GetElementTypeIDCustomBillData()[strTypeID].m_CateTypeIDToBillData[strCode].Last();
        }

        private static string[] GridColumn(SetBillForm form, int nColumn)
        {
            // Cell values are cast to string, so a cell holding any other type would throw.
            return Field<DataGridView>(form, "dataGridViewSelectedBill").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[nColumn].Value).ToArray();
        }

        [Fact]
        public void LoadShowsModelAndLibrariesAndRestoresLastSelection()
        {
            CTestModel.Open(W1, CTestModel.Door);
            Assert.True(Mgr.InitializeData(Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnFile().GetFileName()));
            CLBBillLibMgr.GetInstancePtr().GetExternalBillData().Clear();
            CLBBillLibMgr.GetInstancePtr().GetExternalBillData()["B001"] = new SLBBillData { m_strIndex = "B001", m_strName = "外墙涂料", m_strUnit = "m2", m_strCharacter = "", m_vItem = new List<SWTItemCharacter>() };
            // The external list and the door type are saved as the selection and then cleared in
            // memory, so the form has to restore them from the record.
            Mgr.SetSelectedQDKName(ExLib);
            Mgr.SetSelectedElementTypeID("建筑门M1");
            Mgr.SaveRecordedBillData();
            Mgr.SetSelectedQDKName("");
            Mgr.SetSelectedElementTypeID("");

            using (SetBillForm form = ShowForm())
            {
                TreeView tree = Field<TreeView>(form, "treeViewEleCategory");
                Assert.Equal(new[] { "结构", "建筑" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The tree's levels are discipline, category and name. A node's text shows the
                // name, while its Name holds the type ID.
                Assert.Equal("W1", tree.Nodes[0].Nodes[0].Nodes[0].Text);
                Assert.Equal("建筑门M1", tree.SelectedNode.Name);
                ComboBox combo = Field<ComboBox>(form, "comboBoxBillLibs");
                // The combo box lists the built-in library first, then the external list.
                Assert.Equal(new[] { BillDataTests.Lib, ExLib }, combo.Items.Cast<string>());
                Assert.Equal(ExLib, combo.SelectedItem);

                ClickChapter(form, ExLib);
                Assert.Equal(new[] { "B001" }, ListedCodes(form));
            }
        }

        [Fact]
        public void ChapterClickAndSearchListBills()
        {
            CTestModel.Open(W1);
            using (SetBillForm form = ShowForm())
            {
                ClickChapter(form, "附录E 混凝土及钢筋混凝土工程");
                // Clicking the appendix lists these four codes in code order.
                Assert.Equal(new[] { "010502001", "010503002", "010504001", "010515001" }, ListedCodes(form));

                TextBox search = Field<TextBox>(form, "textBoxSearch");
                search.Text = "矩形";
                FormTests.Call(form, "SearchBillData", null, null);
                // A name search reaches past the clicked chapter, including 0117 measures. Its
                // order is not checked, hence the sort.
                Assert.Equal(new[] { "010502001", "010503002", "011702002", "011702006" }, ListedCodes(form).OrderBy(c => c));
                search.Text = "0105030";
                FormTests.Call(form, "SearchBillData", null, null);
                // A partial code matches only 010503002.
                Assert.Equal(new[] { "010503002" }, ListedCodes(form));
                search.Text = "樘";
                FormTests.Call(form, "SearchBillData", null, null);
                // Searching by the unit 樘 lists only 010801001.
                Assert.Equal(new[] { "010801001" }, ListedCodes(form));
            }
        }

        [Fact]
        public void BillAddedToCheckedTypesWithTheirOwnValues()
        {
            CTestModel.Open(W1, W2, CTestModel.Door);
            using (SetBillForm form = ShowForm())
            {
                SelectType(form, "建筑门M1");
                ClickChapter(form, "H.1 木门");
                // The door is the selected type but only W1 is checked, so the door bill goes to
                // W1: adding follows the checks, not the selection.
                AddListedBill(form, "010801001", "结构墙W1");
                ClickChapter(form, "E.4 现浇混凝土墙");
                AddListedBill(form, "010504001", "结构墙W1", "结构墙W2");
                ClickChapter(form, "S.2 混凝土模板及支架(撑)");
                AddListedBill(form, "011702011", "结构墙W1", "结构墙W2");

                SCustomBillData bill1 = Bill("结构墙W1", "010504001"), bill2 = Bill("结构墙W2", "010504001");
                Assert.NotSame(bill1, bill2);
                // Indexes count per type. W1 already has 010801001 as 1, so 010504001 is 2 there
                // but 1 on W2.
                Assert.Equal(new[] { 2, 1 }, new[] { bill1.nIndex, bill2.nIndex });
                Assert.Equal("1.混凝土种类:商品混凝土\r\n2.混凝土强度等级:C30", bill1.strCharacter);
                // The characteristic lines come from each type's parameters. W1 fills both. W2
                // lacks 混凝土种类, yet its 强度等级=C35 still fills the grade line.
                Assert.Equal("1.混凝土种类:\r\n2.混凝土强度等级:C35", bill2.strCharacter);
                Assert.Equal(new[] { "体积", "体积" }, new[] { bill1.strFormula, bill2.strFormula });
                Assert.Equal("1", Bill("结构墙W1", "010801001").strFormula);
                Assert.Equal("长度*高度*2", Bill("结构墙W1", "011702011").strFormula);
                // Defaults follow the type's properties. W1 has 长度 and 高度 and gets 长度*高度*2, while
                // W2 lacks 长度 and gets 模板面积, with the characteristic 墙厚度.
                Assert.Equal("模板面积", Bill("结构墙W2", "011702011").strFormula);
                Assert.Equal("墙厚度", Bill("结构墙W2", "011702011").strCharacter);

                SelectType(form, "结构墙W1");
                // Selecting W1 shows its three bills numbered 1 to 3.
                Assert.Equal(new[] { "1", "2", "3" }, GridColumn(form, 0));
            }
        }

        [Fact]
        public void RowsInsertedDeletedAndEdited()
        {
            CTestModel.Open(W1);
            using (SetBillForm form = ShowForm())
            {
                SelectType(form, "结构墙W1");
                ClickChapter(form, "附录E 混凝土及钢筋混凝土工程");
                AddListedBill(form, "010502001", "结构墙W1");
                AddListedBill(form, "010503002", "结构墙W1");
                AddListedBill(form, "010504001", "结构墙W1");
                DataGridView grid = Field<DataGridView>(form, "dataGridViewSelectedBill");

                grid.ClearSelection();
                grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Descending);
                // After the descending sort, row 2 is serial 1, which is 010502001.
                grid.Rows[2].Selected = true;
                FormTests.Call(form, "buttonInsert_Click", null, null);
                // The blank row lands after the selected bill, and the grid comes back in
                // ascending order, renumbered 1 to 4.
                Assert.Equal(new[] { "1", "2", "3", "4" }, GridColumn(form, 0));
                Assert.Equal(new[] { "010502001", "", "010503002", "010504001" }, GridColumn(form, 1));

                grid.Rows[1].Cells[1].Value = "010515001";
                // Typing a code fills in the name, characteristic and unit, and the unit t yields
                // an empty formula.
                Assert.Equal(new[] { "现浇构件钢筋", "1.钢筋种类、规格:", "t", "" }, new[] { 2, 3, 4, 5 }.Select(ii => (string)grid.Rows[1].Cells[ii].Value));
                // The blank row was not stored under an empty code.
                Assert.False(Mgr.GetElementTypeIDCustomBillData()["结构墙W1"].m_CateTypeIDToBillData.ContainsKey(""));
                // A second row may take a code that is already used, and it gets that bill's name,
                // unit and default formula.
                grid.Rows[3].Cells[1].Value = "010502001";
                Assert.Equal(new[] { "矩形柱", "m3", "体积" }, new[] { 2, 4, 5 }.Select(ii => (string)grid.Rows[3].Cells[ii].Value));

                using (CDialogAnswer answer = new CDialogAnswer(DialogResult.OK, typeof(ShowBillFormulaForm)))
                {
                    // The formula editor opened by the cell click is filled in before OK is given
                    // to it.
                    answer.m_OnDialog = f => ((ShowBillFormulaForm)f).SetRichTextBoxValue("体积*1.05");
                    // Column 5 of row 2 is the formula cell of 010503002.
                    FormTests.Call(form, "dataGridViewSelectedBill_CellClick", null, new DataGridViewCellEventArgs(5, 2));
                }
                Assert.Equal("体积*1.05", Bill("结构墙W1", "010503002").strFormula);
                // Changing a row's code makes the name follow the new code but keeps the edited
                // formula.
                grid.Rows[2].Cells[1].Value = "010504001";
                Assert.Equal(new[] { "直形墙", "体积*1.05" }, new[] { 2, 5 }.Select(ii => (string)grid.Rows[2].Cells[ii].Value));

                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                grid.Rows[3].Selected = true;
                using (new CDialogAnswer(DialogResult.Yes))
                {
                    // After Yes, rows 1 and 3 are deleted, and the remaining rows are renumbered 1
                    // and 2 in both the grid and the stored bills.
                    FormTests.Call(form, "buttonDelete_Click", null, null);
                }
                Assert.Equal(new[] { "1", "2" }, GridColumn(form, 0));
                Assert.Equal(new[] { "010502001", "010504001" }, GridColumn(form, 1));
                Assert.Equal(new[] { 1, 2 }, Mgr.GetElementTypeIDCustomBillData()["结构墙W1"].m_CateTypeIDToBillData.Values.SelectMany(l => l).Select(b => b.nIndex).OrderBy(n => n));
            }
        }

        [Fact]
        public void LibrarySwitchClearsBillsAndExternalListIsOffered()
        {
            CTestModel.Open(W1, W2);
            CLBBillLibMgr.GetInstancePtr().GetExternalBillData().Clear();
            CLBBillLibMgr.GetInstancePtr().GetExternalBillData()["B001"] = new SLBBillData { m_strIndex = "B001", m_strName = "外墙涂料", m_strUnit = "m2", m_strCharacter = "1.涂料品种", m_vItem = new List<SWTItemCharacter>() };
            // The private library map is given a second name for the same directory, which is
            // removed in finally so that no other test sees it.
            Dictionary<string, CLBBillDirectory> dicDir = Field<Dictionary<string, CLBBillDirectory>>(CLBBillLibMgr.GetInstancePtr(), "m_dicBillDirectory");
            dicDir["其他清单库"] = dicDir[BillDataTests.Lib];
            try
            {
                using (SetBillForm form = ShowForm())
                {
                    ClickChapter(form, "E.4 现浇混凝土墙");
                    AddListedBill(form, "010504001", "结构墙W1", "结构墙W2");
                    ComboBox combo = Field<ComboBox>(form, "comboBoxBillLibs");

                    combo.SelectedItem = ExLib;
                    ClickChapter(form, ExLib);
                    Assert.Equal(new[] { "B001" }, ListedCodes(form));
                    // A bill taken from the external list keeps the list's characteristic text as
                    // it is.
                    AddListedBill(form, "B001", "结构墙W1");
                    Assert.Equal("1.涂料品种", Bill("结构墙W1", "B001").strCharacter);

                    combo.SelectedItem = BillDataTests.Lib;
                    // Switching back from the external list keeps both codes and makes the
                    // built-in library the selected one.
                    Assert.Equal(new[] { "010504001", "B001" }, Mgr.GetElementTypeIDCustomBillData()["结构墙W1"].m_CateTypeIDToBillData.Keys);
                    Assert.Equal(BillDataTests.Lib, Mgr.GetSelectedQDKName());

                    combo.SelectedItem = "其他清单库";
                    // Switching to a different internal library empties the bills of every type.
                    Assert.All(Mgr.GetElementTypeIDCustomBillData().Values, t => Assert.Empty(t.m_CateTypeIDToBillData));
                }
            }
            finally
            {
                dicDir.Remove("其他清单库");
            }
        }

        [Fact]
        public void QuantitiesCalculatedAndReportShown()
        {
            CTestModel.Open(W1, W2);
            using (SetBillForm form = ShowForm())
            {
                ClickChapter(form, "E.4 现浇混凝土墙");
                AddListedBill(form, "010504001", "结构墙W1", "结构墙W2");
                using (new CDialogAnswer(DialogResult.OK, typeof(CalculatedFinishForm), typeof(CalculationReportForm)))
                {
                    // The finish message and the report are answered with OK while the calculation
                    // runs.
                    FormTests.Call(form, "buttonCalQuantities_Click", null, null);
                }
                DataGridView report = Field<DataGridView>(Field<CalculationReportForm>(form, "m_CalReportForm"), "dataGridViewReport");
                // W1 and W2 have different characteristics, so their 010504001 lines stay separate
                // at 3.6 and 1.2. In QuantityTests, by contrast, both are C30 and merge.
                Assert.Equal(new[] { "010504001:1.混凝土种类:商品混凝土\r\n2.混凝土强度等级:C30:3.6", "010504001:1.混凝土种类:\r\n2.混凝土强度等级:C35:1.2" },
                    report.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + ":" + r.Cells[3].Value + ":" + r.Cells[5].Value));
            }

            using (SetBillForm form = ShowForm())
            {
                using (new CDialogAnswer(DialogResult.OK, typeof(CalculationReportForm)))
                {
                    // A fresh form's report button still shows the two lines calculated before.
                    FormTests.Call(form, "buttonShowReport_Click", null, null);
                }
                Assert.Equal(2, Field<DataGridView>(Field<CalculationReportForm>(form, "m_CalReportForm"), "dataGridViewReport").Rows.Count);
            }
        }

        [Fact]
        public void ClosingSavesEverything()
        {
            CTestModel.Open(W1, W2);
            using (SetBillForm form = ShowForm())
            {
                SelectType(form, "结构墙W2");
                ClickChapter(form, "E.4 现浇混凝土墙");
                AddListedBill(form, "010504001", "结构墙W1", "结构墙W2");
                // Closing has to write the selected type, the library and the bills to the record.
                form.Close();
            }

            Mgr.SetSelectedElementTypeID("");
            Mgr.SetSelectedQDKName("");
            foreach (SElementTypeBillData typeBill in Mgr.GetElementTypeIDCustomBillData().Values)
            {
                typeBill.m_CateTypeIDToBillData.Clear();
            }
            // Everything was cleared in memory first, so only the record written on close can
            // restore it.
            Mgr.LoadRecordedBillData();
            Assert.Equal("结构墙W2", Mgr.GetSelectedElementTypeID());
            // The built-in library is recorded as selected even though the combo box was never
            // changed.
            Assert.Equal(BillDataTests.Lib, Mgr.GetSelectedQDKName());
            Assert.Equal("1.混凝土种类:\r\n2.混凝土强度等级:C35", Bill("结构墙W2", "010504001").strCharacter);
            Assert.Equal("体积", Bill("结构墙W1", "010504001").strFormula);
        }
    }
}
