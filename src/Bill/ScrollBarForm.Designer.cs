namespace FenteTec.Bill
{
    partial class ScrollBarForm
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
            this.progressBarProcess = new System.Windows.Forms.ProgressBar();
            this.labelTip = new System.Windows.Forms.Label();
            this.timerProcess = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBarProcess
            // 
            this.progressBarProcess.Location = new System.Drawing.Point(12, 40);
            this.progressBarProcess.Maximum = 100;
            this.progressBarProcess.Minimum = 0;
            this.progressBarProcess.Name = "progressBarProcess";
            this.progressBarProcess.Size = new System.Drawing.Size(376, 23);
            this.progressBarProcess.TabIndex = 0;
            // 
            // labelTip
            // 
            this.labelTip.AutoSize = true;
            this.labelTip.Location = new System.Drawing.Point(12, 12);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(0, 17);
            this.labelTip.TabIndex = 1;
            // 
            // timerProcess
            // 
            this.timerProcess.Interval = 50;
            this.timerProcess.Tick += new System.EventHandler(this.timerProcess_Tick);
            // 
            // ScrollBarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 80);
            this.Controls.Add(this.labelTip);
            this.Controls.Add(this.progressBarProcess);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ScrollBarForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "进度";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScrollBarForm_FormClosed);
            this.Load += new System.EventHandler(this.ScrollBarForm_Load);
            this.Resize += new System.EventHandler(this.ScrollBarForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBarProcess;
        private System.Windows.Forms.Label labelTip;
        private System.Windows.Forms.Timer timerProcess;
    }
}
