using System.Windows.Forms;

namespace Autodesk.Civil.Custom
{
    partial class WaitMessage
    {
        private System.ComponentModel.IContainer components = null;
        private Label m_lblPrompt;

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
            m_lblPrompt = new Label();
            SuspendLayout();
            // 
            // m_lblPrompt
            // 
            m_lblPrompt.Dock = DockStyle.Fill;
            m_lblPrompt.Name = "m_lblPrompt";
            m_lblPrompt.TabIndex = 0;
            m_lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitMessage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(300, 80);
            ControlBox = false;
            Controls.Add(m_lblPrompt);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "WaitMessage";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Please wait";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
