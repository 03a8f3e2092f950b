/*
 * A dialog that lists the drawing's TIN surfaces, sorted by name. Each row has a checkbox, an icon
 * for a corridor, shortcut or plain TIN surface, the name and the description. OK turns the
 * checked rows back into surfaces by name and adds them to SelectedTinSurfaces. The dialog closes
 * only when at least one surface was added; otherwise a warning is shown and it stays open. Cancel
 * closes it and adds nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.Custom.Utilities
{
    public partial class TinSurfaceSelection : Form
    {
        /// <summary>
        /// Filled only by btnOk_Click, so it stays empty after Cancel. Callers read it once the
        /// form has closed.
        /// </summary>
        internal List<AeccTinSurface> SelectedTinSurfaces = new List<AeccTinSurface>();

        /// <summary>
        /// Read from C3DCOM when the form is constructed, and used both to fill the grid and to
        /// resolve the choices.
        /// </summary>
        private IAeccDocument doc = C3DCOM.AeccDoc;

        public TinSurfaceSelection()
        {
            this.InitializeComponent();
        }

        private void TinSurfaceSelection_Load(object sender, EventArgs e)
        {
            CorridorCollection corridors = CivilApplication.ActiveDocument.CorridorCollection;
            List<ObjectId> corSurfIds = new List<ObjectId>();

            // Collects the ids of the surfaces the corridors build, only so the icon can mark
            // them. Any exception is swallowed, and the affected surfaces then get the shortcut or
            // TIN icon.
            try
            {
                using (Transaction tr = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId corId in corridors.ToList())
                    {
                        Corridor cor = tr.GetObject(corId, OpenMode.ForRead) as Corridor;
                        foreach (CorridorSurface corSurf in cor.CorridorSurfaces)
                        {
                            corSurfIds.Add(corSurf.SurfaceId);
                        }
                    }
                }
            }
            catch { }

            foreach (AeccSurface sur in this.doc.Surfaces)
            {
                if (sur is AeccTinSurface)
                {
                    this.GridViewTinSurfaces.Rows.Add();
                    // The new row is the last one, because the grid is sorted only after every row
                    // has been added.
                    DataGridViewRow row = this.GridViewTinSurfaces.Rows[this.GridViewTinSurfaces.Rows.Count - 1];
                    DataGridViewCheckBoxCell InclCell = row.Cells[0] as DataGridViewCheckBoxCell;
                    DataGridViewImageCell IconCell = row.Cells[1] as DataGridViewImageCell;
                    DataGridViewTextBoxCell NameCell = row.Cells[2] as DataGridViewTextBoxCell;
                    DataGridViewTextBoxCell DescriptionCell = row.Cells[3] as DataGridViewTextBoxCell;

                    InclCell.Value = false;
                    // The COM ObjectID becomes a managed ObjectId so it can be compared with the
                    // corridor ids. Corridor wins over shortcut, and shortcut wins over plain TIN.
                    // The image column holds images, so the icon goes in as its bitmap.
                    IconCell.Value = (corSurfIds.Contains(new ObjectId((IntPtr)(sur as AeccTinSurface).ObjectID)) ?
                        LocalizedStrings.surface_corridor : sur.IsReferenceObject() ?
                        LocalizedStrings.surface_shortcut : LocalizedStrings.surface_tin).ToBitmap();
                    NameCell.Value = sur.Name;
                    DescriptionCell.Value = sur.Description;
                }
            }

            // Sorts by the name column, at index 2.
            this.GridViewTinSurfaces.Sort(this.GridViewTinSurfaces.Columns[2], ListSortDirection.Ascending);
        }

        private void GridViewTinSurfaces_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.GridViewTinSurfaces.IsCurrentCellDirty)
            {
                // Commits a checkbox click at once. Without this, the value stays uncommitted
                // until the cell loses focus, and btnOk_Click could read the old state.
                this.GridViewTinSurfaces.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.GridViewTinSurfaces.Rows.Count; i++)
            {
                // Convert.ToBoolean reads both the initial false and the committed checkbox value.
                if (Convert.ToBoolean(this.GridViewTinSurfaces.Rows[i].Cells[0].Value))
                {
                    // A row is matched to surfaces by name, so every surface whose name equals the
                    // row's is added.
                    foreach (AeccSurface sur in this.doc.Surfaces)
                    {
                        if (this.GridViewTinSurfaces.Rows[i].Cells[2].Value.ToString() == sur.Name)
                        {
                            this.SelectedTinSurfaces.Add(sur as AeccTinSurface);
                        }
                    }
                }
            }
            // When nothing was matched, the warning is shown and the form stays open.
            if (this.SelectedTinSurfaces.Count == 0)
            {
                MessageBox.Show(LocalizedStrings.SurfaceSelection_Msg_NoTinSurfaceSelected, LocalizedStrings.MsgForm_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
