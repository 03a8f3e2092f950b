namespace Autodesk.Civil.Custom.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using Autodesk.Civil.Custom;
    using Autodesk.Civil.Custom.Utilities;
    using Autodesk.AutoCAD.ApplicationServices.Core;
    using Autodesk.AutoCAD.ApplicationServices;
    using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

    public class ReportSettings : UserControl
    {
        private Form parent = null;
        public event ColumnEventHandler ColumnEvent;
        public event RowEventHandler RowEvent;
        [DefaultValue(null)]
        public List<string> Header
        {
            get { return m_header; }
            set { m_header = value; }
        }

        [DefaultValue(null)]
        public List<string> Rows
        {
            get { return m_rows; }
            set { m_rows = value; }
        }

        [DefaultValue(null)]
        public Form Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                parent.Load += new EventHandler(this.OnLoad);
                parent.FormClosing += new FormClosingEventHandler(this.OnClosing);
            }
        }

        protected virtual void OnColumnChanged(ColumnEventArgs e)
        {
            try
            {
                ColumnEvent.Invoke(this, e);
            }
            catch { }
        }

        protected virtual void OnRowChanged(RowEventArgs e)
        {
            try
            {
                RowEvent.Invoke(this, e);
            }
            catch { }
        }

        private CtrlSaveFile m_ctlSavePath;
        private string m_sTempOutputFile;
        private List<string> m_header;
        private List<string> m_rows;

        public ReportSettings()
        {
            m_header = new List<string>();
            m_rows = new List<string>();
            InitializeComponent();
            bool bHtml = true;
            bool bPdf = true;
            bool bText = true;
            bool bExcel = true;
            bool bAll = true;
            this.m_ctlSavePath = new CtrlSaveFile(this.btnOpen, this.txtReportLocation, CtrlSaveFile.SaveFileTypeEnum.Html,
                bHtml, bPdf, bText, bExcel, bAll);

            this.btnMoveTop.Image = new Icon(LocalizedStrings.generic_up_top_arrow, 16, 16).ToBitmap();
            this.btnMoveUp.Image = new Icon(LocalizedStrings.generic_up_arrow, 16, 16).ToBitmap();
            this.btnMoveDown.Image = new Icon(LocalizedStrings.generic_down_arrow, 16, 16).ToBitmap();
            this.btnMoveBottom.Image = new Icon(LocalizedStrings.generic_down_bottom_arrow, 16, 16).ToBitmap();
        }

        public DataGridView Dgv
        {
            get { return this.m_dgv; }
        }

        public void AddPropertyRow(string sPropertyName, string sColumnName, bool bChecked, bool bFormatCol = true)
        {
            DataGridViewTextBoxCell oTextboxCell = new DataGridViewTextBoxCell();
            DataGridViewCheckBoxCell oCheckbox = new DataGridViewCheckBoxCell();
            DataGridViewTextBoxCell oHeaderCell = new DataGridViewTextBoxCell();
            if (bFormatCol)
            {
                oTextboxCell.Value = sPropertyName.Replace("_", " ");
            }
            else
            {
                oTextboxCell.Value = sPropertyName;
            }
            oTextboxCell.Style.BackColor = Color.LightGray;
            oHeaderCell.Value = sColumnName;
            oCheckbox.Value = bChecked;
            int index = m_dgv.Rows.Add();
            m_dgv[0, index] = oCheckbox;
            m_dgv[1, index] = oTextboxCell;
            m_dgv[2, index] = oHeaderCell;
        }
        public DataGridViewRow AddPropertyRow_Dgvr(string sPropertyName, string sColumnName, bool bChecked, bool bVisible = false, bool bFormatCol = true)
        {
            DataGridViewTextBoxCell oTextboxCell = new DataGridViewTextBoxCell();
            DataGridViewCheckBoxCell oCheckbox = new DataGridViewCheckBoxCell();
            DataGridViewTextBoxCell oHeaderCell = new DataGridViewTextBoxCell();
            if (bFormatCol)
            {
                oTextboxCell.Value = sPropertyName.Replace("_", " ");
            }
            else
            {
                oTextboxCell.Value = sPropertyName;
            }
            oTextboxCell.Style.BackColor = Color.LightGray;
            oHeaderCell.Value = sColumnName;
            oCheckbox.Value = bChecked;
            DataGridViewRow oDgvr = new DataGridViewRow();
            oDgvr.Cells.Add(oCheckbox);
            oDgvr.Cells.Add(oTextboxCell);
            oDgvr.Cells.Add(oHeaderCell);
            m_dgv.Rows.Add(oDgvr);
            return oDgvr;
        }

        public static List<DataGridViewRow> AddPropertyRows(ref ReportSettings rs, ref DataGridView dgv, List<string> sColumnNames, bool bChecked = false, bool bVisible = false, bool bFormatCol = true)
        {
            List<DataGridViewRow> oDgvrColl = new List<DataGridViewRow>();
            foreach (string sColumnName in sColumnNames)
            {
                string sPrName = sColumnName.Replace(" ", "_");
                oDgvrColl.Add(rs.AddPropertyRow_Dgvr(sPrName, sColumnName, bChecked, bVisible, bFormatCol));
                dgv.Columns.Add(sPrName, sColumnName);
                dgv.Columns[sPrName].Tag = "String";
                dgv.Columns[sPrName].Visible = bVisible;
            }
            return oDgvrColl;
        }

        public static List<DataGridViewRow> AddPropertyRows(ref ReportSettings rs, List<string> sColumnNames, bool bChecked = false, bool bVisible = false, bool bFormatCol = true)
        {
            List<DataGridViewRow> oDgvrColl = new List<DataGridViewRow>();
            foreach (string sColumnName in sColumnNames)
            {
                string sPrName = sColumnName.Replace(" ", "_");
                oDgvrColl.Add(rs.AddPropertyRow_Dgvr(sPrName, sColumnName, bChecked, bVisible, bFormatCol));
            }
            return oDgvrColl;
        }

        public static void RemovePropertyRows(ref ReportSettings rs, ref DataGridView dgv, ref List<DataGridViewRow> dgvrColl, ref List<string> sColumnNames)
        {
            if (dgvrColl.Count == 0 || sColumnNames.Count == 0) return;
            List<int> oidxColl = new List<int>();
            foreach (DataGridViewRow dgvr in dgvrColl)
            {
                oidxColl.Add(dgvr.Index);
            }

            oidxColl.Sort((a, b) => b.CompareTo(a));
            for (int i = 0; i < oidxColl.Count; i++)
            {
                rs.Dgv.Rows.RemoveAt(oidxColl[i]);
            }
            foreach (string sColumnName in sColumnNames)
            {
                dgv.Columns.Remove(sColumnName.Replace(" ", "_"));
            }
            dgvrColl.Clear();
            sColumnNames.Clear();
        }


        public static void RemovePropertyRows(ref ReportSettings rs, ref List<DataGridViewRow> dgvrColl, ref List<string> sColumnNames)
        {
            if (dgvrColl.Count == 0 || sColumnNames.Count == 0) return;
            List<int> oidxColl = new List<int>();
            foreach (DataGridViewRow dgvr in dgvrColl)
            {
                oidxColl.Add(dgvr.Index);
            }

            oidxColl.Sort((a, b) => b.CompareTo(a));
            for (int i = 0; i < oidxColl.Count; i++)
            {
                rs.Dgv.Rows.RemoveAt(oidxColl[i]);
            }
            dgvrColl.Clear();
            sColumnNames.Clear();
        }

        public Dictionary<string, string> GetReportSettings()
        {
            Dictionary<string, string> oSelectedValues = new Dictionary<string, string>();
            for (int i = 0; i < m_dgv.Rows.Count; i++)
            {
                DataGridViewRow dgvr = m_dgv.Rows[i];
                if ((bool)dgvr.Cells[0].Value)
                {
                    oSelectedValues.Add(dgvr.Cells[1].Value.ToString(), dgvr.Cells[2].Value.ToString());
                }
            }
            return oSelectedValues;
        }
        public string GetRandomTempPath()
        {
            string basePath = Path.GetTempPath();
            string file = Path.GetRandomFileName();
            return basePath + file + ".html";
        }

        public string TempHTMLFile
        {
            get
            {
                if (this.m_sTempOutputFile == null)
                {
                    this.m_sTempOutputFile = this.GetRandomTempPath();
                }
                return this.m_sTempOutputFile;
            }
        }

        public string OutputFile()
        {
            return this.txtReportLocation.Text;
        }

        public void GenerateReport()
        {
            ReportConverter oReportExport = new ReportConverter();
            oReportExport.Header = this.m_header;
            oReportExport.Rows = this.m_rows;
            oReportExport.CreateReportFileFromHTML(this.TempHTMLFile, this.OutputFile(), this.m_ctlSavePath.ReportFileType);
        }

        private void btnMoveTop_Click(object sender, EventArgs e)
        {
            List<DataGridViewRow> dgvrColl = new List<DataGridViewRow>();
            DataGridViewRow[] oDgvrColl = new DataGridViewRow[m_dgv.SelectedRows.Count];
            m_dgv.SelectedRows.CopyTo(oDgvrColl, 0);
            dgvrColl = oDgvrColl.ToList();
            foreach (DataGridViewRow dgvrS in dgvrColl)
            {
                if (dgvrS != null)
                {
                    try
                    {
                        string sColumnNameS = dgvrS.Cells[1].Value.ToString();
                        int iOldIndex = m_dgv.CurrentRow.Index;
                        int iColIdx = 1;
                        this.m_dgv.Rows.Remove(dgvrS);
                        this.m_dgv.Rows.Insert(0, dgvrS);

                        m_dgv.CurrentCell = m_dgv[iColIdx, 0];
                        OnRowChanged(new RowEventArgs(sColumnNameS.Replace(" ", "_"), iOldIndex, 0));
                    }
                    catch { }
                }
            }

            m_dgv.ClearSelection();
            foreach (DataGridViewRow dgvr in dgvrColl)
            {
                dgvr.Selected = true;
            }

        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            List<DataGridViewRow> dgvrColl = new List<DataGridViewRow>();
            DataGridViewRow[] oDgvrColl = new DataGridViewRow[m_dgv.SelectedRows.Count];
            m_dgv.SelectedRows.CopyTo(oDgvrColl, 0);
            dgvrColl = oDgvrColl.ToList();
            
            dgvrColl.Reverse();
            foreach (DataGridViewRow dgvrS in dgvrColl)
            {
                if (dgvrS != null && dgvrS.Index != 0)
                {
                    try
                    {
                        string sColumnNameS = dgvrS.Cells[1].Value.ToString();
                        int iSIdx = dgvrS.Index - 1;
                        int iColIdx = 1;
                        this.m_dgv.Rows.RemoveAt(dgvrS.Index);
                        this.m_dgv.Rows.Insert(iSIdx, dgvrS);

                        m_dgv.CurrentCell = m_dgv[iColIdx, iSIdx];

                        OnRowChanged(new RowEventArgs(sColumnNameS.Replace(" ", "_"), iSIdx+1, iSIdx));

                    }
                    catch { }
                }
            }
            m_dgv.ClearSelection();
            foreach (DataGridViewRow dgvr in dgvrColl)
            {
                dgvr.Selected = true;
            }

        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            List<DataGridViewRow> dgvrColl = new List<DataGridViewRow>();
            DataGridViewRow[] oDgvrColl = new DataGridViewRow[m_dgv.SelectedRows.Count];
            m_dgv.SelectedRows.CopyTo(oDgvrColl, 0);
            dgvrColl = oDgvrColl.ToList();

            dgvrColl.Reverse();

            foreach (DataGridViewRow dgvrS in dgvrColl)
            {
                if (dgvrS != null && dgvrS.Index != this.m_dgv.Rows.Count - 1)
                {
                    try
                    {
                        string sColumnNameS = dgvrS.Cells[1].Value.ToString();
                        int iSIdx = dgvrS.Index + 1;
                        int iColIdx = 1;
                        this.m_dgv.Rows.RemoveAt(dgvrS.Index);
                        this.m_dgv.Rows.Insert(iSIdx, dgvrS);

                        m_dgv.CurrentCell = m_dgv[iColIdx, iSIdx];

                        OnRowChanged(new RowEventArgs(sColumnNameS.Replace(" ", "_"), iSIdx-1, iSIdx));
                    }
                    catch { }
                }
            }
            m_dgv.ClearSelection();
            foreach (DataGridViewRow dgvr in dgvrColl)
            {
                dgvr.Selected = true;
            }

        }

        private void btnMoveBottom_Click(object sender, EventArgs e)
        {
            List<DataGridViewRow> dgvrColl = new List<DataGridViewRow>();
            DataGridViewRow[] oDgvrColl = new DataGridViewRow[m_dgv.SelectedRows.Count];
            m_dgv.SelectedRows.CopyTo(oDgvrColl, 0);
            dgvrColl = oDgvrColl.ToList();

            dgvrColl.Reverse();
            int btmIdx = this.m_dgv.Rows.Count - 1;
            foreach (DataGridViewRow dgvrS in dgvrColl)
            {
                if (dgvrS != null && dgvrS.Index != btmIdx)
                {
                    try
                    {
                        string sColumnNameS = dgvrS.Cells[1].Value.ToString();
                        int iSIdx = this.m_dgv.CurrentRow.Index;
                        int iColIdx = 1;
                        this.m_dgv.Rows.Remove(dgvrS);
                        this.m_dgv.Rows.Insert(btmIdx, dgvrS);

                        m_dgv.CurrentCell = m_dgv[iColIdx, btmIdx];

                        OnRowChanged(new RowEventArgs(sColumnNameS.Replace(" ", "_"), iSIdx, btmIdx));

                    }
                    catch { }
                }
            }
            m_dgv.ClearSelection();
            foreach (DataGridViewRow dgvr in dgvrColl)
            {
                dgvr.Selected = true;
            }
        }

        private void DGV_Properties_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow dgvr = m_dgv.CurrentRow;
                bool chdVal = (bool)dgvr.Cells[0].Value;
                string colName = dgvr.Cells[1].Value.ToString();
                string columnHeader = dgvr.Cells[2].Value.ToString();
                OnColumnChanged(new ColumnEventArgs(colName.Replace(" ", "_"), columnHeader, chdVal));
            }
            catch
            {

            }
        }

        private void DGV_Properties_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_dgv.IsCurrentCellDirty)
            {
                m_dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }

        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            using (IConfigurationSection oCfgSettings = Application.UserConfigurationManager.OpenCurrentProfile())
            {
                using (IConfigurationSection oDlgcs = oCfgSettings.CreateSubsection(@"Dialogs\" + this.parent.Name))
                {
                    short cnt = 65;
                    foreach (DataGridViewRow r in m_dgv.Rows)
                    {
                        string key = @"Column_" + Convert.ToChar(cnt), val;
                        val = r.Cells[0].Value.ToString() + ";" + r.Cells[1].Value + ";" + r.Cells[2].Value;
                        oDlgcs.WriteProperty(key, val);
                        cnt++;
                    }

                }
            }
        }
        private void OnLoad(object sender, EventArgs e)
        {
            using (IConfigurationSection oCfgSettings = Application.UserConfigurationManager.OpenCurrentProfile())
            {
                if (oCfgSettings.ContainsSubsection(@"Dialogs\" + this.parent.Name))
                {
                    using (IConfigurationSection oDlgcs = oCfgSettings.OpenSubsection(@"Dialogs\" + this.parent.Name))
                    {
                        for (int i = 65; i < 91; i++)
                        {
                            string key = @"Column_" + Convert.ToChar(i), val;
                            val = oDlgcs.ReadProperty(key, "").ToString();
                            if (val.Length <= 0)
                                break;
                            var sAsArr = val.Split(';');
                            int rowIdx = 0;
                            int lastRw = m_dgv.Rows.Count - 1;
                            foreach (DataGridViewRow r in m_dgv.Rows)
                            {
                                m_dgv.CurrentCell = r.Cells[0];
                                if (r.Cells[1].Value.ToString() == sAsArr[1].ToString())
                                {
                                    r.Cells[0].Value = Convert.ToBoolean(sAsArr[0]);
                                    r.Cells[2].Value = sAsArr[2];

                                    string colName = r.Cells[1].Value.ToString();

                                    m_dgv.Rows.Remove(r);
                                    m_dgv.Rows.Insert(lastRw, r);
                                    OnRowChanged(new RowEventArgs(colName.Replace(" ", "_"), rowIdx, lastRw));
                                    break;
                                }
                                rowIdx++;
                            }
                        }
                    }
                }
            }
        }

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSettings));
            this.groupBoxReportSettings = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.m_dgv = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnMoveTop = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveBottom = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.txtReportLocation = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxReportSettings.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dgv)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxReportSettings
            // 
            this.groupBoxReportSettings.Controls.Add(this.panel4);
            this.groupBoxReportSettings.Controls.Add(this.panel3);
            this.groupBoxReportSettings.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBoxReportSettings, "groupBoxReportSettings");
            this.groupBoxReportSettings.Name = "groupBoxReportSettings";
            this.groupBoxReportSettings.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_dgv);
            this.panel4.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // m_dgv
            // 
            this.m_dgv.AllowUserToAddRows = false;
            this.m_dgv.AllowUserToDeleteRows = false;
            this.m_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            resources.ApplyResources(this.m_dgv, "m_dgv");
            this.m_dgv.Name = "m_dgv";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_dgv.RowHeadersVisible = false;
            this.m_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_Properties_CellValueChanged);
            this.m_dgv.CurrentCellDirtyStateChanged += new System.EventHandler(this.DGV_Properties_CurrentCellDirtyStateChanged);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewCheckBoxColumn1.HeaderText = LocalizedStrings.dataGridViewCheckBoxColumn1_HeaderText;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = LocalizedStrings.dataGridViewTextBoxColumn1_HeaderText;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = LocalizedStrings.dataGridViewTextBoxColumn2_HeaderText;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnMoveTop);
            this.flowLayoutPanel1.Controls.Add(this.btnMoveUp);
            this.flowLayoutPanel1.Controls.Add(this.btnMoveDown);
            this.flowLayoutPanel1.Controls.Add(this.btnMoveBottom);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // btnMoveTop
            // 
            resources.ApplyResources(this.btnMoveTop, "btnMoveTop");
            this.btnMoveTop.Name = "btnMoveTop";
            this.btnMoveTop.UseVisualStyleBackColor = true;
            this.btnMoveTop.Click += new System.EventHandler(this.btnMoveTop_Click);
            // 
            // btnMoveUp
            // 
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveBottom
            // 
            resources.ApplyResources(this.btnMoveBottom, "btnMoveBottom");
            this.btnMoveBottom.Name = "btnMoveBottom";
            this.btnMoveBottom.UseVisualStyleBackColor = true;
            this.btnMoveBottom.Click += new System.EventHandler(this.btnMoveBottom_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.btnOpen);
            this.panel3.Controls.Add(this.txtReportLocation);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // btnOpen
            // 
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.UseVisualStyleBackColor = true;
            // 
            // txtReportLocation
            // 
            resources.ApplyResources(this.txtReportLocation, "txtReportLocation");
            this.txtReportLocation.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtReportLocation.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtReportLocation.Name = "txtReportLocation";
            this.txtReportLocation.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ReportSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxReportSettings);
            this.Name = "ReportSettings";
            this.groupBoxReportSettings.ResumeLayout(false);
            this.groupBoxReportSettings.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dgv)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxReportSettings;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.DataGridView m_dgv;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Button btnOpen;
        internal System.Windows.Forms.TextBox txtReportLocation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnMoveTop;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveBottom;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    }
}
