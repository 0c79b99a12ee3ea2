/*
 * Lets the user attach bill items from a bill library to element types and edit them per type in a
 * grid. On load, the checkbox tree of element types is built from ElementCatalogueData and the
 * recorded type is reselected. Then the library combo is filled, and selecting an entry rebuilds
 * the chapter tree. Clicking a chapter or searching fills listViewBillInfo together with
 * m_CurSelBillDirMap, and double-clicking an item appends that bill to every checked leaf type in
 * IDToElementTypeBill. The grid is a view of the selected type's m_CateTypeIDToBillData: insert,
 * delete and cell edits change that data, whose nIndex values number the rows, and then rebuild or
 * patch the grid. Both public dictionaries must be assigned before the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MSCEDataExport;

namespace FenteTec.Bill
{
    public partial class SetBillForm : Form
    {
        #region Data
        /// <summary>
        /// Display name of the pseudo-library for externally imported bills. It is added to the
        /// combo only when external data exists, and it is also the Name of the single root node
        /// shown for that library.
        /// </summary>
        private const string m_ExternalLibName = "外部导入清单";
        /// <summary>
        /// Keyed by top-level type; each value's m_dicEleCatalogue maps subtype texts to lists of
        /// element names, which gives the three levels of the element tree.
        /// </summary>
        private Dictionary<string, SElementCatalogue> m_ElementCatalogueData = null;
        /// <summary>
        /// Bills configured per element-type ID, the concatenated Name of a leaf tree node. The
        /// setter stores the caller's reference, so every change made by the form lands in the
        /// caller's dictionary.
        /// </summary>
        private Dictionary<string, SElementTypeBillData> m_IDToElementTypeBill = null;

        /// <summary>
        /// Bills currently listed in listViewBillInfo, keyed by bill code. It is created on the
        /// first chapter click or search and refilled by each of them; the double-click handler
        /// looks items up here.
        /// </summary>
        private Dictionary<string, SLBBillData> m_CurSelBillDirMap = null;
        /// <summary>
        /// Name of the selected element-tree node. Only leaf nodes are given a Name, so only they
        /// can match a key of m_IDToElementTypeBill.
        /// </summary>
        private string m_CurSelElementType = null;
        /// <summary>
        /// Library used for chapter, search, characteristic and formula lookups. It can also hold
        /// the external pseudo-library name.
        /// </summary>
        private string m_CurSelectedBillLib = null;
        // 上次选中的清单库（不含外部导入清单），用来判断是否切换了清单库
        private string m_LastSelectedInBillLib = null;
        /// <summary>
        /// Created once and kept, so results from a quantity calculation stay available to the
        /// report button.
        /// </summary>
        private CalculationReportForm m_CalReportForm = null;

        public Dictionary<string, SElementCatalogue> ElementCatalogueData
        {
            get
            {
                return this.m_ElementCatalogueData;
            }
            set
            {
                this.m_ElementCatalogueData = value;
            }
        }
        public Dictionary<string, SElementTypeBillData> IDToElementTypeBill
        {
            get
            {
                return this.m_IDToElementTypeBill;
            }
            set
            {
                this.m_IDToElementTypeBill = value;
            }
        }

        #endregion  //Data

        #region 构造函数
        public SetBillForm()
        {
            InitializeComponent();
        }

        #endregion 构造函数

        #region Function

        /// <summary>
        /// Builds the three levels type, subtype and element name. Only third-level nodes get a
        /// Name, and that Name is the element-type ID used by the rest of the form. LabelEdit is on
        /// only while the nodes are built.
        /// </summary>
        private void InitElementCategoryTree()
        {
            this.treeViewEleCategory.LabelEdit = true;

            List<TreeNode> treeNodeList = new List<TreeNode>();
            foreach (var item in this.ElementCatalogueData)
            {
                TreeNode typeNode = new TreeNode();
                typeNode.Text = item.Key;
                this.treeViewEleCategory.Nodes.Add(typeNode);
                treeNodeList.Add(typeNode);
                foreach (var pair in item.Value.m_dicEleCatalogue)
                {
                    TreeNode subtypeNode = new TreeNode();
                    subtypeNode.Text = pair.Key;
                    typeNode.Nodes.Add(subtypeNode);
                    treeNodeList.Add(subtypeNode);
                    foreach (var value in pair.Value)
                    {
                        TreeNode nameNode = new TreeNode();
                        nameNode.Text = value;
                        // The ID is the plain concatenation of the three texts, for example "A",
                        // "B", "C" give "ABC"; GetCheckedElementTypeNodes and SetLastRecordedNode
                        // both rely on it.
                        nameNode.Name = item.Key + pair.Key + value;
                        subtypeNode.Nodes.Add(nameNode);
                    }
                }
            }

            //Expand the newly added nodes
            for (int ii = treeNodeList.Count - 1; ii >= 0; --ii)
            {
                // Only first- and second-level nodes were collected; they are expanded from last
                // to first, and ExpandAll also opens each node's descendants.
                treeNodeList[ii].ExpandAll();
            }
                      
            // Runs after the tree is complete, so the programmatic selection raises AfterSelect
            // and the grid shows the recorded type's bills.
            SetLastRecordedNode();           

            this.treeViewEleCategory.LabelEdit = false;
        }

        /// <summary>
        /// Lists internal library names first and the external entry last, then selects one entry.
        /// That selection raises SelectedIndexChanged, which builds the chapter tree.
        /// </summary>
        private void InitBillLibraryCombox()
        {
            List<string> billLib = CLBBillLibMgr.GetInstancePtr().GetInBillLibNameList();
            foreach (var item in billLib)
            {
                this.comboBoxBillLibs.Items.Add(item);
            }

            Dictionary<string, SLBBillData> exBillData = CLBBillLibMgr.GetInstancePtr().GetExternalBillData();
            // The external entry is offered only when at least one external bill exists.
            if (exBillData.Count > 0)
            {
                this.comboBoxBillLibs.Items.Add(m_ExternalLibName);
            }

            SetLastRecordedLib();
        }

        private void SetLastRecordedLib()
        {
            // The saved name is looked up in the list. The selection made here is the first one,
            // so the SelectedIndexChanged handler sees no library switch and keeps the configured
            // bills, also when the lookup below falls back to index 0.
            m_CurSelectedBillLib = CMSCEBillSettingMgr.GetInstancePtr().GetSelectedQDKName();

            // With no recorded name, the first entry is selected.
            if (string.IsNullOrEmpty(m_CurSelectedBillLib))
            {
                this.comboBoxBillLibs.SelectedIndex = 0;
                return;
            }

            // Linear search of the combo entries; if no entry matches, nIndex ends equal to
            // Items.Count.
            int nIndex = 0;
            foreach (var item in this.comboBoxBillLibs.Items)
            {
                if (m_CurSelectedBillLib == item.ToString())
                {
                    break;
                }
                ++nIndex;
            }

            // A recorded library that is no longer listed falls back to the first entry, for
            // example three entries and no match give 3, which becomes 0.
            if (nIndex >= this.comboBoxBillLibs.Items.Count)
            {
                nIndex = 0;
            }

            this.comboBoxBillLibs.SelectedIndex = nIndex;
        }

        /// <summary>
        /// Reselects the element type recorded by the settings manager, but only if that ID still
        /// has an entry in m_IDToElementTypeBill. Every root node is searched.
        /// </summary>
        private void SetLastRecordedNode()
        {
            if (null == m_IDToElementTypeBill)
            {
                return;
            }

            string strRecordedEleType = CMSCEBillSettingMgr.GetInstancePtr().GetSelectedElementTypeID();
            if (!string.IsNullOrEmpty(strRecordedEleType) && (true == m_IDToElementTypeBill.ContainsKey(strRecordedEleType)))
            {
                //显示上次记录的构件类型
                foreach (TreeNode node in this.treeViewEleCategory.Nodes)
                {
                    // Recursive search of this root's whole subtree for the recorded ID.
                    ErgodicTreeView(node, strRecordedEleType);
                }
            }
        }

        /// <summary>
        /// Depth-first walk that selects every node whose Name equals strName, expanding its
        /// ancestors first. If several nodes matched, the last one in traversal order would stay
        /// selected.
        /// </summary>
        private void ErgodicTreeView(TreeNode tn, string strName)
        {
            if (tn == null)
            {
                return;
            }

            if (true == tn.Name.Equals(strName))
            {
                ExpandParentNodes(tn);
                this.treeViewEleCategory.SelectedNode = tn;
            }

            foreach (TreeNode tnLocal in tn.Nodes)
            {
                ErgodicTreeView(tnLocal, strName);
            }             
        }

        /// <summary>
        /// Expands ancestors up to the top level. For a leaf at level 2, the subtype parent is
        /// expanded, the recursion then expands the level-0 node and stops.
        /// </summary>
        private void ExpandParentNodes(TreeNode node)
        {
            if (null != node.Parent.Text)
            {
                node.Parent.Expand();

                //如果父亲节点是顶级目录则就展开
                if (0 == node.Parent.Level)
                {
                    node.Parent.Expand();
                    return;
                }

                ExpandParentNodes(node.Parent);
            }
        }

        /// <summary>
        /// Rebuilds the chapter tree for m_CurSelectedBillLib. Top-level chapters become root nodes
        /// and each Name holds the chapter ID, which treeViewBillLib_NodeMouseClick parses back.
        /// Only roots are expanded, so one level of subchapters shows. If the library has no
        /// directory, the tree stays empty.
        /// </summary>
        private void AddRootChapterDir()
        {
            this.treeViewBillLib.LabelEdit = true;
            this.treeViewBillLib.Nodes.Clear();

            List<TreeNode> treeNodeList = new List<TreeNode>();
            CLBBillDirectory billDir = CLBBillLibMgr.GetInstancePtr().GetBillDirectory(m_CurSelectedBillLib);
            if (null != billDir)
            {
                List<CLBBillDirectory> chapterChild = billDir.GetChildChapter();
                foreach (var item in chapterChild)
                {
                    TreeNode rootNode = new TreeNode();
                    rootNode.Name = item.GetChapterDirId().ToString();
                    rootNode.Text = item.GetChapterInfo().strChapterName;
                    this.treeViewBillLib.Nodes.Add(rootNode);
                    // The whole subtree is added before the root is expanded.
                    AddChildChapterDir(rootNode, item.GetChildChapter());
                    treeNodeList.Add(rootNode);
                }

                //Expand the newly added nodes
                for (int ii = treeNodeList.Count-1; ii >= 0; --ii )
                {
                    treeNodeList[ii].Expand();
                }
            }

            this.treeViewBillLib.LabelEdit = false;
        }

        /// <summary>
        /// Recursive copy of a chapter subtree, using the same ID-in-Name scheme as the roots.
        /// </summary>
        private void AddChildChapterDir(TreeNode parentNode, List<CLBBillDirectory> childBillDir)
        {
            foreach (var item in childBillDir)
            {
                TreeNode childNode = new TreeNode();
                childNode.Name = item.GetChapterDirId().ToString();
                childNode.Text = item.GetChapterInfo().strChapterName;
                parentNode.Nodes.Add(childNode);

                AddChildChapterDir(childNode, item.GetChildChapter());
            }

            return;
        }

        /// <summary>
        /// Lists the bills of leaf chapters only. A chapter with subchapters contributes none of
        /// its own; the recursion descends to the leaves and appends their quota lists.
        /// m_CurSelBillDirMap must already exist.
        /// </summary>
        private void AddChapterDirBillData(CLBBillDirectory billDir)
        {
            List<CLBBillDirectory> chapterChild = billDir.GetChildChapter();
            if (chapterChild.Count > 0)
            {
                foreach (var item in chapterChild)
                {
                    AddChapterDirBillData(item);
                }
            }
            else
            {
                List<SLBBillData> quoteData = billDir.GetQuota();
                foreach (var item in quoteData)
                {
                    // A code that occurs in several leaves is listed once, and its first
                    // occurrence is the one kept in the map.
                    if (!m_CurSelBillDirMap.ContainsKey(item.m_strIndex))
                    {
                        ListViewItem lvItem = new ListViewItem();
                        lvItem.Text = item.m_strIndex;
                        lvItem.SubItems.Add(item.m_strName);
                        lvItem.SubItems.Add(item.m_strUnit);
                        this.listViewBillInfo.Items.Add(lvItem);
                        m_CurSelBillDirMap.Add(item.m_strIndex, item);
                    }                  
                }
            }
        }

        /// <summary>
        /// Appends a new configured bill for one element type. The new nIndex is one past the total
        /// count of that type's bills, for example lists of 2 and 3 give 6, so the bill numbers
        /// last. The bill is grouped under its library code, and repeated codes share one list. For
        /// an unknown type, cusBillData comes back empty and is stored nowhere.
        /// </summary>
        private void AddBillData(string strElementType, SLBBillData billData, out SCustomBillData cusBillData)
        {
            cusBillData = new SCustomBillData();
            SElementTypeBillData elemTypeBill = null;
            if (!(m_IDToElementTypeBill.TryGetValue(strElementType, out elemTypeBill)))
            {
                return;
            }
            Dictionary<string, List<SCustomBillData>> dicBillData = elemTypeBill.m_CateTypeIDToBillData;

            //生成自定义清单数据
            int nIndex = dicBillData.Values.Sum(list => list.Count) + 1;
            cusBillData.nIndex = nIndex;
            cusBillData.strName = billData.m_strName;
            // Characteristic and formula are resolved for this element type and the current
            // library.
            cusBillData.strCharacter = GetProjCharacter(ref billData, strElementType);
            cusBillData.strUnit = billData.m_strUnit;
            cusBillData.strFormula = GetFormula(ref billData, strElementType);

            List<SCustomBillData> cusBillList = null;
            if (!dicBillData.TryGetValue(billData.m_strIndex, out cusBillList))
            {
                cusBillList = new List<SCustomBillData>();
                dicBillData.Add(billData.m_strIndex, cusBillList);
            }
            cusBillList.Add(cusBillData);
        }

        /// <summary>
        /// Appends one row whose six cells follow the column order Index, Code, Name, Trait, Unit,
        /// Formula. Other handlers address cells by these positions: 0 for index, 1 for code, 3 for
        /// trait, 5 for formula.
        /// </summary>
        private void AddDataGridViewData(ref SBillRowData sBillRow)
        {
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewCell cellIndex = new DataGridViewTextBoxCell();
            cellIndex.Value = sBillRow.strIndex;
            row.Cells.Add(cellIndex);
            DataGridViewCell cellCode = new DataGridViewTextBoxCell();
            cellCode.Value = sBillRow.strCode;
            row.Cells.Add(cellCode);
            DataGridViewCell cellName = new DataGridViewTextBoxCell();
            cellName.Value = sBillRow.strName;
            row.Cells.Add(cellName);
            DataGridViewCell cellCharacter = new DataGridViewTextBoxCell();
            cellCharacter.Value = sBillRow.strCharacter;
            row.Cells.Add(cellCharacter);
            DataGridViewCell cellUnit = new DataGridViewTextBoxCell();
            cellUnit.Value = sBillRow.strUnit;
            row.Cells.Add(cellUnit);
            DataGridViewCell cellFormula = new DataGridViewTextBoxCell();
            cellFormula.Value = sBillRow.strFormula;
            row.Cells.Add(cellFormula);
            this.dataGridViewSelectedBill.Rows.Add(row);
        }

        /// <summary>
        /// Enables or disables the right-hand controls together; the element tree is not touched.
        /// </summary>
        private void ShowControls(bool bEnabled)
        {
            this.treeViewBillLib.Enabled = bEnabled;
            this.listViewBillInfo.Enabled = bEnabled;
            this.dataGridViewSelectedBill.Enabled = bEnabled;
            this.buttonDelete.Enabled = bEnabled;
            this.buttonInsert.Enabled = bEnabled;
            this.comboBoxBillLibs.Enabled = bEnabled;
            this.textBoxSearch.Enabled = bEnabled;
            this.buttonSearch.Enabled = bEnabled;
            this.buttonCalQuantities.Enabled = bEnabled;
            this.buttonShowReport.Enabled = bEnabled;
        }

        /// <summary>
        /// Builds the characteristic text as one "name:value" line per item of the bill, joined by
        /// CRLF with no trailing break. Values come from the first parameter item in the current
        /// library whose BillIndexs contain the bill code. Its ItemParameters map face names to
        /// parameter keys read for the element type. Example: items "a.X" and "b.Y", with only X
        /// found, give "a.X:v" CRLF "b.Y:".
        /// </summary>
        private string GetProjCharacter(ref SLBBillData billData, string strElementType)
        {
            Dictionary<string, List<BillCharacterCategory>> specBillCharacter = CMSCEBillSettingMgr.GetInstancePtr().GetSpecCharacterCategory();
            Dictionary<string, List<string>> itemParams = null;
            List<BillCharacterCategory> charParams = null;
            if (specBillCharacter.TryGetValue(m_CurSelectedBillLib, out charParams))
            {
                foreach (var paramCate in charParams)
                {
                    foreach (var paramItem in paramCate.CharacterParams)
                    {
                        if (paramItem.BillIndexs.Contains(billData.m_strIndex))
                        {
                            itemParams = paramItem.ItemParameters;
                            // The first matching parameter item wins; the outer loop stops once
                            // one is found.
                            break;
                        }
                    }

                    if (null != itemParams)
                    {
                        break;
                    }
                }
            }

            string strCharacter = "";
            int nSize = billData.m_vItem.Count;
            for (int ii = 0; ii < nSize; ++ii)
            {
                SWTItemCharacter itemChar = billData.m_vItem[ii];
                string strItemName = itemChar.m_strName;
                string strValue = "";               
                if (null != itemParams)
                {
                    // The face name is the text after the first dot; with no dot, IndexOf gives -1
                    // and Substring(0) keeps the whole name.
                    int pos = strItemName.IndexOf('.');
                    string strFaceName = strItemName.Substring(pos + 1);
                    List<string> itemPmKeys = null;
                    if (itemParams.TryGetValue(strFaceName, out itemPmKeys))
                    {
                        foreach (var item in itemPmKeys)
                        {
                            // Values are read for the type being added to. The first non-empty
                            // value among the keys wins.
                            strValue = CMSCEBillSettingMgr.GetInstancePtr().GetElementTypeParam(strElementType, item);
                            if (false == string.IsNullOrEmpty(strValue))
                            {
                                break;
                            }
                        }
                    }
                }

                // Items with no matching parameter still get a line, with an empty value.
                strCharacter += itemChar.m_strName + ":" + strValue;
                if (ii != nSize - 1)
                {
                    strCharacter += "\r\n";
                }
            }

            // Only a bill with no items falls back to its stored characteristic text.
            if (string.IsNullOrEmpty(strCharacter))
            {
                strCharacter = billData.m_strCharacter;
            }

            return strCharacter;
        }

        /// <summary>
        /// Chooses a default formula in order of precedence. A special formula applies if the
        /// library has one, the code prefix is listed, the unit matches and the element has every
        /// required property. Next comes a lone dimension entry of "1" or empty. After that, the
        /// first element property containing any of the unit's dimension strings. Otherwise the
        /// result is empty. Example: dimensions ["Area"] and properties ["TopArea", "Length"] give
        /// "TopArea".
        /// </summary>
        private string GetFormula(ref SLBBillData billData, string strElementType)
        {
            List<string> elemProp = CMSCEBillSettingMgr.GetInstancePtr().GetElementDimProperty(strElementType);

            //Get special bill formula.
            Dictionary<string, SpecBillFormula> qdBillFormula = CMSCEBillSettingMgr.GetInstancePtr().GetSpecBillFormula();
            SpecBillFormula specFormula;
            if (qdBillFormula.TryGetValue(m_CurSelectedBillLib, out specFormula))
            {
                // Matching uses only the first six characters of the code, so for example
                // "010101001" is compared as "010101".
                string strIndex = billData.m_strIndex.Substring(0, 6); //"清单编码匹配......前6位"
                if (specFormula.BillIndexs.Contains(strIndex)
                    && (billData.m_strUnit == specFormula.Unit))
                {
                    // Every parameter the special formula needs must be among the element's
                    // dimension properties.
                    bool bAllParam = true;
                    foreach (var item in specFormula.Params)
                    {
                        if (!elemProp.Contains(item))
                        {
                            bAllParam = false;                           
                            break;
                        }
                    }

                    if (bAllParam)
                    {
                        return specFormula.Formula;
                    }
                }
            }

            //清单计算式
            List<string> billDim = CMSCEBillSettingMgr.GetInstancePtr().GetBtlDimension(billData.m_strUnit);
            // A single dimension entry of "1" or empty is returned as it is, before any property
            // matching.
            if (1 == billDim.Count)
            {
                string strDefault = billDim[0];
                if ("1" == strDefault || "" == strDefault)
                {
                    return strDefault;
                }
            }

            //清单计量单位能匹配上构件属性，则这个构件属性为清单计算式默认值
            foreach (var type in billDim)
            {
                foreach (var elem in elemProp)
                {
                    // This is a substring test, not equality; dimension strings drive the outer
                    // loop, so their order decides ties.
                    if (-1 != elem.IndexOf(type))
                    {
                        return elem;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Same layout as GetProjCharacter but with every value blank, for example two items give
        /// "a:" CRLF "b:". An empty list gives an empty string.
        /// </summary>
        private string CombineBillCharacter(List<SWTItemCharacter> listChar)
        {
            string strChar = "";
            int nSize = listChar.Count;
            for (int ii = 0; ii < nSize; ++ii)
            {
                SWTItemCharacter itemChar = listChar[ii];
                if (ii == nSize - 1)
                {
                    strChar += itemChar.m_strName + ":";
                    break;
                }
                strChar += itemChar.m_strName + ":" + "\r\n";
            }

            return strChar;
        }

        /// <summary>
        /// Appends one grid row per configured bill of the selected type, taking each row's code
        /// from its dictionary key, then sorts. Callers clear the grid first. For an unknown type
        /// nothing is added.
        /// </summary>
        private void InsertExistedBill()
        {
            SElementTypeBillData element;
            if (!m_IDToElementTypeBill.TryGetValue(this.m_CurSelElementType, out element))
            {
                return;
            }

            Dictionary<string, List<SCustomBillData>> dicBillData = element.m_CateTypeIDToBillData;
            if (null == dicBillData)
            {
                return;
            }

            foreach (var billData in dicBillData)
            {
                foreach (SCustomBillData bill in billData.Value)
                {
                    SBillRowData rowData = new SBillRowData();
                    rowData.strIndex = bill.nIndex.ToString();
                    rowData.strCode = billData.Key;
                    rowData.strName = bill.strName;
                    rowData.strCharacter = bill.strCharacter;
                    rowData.strUnit = bill.strUnit;
                    rowData.strFormula = bill.strFormula;
                    AddDataGridViewData(ref rowData);
                }
            }

            //默认按照序号排序
            SortIndexColumn();
        }
        /// <summary>
        /// Fills m_CurSelBillDirMap, which the caller has cleared, with every bill of the selected
        /// library whose code, name or unit contains the search text. Empty text adds nothing. The
        /// combo entry, not m_CurSelectedBillLib, decides between external and internal data.
        /// </summary>
        private void SearchBill()
        {
            this.listViewBillInfo.Focus();
            string strText = this.textBoxSearch.Text;
            if (string.IsNullOrEmpty(strText))
            {
                return;
            }

            Dictionary<string, SLBBillData> billData = null;
            string strSelectedLibName = this.comboBoxBillLibs.SelectedItem.ToString();
            if (m_ExternalLibName == strSelectedLibName)
            {
                billData = CLBBillLibMgr.GetInstancePtr().GetExternalBillData();
            }
            else
            {
                billData = CLBBillLibMgr.GetInstancePtr().GetInternalBillData(m_CurSelectedBillLib);
            }

            foreach (var item in billData)
            {
                SLBBillData bill = item.Value;

                int pos = bill.m_strIndex.IndexOf(strText);
                if (-1 != pos)
                {
                    // continue skips the other tests, so a bill matching in several fields is
                    // added once; a second Add of the same key would throw.
                    this.m_CurSelBillDirMap.Add(item.Key, item.Value);
                    continue;
                }

                pos = bill.m_strName.IndexOf(strText);
                if (-1 != pos)
                {
                    this.m_CurSelBillDirMap.Add(item.Key, item.Value);
                    continue;
                }

                pos = bill.m_strUnit.IndexOf(strText);
                if (-1 != pos)
                {
                    this.m_CurSelBillDirMap.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Same cells as AddDataGridViewData, but inserted at nRow - 1, which turns the 1-based
        /// index into a 0-based position: 9 goes to position 8.
        /// </summary>
        private void InsertDataGridViewData(int nRow, ref SBillRowData stRow)
        {
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewCell cellIndex = new DataGridViewTextBoxCell();
            cellIndex.Value = stRow.strIndex;
            row.Cells.Add(cellIndex);
            DataGridViewCell cellCode = new DataGridViewTextBoxCell();
            cellCode.Value = stRow.strCode;
            row.Cells.Add(cellCode);
            DataGridViewCell cellName = new DataGridViewTextBoxCell();
            cellName.Value = stRow.strName;
            row.Cells.Add(cellName);
            DataGridViewCell cellCharacter = new DataGridViewTextBoxCell();
            cellCharacter.Value = stRow.strCharacter;
            row.Cells.Add(cellCharacter);
            DataGridViewCell cellUnit = new DataGridViewTextBoxCell();
            cellUnit.Value = stRow.strUnit;
            row.Cells.Add(cellUnit);
            DataGridViewCell cellFormula = new DataGridViewTextBoxCell();
            cellFormula.Value = stRow.strFormula;
            row.Cells.Add(cellFormula);
            this.dataGridViewSelectedBill.Rows.Insert(nRow - 1, row);
        }

        /// <summary>
        /// Sorts ascending by the column of the current cell, whichever that is. Without a current
        /// cell the rows keep their insertion order.
        /// </summary>
        private void SortIndexColumn()
        {
            if (null == this.dataGridViewSelectedBill.CurrentCell)
            {
                return;
            }

            //computing increased sorting.              
            DataGridViewColumn newColumn = this.dataGridViewSelectedBill.CurrentCell.OwningColumn;
            ListSortDirection direction = ListSortDirection.Ascending;
            this.dataGridViewSelectedBill.Sort(newColumn, direction);
        }

        /// <summary>
        /// Only checked third-level nodes with a Name are returned; a checked upper node counts
        /// only through its leaves, which AfterCheck checks along with it.
        /// </summary>
        private List<string> GetCheckedElementTypeNodes()
        {
            List<string> checkedEleType = new List<string>();

            //找到所有选中的类型
            foreach (TreeNode itemType in this.treeViewEleCategory.Nodes)
            {
                foreach (TreeNode itemSubType in itemType.Nodes)
                {
                    foreach (TreeNode eleTypeNode in itemSubType.Nodes)
                    {
                        if (!string.IsNullOrEmpty(eleTypeNode.Name) && eleTypeNode.Checked)
                        {
                            checkedEleType.Add(eleTypeNode.Name);
                        }
                    }
                }
            }
            return checkedEleType;
        }

        /// <summary>
        /// The grid is always cleared, and it is refilled only when a type is selected and has
        /// configured data. Selecting an upper node therefore leaves it empty.
        /// </summary>
        private void RefreshBillDataGridView()
        {
            this.dataGridViewSelectedBill.Rows.Clear();
            if ((null == m_IDToElementTypeBill) || (null == m_CurSelElementType))
            {
                return;
            }

            if (m_IDToElementTypeBill.ContainsKey(m_CurSelElementType))
            {
                InsertExistedBill();
            }
        }

        /// <summary>
        /// Looks the code up in the current library first, then in the external data, and returns
        /// true if either has it.
        /// </summary>
        private bool GetBillDataByIndex(string strIndex, ref SLBBillData data)
        {
            bool bResult = CLBBillLibMgr.GetInstancePtr().GetInBillDataByIndex(strIndex, m_CurSelectedBillLib, ref data);
            if (!bResult)
            {
                bResult = CLBBillLibMgr.GetInstancePtr().GetExBillDataByIndex(strIndex, ref data);
            }
            return bResult;
        }

        #endregion function

        #region 事件处理

        /// <summary>
        /// The tree is built before the combo is filled, so the recorded element type is already
        /// selected when the first library selection runs.
        /// </summary>
        private void SetBillForm_Load(object sender, EventArgs e)
        {
            InitElementCategoryTree();
            InitBillLibraryCombox();

        }

        private void comboBoxBillLibs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A switch is a change from the last selected library other than the external list.
            // The first selection, on load, never counts as a switch.
            bool bSwitchBillLib = false;
            string strSelectedBillLib = this.comboBoxBillLibs.SelectedItem.ToString();
            if (m_ExternalLibName != strSelectedBillLib)
            {
                if (!string.IsNullOrEmpty(m_LastSelectedInBillLib) && (m_LastSelectedInBillLib != strSelectedBillLib))
                {
                    bSwitchBillLib = true;
                }
                // Only internal libraries are remembered, so going through the external entry does
                // not count as a switch.
                m_LastSelectedInBillLib = strSelectedBillLib;
            }


            m_CurSelectedBillLib = strSelectedBillLib;
            // The choice goes to the settings manager on every change, including the external
            // entry.
            CMSCEBillSettingMgr.GetInstancePtr().SetSelectedQDKName(m_CurSelectedBillLib);
            // List and chapter tree are emptied on each change; m_CurSelBillDirMap keeps its
            // entries until the next click or search refills it.
            this.listViewBillInfo.Items.Clear();

            this.treeViewBillLib.Nodes.Clear();
            if (string.IsNullOrEmpty(m_CurSelectedBillLib))
            {
                return;
            }
            // The external library shows a single root named after it; clicking that root lists
            // every external bill.
            if (m_CurSelectedBillLib == m_ExternalLibName)
            {
                TreeNode rootNode = new TreeNode();
                rootNode.Name = m_ExternalLibName;
                rootNode.Text = m_ExternalLibName;
                this.treeViewBillLib.Nodes.Add(rootNode);      
            }
            else
            {
                // Changing between libraries clears the bills of every element type, not only the
                // selected one. Switching to the external list, and back, clears nothing.
                if (bSwitchBillLib)
                {
                    //清空已配置的清单数据
                    this.dataGridViewSelectedBill.Rows.Clear();
                    foreach (var item in this.IDToElementTypeBill)
                    {
                        item.Value.m_CateTypeIDToBillData.Clear();
                    }
                }
                // The chapter tree is rebuilt whether or not the library changed.
                AddRootChapterDir();
            }
        }

        /// <summary>
        /// Resets m_CurSelBillDirMap and fills the list for the clicked node. The external root
        /// lists all external bills; any other node lists the leaf bills under its chapter.
        /// BeginUpdate and EndUpdate hold off redrawing while the items are added.
        /// </summary>
        private void treeViewBillLib_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (null == m_CurSelBillDirMap)
            {
                m_CurSelBillDirMap = new Dictionary<string, SLBBillData>();
            }
            else
            {
                m_CurSelBillDirMap.Clear();
            }

            this.listViewBillInfo.BeginUpdate();
            this.listViewBillInfo.Items.Clear();

            TreeNode selectedNode = e.Node;
            if (selectedNode.Name == m_ExternalLibName)
            {
                Dictionary<string, SLBBillData> quoteData = CLBBillLibMgr.GetInstancePtr().GetExternalBillData();
                foreach (var item in quoteData)
                {
                    SLBBillData quote = item.Value;
                    ListViewItem lvItem = new ListViewItem();
                    lvItem.Text = quote.m_strIndex;
                    lvItem.SubItems.Add(quote.m_strName);
                    lvItem.SubItems.Add(quote.m_strUnit);
                    this.listViewBillInfo.Items.Add(lvItem);
                    // External bills are keyed by their dictionary key, while chapter bills are
                    // keyed by m_strIndex.
                    m_CurSelBillDirMap.Add(item.Key, quote);
                }
            }
            else
            {
                CLBBillDirectory billDir = CLBBillLibMgr.GetInstancePtr().GetBillDirectory(m_CurSelectedBillLib);
                if (null != billDir)
                {
                    // Only chapter nodes reach this branch, and their Names are the numeric IDs
                    // set in AddRootChapterDir.
                    CLBBillDirectory selectedChapter = billDir.GetChapterById(int.Parse(selectedNode.Name));
                    if (null != selectedChapter)
                    {
                        AddChapterDirBillData(selectedChapter);
                    }
                }
            }

            this.listViewBillInfo.EndUpdate();
        }

        /// <summary>
        /// After a confirmation, adds the focused bill to every checked leaf type. Nothing happens
        /// without checked types, a focused item, a map entry or a Yes answer.
        /// </summary>
        private void listViewBillInfo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            List<string> checkedEleType = GetCheckedElementTypeNodes();
            if (0 == checkedEleType.Count)
            {
                MessageBox.Show("请选择需要设置清单构件类型！", "清单工具-提示");
                return;
            }

            ListViewItem selectedItem = this.listViewBillInfo.FocusedItem;
            if (null == selectedItem)
            {
                return;
            }


            //给所有选中的构件类型添加双击的清单
            //查找锁定的构件类型，如果存在，则详细信息页面刷新
            SLBBillData billData;
            // The item's text is the code shown in its first column.
            if (!m_CurSelBillDirMap.TryGetValue(selectedItem.Text, out billData))
            {
                return;
            }

            DialogResult result = MessageBox.Show("是否给所有选中构件类型添加该清单？", "清单工具-提示", MessageBoxButtons.YesNo);

            if (DialogResult.Yes == result)
            {
                foreach (string eleTypeID in checkedEleType)
                {
                    SCustomBillData cusBillData;
                    // Each type numbers the new bill after its own existing bills, so the same
                    // bill can get different indexes in different types.
                    AddBillData(eleTypeID, billData, out cusBillData);
                }

                // The grid is rebuilt only when the type it shows received the bill.
                if (checkedEleType.Contains(m_CurSelElementType))
                {
                    //刷新
                    RefreshBillDataGridView();
                }
            }

        }

        /// <summary>
        /// Also fires for the programmatic selection made by SetLastRecordedNode. The selected Name
        /// is passed to the settings manager and the grid is rebuilt.
        /// </summary>
        private void treeViewEleCategory_AfterSelect(object sender, TreeViewEventArgs e)
        {
            m_CurSelElementType = e.Node.Name;
            CMSCEBillSettingMgr.GetInstancePtr().SetSelectedElementTypeID(m_CurSelElementType);
            //此时需要刷新已选清单
            RefreshBillDataGridView();
        }

        /// <summary>
        /// While a trait cell (column 3) is edited, a "..." button docked to the right of the
        /// editing panel opens the trait editor. The earlier button is found by its fixed name and
        /// removed first, so at most one exists.
        /// </summary>
        private void dataGridViewSelectedBill_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // remove the button from previous edit. (if any)
            Control[] crl = this.dataGridViewSelectedBill.EditingPanel.Controls.Find("__BUTTON__", true);
            if (0 != crl.Length)
            {
                this.dataGridViewSelectedBill.EditingPanel.Controls.Remove(crl[0]);
            }

            // if current cell is in column 3, show the button
            if (this.dataGridViewSelectedBill.CurrentCell.ColumnIndex == 3)
            {
                // here we create a new button each time and add it to editing panel.
                Button b = new Button();
                b.Name = "__BUTTON__";
                b.BackColor = System.Drawing.SystemColors.Control;
                b.Text = "...";
                b.Width = 24;
                // The button takes the editing control's height, and the control fills the rest of
                // the panel.
                b.Height = e.Control.Height;
                b.Parent = this.dataGridViewSelectedBill.EditingPanel;
                b.Dock = DockStyle.Right;
                e.Control.Dock = DockStyle.Fill;
                // Each new button gets its own handler; the removed button goes with its own.
                b.Click += new System.EventHandler(B_Click);
            }
        }
        /// <summary>
        /// Opens the trait editor on the text being edited. On OK the text is written into the
        /// editing control, so it is saved through the normal end of the edit and CellValueChanged.
        /// </summary>
        private void B_Click(object sender, System.EventArgs e)
        {
            // do something when user presses that button, 
            // get current value first:
            string val = this.dataGridViewSelectedBill.EditingControl.Text;
            ShowTraitEditForm traitForm = new ShowTraitEditForm();
            traitForm.RichTextValue = val; //传递清单特征值到编辑器
            traitForm.ShowDialog();

            if (DialogResult.OK == traitForm.DialogResult)
            {
                this.dataGridViewSelectedBill.EditingControl.Text = traitForm.RichTextValue; //修改值
            }
            traitForm.Dispose();
        }

        /// <summary>
        /// The formula column (5) is read-only, so a click opens the formula dialog instead. It is
        /// given the dimension properties of the selected type, and on OK the cell value is set,
        /// which raises CellValueChanged and stores the formula.
        /// </summary>
        private void dataGridViewSelectedBill_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignore clicks on the headers.
            if (-1 == e.ColumnIndex || -1 == e.RowIndex)
            {
                return;
            }
            //计算式
            if (e.ColumnIndex == 5) 
            {
                ShowBillFormulaForm formulaForm = new ShowBillFormulaForm();
                //设置此构件类型能设置的清单项维实体，此类型构件有此清单项维实体的时候，这里面才会有值
                List<String>  eleDimList=CMSCEBillSettingMgr.GetInstancePtr().GetElementDimProperty(m_CurSelElementType);
                formulaForm.SetDimension(eleDimList);
                string val = this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                formulaForm.SetRichTextBoxValue(val);    
                if (DialogResult.OK == formulaForm.ShowDialog())
                {
                    this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = formulaForm.GetFormulaExpressions();
                }
                formulaForm.Dispose();
            }
        }

        /// <summary>
        /// Wired to the search button and, through the Enter key, to the text box. It resets
        /// m_CurSelBillDirMap, runs SearchBill and lists every match.
        /// </summary>
        private void SearchBillData(object sender, EventArgs e)
        {
            if (null == m_CurSelBillDirMap)
            {
                m_CurSelBillDirMap = new Dictionary<string, SLBBillData>();
            }
            else
            {
                m_CurSelBillDirMap.Clear();
            }

            SearchBill();

            // The list is rebuilt from scratch, so results of a chapter click are replaced.
            this.listViewBillInfo.Items.Clear();
            this.listViewBillInfo.BeginUpdate();
            foreach (var item in m_CurSelBillDirMap)
            {
                SLBBillData quote = item.Value;
                ListViewItem lvItem = new ListViewItem();
                lvItem.Text = quote.m_strIndex;
                lvItem.SubItems.Add(quote.m_strName);
                lvItem.SubItems.Add(quote.m_strUnit);
                this.listViewBillInfo.Items.Add(lvItem);
            }
            this.listViewBillInfo.EndUpdate();
        }

        private void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SearchBillData(sender, e);
            }
        }

        /// <summary>
        /// Adds one blank bill, stored under the empty code, to the selected type. Only one blank
        /// is allowed at a time: CellValueChanged moves it to its real code and drops the empty
        /// key. With a selection, the new bill gets the selected index plus one and later bills
        /// shift up; otherwise it is appended. The grid is then rebuilt from data.
        /// </summary>
        private void buttonInsert_Click(object sender, EventArgs e)
        {
            SElementTypeBillData element;
            if (null == this.m_CurSelElementType || !m_IDToElementTypeBill.TryGetValue(this.m_CurSelElementType, out element))
            {
                return;
            }

            //先判断编码是否存在
            if (true == element.m_CateTypeIDToBillData.ContainsKey(""))
            {
                MessageBox.Show("当前存在编码为空！", "清单工具-提示");
                return;
            }

            int nRow = -1;
            int nIndex = -1;
            if (this.dataGridViewSelectedBill.SelectedRows.Count > 0)
            {
                nRow = this.dataGridViewSelectedBill.SelectedRows[0].Cells[0].RowIndex;
                // The selected row's index comes from the value in column 0.
                nIndex = Convert.ToInt32(this.dataGridViewSelectedBill.SelectedRows[0].Cells[0].Value);
            }
            else if (this.dataGridViewSelectedBill.SelectedCells.Count > 0)
            {
                nRow = this.dataGridViewSelectedBill.SelectedCells[0].RowIndex;
                nIndex = Convert.ToInt32(this.dataGridViewSelectedBill.Rows[nRow].Cells[0].Value);
            }

            SBillRowData rowData;
            SCustomBillData cusBillData = new SCustomBillData();
            List<SCustomBillData> cusBillList = new List<SCustomBillData>();
            if (-1 != nRow)
            {
                //插入到选中清单的序号之后 比如选中序号是8 那么插入的序号应该是9 表格中的下标则是8
                int nNewRow = nIndex + 1;
                rowData = new SBillRowData(nNewRow.ToString());
                cusBillData.nIndex = nNewRow;
                // This inserted row is temporary; the grid is cleared and rebuilt from data below.
                InsertDataGridViewData(nNewRow, ref rowData);

                foreach (var pairItem in element.m_CateTypeIDToBillData)
                {
                    foreach (var item in pairItem.Value)
                    {
                        // Example: with index 8 selected, bills 9 and 10 become 10 and 11 and the
                        // new bill takes 9; the strict comparison leaves 8 in place.
                        if (nIndex < item.nIndex)
                        {
                            ++item.nIndex;
                        }
                    }
                }
            }
            else
            {
                // With nothing selected the bill is appended, for example five rows give index 6.
                int nNewRow = this.dataGridViewSelectedBill.RowCount + 1;
                string strRow = nNewRow.ToString();
                rowData = new SBillRowData(strRow);
                cusBillData.nIndex = nNewRow;
                AddDataGridViewData(ref rowData);
            }

            cusBillList.Add(cusBillData);
            // This Add cannot collide, because an existing empty key ends the handler earlier.
            element.m_CateTypeIDToBillData.Add("", cusBillList);

            //清空datagridview，统一按照数据刷新
            this.dataGridViewSelectedBill.Rows.Clear();

            InsertExistedBill();
        }

        /// <summary>
        /// Deletes the selected rows after a confirmation, then removes their bills from the data
        /// and renumbers. A cell selection is first widened to whole rows. Indexes are processed
        /// from highest to lowest, so shifting later bills down never moves one still to be
        /// deleted. Example: deleting 3 and 5 from 1 to 6 leaves 1 to 4.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            //datagridview行数为0 无法删除
            if (this.dataGridViewSelectedBill.RowCount == 0)
            {
                return;
            }

            int nSelectRowCount = 0;
            if (0 != this.dataGridViewSelectedBill.SelectedRows.Count)
            {
                nSelectRowCount = this.dataGridViewSelectedBill.SelectedRows.Count;
            }
            else if (0 != this.dataGridViewSelectedBill.SelectedCells.Count)
            {
                // Here the count is of cells; the distinct rows of those cells are selected and
                // counted again.
                nSelectRowCount = this.dataGridViewSelectedBill.SelectedCells.Count;
                List<int> rowList = new List<int>();
                for (int ii = 0; ii < nSelectRowCount ;++ii )
                {
                    int nRow = this.dataGridViewSelectedBill.SelectedCells[ii].RowIndex;
                    if (!rowList.Contains(nRow))
                    {
                        rowList.Add(nRow);
                    }
                }

                foreach (var item in rowList)
                {
                    this.dataGridViewSelectedBill.Rows[item].Selected = true;
                }

                nSelectRowCount = this.dataGridViewSelectedBill.SelectedRows.Count;
            }
            else
            {
                MessageBox.Show("请选择需要删除的行数据!", "清单工具-提示");
                return;
            }

            DialogResult result = MessageBox.Show("是否继续删除所选行数据？", "清单工具-提示", MessageBoxButtons.YesNo);           
            if (DialogResult.No == result)
            {
                return;
            }

            List<int> rowIndexList = new List<int>();
            for (int ii = nSelectRowCount; ii > 0; --ii)
            {
                // Working from the end of SelectedRows keeps the remaining positions valid,
                // because each removal shrinks the collection by one.
                int nIndex = Convert.ToInt32(this.dataGridViewSelectedBill.SelectedRows[ii - 1].Cells[0].Value);
                this.dataGridViewSelectedBill.Rows.RemoveAt(this.dataGridViewSelectedBill.SelectedRows[ii-1].Index);
                rowIndexList.Add(nIndex);
            }

            // Sorts descending, as the renumbering needs.
            rowIndexList.Sort((x, y) => -x.CompareTo(y));

            SElementTypeBillData element;
            if (!m_IDToElementTypeBill.TryGetValue(this.m_CurSelElementType, out element))
            {
                return;
            }

            List<string> listDelete = new List<string>();
            foreach (int index in rowIndexList)
            {
                foreach (var pairItem in element.m_CateTypeIDToBillData)
                {
                    SCustomBillData deleteData = null;
                    // One pass both finds the bill with this index and shifts every later index
                    // down by one.
                    foreach (var item in pairItem.Value)
                    {
                        if (index == item.nIndex)
                        {
                            deleteData = item;
                        }
                        else if (index < item.nIndex)
                        {
                            --item.nIndex;
                        }
                    }

                    // Remove returns false when this list held no match, because deleteData is
                    // then null. Lists that become empty have their keys collected.
                    if (pairItem.Value.Remove(deleteData) && (0 == pairItem.Value.Count))
                    {
                        listDelete.Add(pairItem.Key);
                    }
                }

                // Keys are removed after the loop, since changing a dictionary during its foreach
                // throws.
                foreach (string key in listDelete)
                {
                    element.m_CateTypeIDToBillData.Remove(key);
                }
            }

            // The grid is rebuilt from the renumbered data.
            this.dataGridViewSelectedBill.Rows.Clear();
            InsertExistedBill();

        }

        /// <summary>
        /// Writes an edited cell back to the stored bill, found by the row's index in column 0. A
        /// code edit reloads name, unit, characteristic and formula from the library and moves the
        /// bill under its new code. Edits to columns 2 to 5 copy the text into the matching field.
        /// Values set by code also raise this handler.
        /// </summary>
        private void dataGridViewSelectedBill_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            #region <!---常规逻辑处理---!>
            if ((-1 == e.RowIndex) || (e.ColumnIndex < 0))
            {
                return;
            }

            SElementTypeBillData element;
            if (!m_IDToElementTypeBill.TryGetValue(this.m_CurSelElementType, out element))
            {
                return;
            }

            string strVal = null;
            object val = this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (null == val)
            {
                strVal = string.Empty;
            }
            else
            {
                strVal = val.ToString();
            }

            // Indexes are unique within a type, so the index finds the bill across all code lists.
            int nIndex = Convert.ToInt32(this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[0].Value.ToString());
            int nColumnIdx = e.ColumnIndex;
            Dictionary<string, List<SCustomBillData>> dicBillData = element.m_CateTypeIDToBillData;

            //根据当前行是Index和编码查询存储数据
            foreach (var pairItem in dicBillData)
            {
                foreach (SCustomBillData bill in pairItem.Value)
                {
                    if (nIndex == bill.nIndex)
                    {
                        //如果修改的是编码 则要更新BillData数据中的index 转移至正确key中的数据
                        if (1 == nColumnIdx)
                        {
                            #region <!---修改编码---!>
                            // Column 5 holds the row's current formula.
                            string strBillType = this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[5].Value.ToString();
                            EBillType eBillType = CMSCEBillSettingMgr.GetInstancePtr().GetBillTypeByIndex(strVal, m_CurSelectedBillLib);
                            
                            //根据原编码获取清单项的项目特征 编码 单位 计算式
                            string strCalExp = null;
                            SLBBillData itemTempData = new SLBBillData();
                            // pairItem.Key is the old code. If the row's formula differs from the
                            // old code's default, the user's formula is kept in strCalExp and not
                            // replaced. If the old code is not found, strCalExp stays null.
                            if (GetBillDataByIndex(pairItem.Key, ref itemTempData))
                            {
                                string strFormula = GetFormula(ref itemTempData, m_CurSelElementType);
                                if (strBillType != strFormula)
                                {
                                    strCalExp = strBillType;
                                }
                            }

                            SLBBillData itemData = new SLBBillData();
                            //设置修改后的编码项目名称相关内容
                            if (GetBillDataByIndex(strVal, ref itemData))
                            {
                                bill.strName = itemData.m_strName;
                                bill.strUnit = itemData.m_strUnit;
                                // Quantity-type bills get the item names with blank values; others
                                // take the library's stored text.
                                if (EBillType.eQuantities == eBillType)
                                {
                                    bill.strCharacter = CombineBillCharacter(itemData.m_vItem);
                                }
                                else
                                {
                                    bill.strCharacter = itemData.m_strCharacter;
                                }

                                if (null == strCalExp)
                                {
                                    bill.strFormula = GetFormula(ref itemData, m_CurSelElementType);
                                }
                            }

                            //修改编码对应的上级数据Key
                            if (dicBillData.ContainsKey(strVal))
                            {
                                dicBillData[strVal].Add(bill);
                                pairItem.Value.Remove(bill);
                            }
                            else
                            {
                                List<SCustomBillData> cusBillDataList = new List<SCustomBillData>();
                                cusBillDataList.Add(bill);
                                dicBillData.Add(strVal, cusBillDataList);
                                pairItem.Value.Remove(bill);
                            }

                            // When the old key was empty, the blank bill's list is dropped, so the
                            // insert button works again.
                            if ("" == pairItem.Key)
                            {
                                dicBillData.Remove("");
                            }

                            // Each of these writes raises this handler again for columns 2 to 5,
                            // which store the same values.
                            this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[2].Value = bill.strName;
                            this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[3].Value = bill.strCharacter;
                            this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[4].Value = bill.strUnit;
                            this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[5].Value = bill.strFormula;
                            #endregion
                        }
                        else if (2 == nColumnIdx)
                        {
                            bill.strName = strVal;
                        }
                        else if (3 == nColumnIdx)
                        {
                            bill.strCharacter = strVal;
                        }
                        else if (4 == nColumnIdx)
                        {
                            bill.strUnit = strVal;
                        }
                        else if (5 == nColumnIdx)
                        {
                            bill.strFormula = strVal;
                        }

                        // The index is unique, so the search ends at the first match.
                        return;
                    }
                }
            }         
            #endregion
        }

        /// <summary>
        /// Calculates quantities, copies them in ascending key order, then asks for confirmation.
        /// Only OK passes the results to the shared report form, marks it calculated and shows it.
        /// The calculation runs before the dialog, whatever the answer.
        /// </summary>
        private void buttonCalQuantities_Click(object sender, EventArgs e)
        {
            Dictionary<string, List<SMergedBillQuantity>> originBillQuantities = CMSCEBillSettingMgr.GetInstancePtr().CalculateBillQuantities(true, true);
            if (null == originBillQuantities)
            {
                return;
            }
            //排序
            Dictionary<string, List<SMergedBillQuantity>> collationBillQuantities = originBillQuantities.OrderBy(p => p.Key).ToDictionary(o => o.Key, o => o.Value);

            CalculatedFinishForm calFinish = new CalculatedFinishForm();
            calFinish.ShowDialog();
            calFinish.Dispose();
            if (DialogResult.OK != calFinish.DialogResult)
            {
                return;
            }


            // The report form is reused, so later Show Report clicks see these results.
            if (null == m_CalReportForm)
            {
                m_CalReportForm = new CalculationReportForm();
            }
            m_CalReportForm.HasCalculated = true;
            m_CalReportForm.SetCalculatedQuantities(collationBillQuantities);

            m_CalReportForm.ShowDialog();
        }

        /// <summary>
        /// Shows the shared report. Until a calculation has been made, results are fetched with
        /// both flags false; afterwards the stored results are shown without fetching again.
        /// </summary>
        private void buttonShowReport_Click(object sender, EventArgs e)
        {
            if (null == m_CalReportForm)
            {
                m_CalReportForm = new CalculationReportForm();
            }

            if (!m_CalReportForm.HasCalculated)
            {
                Dictionary<string, List<SMergedBillQuantity>> originBillQuantities = CMSCEBillSettingMgr.GetInstancePtr().CalculateBillQuantities(false, false);
                if (null == originBillQuantities)
                {
                    return;
                }
                //排序
                Dictionary<string, List<SMergedBillQuantity>> collationBillQuantities = originBillQuantities.OrderBy(p => p.Key).ToDictionary(o => o.Key, o => o.Value);
                m_CalReportForm.SetCalculatedQuantities(collationBillQuantities);
            }

            m_CalReportForm.ShowDialog();
        }

        /// <summary>
        /// A right click on a cell outside the selection selects only that row; inside a selection,
        /// the selection is kept. The current cell moves only when a single row is selected, so a
        /// multi-row selection is not reset. The context menu reuses the insert and delete
        /// handlers.
        /// </summary>
        private void dataGridViewSelectedBill_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {        
            // Ignore clicks on the headers.
            if (-1 == e.ColumnIndex || -1 == e.RowIndex)
            {
                return;
            }

            // When click righter mouse button, a contextMenu will appear to choose.
            if (e.Button == System.Windows.Forms.MouseButtons.Right
                && e.RowIndex >= 0)
            {

                // Set rows cells selected status with false, if broke a rows selected when click righter mouse.
                if (!this.dataGridViewSelectedBill.Rows[e.RowIndex].Selected)
                {
                    this.dataGridViewSelectedBill.ClearSelection();
                    this.dataGridViewSelectedBill.Rows[e.RowIndex].Selected = true;
                }

                if (this.dataGridViewSelectedBill.SelectedRows.Count == 1)
                {
                    this.dataGridViewSelectedBill.CurrentCell = this.dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex];
                }

                // Show the context menu.
                this.contextMenuStripSetBill.Show(Cursor.Position.X, Cursor.Position.Y);
            }

        }

        /// <summary>
        /// The library and element-type choices were passed to the settings manager as they
        /// changed, and on close it is asked to save its recorded data.
        /// </summary>
        private void SetBillForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CMSCEBillSettingMgr.GetInstancePtr().SaveRecordedBillData();
        }


        #endregion 事件处理

        #region 绘制treeview的treenode节点

        /// <summary>
        /// Draws a node's text at its bounds. Nodes with a blue ForeColor also get a 9×9 blue
        /// square placed 11 px left of the node and 2 px down, and blue text. Nodes whose bounds
        /// start at or left of the control's edge are skipped.
        /// </summary>
        private void treeViewControl_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e.Bounds.Location.X <= 0)
            {
                return;
            }

            TreeView senderControl = sender as TreeView;

            //Initialize the font brush.
            Brush brush = Brushes.Black;

            //Draw the blue Rectangle for some nodes.
            if (e.Node.ForeColor == Color.Blue)
            {
                Point location = e.Node.Bounds.Location;

                //Rect location.
                location.Offset(-11, 2);

                //Rect size.
                Size size = new Size(9, 9);

                brush = Brushes.Blue;

                //Draw rect and change font color to blue.
                e.Graphics.FillRectangle(brush, new Rectangle(location, size));
            }

            e.Graphics.DrawString(e.Node.Text, senderControl.Font, brush, e.Bounds.Left, e.Bounds.Top);
        }

        /// <summary>
        /// Propagates a user's check down to all descendants, then recomputes each ancestor from
        /// its children.
        /// </summary>
        private void treeViewEleCategory_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode tn = e.Node;
            // Only user changes, by mouse or keyboard, are handled. Checked changes made in code
            // below raise AfterCheck with another action, so there is no recursion.
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                tn.ForeColor = Color.Black;
                UpdateChildNodes(tn);
                UpdateParents(tn);
            }
        }

        /// <summary>
        /// Redraws after expanding so that newly shown nodes appear in their current colours.
        /// </summary>
        private void treeViewEleCategory_AfterExpand(object sender, TreeViewEventArgs e)
        {
            this.treeViewEleCategory.Refresh();
        }

        /// <summary>
        /// 给子节点赋节点状态
        /// </summary>
        /// <param name="node"></param>
        private void UpdateChildNodes(TreeNode node)
        {
            foreach (TreeNode tnChildNode in node.Nodes)
            {
                // Children copy the parent's state and lose any blue mark; these code changes
                // raise AfterCheck with an action that the handler ignores.
                tnChildNode.Checked = node.Checked;
                tnChildNode.ForeColor = Color.Black;
                UpdateChildNodes(tnChildNode);
            }
        }

        /// <summary>
        /// 逐级点赋节点的父节点状态
        /// </summary>
        /// <param name="node"></param>
        private void UpdateParents(TreeNode node)
        {
            // Ancestors are recomputed from the bottom up, so each level sees the already updated
            // level below it.
            TreeNode parent = node.Parent;
            while (null != parent)
            {
                SetNodeState(parent);
                parent = parent.Parent;
            }

        }

        /// <summary>
        /// Blue marks a partly checked node, which stays unchecked. An unchecked parent also turns
        /// blue when any direct child is blue, so partial states show up the tree. Example: one
        /// leaf of three checked makes its subtype blue and unchecked, and its type unchecked but
        /// blue too.
        /// </summary>
        private void SetNodeState(TreeNode parent)
        {
            ECheckedState state = GetNodeCheckedState(parent);
            switch (state)
            {
                case ECheckedState.eAllChecked:
                    {
                        parent.Checked = true;
                        parent.ForeColor = Color.Black;
                        break;
                    }
                case ECheckedState.eNoneChecked:
                    {
                        parent.Checked = false;
                        parent.ForeColor = Color.Black;

                        //判断子类内部是否存在勾选的类型
                        foreach (TreeNode node in parent.Nodes)
                        {
                            if (node.ForeColor == Color.Blue)
                            {
                                parent.ForeColor = Color.Blue;
                                break;
                            }
                        }
                        break;
                    }
                case ECheckedState.ePartialChecked:
                    {
                        parent.Checked = false;
                        parent.ForeColor = Color.Blue;
                        break;
                    }
            }

        }

        /// <summary>
        /// Two flags track whether every child so far is checked or unchecked, and the loop stops
        /// once both are false. Example: one checked and one unchecked child give ePartialChecked.
        /// A node without children returns eAllChecked, since bset is tested first.
        /// </summary>
        private ECheckedState GetNodeCheckedState(TreeNode parent)
        {

            //如果checked为true，令bunset为false，如果checked为false，令bset为false
            //结束后如果bset为真，则为全选，如果bunset为真则为全未选，如果都是假，则为部分选择
            bool bset = true;
            bool bunset = true;
            foreach (TreeNode child in parent.Nodes)
            {
                if (bunset)
                {
                    bunset = !child.Checked;
                }
                if (bset)
                {
                    bset = child.Checked;
                }

                if ((!bset) && (!bunset))
                {
                    break;
                }
            }

            if (bset)
            {
                return ECheckedState.eAllChecked;
            }
            else if (bunset)
            {
                return ECheckedState.eNoneChecked;
            }
            else
            {
                return ECheckedState.ePartialChecked;
            }
        }

        #endregion tree拖动及绘制

    }
}
