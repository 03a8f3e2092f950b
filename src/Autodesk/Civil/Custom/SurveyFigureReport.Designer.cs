namespace Autodesk.Civil.Custom
{
    partial class SurveyFigureReport
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblSurveyProject;
        private System.Windows.Forms.ComboBox cmbSurveyDatabase;
        private System.Windows.Forms.TextBox txtSurveyDatabase;
        private System.Windows.Forms.GroupBox gbFilters;
        private System.Windows.Forms.CheckBox chkFilterNames;
        private System.Windows.Forms.TextBox txtFigureNames;
        private System.Windows.Forms.CheckBox chkFilterStyle;
        private System.Windows.Forms.TextBox txtFigureStyles;
        private System.Windows.Forms.CheckBox chkFilterSite;
        private System.Windows.Forms.TextBox txtFigureSites;
        private System.Windows.Forms.CheckBox chkFilterBreakline;
        private System.Windows.Forms.ComboBox cmbBreakline;
        private System.Windows.Forms.CheckBox chkFilterLotLine;
        private System.Windows.Forms.ComboBox cmbLotLine;
        private System.Windows.Forms.CheckBox chkFilterClosed;
        private System.Windows.Forms.ComboBox cmbClosed;
        private System.Windows.Forms.CheckBox chkFilterNodes;
        private System.Windows.Forms.TextBox txtNodes;
        private Autodesk.Civil.Custom.Controls.ReportSettings m_rs;
        private System.Windows.Forms.Button btnCreateReport;
        private System.Windows.Forms.Button btnDone;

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
            this.lblSurveyProject = new System.Windows.Forms.Label();
            this.cmbSurveyDatabase = new System.Windows.Forms.ComboBox();
            this.txtSurveyDatabase = new System.Windows.Forms.TextBox();
            this.gbFilters = new System.Windows.Forms.GroupBox();
            this.chkFilterNames = new System.Windows.Forms.CheckBox();
            this.txtFigureNames = new System.Windows.Forms.TextBox();
            this.chkFilterStyle = new System.Windows.Forms.CheckBox();
            this.txtFigureStyles = new System.Windows.Forms.TextBox();
            this.chkFilterSite = new System.Windows.Forms.CheckBox();
            this.txtFigureSites = new System.Windows.Forms.TextBox();
            this.chkFilterBreakline = new System.Windows.Forms.CheckBox();
            this.cmbBreakline = new System.Windows.Forms.ComboBox();
            this.chkFilterLotLine = new System.Windows.Forms.CheckBox();
            this.cmbLotLine = new System.Windows.Forms.ComboBox();
            this.chkFilterClosed = new System.Windows.Forms.CheckBox();
            this.cmbClosed = new System.Windows.Forms.ComboBox();
            this.chkFilterNodes = new System.Windows.Forms.CheckBox();
            this.txtNodes = new System.Windows.Forms.TextBox();
            this.m_rs = new Autodesk.Civil.Custom.Controls.ReportSettings();
            this.btnCreateReport = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.gbFilters.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSurveyProject
            // 
            this.lblSurveyProject.AutoSize = true;
            this.lblSurveyProject.Location = new System.Drawing.Point(12, 15);
            this.lblSurveyProject.Name = "lblSurveyProject";
            this.lblSurveyProject.Text = LocalizedStrings.SurveyFigureReport_SurveyProject + ":";
            // 
            // cmbSurveyDatabase
            // 
            this.cmbSurveyDatabase.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbSurveyDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSurveyDatabase.Location = new System.Drawing.Point(120, 12);
            this.cmbSurveyDatabase.Name = "cmbSurveyDatabase";
            this.cmbSurveyDatabase.Size = new System.Drawing.Size(308, 21);
            this.cmbSurveyDatabase.Sorted = true;
            this.cmbSurveyDatabase.TabIndex = 0;
            this.cmbSurveyDatabase.SelectedIndexChanged += new System.EventHandler(this.cmbSurveyDatabase_SelectedIndexChanged);
            // 
            // txtSurveyDatabase
            // 
            this.txtSurveyDatabase.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtSurveyDatabase.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtSurveyDatabase.Location = new System.Drawing.Point(12, 40);
            this.txtSurveyDatabase.Name = "txtSurveyDatabase";
            this.txtSurveyDatabase.ReadOnly = true;
            this.txtSurveyDatabase.Size = new System.Drawing.Size(416, 20);
            this.txtSurveyDatabase.TabIndex = 1;
            // 
            // gbFilters
            // 
            this.gbFilters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gbFilters.Controls.Add(this.chkFilterNames);
            this.gbFilters.Controls.Add(this.txtFigureNames);
            this.gbFilters.Controls.Add(this.chkFilterStyle);
            this.gbFilters.Controls.Add(this.txtFigureStyles);
            this.gbFilters.Controls.Add(this.chkFilterSite);
            this.gbFilters.Controls.Add(this.txtFigureSites);
            this.gbFilters.Controls.Add(this.chkFilterBreakline);
            this.gbFilters.Controls.Add(this.cmbBreakline);
            this.gbFilters.Controls.Add(this.chkFilterLotLine);
            this.gbFilters.Controls.Add(this.cmbLotLine);
            this.gbFilters.Controls.Add(this.chkFilterClosed);
            this.gbFilters.Controls.Add(this.cmbClosed);
            this.gbFilters.Controls.Add(this.chkFilterNodes);
            this.gbFilters.Controls.Add(this.txtNodes);
            this.gbFilters.Location = new System.Drawing.Point(12, 68);
            this.gbFilters.Name = "gbFilters";
            this.gbFilters.Size = new System.Drawing.Size(416, 206);
            this.gbFilters.TabIndex = 2;
            this.gbFilters.TabStop = false;
            this.gbFilters.Text = "Filters";
            // 
            // chkFilterNames
            // 
            this.chkFilterNames.AutoSize = true;
            this.chkFilterNames.Location = new System.Drawing.Point(10, 22);
            this.chkFilterNames.Name = "chkFilterNames";
            this.chkFilterNames.TabIndex = 0;
            this.chkFilterNames.Text = LocalizedStrings.SurveyFigureReport_FigureName;
            // 
            // txtFigureNames
            // 
            this.txtFigureNames.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtFigureNames.Location = new System.Drawing.Point(140, 20);
            this.txtFigureNames.Name = "txtFigureNames";
            this.txtFigureNames.Size = new System.Drawing.Size(266, 20);
            this.txtFigureNames.TabIndex = 1;
            // 
            // chkFilterStyle
            // 
            this.chkFilterStyle.AutoSize = true;
            this.chkFilterStyle.Location = new System.Drawing.Point(10, 48);
            this.chkFilterStyle.Name = "chkFilterStyle";
            this.chkFilterStyle.TabIndex = 2;
            this.chkFilterStyle.Text = LocalizedStrings.SurveyFigureReport_Style;
            // 
            // txtFigureStyles
            // 
            this.txtFigureStyles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtFigureStyles.Location = new System.Drawing.Point(140, 46);
            this.txtFigureStyles.Name = "txtFigureStyles";
            this.txtFigureStyles.Size = new System.Drawing.Size(266, 20);
            this.txtFigureStyles.TabIndex = 3;
            // 
            // chkFilterSite
            // 
            this.chkFilterSite.AutoSize = true;
            this.chkFilterSite.Location = new System.Drawing.Point(10, 74);
            this.chkFilterSite.Name = "chkFilterSite";
            this.chkFilterSite.TabIndex = 4;
            this.chkFilterSite.Text = LocalizedStrings.SurveyFigureReport_Site;
            // 
            // txtFigureSites
            // 
            this.txtFigureSites.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtFigureSites.Location = new System.Drawing.Point(140, 72);
            this.txtFigureSites.Name = "txtFigureSites";
            this.txtFigureSites.Size = new System.Drawing.Size(266, 20);
            this.txtFigureSites.TabIndex = 5;
            // 
            // chkFilterBreakline
            // 
            this.chkFilterBreakline.AutoSize = true;
            this.chkFilterBreakline.Location = new System.Drawing.Point(10, 100);
            this.chkFilterBreakline.Name = "chkFilterBreakline";
            this.chkFilterBreakline.TabIndex = 6;
            this.chkFilterBreakline.Text = LocalizedStrings.SurveyFigureReport_Breakline;
            // 
            // cmbBreakline
            // 
            this.cmbBreakline.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBreakline.Items.AddRange(new object[] { LocalizedStrings.ReportFormat_Include, LocalizedStrings.ReportFormat_Exclude });
            this.cmbBreakline.Location = new System.Drawing.Point(140, 98);
            this.cmbBreakline.Name = "cmbBreakline";
            this.cmbBreakline.Size = new System.Drawing.Size(120, 21);
            this.cmbBreakline.TabIndex = 7;
            // 
            // chkFilterLotLine
            // 
            this.chkFilterLotLine.AutoSize = true;
            this.chkFilterLotLine.Location = new System.Drawing.Point(10, 126);
            this.chkFilterLotLine.Name = "chkFilterLotLine";
            this.chkFilterLotLine.TabIndex = 8;
            this.chkFilterLotLine.Text = LocalizedStrings.SurveyFigureReport_LotLine;
            // 
            // cmbLotLine
            // 
            this.cmbLotLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLotLine.Items.AddRange(new object[] { LocalizedStrings.ReportFormat_Include, LocalizedStrings.ReportFormat_Exclude });
            this.cmbLotLine.Location = new System.Drawing.Point(140, 124);
            this.cmbLotLine.Name = "cmbLotLine";
            this.cmbLotLine.Size = new System.Drawing.Size(120, 21);
            this.cmbLotLine.TabIndex = 9;
            // 
            // chkFilterClosed
            // 
            this.chkFilterClosed.AutoSize = true;
            this.chkFilterClosed.Location = new System.Drawing.Point(10, 152);
            this.chkFilterClosed.Name = "chkFilterClosed";
            this.chkFilterClosed.TabIndex = 10;
            this.chkFilterClosed.Text = LocalizedStrings.SurveyFigureReport_Closed;
            // 
            // cmbClosed
            // 
            this.cmbClosed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClosed.Items.AddRange(new object[] { LocalizedStrings.ReportFormat_Include, LocalizedStrings.ReportFormat_Exclude });
            this.cmbClosed.Location = new System.Drawing.Point(140, 150);
            this.cmbClosed.Name = "cmbClosed";
            this.cmbClosed.Size = new System.Drawing.Size(120, 21);
            this.cmbClosed.TabIndex = 11;
            // 
            // chkFilterNodes
            // 
            this.chkFilterNodes.AutoSize = true;
            this.chkFilterNodes.Location = new System.Drawing.Point(10, 178);
            this.chkFilterNodes.Name = "chkFilterNodes";
            this.chkFilterNodes.TabIndex = 12;
            this.chkFilterNodes.Text = LocalizedStrings.SurveyFigureReport_Nodes;
            // 
            // txtNodes
            // 
            this.txtNodes.Location = new System.Drawing.Point(140, 176);
            this.txtNodes.Name = "txtNodes";
            this.txtNodes.Size = new System.Drawing.Size(60, 20);
            this.txtNodes.TabIndex = 13;
            // 
            // m_rs
            // 
            this.m_rs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_rs.Location = new System.Drawing.Point(12, 280);
            this.m_rs.Name = "m_rs";
            this.m_rs.Parent = this;
            this.m_rs.Size = new System.Drawing.Size(416, 314);
            this.m_rs.TabIndex = 3;
            // 
            // btnCreateReport
            // 
            this.btnCreateReport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCreateReport.Location = new System.Drawing.Point(264, 604);
            this.btnCreateReport.Name = "btnCreateReport";
            this.btnCreateReport.Size = new System.Drawing.Size(80, 23);
            this.btnCreateReport.TabIndex = 4;
            this.btnCreateReport.Text = "Create";
            this.btnCreateReport.UseVisualStyleBackColor = true;
            this.btnCreateReport.Click += new System.EventHandler(this.btnCreateReport_Click);
            // 
            // btnDone
            // 
            this.btnDone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnDone.Location = new System.Drawing.Point(348, 604);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(80, 23);
            this.btnDone.TabIndex = 5;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // SurveyFigureReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDone;
            this.ClientSize = new System.Drawing.Size(440, 639);
            this.Controls.Add(this.lblSurveyProject);
            this.Controls.Add(this.cmbSurveyDatabase);
            this.Controls.Add(this.txtSurveyDatabase);
            this.Controls.Add(this.gbFilters);
            this.Controls.Add(this.m_rs);
            this.Controls.Add(this.btnCreateReport);
            this.Controls.Add(this.btnDone);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 560);
            this.Name = "SurveyFigureReport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = LocalizedStrings.Str_SurveyFiguresReport;
            this.Load += new System.EventHandler(this.SurveyFigureReport_Load);
            this.gbFilters.ResumeLayout(false);
            this.gbFilters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
