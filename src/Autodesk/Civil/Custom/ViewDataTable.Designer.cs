using System.Windows.Forms;

namespace Autodesk.Civil.Custom
{
    partial class ViewDataTable
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView m_dgv;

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
            m_dgv = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)m_dgv).BeginInit();
            SuspendLayout();
            // 
            // m_dgv
            // 
            m_dgv.AllowUserToAddRows = false;
            m_dgv.AllowUserToDeleteRows = false;
            m_dgv.Dock = DockStyle.Fill;
            m_dgv.Name = "m_dgv";
            m_dgv.ReadOnly = true;
            m_dgv.TabIndex = 0;
            // 
            // ViewDataTable
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(600, 400);
            Controls.Add(m_dgv);
            Name = "ViewDataTable";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "View Data Table";
            ((System.ComponentModel.ISupportInitialize)m_dgv).EndInit();
            ResumeLayout(false);
        }
    }
}
