using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Civil.Custom.Utilities;

namespace Autodesk.Civil.Custom
{
    partial class CogoReporting
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlWindowState1 = new CtrlWindowState();
            this.groupBox6 = new GroupBox();
            this.txtReportDescription = new RichTextBox();
            this.groupBox1 = new GroupBox();
            this.txtPoints = new TextBox();
            this.btnSelectCOGOPoints = new Button();
            this.m_rs = new Controls.ReportSettings();
            this.panel1 = new Panel();
            this.btnCreateReport = new Button();
            this.btnDone = new Button();
            this.groupBox6.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // ctrlWindowState1
            //
            this.ctrlWindowState1.Parent = this;
            //
            // groupBox6
            //
            this.groupBox6.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.txtReportDescription);
            this.groupBox6.Location = new System.Drawing.Point(18, 12);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(442, 59);
            this.groupBox6.TabIndex = 29;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Create Report - Cogo Points";
            //
            // txtReportDescription
            //
            this.txtReportDescription.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.txtReportDescription.BackColor = System.Drawing.SystemColors.Control;
            this.txtReportDescription.BorderStyle = BorderStyle.None;
            this.txtReportDescription.Location = new System.Drawing.Point(11, 19);
            this.txtReportDescription.Name = "txtReportDescription";
            this.txtReportDescription.ReadOnly = true;
            this.txtReportDescription.Size = new System.Drawing.Size(419, 34);
            this.txtReportDescription.TabIndex = 1;
            this.txtReportDescription.Text = "Given the selected COGO points, this provides a report with a table of each point" +
    "'s properties and user-defined properties.";
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txtPoints);
            this.groupBox1.Controls.Add(this.btnSelectCOGOPoints);
            this.groupBox1.Location = new System.Drawing.Point(18, 77);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(442, 52);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Point Selection";
            //
            // txtPoints
            //
            this.txtPoints.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.txtPoints.Location = new System.Drawing.Point(11, 20);
            this.txtPoints.Name = "txtPoints";
            this.txtPoints.ReadOnly = true;
            this.txtPoints.Size = new System.Drawing.Size(391, 20);
            this.txtPoints.TabIndex = 0;
            //
            // btnSelectCOGOPoints
            //
            this.btnSelectCOGOPoints.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnSelectCOGOPoints.Location = new System.Drawing.Point(408, 18);
            this.btnSelectCOGOPoints.Name = "btnSelectCOGOPoints";
            this.btnSelectCOGOPoints.Size = new System.Drawing.Size(22, 22);
            this.btnSelectCOGOPoints.TabIndex = 1;
            this.btnSelectCOGOPoints.UseVisualStyleBackColor = true;
            this.btnSelectCOGOPoints.Click += new EventHandler(this.btnSelectCOGOPoints_Click);
            //
            // m_rs
            //
            this.m_rs.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_rs.Location = new System.Drawing.Point(18, 135);
            this.m_rs.Name = "m_rs";
            this.m_rs.Parent = this;
            this.m_rs.Size = new System.Drawing.Size(442, 320);
            this.m_rs.TabIndex = 32;
            //
            // panel1
            //
            this.panel1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnCreateReport);
            this.panel1.Controls.Add(this.btnDone);
            this.panel1.Location = new System.Drawing.Point(203, 461);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(257, 33);
            this.panel1.TabIndex = 33;
            //
            // btnCreateReport
            //
            this.btnCreateReport.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.btnCreateReport.Location = new System.Drawing.Point(42, 5);
            this.btnCreateReport.Name = "btnCreateReport";
            this.btnCreateReport.Size = new System.Drawing.Size(124, 22);
            this.btnCreateReport.TabIndex = 26;
            this.btnCreateReport.Text = "Create Report";
            this.btnCreateReport.UseVisualStyleBackColor = true;
            this.btnCreateReport.Click += new EventHandler(this.btnCreateReport_Click);
            //
            // btnDone
            //
            this.btnDone.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.btnDone.Location = new System.Drawing.Point(172, 5);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(80, 22);
            this.btnDone.TabIndex = 25;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new EventHandler(this.btnDone_Click);
            //
            // CogoReporting
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(472, 500);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_rs);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox6);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 530);
            this.Name = "CogoReporting";
            this.ShowIcon = false;
            this.Text = "Cogo Point Report";
            this.groupBox6.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion


        private System.ComponentModel.IContainer components;
        private CtrlWindowState ctrlWindowState1;
        private Panel panel1;
        private Button btnCreateReport;
        private Button btnDone;
        private Controls.ReportSettings m_rs;
        private GroupBox groupBox1;
        private TextBox txtPoints;
        private Button btnSelectCOGOPoints;
        private GroupBox groupBox6;
        private RichTextBox txtReportDescription;
    }
}
