using System.Windows.Forms;

namespace Autodesk.Civil.Custom
{
    partial class SurveyFigureFilterGenericList
    {
        private System.ComponentModel.IContainer components = null;
        private CheckedListBox checkedListBox;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUnSelectAll;
        private System.Windows.Forms.Button btnSelectAll;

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
            checkedListBox = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            btnUnSelectAll = new Button();
            btnSelectAll = new Button();
            SuspendLayout();
            // 
            // checkedListBox
            // 
            checkedListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            checkedListBox.CheckOnClick = true;
            checkedListBox.FormattingEnabled = true;
            checkedListBox.Location = new System.Drawing.Point(12, 12);
            checkedListBox.Name = "checkedListBox";
            checkedListBox.Size = new System.Drawing.Size(186, 184);
            checkedListBox.TabIndex = 0;
            checkedListBox.ThreeDCheckBoxes = true;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(12, 232);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(91, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(109, 232);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(89, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnUnSelectAll
            // 
            btnUnSelectAll.Anchor = AnchorStyles.Bottom;
            btnUnSelectAll.Location = new System.Drawing.Point(109, 203);
            btnUnSelectAll.Name = "btnUnSelectAll";
            btnUnSelectAll.Size = new System.Drawing.Size(89, 23);
            btnUnSelectAll.TabIndex = 4;
            btnUnSelectAll.Text = "UnSelect All";
            btnUnSelectAll.UseVisualStyleBackColor = true;
            btnUnSelectAll.Click += new System.EventHandler(btnUnSelectAll_Click);
            // 
            // btnSelectAll
            // 
            btnSelectAll.Anchor = AnchorStyles.Bottom;
            btnSelectAll.Location = new System.Drawing.Point(12, 203);
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Size = new System.Drawing.Size(91, 23);
            btnSelectAll.TabIndex = 3;
            btnSelectAll.Text = "Select All";
            btnSelectAll.UseVisualStyleBackColor = true;
            btnSelectAll.Click += new System.EventHandler(btnSelectAll_Click);
            // 
            // SurveyFigureFilterGenericList
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(212, 266);
            Controls.Add(btnUnSelectAll);
            Controls.Add(btnSelectAll);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(checkedListBox);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(220, 300);
            Name = "SurveyFigureFilterGenericList";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "SurveyFigureFilterGenericList";
            Load += new System.EventHandler(SurveyFigureFilterGenericList_Load);
            ResumeLayout(false);
        }
    }
}
