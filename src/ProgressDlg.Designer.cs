partial class ProgressDlg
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

    private void InitializeComponent()
    {
        this.lblMainTask = new System.Windows.Forms.Label();
        this.pbMain = new System.Windows.Forms.ProgressBar();
        this.lblSubTask = new System.Windows.Forms.Label();
        this.pbSub = new System.Windows.Forms.ProgressBar();
        this.btnCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblMainTask
        // 
        this.lblMainTask.AutoSize = true;
        this.lblMainTask.Location = new System.Drawing.Point(12, 9);
        this.lblMainTask.Name = "lblMainTask";
        this.lblMainTask.Size = new System.Drawing.Size(0, 13);
        // 
        // pbMain
        // 
        this.pbMain.Location = new System.Drawing.Point(12, 28);
        this.pbMain.Name = "pbMain";
        this.pbMain.Size = new System.Drawing.Size(360, 20);
        // 
        // lblSubTask
        // 
        this.lblSubTask.AutoSize = true;
        this.lblSubTask.Location = new System.Drawing.Point(12, 56);
        this.lblSubTask.Name = "lblSubTask";
        this.lblSubTask.Size = new System.Drawing.Size(0, 13);
        // 
        // pbSub
        // 
        this.pbSub.Location = new System.Drawing.Point(12, 75);
        this.pbSub.Name = "pbSub";
        this.pbSub.Size = new System.Drawing.Size(360, 20);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(297, 104);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.Text = Autodesk.Civil.Custom.LocalizedStrings.Str_Cancel;
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // ProgressDlg
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(384, 136);
        this.Controls.Add(this.lblMainTask);
        this.Controls.Add(this.pbMain);
        this.Controls.Add(this.lblSubTask);
        this.Controls.Add(this.pbSub);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ProgressDlg";
        this.ShowInTaskbar = false;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressDlg_FormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.Label lblMainTask;
    private System.Windows.Forms.ProgressBar pbMain;
    private System.Windows.Forms.Label lblSubTask;
    private System.Windows.Forms.ProgressBar pbSub;
    private System.Windows.Forms.Button btnCancel;
}
