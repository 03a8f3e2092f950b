namespace Autodesk.Civil.Custom
{
	public partial class PointSearch
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointSearch));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.txtReportDescription = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCreateReport = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.m_rs = new Autodesk.Civil.Custom.Controls.ReportSettings();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.txtVertTolerance = new System.Windows.Forms.TextBox();
			this.cmbSurveyDatabase = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSurveyDatabase = new System.Windows.Forms.TextBox();
			this.radioDrawingPoints = new System.Windows.Forms.RadioButton();
			this.radioSurveyDatabasePoints = new System.Windows.Forms.RadioButton();
			this.btnDuplicatePointsSearch = new System.Windows.Forms.Button();
			this.txtTolerance = new System.Windows.Forms.TextBox();
			this.chkVertTolerance = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.m_txtUDP_Value = new System.Windows.Forms.TextBox();
			this.m_lblUDP_Value = new System.Windows.Forms.Label();
			this.m_lblUDP_Name = new System.Windows.Forms.Label();
			this.m_cbUDP_Name = new System.Windows.Forms.ComboBox();
			this.m_btnApplyPtFilters = new System.Windows.Forms.Button();
			this.txtPointName = new System.Windows.Forms.TextBox();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtEndElevation = new System.Windows.Forms.TextBox();
			this.txtStartElevation = new System.Windows.Forms.TextBox();
			this.chkPointName = new System.Windows.Forms.CheckBox();
			this.m_cbUDP_Class = new System.Windows.Forms.ComboBox();
			this.m_chkUDP_Classes = new System.Windows.Forms.CheckBox();
			this.chkDescription = new System.Windows.Forms.CheckBox();
			this.chkArea = new System.Windows.Forms.CheckBox();
			this.chkelevationRange = new System.Windows.Forms.CheckBox();
			this.btnSelectAreaObject = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.m_lblTotal = new System.Windows.Forms.Label();
			this.btnZoomToPoints = new System.Windows.Forms.Button();
			this.btnClearList = new System.Windows.Forms.Button();
			this.m_dgv = new System.Windows.Forms.DataGridView();
			this.ctrlWindowState1 = new Autodesk.Civil.Custom.Utilities.CtrlWindowState();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dgv)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.groupBox6, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.m_rs, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// groupBox6
			// 
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox6, 2);
			this.groupBox6.Controls.Add(this.txtReportDescription);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			// 
			// txtReportDescription
			// 
			resources.ApplyResources(this.txtReportDescription, "txtReportDescription");
			this.txtReportDescription.Name = "txtReportDescription";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.btnCreateReport);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Name = "panel1";
			// 
			// btnCreateReport
			// 
			resources.ApplyResources(this.btnCreateReport, "btnCreateReport");
			this.btnCreateReport.Name = "btnCreateReport";
			this.btnCreateReport.UseVisualStyleBackColor = true;
			this.btnCreateReport.Click += new System.EventHandler(this.btnCreateReport_Click);
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// m_rs
			// 
			resources.ApplyResources(this.m_rs, "m_rs");
			this.tableLayoutPanel1.SetColumnSpan(this.m_rs, 2);
			this.m_rs.Header = ((System.Collections.Generic.List<string>)(resources.GetObject("m_rs.Header")));
			this.m_rs.Name = "m_rs";
			this.m_rs.Parent = this;
			this.m_rs.Rows = ((System.Collections.Generic.List<string>)(resources.GetObject("m_rs.Rows")));
			this.m_rs.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// tabControl1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.tabControl1, 2);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ChangeTabColor);
			this.tabControl1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tabControl1_KeyPress);
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.Controls.Add(this.txtVertTolerance);
			this.tabPage1.Controls.Add(this.cmbSurveyDatabase);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.txtSurveyDatabase);
			this.tabPage1.Controls.Add(this.radioDrawingPoints);
			this.tabPage1.Controls.Add(this.radioSurveyDatabasePoints);
			this.tabPage1.Controls.Add(this.btnDuplicatePointsSearch);
			this.tabPage1.Controls.Add(this.txtTolerance);
			this.tabPage1.Controls.Add(this.chkVertTolerance);
			this.tabPage1.Controls.Add(this.label1);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			// 
			// txtVertTolerance
			// 
			this.txtVertTolerance.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			resources.ApplyResources(this.txtVertTolerance, "txtVertTolerance");
			this.txtVertTolerance.Name = "txtVertTolerance";
			this.txtVertTolerance.TextChanged += new System.EventHandler(this.txtVertTolerance_TextChanged);
			this.txtVertTolerance.Leave += new System.EventHandler(this.txtVertTolerance_Leave);
			// 
			// cmbSurveyDatabase
			// 
			this.cmbSurveyDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSurveyDatabase.FormattingEnabled = true;
			resources.ApplyResources(this.cmbSurveyDatabase, "cmbSurveyDatabase");
			this.cmbSurveyDatabase.Name = "cmbSurveyDatabase";
			this.cmbSurveyDatabase.Sorted = true;
			this.cmbSurveyDatabase.SelectedIndexChanged += new System.EventHandler(this.cmbSurveyDatabase_IndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// txtSurveyDatabase
			// 
			resources.ApplyResources(this.txtSurveyDatabase, "txtSurveyDatabase");
			this.txtSurveyDatabase.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.txtSurveyDatabase.Name = "txtSurveyDatabase";
			this.txtSurveyDatabase.ReadOnly = true;
			// 
			// radioDrawingPoints
			// 
			resources.ApplyResources(this.radioDrawingPoints, "radioDrawingPoints");
			this.radioDrawingPoints.Name = "radioDrawingPoints";
			this.radioDrawingPoints.TabStop = true;
			this.radioDrawingPoints.UseVisualStyleBackColor = true;
			this.radioDrawingPoints.CheckedChanged += new System.EventHandler(this.radioDrawingPoints_CheckedChanged);
			// 
			// radioSurveyDatabasePoints
			// 
			resources.ApplyResources(this.radioSurveyDatabasePoints, "radioSurveyDatabasePoints");
			this.radioSurveyDatabasePoints.Name = "radioSurveyDatabasePoints";
			this.radioSurveyDatabasePoints.TabStop = true;
			this.radioSurveyDatabasePoints.UseVisualStyleBackColor = true;
			this.radioSurveyDatabasePoints.CheckedChanged += new System.EventHandler(this.radioSurveyDatabasePoints_CheckedChanged);
			// 
			// btnDuplicatePointsSearch
			// 
			resources.ApplyResources(this.btnDuplicatePointsSearch, "btnDuplicatePointsSearch");
			this.btnDuplicatePointsSearch.Name = "btnDuplicatePointsSearch";
			this.btnDuplicatePointsSearch.UseVisualStyleBackColor = true;
			this.btnDuplicatePointsSearch.Click += new System.EventHandler(this.btnDuplicatePointsSearch_Click);
			// 
			// txtTolerance
			// 
			resources.ApplyResources(this.txtTolerance, "txtTolerance");
			this.txtTolerance.Name = "txtTolerance";
			this.txtTolerance.TextChanged += new System.EventHandler(this.txtTolerance_TextChanged);
			this.txtTolerance.Leave += new System.EventHandler(this.txtTolerance_Leave);
			// 
			// chkVertTolerance
			// 
			resources.ApplyResources(this.chkVertTolerance, "chkVertTolerance");
			this.chkVertTolerance.Name = "chkVertTolerance";
			this.chkVertTolerance.UseVisualStyleBackColor = true;
			this.chkVertTolerance.CheckedChanged += new System.EventHandler(this.chkVertTolerance_CheckedChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.m_txtUDP_Value);
			this.tabPage2.Controls.Add(this.m_lblUDP_Value);
			this.tabPage2.Controls.Add(this.m_lblUDP_Name);
			this.tabPage2.Controls.Add(this.m_cbUDP_Name);
			this.tabPage2.Controls.Add(this.m_btnApplyPtFilters);
			this.tabPage2.Controls.Add(this.txtPointName);
			this.tabPage2.Controls.Add(this.txtDescription);
			this.tabPage2.Controls.Add(this.txtEndElevation);
			this.tabPage2.Controls.Add(this.txtStartElevation);
			this.tabPage2.Controls.Add(this.chkPointName);
			this.tabPage2.Controls.Add(this.m_cbUDP_Class);
			this.tabPage2.Controls.Add(this.m_chkUDP_Classes);
			this.tabPage2.Controls.Add(this.chkDescription);
			this.tabPage2.Controls.Add(this.chkArea);
			this.tabPage2.Controls.Add(this.chkelevationRange);
			this.tabPage2.Controls.Add(this.btnSelectAreaObject);
			this.tabPage2.Controls.Add(this.label3);
			this.tabPage2.Controls.Add(this.label4);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			// 
			// m_txtUDP_Value
			// 
			resources.ApplyResources(this.m_txtUDP_Value, "m_txtUDP_Value");
			this.m_txtUDP_Value.Name = "m_txtUDP_Value";
			// 
			// m_lblUDP_Value
			// 
			resources.ApplyResources(this.m_lblUDP_Value, "m_lblUDP_Value");
			this.m_lblUDP_Value.Name = "m_lblUDP_Value";
			// 
			// m_lblUDP_Name
			// 
			resources.ApplyResources(this.m_lblUDP_Name, "m_lblUDP_Name");
			this.m_lblUDP_Name.Name = "m_lblUDP_Name";
			// 
			// m_cbUDP_Name
			// 
			this.m_cbUDP_Name.AllowDrop = true;
			this.m_cbUDP_Name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbUDP_Name.FormattingEnabled = true;
			resources.ApplyResources(this.m_cbUDP_Name, "m_cbUDP_Name");
			this.m_cbUDP_Name.Name = "m_cbUDP_Name";
			this.m_cbUDP_Name.Sorted = true;
			// 
			// m_btnApplyPtFilters
			// 
			resources.ApplyResources(this.m_btnApplyPtFilters, "m_btnApplyPtFilters");
			this.m_btnApplyPtFilters.Name = "m_btnApplyPtFilters";
			this.m_btnApplyPtFilters.UseVisualStyleBackColor = true;
			this.m_btnApplyPtFilters.Click += new System.EventHandler(this.m_btnApplyPtFilters_Click);
			// 
			// txtPointName
			// 
			resources.ApplyResources(this.txtPointName, "txtPointName");
			this.txtPointName.Name = "txtPointName";
			this.txtPointName.TextChanged += new System.EventHandler(this.txtPointName_TextChanged);
			this.txtPointName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPointName_KeyPress);
			this.txtPointName.Leave += new System.EventHandler(this.txtPointName_Leave);
			// 
			// txtDescription
			// 
			resources.ApplyResources(this.txtDescription, "txtDescription");
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDescription_KeyPress);
			this.txtDescription.Leave += new System.EventHandler(this.txtDescription_Leave);
			// 
			// txtEndElevation
			// 
			resources.ApplyResources(this.txtEndElevation, "txtEndElevation");
			this.txtEndElevation.Name = "txtEndElevation";
			this.txtEndElevation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEndElevation_KeyPress);
			// 
			// txtStartElevation
			// 
			resources.ApplyResources(this.txtStartElevation, "txtStartElevation");
			this.txtStartElevation.Name = "txtStartElevation";
			this.txtStartElevation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStartElevation_KeyPress);
			// 
			// chkPointName
			// 
			resources.ApplyResources(this.chkPointName, "chkPointName");
			this.chkPointName.Name = "chkPointName";
			this.chkPointName.UseVisualStyleBackColor = true;
			this.chkPointName.CheckedChanged += new System.EventHandler(this.chkPointName_CheckedChanged);
			// 
			// m_cbUDP_Class
			// 
			this.m_cbUDP_Class.AllowDrop = true;
			resources.ApplyResources(this.m_cbUDP_Class, "m_cbUDP_Class");
			this.m_cbUDP_Class.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbUDP_Class.FormattingEnabled = true;
			this.m_cbUDP_Class.Name = "m_cbUDP_Class";
			this.m_cbUDP_Class.Sorted = true;
			this.m_cbUDP_Class.SelectedIndexChanged += new System.EventHandler(this.m_cbUDP_Class_SelectedIndexChanged);
			// 
			// m_chkUDP_Classes
			// 
			resources.ApplyResources(this.m_chkUDP_Classes, "m_chkUDP_Classes");
			this.m_chkUDP_Classes.Name = "m_chkUDP_Classes";
			this.m_chkUDP_Classes.UseVisualStyleBackColor = true;
			this.m_chkUDP_Classes.CheckedChanged += new System.EventHandler(this.m_chkUDP_Classes_CheckedChanged);
			// 
			// chkDescription
			// 
			resources.ApplyResources(this.chkDescription, "chkDescription");
			this.chkDescription.Name = "chkDescription";
			this.chkDescription.UseVisualStyleBackColor = true;
			this.chkDescription.CheckedChanged += new System.EventHandler(this.chkDescription_CheckedChanged);
			// 
			// chkArea
			// 
			resources.ApplyResources(this.chkArea, "chkArea");
			this.chkArea.Name = "chkArea";
			this.chkArea.UseVisualStyleBackColor = true;
			this.chkArea.CheckedChanged += new System.EventHandler(this.chkArea_CheckedChanged);
			// 
			// chkelevationRange
			// 
			resources.ApplyResources(this.chkelevationRange, "chkelevationRange");
			this.chkelevationRange.Name = "chkelevationRange";
			this.chkelevationRange.UseVisualStyleBackColor = true;
			this.chkelevationRange.CheckedChanged += new System.EventHandler(this.chkelevationRange_CheckedChanged);
			// 
			// btnSelectAreaObject
			// 
			resources.ApplyResources(this.btnSelectAreaObject, "btnSelectAreaObject");
			this.btnSelectAreaObject.Name = "btnSelectAreaObject";
			this.btnSelectAreaObject.UseVisualStyleBackColor = true;
			this.btnSelectAreaObject.Click += new System.EventHandler(this.btnSelectAreaObject_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox2, 2);
			this.groupBox2.Controls.Add(this.panel3);
			this.groupBox2.Controls.Add(this.m_dgv);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Controls.Add(this.m_lblTotal);
			this.panel3.Controls.Add(this.btnZoomToPoints);
			this.panel3.Controls.Add(this.btnClearList);
			this.panel3.Name = "panel3";
			// 
			// m_lblTotal
			// 
			resources.ApplyResources(this.m_lblTotal, "m_lblTotal");
			this.m_lblTotal.Name = "m_lblTotal";
			// 
			// btnZoomToPoints
			// 
			resources.ApplyResources(this.btnZoomToPoints, "btnZoomToPoints");
			this.btnZoomToPoints.Name = "btnZoomToPoints";
			this.btnZoomToPoints.UseVisualStyleBackColor = true;
			this.btnZoomToPoints.Click += new System.EventHandler(this.btnZoomToPoints_Click);
			// 
			// btnClearList
			// 
			resources.ApplyResources(this.btnClearList, "btnClearList");
			this.btnClearList.Name = "btnClearList";
			this.btnClearList.UseVisualStyleBackColor = true;
			this.btnClearList.Click += new System.EventHandler(this.btnClearList_Click);
			// 
			// m_dgv
			// 
			this.m_dgv.AllowUserToAddRows = false;
			this.m_dgv.AllowUserToDeleteRows = false;
			resources.ApplyResources(this.m_dgv, "m_dgv");
			this.m_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dgv.Name = "m_dgv";
			this.m_dgv.ReadOnly = true;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.m_dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.m_dgv.RowHeadersVisible = false;
			this.m_dgv.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.m_dgv_SortCompare);
			this.ctrlWindowState1.Parent = this;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimizeBox = false;
			this.Name = "PointSearch";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.PointSearch_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dgv)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region Private Fields (UI)
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGridView m_dgv;
		private Utilities.CtrlWindowState ctrlWindowState1;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button btnZoomToPoints;
		private System.Windows.Forms.Button btnClearList;
		private Controls.ReportSettings m_rs;
		private System.Windows.Forms.Button btnCreateReport;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ComboBox cmbSurveyDatabase;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.TextBox txtSurveyDatabase;
		private System.Windows.Forms.RadioButton radioDrawingPoints;
		private System.Windows.Forms.RadioButton radioSurveyDatabasePoints;
		private System.Windows.Forms.Button btnDuplicatePointsSearch;
		private System.Windows.Forms.TextBox txtTolerance;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtPointName;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TextBox txtEndElevation;
		private System.Windows.Forms.TextBox txtStartElevation;
		private System.Windows.Forms.CheckBox chkPointName;
		private System.Windows.Forms.ComboBox m_cbUDP_Class;
		private System.Windows.Forms.CheckBox m_chkUDP_Classes;
		private System.Windows.Forms.CheckBox chkDescription;
		private System.Windows.Forms.CheckBox chkArea;
		private System.Windows.Forms.CheckBox chkelevationRange;
		private System.Windows.Forms.Button btnSelectAreaObject;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label txtReportDescription;
		private System.Windows.Forms.TextBox txtVertTolerance;
		private System.Windows.Forms.CheckBox chkVertTolerance;
		private System.Windows.Forms.Label m_lblTotal;
		private System.Windows.Forms.Label m_lblUDP_Name;
		private System.Windows.Forms.ComboBox m_cbUDP_Name;
		private System.Windows.Forms.Label m_lblUDP_Value;
		private System.Windows.Forms.TextBox m_txtUDP_Value;
		private System.Windows.Forms.Button m_btnApplyPtFilters;

		#endregion
	}
}
