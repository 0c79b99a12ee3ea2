namespace FenteTec.Bill
{
    partial class SetBillForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.treeViewEleCategory = new System.Windows.Forms.TreeView();
            this.dataGridViewSelectedBill = new System.Windows.Forms.DataGridView();
            this.ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTrait = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFormula = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.treeViewBillLib = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxBillLibs = new System.Windows.Forms.ComboBox();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.buttonShowReport = new System.Windows.Forms.Button();
            this.buttonCalQuantities = new System.Windows.Forms.Button();
            this.contextMenuStripSetBill = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerBill = new System.Windows.Forms.SplitContainer();
            this.buttonInsert = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.listViewBillInfo = new System.Windows.Forms.ListView();
            this.columnHeaderIndex = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderUnit = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSelectedBill)).BeginInit();
            this.contextMenuStripSetBill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBill)).BeginInit();
            this.splitContainerBill.Panel1.SuspendLayout();
            this.splitContainerBill.Panel2.SuspendLayout();
            this.splitContainerBill.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewEleCategory
            // 
            this.treeViewEleCategory.CheckBoxes = true;
            this.treeViewEleCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewEleCategory.HideSelection = false;
            this.treeViewEleCategory.ItemHeight = 20;
            this.treeViewEleCategory.Location = new System.Drawing.Point(0, 0);
            this.treeViewEleCategory.Margin = new System.Windows.Forms.Padding(5);
            this.treeViewEleCategory.Name = "treeViewEleCategory";
            this.treeViewEleCategory.Size = new System.Drawing.Size(253, 688);
            this.treeViewEleCategory.TabIndex = 0;
            this.treeViewEleCategory.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewEleCategory_AfterCheck);
            this.treeViewEleCategory.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeViewEleCategory_AfterExpand);
            this.treeViewEleCategory.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewControl_DrawNode);
            this.treeViewEleCategory.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewEleCategory_AfterSelect);
            // 
            // dataGridViewSelectedBill
            // 
            this.dataGridViewSelectedBill.AllowUserToAddRows = false;
            this.dataGridViewSelectedBill.AllowUserToDeleteRows = false;
            this.dataGridViewSelectedBill.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewSelectedBill.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewSelectedBill.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewSelectedBill.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSelectedBill.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewSelectedBill.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSelectedBill.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIndex,
            this.ColumnCode,
            this.ColumnName,
            this.ColumnTrait,
            this.ColumnUnit,
            this.ColumnFormula});
            this.dataGridViewSelectedBill.Location = new System.Drawing.Point(4, 48);
            this.dataGridViewSelectedBill.Name = "dataGridViewSelectedBill";
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSelectedBill.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewSelectedBill.RowTemplate.Height = 23;
            this.dataGridViewSelectedBill.Size = new System.Drawing.Size(982, 333);
            this.dataGridViewSelectedBill.TabIndex = 11;
            this.dataGridViewSelectedBill.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSelectedBill_CellClick);
            this.dataGridViewSelectedBill.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewSelectedBill_CellMouseDown);
            this.dataGridViewSelectedBill.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSelectedBill_CellValueChanged);
            this.dataGridViewSelectedBill.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewSelectedBill_EditingControlShowing);
            // 
            // ColumnIndex
            // 
            this.ColumnIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnIndex.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnIndex.HeaderText = "序号";
            this.ColumnIndex.Name = "ColumnIndex";
            this.ColumnIndex.ReadOnly = true;
            this.ColumnIndex.Width = 57;
            // 
            // ColumnCode
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnCode.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnCode.HeaderText = "编码";
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnName
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnName.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnName.HeaderText = "项目名称";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnTrait
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnTrait.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnTrait.HeaderText = "项目特征";
            this.ColumnTrait.Name = "ColumnTrait";
            this.ColumnTrait.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnUnit
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnUnit.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnUnit.HeaderText = "单位";
            this.ColumnUnit.Name = "ColumnUnit";
            this.ColumnUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnFormula
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnFormula.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnFormula.HeaderText = "工程量计算式";
            this.ColumnFormula.Name = "ColumnFormula";
            this.ColumnFormula.ReadOnly = true;
            this.ColumnFormula.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnFormula.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // treeViewBillLib
            // 
            this.treeViewBillLib.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewBillLib.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewBillLib.HideSelection = false;
            this.treeViewBillLib.Location = new System.Drawing.Point(4, 415);
            this.treeViewBillLib.Name = "treeViewBillLib";
            this.treeViewBillLib.Size = new System.Drawing.Size(467, 270);
            this.treeViewBillLib.TabIndex = 12;
            this.treeViewBillLib.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewControl_DrawNode);
            this.treeViewBillLib.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewBillLib_NodeMouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(586, 382);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 17);
            this.label1.TabIndex = 15;
            this.label1.Text = "搜索：";
            // 
            // comboBoxBillLibs
            // 
            this.comboBoxBillLibs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxBillLibs.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxBillLibs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillLibs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.comboBoxBillLibs.FormattingEnabled = true;
            this.comboBoxBillLibs.Location = new System.Drawing.Point(4, 389);
            this.comboBoxBillLibs.Name = "comboBoxBillLibs";
            this.comboBoxBillLibs.Size = new System.Drawing.Size(467, 25);
            this.comboBoxBillLibs.TabIndex = 14;
            this.comboBoxBillLibs.SelectedIndexChanged += new System.EventHandler(this.comboBoxBillLibs_SelectedIndexChanged);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSearch.Location = new System.Drawing.Point(477, 389);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(467, 23);
            this.textBoxSearch.TabIndex = 16;
            this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSearch_KeyDown);
            // 
            // buttonShowReport
            // 
            this.buttonShowReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowReport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonShowReport.Location = new System.Drawing.Point(904, 12);
            this.buttonShowReport.Name = "buttonShowReport";
            this.buttonShowReport.Size = new System.Drawing.Size(79, 30);
            this.buttonShowReport.TabIndex = 21;
            this.buttonShowReport.Text = "显示报表";
            this.buttonShowReport.UseVisualStyleBackColor = true;
            this.buttonShowReport.Click += new System.EventHandler(this.buttonShowReport_Click);
            // 
            // buttonCalQuantities
            // 
            this.buttonCalQuantities.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCalQuantities.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCalQuantities.Location = new System.Drawing.Point(818, 12);
            this.buttonCalQuantities.Name = "buttonCalQuantities";
            this.buttonCalQuantities.Size = new System.Drawing.Size(79, 30);
            this.buttonCalQuantities.TabIndex = 20;
            this.buttonCalQuantities.Text = "工程量计算";
            this.buttonCalQuantities.UseVisualStyleBackColor = true;
            this.buttonCalQuantities.Click += new System.EventHandler(this.buttonCalQuantities_Click);
            // 
            // contextMenuStripSetBill
            // 
            this.contextMenuStripSetBill.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemInsert,
            this.ToolStripMenuItemDelete});
            this.contextMenuStripSetBill.Name = "contextMenuStripExBill";
            this.contextMenuStripSetBill.Size = new System.Drawing.Size(101, 48);
            // 
            // ToolStripMenuItemInsert
            // 
            this.ToolStripMenuItemInsert.Name = "ToolStripMenuItemInsert";
            this.ToolStripMenuItemInsert.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemInsert.Text = "插入";
            this.ToolStripMenuItemInsert.Click += new System.EventHandler(this.buttonInsert_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemDelete.Text = "删除";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // splitContainerBill
            // 
            this.splitContainerBill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBill.Location = new System.Drawing.Point(5, 5);
            this.splitContainerBill.Name = "splitContainerBill";
            // 
            // splitContainerBill.Panel1
            // 
            this.splitContainerBill.Panel1.Controls.Add(this.treeViewEleCategory);
            // 
            // splitContainerBill.Panel2
            // 
            this.splitContainerBill.Panel2.Controls.Add(this.dataGridViewSelectedBill);
            this.splitContainerBill.Panel2.Controls.Add(this.buttonInsert);
            this.splitContainerBill.Panel2.Controls.Add(this.buttonShowReport);
            this.splitContainerBill.Panel2.Controls.Add(this.buttonDelete);
            this.splitContainerBill.Panel2.Controls.Add(this.buttonCalQuantities);
            this.splitContainerBill.Panel2.Controls.Add(this.comboBoxBillLibs);
            this.splitContainerBill.Panel2.Controls.Add(this.buttonSearch);
            this.splitContainerBill.Panel2.Controls.Add(this.treeViewBillLib);
            this.splitContainerBill.Panel2.Controls.Add(this.textBoxSearch);
            this.splitContainerBill.Panel2.Controls.Add(this.listViewBillInfo);
            this.splitContainerBill.Panel2.Margin = new System.Windows.Forms.Padding(5);
            this.splitContainerBill.Size = new System.Drawing.Size(1246, 688);
            this.splitContainerBill.SplitterDistance = 253;
            this.splitContainerBill.TabIndex = 22;
            // 
            // buttonInsert
            // 
            this.buttonInsert.FlatAppearance.BorderSize = 0;
            this.buttonInsert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInsert.Image = global::FenteTec.Properties.Resources.add;
            this.buttonInsert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonInsert.Location = new System.Drawing.Point(5, 12);
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.Size = new System.Drawing.Size(62, 30);
            this.buttonInsert.TabIndex = 17;
            this.buttonInsert.Text = "插入";
            this.buttonInsert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonInsert.UseVisualStyleBackColor = true;
            this.buttonInsert.Click += new System.EventHandler(this.buttonInsert_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.FlatAppearance.BorderSize = 0;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.Image = global::FenteTec.Properties.Resources.trash;
            this.buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new System.Drawing.Point(75, 12);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(62, 30);
            this.buttonDelete.TabIndex = 18;
            this.buttonDelete.Text = "删除";
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSearch.FlatAppearance.BorderSize = 0;
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSearch.Image = global::FenteTec.Properties.Resources.Search;
            this.buttonSearch.Location = new System.Drawing.Point(950, 389);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(32, 23);
            this.buttonSearch.TabIndex = 19;
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.SearchBillData);
            // 
            // listViewBillInfo
            // 
            this.listViewBillInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewBillInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderIndex,
            this.columnHeaderName,
            this.columnHeaderUnit});
            this.listViewBillInfo.FullRowSelect = true;
            this.listViewBillInfo.GridLines = true;
            this.listViewBillInfo.HideSelection = false;
            this.listViewBillInfo.Location = new System.Drawing.Point(477, 415);
            this.listViewBillInfo.Name = "listViewBillInfo";
            this.listViewBillInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listViewBillInfo.Size = new System.Drawing.Size(509, 270);
            this.listViewBillInfo.TabIndex = 13;
            this.listViewBillInfo.UseCompatibleStateImageBehavior = false;
            this.listViewBillInfo.View = System.Windows.Forms.View.Details;
            this.listViewBillInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewBillInfo_MouseDoubleClick);
            // 
            // columnHeaderIndex
            // 
            this.columnHeaderIndex.Text = "项目编码";
            this.columnHeaderIndex.Width = 148;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "项目名称";
            this.columnHeaderName.Width = 319;
            // 
            // columnHeaderUnit
            // 
            this.columnHeaderUnit.Text = "单位";
            this.columnHeaderUnit.Width = 99;
            // 
            // SetBillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1256, 698);
            this.Controls.Add(this.splitContainerBill);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SetBillForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "套取清单";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetBillForm_FormClosed);
            this.Load += new System.EventHandler(this.SetBillForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSelectedBill)).EndInit();
            this.contextMenuStripSetBill.ResumeLayout(false);
            this.splitContainerBill.Panel1.ResumeLayout(false);
            this.splitContainerBill.Panel2.ResumeLayout(false);
            this.splitContainerBill.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBill)).EndInit();
            this.splitContainerBill.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeViewEleCategory;
        private System.Windows.Forms.DataGridView dataGridViewSelectedBill;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTrait;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFormula;
        private System.Windows.Forms.TreeView treeViewBillLib;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxBillLibs;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonInsert;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Button buttonShowReport;
        private System.Windows.Forms.Button buttonCalQuantities;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSetBill;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemInsert;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.SplitContainer splitContainerBill;
        private System.Windows.Forms.ListView listViewBillInfo;
        private System.Windows.Forms.ColumnHeader columnHeaderIndex;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderUnit;
    }
}
