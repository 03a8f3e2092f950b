/*
 * Modal dialog that lists the drawing's point groups in a grid with a checkbox per row and returns
 * the checked groups through SelectedPointGroups. Load fills and sorts the grid. Checkbox edits
 * are committed at once, so the click handler sees the new value and can hide the other rows when
 * the all-points group is checked. OK maps checked rows back to group objects by name and closes
 * only if at least one matched. Cancel closes with the list empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using acc = Autodesk.Civil;

namespace Autodesk.Civil.Custom.Utilities
{
    public class PointGroupSelection : System.Windows.Forms.Form
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.DataGridView GridViewPointGroups;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Include;
        private System.Windows.Forms.DataGridViewTextBoxColumn Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        /// <summary>
        /// Filled only by btnOk_Click. Callers read it after the dialog closes.
        /// </summary>
        internal List<Autodesk.AECC.Interop.Land.AeccPointGroup> SelectedPointGroups = new List<Autodesk.AECC.Interop.Land.AeccPointGroup>();

        /// <summary>
        /// The COM document is captured when the form is created. Its point groups are read both
        /// when the grid is loaded and again when OK is clicked.
        /// </summary>
        Autodesk.AECC.Interop.UiLand.IAeccDocument doc = C3DCOM.AeccDoc;
        public PointGroupSelection()
        {
            InitializeComponent();
        }

        private void PointGroupSelection_Load(object sender, EventArgs e)
        {
            foreach (Autodesk.AECC.Interop.Land.AeccPointGroup pointgroup in doc.PointGroups)
            {
                string[] rowCells = null;

                List<string> rowValues = new List<string>();

                // The checkbox cell starts as the string "False". Convert.ToBoolean in btnOk_Click
                // accepts both this string and real booleans from later edits.
                rowValues.Add(false.ToString());
                rowValues.Add(pointgroup.Name);
                rowValues.Add(pointgroup.Description);


                rowCells = new string[rowValues.Count()];
                rowValues.CopyTo(rowCells, 0);
                GridViewPointGroups.Rows.Add(rowCells);
            }

            // Rows are sorted by the Name column. The handlers look rows up by index and name,
            // never by their position in the COM collection.
            GridViewPointGroups.Sort(GridViewPointGroups.Columns[1], System.ComponentModel.ListSortDirection.Ascending);

        }

        private void GridViewPointGroups_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (GridViewPointGroups.IsCurrentCellDirty)
            {
                // Committing right away pushes the new checkbox value into the cell, so
                // CellContentClick reads the state after the click and not the state before it.
                GridViewPointGroups.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }


        private void GridViewPointGroups_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of −1 means the column header was clicked.
            if (e.RowIndex < 0)
            {
                return;
            }
            if (GridViewPointGroups.Rows[e.RowIndex].Cells[1].Value.ToString() == LocalizedStrings.PointSelection_GroupAllPoints)
            {
                // Checking the all-points row unchecks and hides every other row, so it can only
                // be chosen alone. Unchecking it shows those rows again but leaves them unchecked.
                if (GridViewPointGroups.Rows[e.RowIndex].Cells[0].Value.Equals(true))
                {
                    for (int i = 0; i < GridViewPointGroups.Rows.Count; i++)
                    {
                        if (i != e.RowIndex)
                        {
                            GridViewPointGroups.Rows[i].Cells[0].Value = false;
                            GridViewPointGroups.Rows[i].Visible = false;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < GridViewPointGroups.Rows.Count; i++)
                    {
                        if (i != e.RowIndex)
                        {
                            GridViewPointGroups.Rows[i].Visible = true;
                        }
                    }
                }
            }
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < GridViewPointGroups.Rows.Count; i++)
            {
                if (Convert.ToBoolean(GridViewPointGroups.Rows[i].Cells[0].Value))
                {
                    // Each checked row is matched by name. If several groups share a name, every
                    // one of them is added.
                    foreach (Autodesk.AECC.Interop.Land.AeccPointGroup pointgroup in doc.PointGroups)
                    {
                        if (GridViewPointGroups.Rows[i].Cells[1].Value.ToString() == pointgroup.Name)
                        {
                            SelectedPointGroups.Add(pointgroup);
                        }
                    }
                }
            }
            if (SelectedPointGroups.Count == 0)
            {
                MessageBox.Show(LocalizedStrings.PointSelection_Msg_NoGroupsSelected, LocalizedStrings.MsgForm_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order is Include (0), Name (1), Description (2). The handlers access cells by
        /// these indices.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.GridViewPointGroups = new System.Windows.Forms.DataGridView();
            this.Include = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(229, 229);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 22);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(11, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Select Point Group:";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(151, 229);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 22);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // GridViewPointGroups
            // 
            this.GridViewPointGroups.AllowUserToAddRows = false;
            this.GridViewPointGroups.AllowUserToDeleteRows = false;
            this.GridViewPointGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GridViewPointGroups.ColumnHeadersHeight = 21;
            this.GridViewPointGroups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.GridViewPointGroups.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.GridViewPointGroups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Include,
            this.Name,
            this.Description});
            this.GridViewPointGroups.Location = new System.Drawing.Point(12, 27);
            this.GridViewPointGroups.Name = "GridViewPointGroups";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.GridViewPointGroups.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.GridViewPointGroups.RowHeadersVisible = false;
            this.GridViewPointGroups.Size = new System.Drawing.Size(292, 196);
            this.GridViewPointGroups.TabIndex = 13;
            this.GridViewPointGroups.CurrentCellDirtyStateChanged += new System.EventHandler(this.GridViewPointGroups_CurrentCellDirtyStateChanged);
            this.GridViewPointGroups.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridViewPointGroups_CellContentClick);
            // 
            // Include
            // 
            this.Include.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Include.HeaderText = "";
            this.Include.Name = "Include";
            this.Include.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Include.Width = 20;
            // 
            // Name
            // 
            this.Name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Name.HeaderText = "Name";
            this.Name.Name = "Name";
            this.Name.ReadOnly = true;
            this.Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // PointGroupSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 262);
            this.Controls.Add(this.GridViewPointGroups);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(324, 289);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PointGroupSelection";
            this.Load += new System.EventHandler(this.PointGroupSelection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
