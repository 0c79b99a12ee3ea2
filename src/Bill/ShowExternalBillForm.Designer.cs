namespace FenteTec.Bill
{
    partial class ShowExternalBillForm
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
            this.buttonImport = new System.Windows.Forms.Button();
            this.listViewExBill = new System.Windows.Forms.ListView();
            this.columnHeaderCode = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderUnit = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTrait = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(12, 12);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 28);
            this.buttonImport.TabIndex = 0;
            this.buttonImport.Text = "导入";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // listViewExBill
            // 
            this.listViewExBill.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewExBill.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCode,
            this.columnHeaderName,
            this.columnHeaderUnit,
            this.columnHeaderTrait});
            this.listViewExBill.FullRowSelect = true;
            this.listViewExBill.GridLines = true;
            this.listViewExBill.Location = new System.Drawing.Point(12, 48);
            this.listViewExBill.Name = "listViewExBill";
            this.listViewExBill.Size = new System.Drawing.Size(760, 400);
            this.listViewExBill.TabIndex = 1;
            this.listViewExBill.UseCompatibleStateImageBehavior = false;
            this.listViewExBill.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderCode
            // 
            this.columnHeaderCode.Text = "项目编码";
            this.columnHeaderCode.Width = 130;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "项目名称";
            this.columnHeaderName.Width = 200;
            // 
            // columnHeaderUnit
            // 
            this.columnHeaderUnit.Text = "计量单位";
            this.columnHeaderUnit.Width = 80;
            // 
            // columnHeaderTrait
            // 
            this.columnHeaderTrait.Text = "项目特征";
            this.columnHeaderTrait.Width = 340;
            // 
            // ShowExternalBillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 460);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.listViewExBill);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "ShowExternalBillForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "外部导入清单";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ShowExternalBillForm_FormClosed);
            this.Load += new System.EventHandler(this.ShowExternalBillForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.ListView listViewExBill;
        private System.Windows.Forms.ColumnHeader columnHeaderCode;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderUnit;
        private System.Windows.Forms.ColumnHeader columnHeaderTrait;
    }
}
