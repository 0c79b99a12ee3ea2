namespace FenteTec.Bill
{
    partial class ShowBillFormulaForm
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
            this.labelDimension = new System.Windows.Forms.Label();
            this.listBoxDimension = new System.Windows.Forms.ListBox();
            this.labelFormula = new System.Windows.Forms.Label();
            this.richTextBoxFormula = new System.Windows.Forms.RichTextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDimension
            // 
            this.labelDimension.AutoSize = true;
            this.labelDimension.Location = new System.Drawing.Point(12, 9);
            this.labelDimension.Name = "labelDimension";
            this.labelDimension.Size = new System.Drawing.Size(92, 17);
            this.labelDimension.TabIndex = 0;
            this.labelDimension.Text = "构件尺寸属性：";
            // 
            // listBoxDimension
            // 
            this.listBoxDimension.ItemHeight = 17;
            this.listBoxDimension.Location = new System.Drawing.Point(12, 30);
            this.listBoxDimension.Name = "listBoxDimension";
            this.listBoxDimension.Size = new System.Drawing.Size(150, 208);
            this.listBoxDimension.TabIndex = 1;
            this.listBoxDimension.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxDimension_MouseDoubleClick);
            // 
            // labelFormula
            // 
            this.labelFormula.AutoSize = true;
            this.labelFormula.Location = new System.Drawing.Point(172, 9);
            this.labelFormula.Name = "labelFormula";
            this.labelFormula.Size = new System.Drawing.Size(92, 17);
            this.labelFormula.TabIndex = 2;
            this.labelFormula.Text = "工程量计算式：";
            // 
            // richTextBoxFormula
            // 
            this.richTextBoxFormula.Location = new System.Drawing.Point(172, 30);
            this.richTextBoxFormula.Name = "richTextBoxFormula";
            this.richTextBoxFormula.Size = new System.Drawing.Size(300, 208);
            this.richTextBoxFormula.TabIndex = 3;
            this.richTextBoxFormula.Text = "";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(316, 248);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 28);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(397, 248);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 28);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ShowBillFormulaForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 288);
            this.Controls.Add(this.labelDimension);
            this.Controls.Add(this.listBoxDimension);
            this.Controls.Add(this.labelFormula);
            this.Controls.Add(this.richTextBoxFormula);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowBillFormulaForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工程量计算式";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelDimension;
        private System.Windows.Forms.ListBox listBoxDimension;
        private System.Windows.Forms.Label labelFormula;
        private System.Windows.Forms.RichTextBox richTextBoxFormula;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
