using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Civil.Custom.Utilities;

namespace Autodesk.Civil.Custom
{
    partial class HorizontalAlignmentReport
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
            this.m_dgv = new DataGridView();
            this.Include = new DataGridViewCheckBoxColumn();
            this.Name = new DataGridViewTextBoxColumn();
            this.Description = new DataGridViewTextBoxColumn();
            this.StartingStation = new DataGridViewTextBoxColumn();
            this.EndingStation = new DataGridViewTextBoxColumn();
            this.m_rs = new Controls.ReportSettings();
            this.panel1 = new Panel();
            this.btnCreateReport = new Button();
            this.btnDone = new Button();
            this.label1 = new Label();
            this.lblColumnGap = new Label();
            this.btnSelectFromDrawing = new Button();
            this.txtTolerance = new TextBox();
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
            this.groupBox6.RightToLeft = RightToLeft.No;
            this.groupBox6.Size = new System.Drawing.Size(562, 59);
            this.groupBox6.TabIndex = 29;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Create Report - Points on Alignment";
            //
            // txtReportDescription
            //
            this.txtReportDescription.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.txtReportDescription.BackColor = System.Drawing.SystemColors.Control;
            this.txtReportDescription.BorderStyle = BorderStyle.None;
            this.txtReportDescription.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.txtReportDescription.Location = new System.Drawing.Point(11, 19);
            this.txtReportDescription.Name = "txtReportDescription";
            this.txtReportDescription.ReadOnly = true;
            this.txtReportDescription.Size = new System.Drawing.Size(539, 34);
            this.txtReportDescription.TabIndex = 1;
            this.txtReportDescription.Text = "Given the desired alignments and station ranges, this provides a report with any" +
    " COGO points on the selected alignments.";
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_dgv);
            this.groupBox1.Location = new System.Drawing.Point(18, 77);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = RightToLeft.No;
            this.groupBox1.Size = new System.Drawing.Size(562, 219);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alignment Selection";
            //
            // m_dgv
            //
            this.m_dgv.AllowUserToAddRows = false;
            this.m_dgv.AllowUserToDeleteRows = false;
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_dgv.ColumnHeadersHeight = 21;
            this.m_dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgv.Columns.AddRange(new DataGridViewColumn[] {
            this.Include,
            this.Name,
            this.Description,
            this.StartingStation,
            this.EndingStation});
            this.m_dgv.Dock = DockStyle.Fill;
            this.m_dgv.Location = new System.Drawing.Point(3, 16);
            this.m_dgv.Name = "m_dgv";
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_dgv.RowHeadersVisible = false;
            this.m_dgv.Size = new System.Drawing.Size(556, 200);
            this.m_dgv.TabIndex = 0;
            this.m_dgv.CellEndEdit += new DataGridViewCellEventHandler(this.m_dgv_CellEndEdit);
            //
            // Include
            //
            this.Include.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Include.HeaderText = "Include";
            this.Include.Name = "Include";
            this.Include.Resizable = DataGridViewTriState.True;
            this.Include.Width = 50;
            //
            // Name
            //
            this.Name.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Name.HeaderText = "Name";
            this.Name.Name = "Name";
            this.Name.ReadOnly = true;
            //
            // Description
            //
            this.Description.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            //
            // StartingStation
            //
            this.StartingStation.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.StartingStation.HeaderText = "Starting Station";
            this.StartingStation.Name = "StartingStation";
            //
            // EndingStation
            //
            this.EndingStation.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.EndingStation.HeaderText = "Ending Station";
            this.EndingStation.Name = "EndingStation";
            //
            // m_rs
            //
            this.m_rs.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_rs.Location = new System.Drawing.Point(18, 340);
            this.m_rs.Name = "m_rs";
            this.m_rs.Parent = this;
            this.m_rs.RightToLeft = RightToLeft.No;
            this.m_rs.Size = new System.Drawing.Size(562, 219);
            this.m_rs.TabIndex = 32;
            //
            // panel1
            //
            this.panel1.Anchor = ((AnchorStyles)(( AnchorStyles.Bottom
                        | AnchorStyles.Left
                        | AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnCreateReport);
            this.panel1.Controls.Add(this.btnDone);
            this.panel1.Location = new System.Drawing.Point(223, 564);
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = RightToLeft.No;
            this.panel1.Size = new System.Drawing.Size(357, 33);
            this.panel1.TabIndex = 33;
            //
            // btnCreateReport
            //
            this.btnCreateReport.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.btnCreateReport.Location = new System.Drawing.Point(142, 5);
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
            this.btnDone.Location = new System.Drawing.Point(272, 5);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(80, 22);
            this.btnDone.TabIndex = 25;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new EventHandler(this.btnDone_Click);
            //
            // label1
            //
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.ImeMode = ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(26, 311);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 44;
            this.label1.Text = "Tolerance:";
            //
            // lblColumnGap
            //
            this.lblColumnGap.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.lblColumnGap.AutoSize = true;
            this.lblColumnGap.ImeMode = ImeMode.NoControl;
            this.lblColumnGap.Location = new System.Drawing.Point(461, 314);
            this.lblColumnGap.Name = "lblColumnGap";
            this.lblColumnGap.Size = new System.Drawing.Size(86, 13);
            this.lblColumnGap.TabIndex = 43;
            this.lblColumnGap.Text = "Select Alignment";
            //
            // btnSelectFromDrawing
            //
            this.btnSelectFromDrawing.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnSelectFromDrawing.ImeMode = ImeMode.NoControl;
            this.btnSelectFromDrawing.Location = new System.Drawing.Point(553, 309);
            this.btnSelectFromDrawing.Name = "btnSelectFromDrawing";
            this.btnSelectFromDrawing.Size = new System.Drawing.Size(22, 22);
            this.btnSelectFromDrawing.TabIndex = 42;
            this.btnSelectFromDrawing.UseVisualStyleBackColor = true;
            this.btnSelectFromDrawing.Click += new EventHandler(this.btnSelectFromDrawing_Click);
            //
            // txtTolerance
            //
            this.txtTolerance.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.txtTolerance.Location = new System.Drawing.Point(90, 309);
            this.txtTolerance.Name = "txtTolerance";
            this.txtTolerance.Size = new System.Drawing.Size(100, 20);
            this.txtTolerance.TabIndex = 41;
            this.txtTolerance.TextChanged += new EventHandler(this.txtTolerance_TextChanged);
            this.txtTolerance.Leave += new EventHandler(this.txtTolerance_Leave);
            //
            // HorizontalAlignmentReport
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(592, 603);
            this.Controls.Add(this.lblColumnGap);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSelectFromDrawing);
            this.Controls.Add(this.txtTolerance);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_rs);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox6);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 630);
            this.RightToLeft = RightToLeft.No;
            this.ShowIcon = false;
            this.Text = "Create Report - Points on Alignment";
            this.Load += new EventHandler(this.HorizontalAlignmentReport_Load);
            this.groupBox6.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion


        private System.ComponentModel.IContainer components;
        private CtrlWindowState ctrlWindowState1;
        private Panel panel1;
        private Button btnCreateReport;
        private Button btnDone;
        private Controls.ReportSettings m_rs;
        private GroupBox groupBox1;
        private DataGridView m_dgv;
        private DataGridViewCheckBoxColumn Include;
        private DataGridViewTextBoxColumn Name;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn StartingStation;
        private DataGridViewTextBoxColumn EndingStation;
        private GroupBox groupBox6;
        private RichTextBox txtReportDescription;
        private Label label1;
        private Label lblColumnGap;
        private Button btnSelectFromDrawing;
        private TextBox txtTolerance;
    }
}
