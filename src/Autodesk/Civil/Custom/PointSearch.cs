/*
 * Finds pairs of points that lie within a horizontal tolerance of each other, taken either from
 * the drawing's points or from a survey database project, and lists them in a read-only grid that
 * the user can filter, zoom to and export as an HTML report. The constructor adds the fixed grid
 * columns together with matching report-settings rows, and switching the point source removes and
 * re-adds the property columns for that source, so the row values built by the search must follow
 * that same column order. btnDuplicatePointsSearch_Click gathers the points, sorts them and sweeps
 * a northing window to find close pairs; ApplyPointFilters then hides rows that fail the checked
 * filters, and m_lblTotal shows how many rows remain visible. One ProgressDlg instance serves the
 * gathering, searching and filtering phases, and each phase re-initialises it through
 * initProgressDlg. The survey project that was current at load is recorded so that closing the
 * form can put it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.Civil.Custom
{
	/// <summary>
	///  Form for searching for duplicate points in a drawing or survey database.
	/// </summary>
	public partial class PointSearch : Form
	{
		/// <summary>
		/// Each fixed column is added twice under one key, once as a report-settings row and once
		/// as a grid column, so that the report and the filters can look cells up by that key. The
		/// Tag set on each grid column chooses the comparison in m_dgv_SortCompare. The order of
		/// these nine columns is the order in which btnDuplicatePointsSearch_Click fills each row.
		/// </summary>
		public PointSearch()
		{
			InitializeComponent();
			// These events keep the grid's header text, visibility and display order in step with
			// changes made in the report settings control.
			this.m_rs.ColumnEvent += new Autodesk.Civil.Custom.Controls.ColumnEventHandler(reportSettings_ColumnChanged);
			this.m_rs.RowEvent += new Autodesk.Civil.Custom.Controls.RowEventHandler(reportSettings_RowChanged);

			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_PointNumber, LocalizedStrings.PointReport_Html_TblTitle_PointNumber, true, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_PointNumber, LocalizedStrings.PointReport_Html_TblTitle_PointNumber);
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_PointNumber].Tag = "Numeric";

			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_ClosestPointNumber, LocalizedStrings.PointReport_Html_TblTitle_ClosestPointNumber, true, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_ClosestPointNumber, LocalizedStrings.PointReport_Html_TblTitle_ClosestPointNumber);
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_ClosestPointNumber].Tag = "Numeric";

			// PointName
			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_PointName, LocalizedStrings.PointReport_Html_TblTitle_PointName, false, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_PointName, LocalizedStrings.PointReport_Html_TblTitle_PointName);
			// The point name column starts hidden in the grid; reportSettings_ColumnChanged can
			// show it later when the report settings mark it as displayed.
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_PointName].Visible = false;
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_PointName].Tag = "Mixed";

			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_ClosestPointName, LocalizedStrings.PointReport_Html_TblTitle_ClosestPointName, true, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_ClosestPointName, LocalizedStrings.PointReport_Html_TblTitle_ClosestPointName);
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_ClosestPointName].Tag = "Mixed";

			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Northing, LocalizedStrings.PointReport_Html_TblTitle_Northing, true, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_Northing, LocalizedStrings.PointReport_Html_TblTitle_Northing);
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_Northing].Tag = "Numeric";

			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Easting, LocalizedStrings.PointReport_Html_TblTitle_Easting, true, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_Easting, LocalizedStrings.PointReport_Html_TblTitle_Easting);
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_Easting].Tag = "Numeric";

			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Elevation, LocalizedStrings.PointReport_Html_TblTitle_Elevation, true, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_Elevation, LocalizedStrings.PointReport_Html_TblTitle_Elevation);
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_Elevation].Tag = "Numeric";

			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_RawDescription, LocalizedStrings.PointReport_Html_TblTitle_RawDescription, true, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_RawDescription, LocalizedStrings.PointReport_Html_TblTitle_RawDescription);
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_RawDescription].Tag = "String";

			this.m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_FullDescription, LocalizedStrings.PointReport_Html_TblTitle_FullDescription, true, true);
			this.m_dgv.Columns.Add(LocalizedStrings.PointReport_Property_FullDescription, LocalizedStrings.PointReport_Html_TblTitle_FullDescription);
			this.m_dgv.Columns[LocalizedStrings.PointReport_Property_FullDescription].Tag = "String";
		}

		#region Private Fields
		/// <summary>
		/// One dialog is shared by every phase. Each phase's loop checks IsCancelled on every pass,
		/// so a cancel stops whichever phase is running.
		/// </summary>
		private ProgressDlg _dlgProg = new ProgressDlg();
		private global::Autodesk.AECC.Interop.Land.IAeccDatabase m_iaeccDb;
		private global::Autodesk.AECC.Interop.Land.IAeccUserDefinedPropertyClassifications m_iaeccUDP_Classes;
		private List<global::Autodesk.AECC.Interop.Land.IAeccUserDefinedProperty> m_oUDPs;
		/// <summary>
		/// Hold the grid rows and column names of the property columns added for the current point
		/// source. Both are passed by reference to RemovePropertyRows, so the next source can
		/// remove exactly these before adding its own.
		/// </summary>
		private List<DataGridViewRow> m_dgvrUdpColl = new List<DataGridViewRow>();
		private List<string> m_sUdpColNames = new List<string>();
		/// <summary>
		/// Class names offered in m_cbUDP_Class: the drawing's UDP classifications in drawing mode,
		/// or the two survey labels for LandXML and user-defined properties in survey mode.
		/// </summary>
		private List<string> m_sUDP_Classes = new List<string>();
		private string m_sUDP_Class = string.Empty;
		private string WorkingFolder;
		private global::Autodesk.AECC.Interop.UiSurvey.IAeccSurveyDocument m_svDoc;
		private global::Autodesk.AECC.Interop.Survey.AeccSurveyProject m_svProj;
		/// <summary>
		/// Name of the survey project that was current when the form loaded; m_bIsSdbOpen records
		/// whether there was one. btnClose_Click uses both to restore that state.
		/// </summary>
		private string m_sSvProjCur = string.Empty;
		private bool m_bIsSdbOpen;
		/// <summary>
		/// Survey property catalogs read from the database. The search matches each point
		/// property's XmlName against these entries to get its display name and type.
		/// </summary>
		private List<SurveyPointXPropertyInfo> m_svptUdpColl = new List<SurveyPointXPropertyInfo>();
		private List<SurveyPointXPropertyInfo> m_svptXmlColl = new List<SurveyPointXPropertyInfo>();
		/// <summary>
		/// Survey property column names, split by kind, used to fill m_cbUDP_Name when a survey
		/// class is chosen.
		/// </summary>
		private List<string> m_svXmlProps = new List<string>();
		private List<string> m_svUdpProps = new List<string>();
		private List<string> m_header = new List<string>();
		private List<string> m_rows = new List<string>();
		/// <summary>
		/// The closed Polyline, ParcelSegment or SurveyFigure picked by btnSelectAreaObject_Click,
		/// used by the area filter; it stays null until a closed object is picked.
		/// </summary>
		private object SelectedObjectArea;
		#endregion

		#region Public Properties
		/// <summary>
		/// Header lines of the last report. WriteReport replaces this list each time it runs.
		/// </summary>
		[DefaultValue(null)]
		public List<string> Header
		{
			get { return m_header; }
			set { m_header = value; }
		}

		/// <summary>
		/// One tab-separated line per visible grid row, rebuilt by WriteReport and handed to the
		/// report settings control.
		/// </summary>
		[DefaultValue(null)]
		public List<string> Rows
		{
			get { return m_rows; }
			set { m_rows = value; }
		}
		#endregion

		#region C3D 2012 Automation Update 08-01-11
		#region Functions for progress dialog used in point search
		/// <summary>
		/// Initializes the progress dialog.
		/// </summary>
		/// <param name="sCaption">The caption of the progress dialog.</param>
		/// <param name="sMainTask">The text for the main progress bar.</param>
		/// <param name="iMainTaskMin">Minimum value for the main progress bar.</param>
		/// <param name="iMainTaskMax">Maximum value for the main progress bar.</param>
		/// <param name="bShowCancel">Show/Hide the cancel button.</param>
		/// <param name="bShowSubTask">Show/Hide the sub progress bar.</param>
		/// <param name="iSubTaskMin">Minimum value for the sub progress bar.</param>
		/// <param name="iSubTaskMax">Maximum value for the sub progress bar.</param>
		public void initProgressDlg(string sCaption = "", string sMainTask = "",
			int iMainTaskMin = 0, int iMainTaskMax = 0, bool bShowCancel = true,
			bool bShowSubTask = false, int iSubTaskMin = 0, int iSubTaskMax = 0)
		{
			_dlgProg.setCaption(sCaption);
			_dlgProg.setMainTaskText(sMainTask);
			_dlgProg.showCancel(bShowCancel);
			if (!bShowSubTask)
			{
				_dlgProg.hideSubTask();
			}
			// Every phase in this form drives only the main bar, so the type is set to MAIN; the
			// sub-bar range is still stored as given.
			_dlgProg.setProgressType(ProgressDlg.progressTypes.MAIN);
			_dlgProg.setMinMain(iMainTaskMin);
			_dlgProg.setMaxMain(iMainTaskMax);
			_dlgProg.setMinSub(iSubTaskMin);
			_dlgProg.setMaxSub(iSubTaskMax);
			// Parenting and positioning the dialog on this form places it over the point search
			// window.
			_dlgProg.setParent(this);
			_dlgProg.setLocation(this);
		}
		#endregion

		/// <summary>
		/// Sets the rows and columns for a survey database, with its landxml and udp properties.
		/// </summary>
		private void SetSurveyXPropsRowsAndColumns()
		{
			// The class list, the name list and the previous property columns are cleared before
			// rebuilding. This keeps repeated calls from the database combo or the radio button
			// from piling up columns.
			this.m_cbUDP_Class.Items.Clear();
			this.m_cbUDP_Name.Items.Clear();
			this.m_svXmlProps = new List<string>();
			this.m_svUdpProps = new List<string>();
			Autodesk.Civil.Custom.Controls.ReportSettings.RemovePropertyRows(ref this.m_rs, ref this.m_dgv, ref this.m_dgvrUdpColl, ref this.m_sUdpColNames);
			this.m_cbUDP_Class.Items.Add(LocalizedStrings.Str_SurveyLandXML);
			this.m_cbUDP_Class.Items.Add(LocalizedStrings.Str_SurveyUserDefined);

			// Both catalogs are read again on every call, so a newly opened project's properties
			// replace those of the previous project.
			this.m_svptXmlColl = Utilities.C3DCOM.getSvPtLandXmlPropertyInfos();
			this.m_svptUdpColl = Utilities.C3DCOM.getSvPtUserDefinedPropertyInfos();
			this.m_sUDP_Classes.Clear();
			this.m_sUDP_Classes.Add(LocalizedStrings.Str_SurveyLandXML);
			this.m_sUDP_Classes.Add(LocalizedStrings.Str_SurveyUserDefined);
			// A property's column is named by its DisplayName, or by its XmlName when the display
			// name is null or empty. The search uses the same rule to place each value in its
			// column, so the two must stay in agreement. LandXML properties come first, then
			// user-defined ones.
			foreach (SurveyPointXPropertyInfo SP_X_Prop in this.m_svptXmlColl)
			{
				if (SP_X_Prop.DisplayName != null && SP_X_Prop.DisplayName != string.Empty)
				{
					this.m_sUdpColNames.Add(SP_X_Prop.DisplayName);
					this.m_svXmlProps.Add(SP_X_Prop.DisplayName);
				}
				else
				{
					this.m_sUdpColNames.Add(SP_X_Prop.XmlName);
					this.m_svXmlProps.Add(SP_X_Prop.XmlName);
				}
			}

			foreach (SurveyPointXPropertyInfo SP_X_Prop in this.m_svptUdpColl)
			{
				if (SP_X_Prop.DisplayName != null && SP_X_Prop.DisplayName != string.Empty)
				{
					this.m_sUdpColNames.Add(SP_X_Prop.DisplayName);
					this.m_svUdpProps.Add(SP_X_Prop.DisplayName);
				}
				else
				{
					this.m_sUdpColNames.Add(SP_X_Prop.XmlName);
					this.m_svUdpProps.Add(SP_X_Prop.XmlName);
				}
			}

			// The returned rows are kept so that the next rebuild can remove exactly these
			// columns.
			this.m_dgvrUdpColl = Autodesk.Civil.Custom.Controls.ReportSettings.AddPropertyRows(ref this.m_rs, ref this.m_dgv, this.m_sUdpColNames, false, false, false);
		}

		private void PointSearch_Load(object sender, EventArgs e)
		{
			// Everything that talks to Civil 3D is skipped when initialisation fails; the control
			// states further down are set either way.
			if (Utilities.C3DCOM.InitCivil3D())
			{
				this.m_iaeccDb = Utilities.C3DCOM.AeccDb;
				this.m_iaeccUDP_Classes = this.m_iaeccDb.PointUserDefinedPropertyClassifications;
				this.m_svDoc = Utilities.C3DCOM.AeccSurveyDoc;
				// Every survey project name is listed. The combo is sorted, so its order follows
				// the names rather than the project collection.
				foreach (var sObj in this.m_svDoc.Projects)
				{
					this.cmbSurveyDatabase.Items.Add(((global::Autodesk.AECC.Interop.Survey.AeccSurveyProject)(sObj)).Name);
				}
				if (this.m_svDoc.CurrentProject != null)
				{
					this.m_sSvProjCur = this.m_svDoc.CurrentProject.Name;
					// Selecting the current project fires cmbSurveyDatabase_IndexChanged, which
					// opens that project and stores it in m_svProj.
					this.cmbSurveyDatabase.SelectedItem = this.m_svDoc.CurrentProject.Name;
					this.m_bIsSdbOpen = true;
				}
				else
				{
					this.cmbSurveyDatabase.SelectedIndex = -1;
					this.m_bIsSdbOpen = false;
				}
				// The path shown is the working folder joined to the project name with a
				// backslash.
				this.WorkingFolder = this.m_svDoc.Projects.GetWorkingFolder();
				if (this.cmbSurveyDatabase.SelectedIndex != -1)
				{
					this.txtSurveyDatabase.Text = this.WorkingFolder + "\\" + this.cmbSurveyDatabase.SelectedItem.ToString();
				}
				// Both tolerances start at one unit of the last displayed coordinate decimal, as
				// built by GetCurrentPrecision.
				this.txtTolerance.Text = GetCurrentPrecision();
				this.txtVertTolerance.Text = GetCurrentPrecision();
				this.m_lblTotal.Text = LocalizedStrings.PointReport_Total + getVisibleRowsCount();
			}
			this.chkVertTolerance.Checked = true;
			this.txtVertTolerance.Enabled = true;
			this.txtDescription.Enabled = false;
			this.txtStartElevation.Enabled = false;
			this.txtEndElevation.Enabled = false;
			this.txtPointName.Enabled = false;
			this.btnSelectAreaObject.Enabled = false;
			this.m_cbUDP_Class.Enabled = false;
			this.m_lblUDP_Name.Enabled = false;
			this.m_cbUDP_Name.Enabled = false;
			this.m_lblUDP_Value.Enabled = false;
			this.m_txtUDP_Value.Enabled = false;
			// Checking the drawing radio fires radioDrawingPoints_CheckedChanged, which clears the
			// grid and loads the drawing property columns.
			this.radioDrawingPoints.Checked = true;
		}

		/// <summary>
		/// Warns when the text is a complete entry that IsPositiveNumber rejects. Empty text and
		/// text ending in a point are skipped so the user can still be typing, as with "0." on the
		/// way to "0.05".
		/// </summary>
		private void txtTolerance_TextChanged(object sender, EventArgs e)
		{
			if (this.txtTolerance.Text.Trim() != string.Empty && !this.txtTolerance.Text.EndsWith(".", StringComparison.Ordinal))
			{
				if (!Autodesk.Civil.Custom.Utilities.CalculationUtilities.IsPositiveNumber(this.txtTolerance.Text))
				{
					System.Windows.Forms.MessageBox.Show(LocalizedStrings.MsgForm_Err_PositveNumber, LocalizedStrings.MsgForm_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Completes a partial entry when focus leaves: an empty box becomes "0.0", "2." becomes
		/// "2.0" and ".5" becomes "0.5". An empty box returns at once, so the other two rules never
		/// see it.
		/// </summary>
		private void txtTolerance_Leave(object sender, EventArgs e)
		{
			if (this.txtTolerance.Text.Trim() == string.Empty)
			{
				this.txtTolerance.Text = "0.0";
				return;
			}
			if (this.txtTolerance.Text.EndsWith(".", StringComparison.Ordinal))
			{
				this.txtTolerance.Text = this.txtTolerance.Text + "0";
			}
			if (this.txtTolerance.Text.StartsWith(".", StringComparison.Ordinal))
			{
				this.txtTolerance.Text = "0" + this.txtTolerance.Text;
			}
		}

		/// <summary>
		/// Same check as txtTolerance_TextChanged, applied to the vertical tolerance.
		/// </summary>
		private void txtVertTolerance_TextChanged(object sender, EventArgs e)
		{
			if (this.txtVertTolerance.Text.Trim() != string.Empty && !this.txtVertTolerance.Text.EndsWith(".", StringComparison.Ordinal))
			{
				if (!Autodesk.Civil.Custom.Utilities.CalculationUtilities.IsPositiveNumber(this.txtVertTolerance.Text))
				{
					System.Windows.Forms.MessageBox.Show(LocalizedStrings.MsgForm_Err_PositveNumber, LocalizedStrings.MsgForm_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Same completion rules as txtTolerance_Leave, applied to the vertical tolerance.
		/// </summary>
		private void txtVertTolerance_Leave(object sender, EventArgs e)
		{
			if (this.txtVertTolerance.Text.Trim() == string.Empty)
			{
				this.txtVertTolerance.Text = "0.0";
				return;
			}
			if (this.txtVertTolerance.Text.EndsWith(".", StringComparison.Ordinal))
			{
				this.txtVertTolerance.Text = this.txtVertTolerance.Text + "0";
			}
			if (this.txtVertTolerance.Text.StartsWith(".", StringComparison.Ordinal))
			{
				this.txtVertTolerance.Text = "0" + this.txtVertTolerance.Text;
			}
		}

		/// <summary>
		/// Opens the chosen project, keeps it in m_svProj for the search and shows its path.
		/// Property columns are rebuilt only in survey mode, because drawing mode builds its own.
		/// </summary>
		private void cmbSurveyDatabase_IndexChanged(object sender, EventArgs e)
		{
			this.m_svProj = this.m_svDoc.Projects.FindItem(this.cmbSurveyDatabase.SelectedItem);
			this.m_svProj.Open();
			this.WorkingFolder = this.m_svDoc.Projects.GetWorkingFolder();
			this.txtSurveyDatabase.Text = this.WorkingFolder + "\\" + this.cmbSurveyDatabase.SelectedItem.ToString();
			if (this.radioSurveyDatabasePoints.Checked)
			{
				SetSurveyXPropsRowsAndColumns();
			}
		}

		/// <summary>
		/// Runs when the drawing source becomes checked. It clears the results and all property
		/// choices, swaps any survey property columns for one column per property of each drawing
		/// UDP class, and disables the survey controls.
		/// </summary>
		private void radioDrawingPoints_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioDrawingPoints.Checked)
			{
				this.m_dgv.Rows.Clear();
				this.m_chkUDP_Classes.Checked = false;
				this.m_chkUDP_Classes.Enabled = true;
				this.cmbSurveyDatabase.Enabled = false;
				this.txtSurveyDatabase.Enabled = false;
				this.radioSurveyDatabasePoints.Checked = false;
				this.m_chkUDP_Classes.Text = LocalizedStrings.Str_UDPClassification;
				this.m_cbUDP_Class.Items.Clear();
				this.m_cbUDP_Class.Text = string.Empty;
				this.m_cbUDP_Name.Items.Clear();
				this.m_cbUDP_Name.Text = string.Empty;
				this.m_txtUDP_Value.Text = string.Empty;

				// Old property columns are removed before new ones are added, so switching sources
				// back and forth leaves only the current source's columns.
				Autodesk.Civil.Custom.Controls.ReportSettings.RemovePropertyRows(ref this.m_rs, ref this.m_dgv, ref this.m_dgvrUdpColl, ref this.m_sUdpColNames);
				this.m_sUDP_Classes = Utilities.PointUtilities.GetPointUDPClasses();
				foreach (string sClass in this.m_sUDP_Classes)
				{
					if (m_sUDP_Classes != null)
					{
						this.m_cbUDP_Class.Items.Add(sClass);
					}
					else
					{
						this.m_chkUDP_Classes.Enabled = false;
					}
				}
				// Column names follow class order, then property order within each class.
				foreach (string sClassUdp in this.m_sUDP_Classes)
				{
					var oUdps = Utilities.PointUtilities.GetPointUserDefinedProperties(sClassUdp);
					foreach (var oudp in oUdps)
					{
						this.m_sUdpColNames.Add(oudp.Name);
					}
				}

				this.m_dgvrUdpColl = Autodesk.Civil.Custom.Controls.ReportSettings.AddPropertyRows(ref this.m_rs, ref this.m_dgv, this.m_sUdpColNames, false, false, true);
			}
		}

		/// <summary>
		/// Runs when the survey source becomes checked. If there are no survey projects at all, the
		/// extended property filter is disabled and no property columns are built.
		/// </summary>
		private void radioSurveyDatabasePoints_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioSurveyDatabasePoints.Checked)
			{
				this.m_dgv.Rows.Clear();
				this.m_chkUDP_Classes.Checked = false;
				this.txtSurveyDatabase.Enabled = true;
				this.cmbSurveyDatabase.Enabled = true;
				this.radioDrawingPoints.Checked = false;
				this.m_chkUDP_Classes.Text = LocalizedStrings.Str_SurveyExtendedProperties;
				this.m_cbUDP_Class.Items.Clear();
				this.m_cbUDP_Class.Text = string.Empty;
				this.m_cbUDP_Name.Items.Clear();
				this.m_cbUDP_Name.Text = string.Empty;
				this.m_txtUDP_Value.Text = string.Empty;
				if (this.m_svDoc.Projects.Count == 0)
				{
					this.m_chkUDP_Classes.Checked = false;
					this.m_chkUDP_Classes.Enabled = false;
					return;
				}
				this.m_chkUDP_Classes.Enabled = true;
				// Columns are rebuilt here only when the open project is the one named in the
				// combo; otherwise they are built when a project is selected, through
				// cmbSurveyDatabase_IndexChanged.
				if (this.m_svProj != null && this.m_svProj.Name == this.cmbSurveyDatabase.Text)
				{
					SetSurveyXPropsRowsAndColumns();
				}
			}
		}

		/// <summary>
		/// Turning the name filter on validates the wildcard text first and filters only if that
		/// passes. Turning it off refilters at once, so rows the name filter had hidden can return.
		/// </summary>
		private void chkPointName_CheckedChanged(object sender, EventArgs e)
		{
			if (chkPointName.Checked)
			{
				txtPointName.Enabled = true;
			}
			else
			{
				txtPointName.Enabled = false;
			}
			if (txtPointName.Enabled)
			{
				if(PointNameSearchValidation())
				{
					ApplyPointFilters();
				}
			}
			else
			{
				ApplyPointFilters();
			}
		}

		/// <summary>
		/// Leaving the box, or pressing Enter in it, reapplies every checked filter, not only the
		/// name filter.
		/// </summary>
		private void txtPointName_Leave(object sender, EventArgs e)
		{
			ApplyPointFilters();
		}

		private void txtPointName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				ApplyPointFilters();
			}
		}

		private void txtPointName_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Refilters on each toggle. While the box is unchecked, ApplyPointFilters adds no
		/// description test.
		/// </summary>
		private void chkDescription_CheckedChanged(object sender, EventArgs e)
		{
			if (chkDescription.Checked)
			{
				this.txtDescription.Enabled = true;
			}
			else
			{
				this.txtDescription.Enabled = false;
			}
			ApplyPointFilters();
		}

		private void txtDescription_Leave(object sender, EventArgs e)
		{
			ApplyPointFilters();
		}

		private void txtDescription_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				ApplyPointFilters();
			}
		}

		/// <summary>
		/// Turning the range on first fills each empty bound from the grid: the start gets the
		/// lowest parsable elevation and the end gets the highest, both passed through the ambient
		/// elevation format.
		/// </summary>
		private void chkelevationRange_CheckedChanged(object sender, EventArgs e)
		{
			if (chkelevationRange.Checked)
			{
				this.txtStartElevation.Enabled = true;
				this.txtEndElevation.Enabled = true;
				// The scan starts from this value and lowers it; cells whose text does not parse
				// as a double are skipped.
				double MinElevation = 29028.0;
				if (txtStartElevation.Text == string.Empty)
				{
					for (int i = 0; i < m_dgv.Rows.Count; i++)
					{
						double Elevation;
						if (!double.TryParse(Convert.ToString(m_dgv.Rows[i].Cells[LocalizedStrings.PointReport_Property_Elevation].Value), out Elevation))
						{
							continue;
						}
						if (Elevation < MinElevation)
						{
							MinElevation = Elevation;
						}
					}
					// If no row lowered the starting value, as with an empty grid, the start bound
					// falls back to 0.0.
					if (MinElevation == 29028.0)
					{
						MinElevation = 0.0;
					}
					this.txtStartElevation.Text = Utilities.FormattingUtilities.
						ConvertElevationToCurrentAmbientSetting(MinElevation).ToString();
				}
				// The highest elevation is found the same way, raising from this starting value.
				double MaxElevation = -35840.0;
				if (txtEndElevation.Text == string.Empty)
				{
					for (int i = 0; i < m_dgv.Rows.Count; i++)
					{
						double Elevation;
						if (!double.TryParse(Convert.ToString(m_dgv.Rows[i].Cells[LocalizedStrings.PointReport_Property_Elevation].Value), out Elevation))
						{
							continue;
						}
						if (Elevation > MaxElevation)
						{
							MaxElevation = Elevation;
						}
					}
					// An unchanged starting value means no elevation was found, so the end bound
					// falls back to 0.0.
					if (MaxElevation == -35840.0)
					{
						MaxElevation = 0.0;
					}
					this.txtEndElevation.Text = Utilities.FormattingUtilities.
						ConvertElevationToCurrentAmbientSetting(MaxElevation).ToString();
				}
			}
			else
			{
				this.txtStartElevation.Enabled = false;
				this.txtEndElevation.Enabled = false;
			}
			ApplyPointFilters();
		}

		/// <summary>
		/// Enter moves focus to the end box and then refilters with the bounds as they currently
		/// stand.
		/// </summary>
		private void txtStartElevation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				txtEndElevation.Focus();
				ApplyPointFilters();
			}
		}

		private void txtEndElevation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				ApplyPointFilters();
			}
		}

		private void txtEndElevation_Leave(object sender, EventArgs e)
		{
			ApplyPointFilters();
		}

		/// <summary>
		/// The pick button is usable only while the area filter is on. SelectedObjectArea is kept
		/// when the box is cleared, so checking it again filters by the last picked object.
		/// </summary>
		private void chkArea_CheckedChanged(object sender, EventArgs e)
		{
			if (chkArea.Checked)
			{
				this.btnSelectAreaObject.Enabled = true;
			}
			else
			{
				this.btnSelectAreaObject.Enabled = false;
			}
			ApplyPointFilters();
		}

		/// <summary>
		/// Only enables or disables the vertical tolerance box; the search reads chkVertTolerance
		/// itself to decide whether elevation differences count.
		/// </summary>
		private void chkVertTolerance_CheckedChanged(object sender, EventArgs e)
		{
			if (chkVertTolerance.Checked)
			{
				this.txtVertTolerance.Enabled = true;
				return;
			}
			this.txtVertTolerance.Enabled = false;
		}

		/// <summary>
		/// Enabling the property filter selects the first class when none is chosen yet, which
		/// fires m_cbUDP_Class_SelectedIndexChanged to fill the property names.
		/// </summary>
		private void m_chkUDP_Classes_CheckedChanged(object sender, EventArgs e)
		{
			if (m_chkUDP_Classes.Checked)
			{
				this.m_cbUDP_Class.Enabled = true;
				this.m_cbUDP_Name.Enabled = true;
				this.m_lblUDP_Name.Enabled = true;
				this.m_lblUDP_Value.Enabled = true;
				this.m_txtUDP_Value.Enabled = true;
				if (this.m_sUDP_Classes.Count > 0 && this.m_cbUDP_Class.Text == string.Empty)
				{
					this.m_cbUDP_Class.SelectedItem = this.m_cbUDP_Class.Items[0];
				}
			}
			else
			{
				this.m_cbUDP_Class.Enabled = false;
				this.m_cbUDP_Name.Enabled = false;
				this.m_lblUDP_Name.Enabled = false;
				this.m_lblUDP_Value.Enabled = false;
				this.m_txtUDP_Value.Enabled = false;
			}
		}

		/// <summary>
		/// Refills the property name list for the chosen class. Drawing mode asks for that UDP
		/// class's properties; survey mode lists the LandXML or the user-defined names by comparing
		/// the class text with the two survey labels. The first name is selected when any exist;
		/// otherwise the name and value boxes are disabled.
		/// </summary>
		private void m_cbUDP_Class_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_sUDP_Class = (string)this.m_cbUDP_Class.SelectedItem;
			this.m_cbUDP_Name.Items.Clear();
			if (this.radioDrawingPoints.Checked)
			{
				this.m_oUDPs = Utilities.PointUtilities.GetPointUserDefinedProperties(m_sUDP_Class);
				foreach (var s in this.m_oUDPs)
				{
					this.m_cbUDP_Name.Items.Add(s.Name);
				}
			}
			if (this.radioSurveyDatabasePoints.Checked)
			{
				if (this.m_cbUDP_Class.Text == LocalizedStrings.Str_SurveyLandXML )
				{
					foreach (string s in this.m_svXmlProps)
					{
						this.m_cbUDP_Name.Items.Add(s);
					}
				}
				if (this.m_cbUDP_Class.Text == LocalizedStrings.Str_SurveyUserDefined)
				{
					foreach (string s in this.m_svUdpProps)
					{
						this.m_cbUDP_Name.Items.Add(s);
					}
				}
			}
			if (this.m_cbUDP_Name.Items.Count > 0)
			{
				this.m_cbUDP_Name.Enabled = true;
				this.m_txtUDP_Value.Enabled = true;
				this.m_cbUDP_Name.SelectedItem = this.m_cbUDP_Name.Items[0];
				return;
			}
			this.m_cbUDP_Name.Enabled = false;
			this.m_txtUDP_Value.Enabled = false;
		}

		/// <summary>
		/// Only "Numeric" columns get a custom comparison. For "Mixed" and any other tag, Handled
		/// stays false and the grid sorts with its own comparison.
		/// </summary>
		private void m_dgv_SortCompare(object sender, System.Windows.Forms.DataGridViewSortCompareEventArgs e)
		{
			string sColTag = e.Column.Tag.ToString();
			switch (sColTag)
			{
				case "Numeric":
					// Cell text is parsed on each comparison, so "10" sorts after "9" here,
					// whereas a text comparison would put "10" first.
					if (ParseSortValue(e.CellValue1) > ParseSortValue(e.CellValue2))
					{
						e.SortResult = 1;
					}
					else if (ParseSortValue(e.CellValue1) < ParseSortValue(e.CellValue2))
					{
						e.SortResult = -1;
					}
					else
					{
						e.SortResult = 0;
					}
					e.Handled = true;
					break;
				case "Mixed":
					break;
			}
		}

		/// <summary>
		/// Text that does not parse as a double, such as an empty cell, becomes double.MinValue, so
		/// those rows sort before all numbers in ascending order.
		/// </summary>
		private static double ParseSortValue(object oValue)
		{
			double dValue;
			if (double.TryParse(Convert.ToString(oValue), out dValue))
			{
				return dValue;
			}
			return double.MinValue;
		}

		/// <summary>
		/// Puts the survey projects back as they were at load. If no project was open then, the one
		/// opened here is closed. If a different project was current, the one opened here is closed
		/// and the original is reopened. When m_svProj is the original, it is left open.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			if (this.m_svProj != null)
			{
				if (!this.m_bIsSdbOpen)
				{
					this.m_svProj.Close();
				}
				else if (this.m_svProj.Name != this.m_sSvProjCur)
				{
					this.m_svProj.Close();
					this.m_svDoc.Projects.FindItem(this.m_sSvProjCur).Open();
				}
			}
			this.Close();
		}

		/// <summary>
		/// After clearing, the total label shows zero.
		/// </summary>
		private void btnClearList_Click(object sender, EventArgs e)
		{
			this.m_dgv.Rows.Clear();
			this.m_lblTotal.Text = LocalizedStrings.PointReport_Total + getVisibleRowsCount();
		}

		/// <summary>
		/// Zooms the drawing to the points of the selected rows, looking each point up by the
		/// number in the grid's first column.
		/// </summary>
		private void btnZoomToPoints_Click(object sender, EventArgs e)
		{
			double MinNorth = 0.0;
			double MinEast = 0.0;
			double MaxNorth = 0.0;
			double MaxEast = 0.0;
			int PointNumber = 0;

			global::Autodesk.AECC.Interop.UiLand.IAeccApplication app = Utilities.C3DCOM.AeccApp;

			// With more than one selected cell, the window covers the bounding box of every
			// selected row. A row selected through several cells is visited once per cell.
			if (this.m_dgv.SelectedCells.Count > 1)
			{
				double GlobalMinNorth = 0.0;
				double GlobalMinEast = 0.0;
				double GlobalMaxNorth = 0.0;
				double GlobalMaxEast = 0.0;

				// The extents are seeded from the northing and easting shown in the first selected
				// cell's row, so the window always contains that position.
				int iRow = this.m_dgv.SelectedCells[0].RowIndex;
				DataGridViewRow row1 = this.m_dgv.Rows[iRow];
				GlobalMinNorth = Convert.ToDouble(row1.Cells[LocalizedStrings.PointReport_Property_Northing].Value.ToString());
				GlobalMaxNorth = GlobalMinNorth;
				GlobalMinEast = Convert.ToDouble(row1.Cells[LocalizedStrings.PointReport_Property_Easting].Value.ToString());
				GlobalMaxEast = GlobalMinEast;
				for (int i = 0; i < this.m_dgv.SelectedCells.Count; i++)
				{
					int iRowIndex = this.m_dgv.SelectedCells[i].RowIndex;
					// Column 0 is the point number column, the first column the constructor adds.
					PointNumber = Convert.ToInt32(m_dgv.Rows[iRowIndex].Cells[0].Value.ToString());
					try
					{
						object point1, point2;
						Utilities.PointUtilities.GetPointObjectByNumber(PointNumber).GetBoundingBox(out point1, out point2);
						double[] pt1 = new double[3];
						double[] pt2 = new double[3];
						// The box corners are X, Y, Z arrays: index 0 is easting and index 1 is
						// northing.
						pt1 = (double[])(point1);
						pt2 = (double[])(point2);
						MinNorth = pt1[1];
						MinEast = pt1[0];
						MaxNorth = pt2[1];
						MaxEast = pt2[0];
					}
					catch
					{
					}
					if (GlobalMinNorth > MinNorth)
					{
						GlobalMinNorth = MinNorth;
					}
					if (GlobalMinEast > MinEast)
					{
						GlobalMinEast = MinEast;
					}
					if (GlobalMaxNorth < MaxNorth)
					{
						GlobalMaxNorth = MaxNorth;
					}
					if (GlobalMaxEast < MaxEast)
					{
						GlobalMaxEast = MaxEast;
					}
				}
				// The zoom window is built flat at zero elevation from the combined easting and
				// northing extents.
				global::Autodesk.AutoCAD.Geometry.Point3d pt3d1 = new global::Autodesk.AutoCAD.Geometry.Point3d(GlobalMinEast, GlobalMinNorth, 0.0);
				global::Autodesk.AutoCAD.Geometry.Point3d pt3d2 = new global::Autodesk.AutoCAD.Geometry.Point3d(GlobalMaxEast, GlobalMaxNorth, 0.0);
				app.ZoomWindow(pt3d1.ToArray(), pt3d2.ToArray());
				return;
			}
			else
			{
				// A single cell zooms to the bounding box of the current row's point. Any failure,
				// such as having no current row, is swallowed and nothing happens.
				try
				{
					object point1, point2;
					Utilities.PointUtilities.
						GetPointObjectByNumber(Convert.ToInt32(m_dgv.CurrentRow.Cells[0].Value.ToString())).
						GetBoundingBox(out point1, out point2);
					app.ZoomWindow(point1, point2);
				}
				catch 
				{
				}
			}
		}

		/// <summary>
		/// 	Searches for any duplicate points in the drawing database or survey database and lists them.
		///		Criterion for finding duplicate points is by using the tolerance to specify the distance between points.
		/// </summary>
		private void btnDuplicatePointsSearch_Click(object sender, EventArgs e)
		{
			// Each search starts from an empty grid.
			m_dgv.Rows.Clear();
			global::Autodesk.AECC.Interop.UiLand.IAeccDocument doc = Utilities.C3DCOM.AeccDoc;
			global::Autodesk.AECC.Interop.Survey.IAeccSurveyProjectSettings svSetting = null;
			Boolean isSurveyDb = false;
			List<PointNEData> NEPoints = new List<PointNEData>();
			// For the drawing source, an empty drawing shows a message and stops before the
			// progress dialog opens.
			if (this.radioDrawingPoints.Checked)
			{
				isSurveyDb = false;
				if (doc.Points.Count == 0)
				{
					System.Windows.Forms.MessageBox.Show(LocalizedStrings.MsgForm_Err_NoDwgPoints, LocalizedStrings.MsgForm_Title);
					return;
				}
				else
				{
					if (this.radioDrawingPoints.Checked)
					{
						initProgressDlg(LocalizedStrings.Str_PointProximityReport,
							LocalizedStrings.Str_SearchingPointLocations, 0, doc.Points.Count,
							true, false, 0, 0);
						_dlgProg.start();
						foreach (global::Autodesk.AECC.Interop.Land.AeccPoint point in doc.Points)
						{
							// A cancel stops the scan and leaves the grid empty.
							if (_dlgProg.IsCancelled == true)
							{
								_dlgProg.stop();
								m_dgv.Rows.Clear();
								return;
							}
							_dlgProg.incrementMain();
							PointNEData pndata = new PointNEData();
							// A point is collected only when the all-points group is found. While
							// its values are read, that group's classification is switched to
							// apply all and afterwards set back to what
							// GetUserDefinedPropertyClassification returned.
							global::Autodesk.AECC.Interop.Land.IAeccPointGroup grp = m_iaeccDb.PointGroups.Item(LocalizedStrings.PointSelection_GroupAllPoints);
							if (grp != null)
							{
								var ApplyWay = global::Autodesk.AECC.Interop.Land.AeccUDPClassificationApplyWay.aeccUDPClassificationApplyNone;
								var Classification = grp.GetUserDefinedPropertyClassification(out ApplyWay);
								grp.SetUserDefinedPropertyClassification(global::Autodesk.AECC.Interop.Land.AeccUDPClassificationApplyWay.aeccUDPClassificationApplyAll, null);
								foreach (global::Autodesk.AECC.Interop.Land.IAeccUserDefinedPropertyClassification c in m_iaeccUDP_Classes)
								{
									if (c.IsPointClassification == true)
									{
										foreach (global::Autodesk.AECC.Interop.Land.IAeccUserDefinedProperty udp in c.UserDefinedProperties)
										{
											UserDefinedProperty uprop = new UserDefinedProperty();
											uprop.Name = udp.Name;
											// A property value the point cannot return is stored
											// as an empty string instead of stopping the scan.
											try { uprop.Value = point.GetUserDefinedPropertyValue(udp.Name).ToString(); } catch { uprop.Value = string.Empty; }
											uprop.Classification = udp.Classification.Name;
											pndata.UDPs.Add(uprop);
										}
									}
								}
								grp.SetUserDefinedPropertyClassification(ApplyWay, Classification);
								try
								{
									pndata.Name = point.Name;
								}
								catch
								{
									pndata.Name = string.Empty;
								}
								pndata.Number = point.Number;
								pndata.Northing = point.Northing;
								pndata.Easting = point.Easting;
								pndata.Elevation = point.Elevation;
								pndata.FullDescription = point.FullDescription;
								pndata.RawDescription = point.RawDescription;
								NEPoints.Add(pndata);
							}
						}
						// The sweep below treats the list as ordered by ascending northing after
						// this sort.
						NEPoints.Sort();
					}
				}
			}
			if (this.radioSurveyDatabasePoints.Checked)
			{
				isSurveyDb = true;
				int[] iPointNumbers = null;
				// With no project opened, nothing is collected, and the search ends with an empty
				// grid.
				if (this.m_svProj != null)
				{
					// The project's point numbers drive the loop; the project settings are kept
					// for the unit conversions made later.
					iPointNumbers = (int[])m_svProj.GetPointNumbers();
					svSetting = m_svProj.GetProjectSettings();
					if (iPointNumbers.Count() == 0)
					{
						System.Windows.Forms.MessageBox.Show(LocalizedStrings.MsgForm_Err_NoDbPoints, LocalizedStrings.MsgForm_Title);
						return;
					}
					else
					{
						initProgressDlg(LocalizedStrings.Str_PointProximityReport,
							LocalizedStrings.Str_SearchingPointLocations, 0, iPointNumbers.Length,
							true, false, 0, 0);
						_dlgProg.start();
						foreach (int iPointNumber in iPointNumbers)
						{
							if (_dlgProg.IsCancelled == true)
							{
								_dlgProg.stop();
								m_dgv.Rows.Clear();
								return;
							}
							_dlgProg.incrementMain();
							PointNEData pndata = new PointNEData();
							pndata.Number = iPointNumber;
							global::Autodesk.AECC.Interop.Survey.IAeccSurveyPoint pt = m_svProj.GetPointByNumber(iPointNumber);
							global::Autodesk.AECC.Interop.Survey.IAeccSurveyUserDefinedXProperties pt_Ud = pt.UserDefinedXProperties;
							global::Autodesk.AECC.Interop.Survey.IAeccSurveyLandXMLXProperties pt_Lx = pt.LandXMLXPropertiesRoot.GetItems();
							// Each LandXML property takes its display name and type from the
							// catalog entry with the same XmlName; a property with no match keeps
							// only its XmlName.
							for (int i = 0; i < pt_Lx.Count; i++)
							{
								global::Autodesk.AECC.Interop.Survey.IAeccSurveyXProperty p_Ln = pt_Lx.Item(i);
								SurveyPointXPropertyInfo sp_Ln = new SurveyPointXPropertyInfo();
								sp_Ln.XmlName = p_Ln.Name;
								foreach (SurveyPointXPropertyInfo s in this.m_svptXmlColl)
								{
									if (sp_Ln.XmlName == s.XmlName)
									{
										sp_Ln.DisplayName = s.DisplayName;
										sp_Ln.Type = SvXPropType.LandXml;
										break;
									}
								}
								// A value that cannot be read becomes an empty string.
								try { sp_Ln.Value = p_Ln.Value.ToString(); } catch { sp_Ln.Value = string.Empty; }
								pndata.SvXProps.Add(sp_Ln);
							}
							for (int i = 0; i < pt_Ud.Count; i++)
							{
								var p_Ud = pt_Ud.Item(i);
								SurveyPointXPropertyInfo sp_Ud = new SurveyPointXPropertyInfo();
								sp_Ud.XmlName = p_Ud.Name;
								foreach (SurveyPointXPropertyInfo s in this.m_svptUdpColl)
								{
									if (sp_Ud.XmlName == s.XmlName)
									{
										sp_Ud.DisplayName = s.DisplayName;
										sp_Ud.Type = SvXPropType.UserDefined;
										break;
									}
								}
								try { sp_Ud.Value = p_Ud.Value.ToString(); } catch { sp_Ud.Value = string.Empty; }
								pndata.SvXProps.Add(sp_Ud);
							}
							try
							{
								pndata.Name = pt.Name;
							}
							catch
							{
								pndata.Name = string.Empty;
							}
							pndata.Number = pt.Number;
							pndata.Northing = pt.Northing;
							pndata.Easting = pt.Easting;
							pndata.Elevation = pt.Elevation;
							// Survey points have no full description here, so that column stays
							// empty.
							pndata.FullDescription = string.Empty;
							pndata.RawDescription = pt.Description;
							NEPoints.Add(pndata);
						}
						NEPoints.Sort();
					}
				}
			}
			// Nothing below runs when no points were collected; only the total label is refreshed.
			if (NEPoints.Count > 0)
			{
				initProgressDlg(LocalizedStrings.Str_PointProximityReport,
					LocalizedStrings.PointSearch_Lbl_Searching, 0, NEPoints.Count,
					true, false, 0, 0);
				// If a tolerance box does not convert to a number, the search uses 0.0001 for that
				// tolerance.
				double dTolerance = 0.0001;
				double dVertTolerance = 0.0001;
				try
				{
					dTolerance = System.Convert.ToDouble(this.txtTolerance.Text);
				}
				catch
				{
				}
				try
				{
					dVertTolerance = System.Convert.ToDouble(this.txtVertTolerance.Text);
				}
				catch
				{
				}
				// The drawing's ambient distance unit is read here. When it is not meters, survey
				// tolerances are converted from display units to metric before they are compared
				// with survey coordinates, and survey coordinates are converted back for display.
				bool IsSvDbMtrs = false;
				if (global::Autodesk.Civil.Custom.Utilities.C3DCOM.AeccSurveyDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings.Unit.Value
					== global::Autodesk.AECC.Interop.Land.AeccCoordinateUnitType.aeccCoordinateUnitMeter)
				{
					IsSvDbMtrs = true;
				}
				if (isSurveyDb && !IsSvDbMtrs)
				{
					dTolerance = svSetting.ConvertUiToMetric(dTolerance);
					dVertTolerance = svSetting.ConvertUiToMetric(dVertTolerance);
				}
				// Flips between base points that produced rows, so all rows from one base point
				// share one background.
				bool bColor = false;
				try
				{
					List<PointNEData> RangePoints = new List<PointNEData>();
					List<PointNEData> TempPoints = new List<PointNEData>();
					PointNEData pndata = new PointNEData();
					// For each base point i, candidates are collected from i+1 onward while the
					// northing gap stays within tolerance. A candidate is added before the gap is
					// tested, so the first point past the window is also taken, and the distance
					// check removes it. Example with tolerance 0.1 and northings 10.00, 10.05 and
					// 10.20: for i = 0 both later points are taken, and 10.20 is dropped later
					// because its distance is at least 0.2.
					for (int i = 0; i < NEPoints.Count - 1; i++)
					{
						// Returning from inside the try still runs the finally block, which
						// refilters the now empty grid; the total label is not updated on this
						// path.
						if (_dlgProg.IsCancelled == true)
						{
							_dlgProg.stop();
							m_dgv.Rows.Clear();
							return;
						}
						_dlgProg.incrementMain();
						// The row count before this base point; it is compared afterwards to
						// decide whether to flip bColor.
						int currentRows = m_dgv.Rows.Count;
						int j = i + 1;
						pndata = NEPoints[i];
						RangePoints.Clear();
						TempPoints.Clear();
						double difference = 0.0;
						while (difference <= dTolerance)
						{
							difference = NEPoints[j].Northing - pndata.Northing;//sorted in ascending order
							RangePoints.Add(NEPoints[j]);
							// in order to get the range of northing values specified by the user
							j++;
							if (j >= NEPoints.Count)
							{
								break;
							}
						}
						// A quick easting test comes first, then an elevation test when the
						// vertical check is on.
						foreach (PointNEData i_pndata in RangePoints)
						{
							double dEastingDiff = Math.Abs(pndata.Easting - i_pndata.Easting);
							double dElevationDiff = Math.Abs(pndata.Elevation - i_pndata.Elevation);
							if (dEastingDiff <= dTolerance)
							{
								if (chkVertTolerance.Checked == true)
								{
									if (dElevationDiff <= dVertTolerance)
									{
										TempPoints.Add(i_pndata);
									}
								}
								else
								{
									TempPoints.Add(i_pndata);
								}
							}
						}
						foreach (PointNEData i_pndata in TempPoints)
						{
							//finally check the horizontal distance against the tolerance
							double Distance = Autodesk.Civil.Custom.Utilities.CalculationUtilities.
								Distance2D(pndata.Easting, pndata.Northing,i_pndata.Easting, i_pndata.Northing);
							if (Distance <= dTolerance)
							{
								// PointAlreadyAdded skips the pair when the grid already holds its
								// numbers, so a pair listed as (A, B) is not listed again as (B,
								// A).
								if (PointAlreadyAdded(pndata, i_pndata) == false)
								{
									string Elevation = string.Empty;
									// Elevations at or below NullElev are shown as an empty cell.
									if (pndata.Elevation > Utilities.PointUtilities.NullElev)
									{
										if (!isSurveyDb)
										{
											Elevation = Utilities.FormattingUtilities.ConvertElevationToCurrentAmbientSetting(pndata.Elevation);
										}
										else
										{
											if (isSurveyDb && !IsSvDbMtrs)
											{
												Elevation = Utilities.FormattingUtilities.
													ConvertElevationToCurrentAmbientSetting(svSetting.ConvertMetricToUi(pndata.Elevation));
											}
											else
											{
												Elevation = Utilities.FormattingUtilities.ConvertElevationToCurrentAmbientSetting(pndata.Elevation);
											}
										}
									}
									// Values go in the column order the constructor set: number,
									// closest number, name, closest name, northing, easting,
									// elevation, raw description and full description, then the
									// property columns. Coordinates, elevation and descriptions
									// come from the base point pndata, while property values come
									// from the matched point i_pndata.
									List<object> RowDataCol = new List<object>();
									RowDataCol.Add(pndata.Number.ToString());
									RowDataCol.Add(i_pndata.Number.ToString());
									RowDataCol.Add(pndata.Name);
									RowDataCol.Add(i_pndata.Name);
									if(!isSurveyDb)
									{
										RowDataCol.Add(Utilities.FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(pndata.Northing));
									}
									else 
									{
										if (isSurveyDb && !IsSvDbMtrs)
										{
											RowDataCol.Add(Utilities.FormattingUtilities.
												ConvertCoordinateToCurrentAmbientSetting(svSetting.ConvertMetricToUi(pndata.Northing)));
										}
										else
										{
											RowDataCol.Add(Utilities.FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(pndata.Northing));
										}
									}
									if (!isSurveyDb)
									{
										RowDataCol.Add(Utilities.FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(pndata.Easting));
									}
									else
									{
										if (isSurveyDb && !IsSvDbMtrs)
										{
											RowDataCol.Add(Utilities.FormattingUtilities.
												ConvertCoordinateToCurrentAmbientSetting(svSetting.ConvertMetricToUi(pndata.Easting)));
										}
										else
										{
											RowDataCol.Add(Utilities.FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(pndata.Easting));
										}
									}
									RowDataCol.Add(Elevation);
									RowDataCol.Add(pndata.RawDescription);
									RowDataCol.Add(pndata.FullDescription);
									if (!isSurveyDb)
									{
										// A drawing point carries one value per property in the
										// order they were read, and they are added in that order
										// after the fixed columns.
										foreach (UserDefinedProperty udp in i_pndata.UDPs)
										{
											RowDataCol.Add(udp.Value);
										}
									}
									else
									{
										// A survey point holds only the properties it has: each
										// value goes under the column named after its property,
										// and a column the point has none of gets an empty cell.
										foreach (string sColName in this.m_sUdpColNames)
										{
											SurveyPointXPropertyInfo sp = i_pndata.SvXProps.Find(x => (string.IsNullOrEmpty(x.DisplayName) ? x.XmlName : x.DisplayName) == sColName);
											RowDataCol.Add(sp == null ? string.Empty : sp.Value);
										}
									}
									// While bColor is set, every cell of the new row is painted
									// AntiqueWhite.
									int rowIndex = this.m_dgv.Rows.Add(RowDataCol.ToArray());
									if (bColor)
									{
										foreach (DataGridViewCell cell in this.m_dgv.Rows[rowIndex].Cells)
										{
											cell.Style.BackColor = Color.AntiqueWhite;
										}
									}
								}
							}
						}
						// Example: base point 1 adds two plain rows, base point 2 adds none so
						// there is no flip, and base point 3 adds one AntiqueWhite row.
						if (currentRows < this.m_dgv.Rows.Count)
						{
							bColor = !bColor;
						}
					}
				}
				catch (System.Exception ex)
				{
					// The search stops here, and the message tells that the rows listed may not be all.
					System.Windows.Forms.MessageBox.Show(ex.Message, LocalizedStrings.MsgForm_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				finally
				{
					// Filtering again applies any checked filters to the new rows.
					// ApplyPointFilters also stops the progress dialog.
					ApplyPointFilters(); 
					if (_dlgProg.IsCancelled == false)
					{
						_dlgProg.stop();
					}
				}
			}
			this.m_lblTotal.Text = LocalizedStrings.PointReport_Total + getVisibleRowsCount();
		}

		/// <summary>
		/// Write an HTML file and launch it to display to user.
		/// </summary>
		private void btnCreateReport_Click(object sender, EventArgs e)
		{
			// The report contains only the grid rows that are visible after filtering.
			WriteReport();
		}

		private void m_btnApplyPtFilters_Click(object sender, EventArgs e)
		{
			ApplyPointFilters();
		}

		private void tabControl1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter, whenever the tab control receives it, reapplies the filters.
			if (e.KeyChar == '\r')
			{
				ApplyPointFilters();
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Draws each tab header with the system control colors and centered text shifted down by 3
		/// pixels. The selected tab gets a new Font, which is disposed here; other tabs use e.Font,
		/// which belongs to the event and is not disposed. Drawing errors are ignored.
		/// </summary>
		private void ChangeTabColor(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			try
			{
				System.Drawing.Font TabFont;
				System.Drawing.Brush BackBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Control);//Les background
				System.Drawing.Brush ForeBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.ControlText);//Le foreground du text
				if (e.Index == this.tabControl1.SelectedIndex)
				{
					TabFont = new System.Drawing.Font(e.Font, System.Drawing.FontStyle.Regular);
				}
				else
				{
					TabFont = e.Font;
				}
				string TabName = this.tabControl1.TabPages[e.Index].Text;
				System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
				sf.Alignment = System.Drawing.StringAlignment.Center;
				e.Graphics.FillRectangle(BackBrush, e.Bounds);
				System.Drawing.Rectangle r = e.Bounds;
				r = new System.Drawing.Rectangle(r.X, r.Y + 3, r.Width, r.Height - 3);
				e.Graphics.DrawString(TabName, TabFont, ForeBrush, r, sf);
				sf.Dispose();
				if (e.Index == this.tabControl1.SelectedIndex)
				{
					TabFont.Dispose();
					BackBrush.Dispose();
					ForeBrush.Dispose();
				}
				else
				{
					BackBrush.Dispose();
					ForeBrush.Dispose();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Each comma-separated name may contain at most one '*' wildcard. For example, "A*,B**"
		/// fails on its second name. A failure shows a message, clears the box and returns false.
		/// </summary>
		private bool PointNameSearchValidation()
		{
			int iSearchindex = 0;
			int iCount = 0;
			int iLimit = 1; //Max match of * as wildcard
			int iAsterisk = -1;
			bool IsValid = true;
			string[] sDelimNames = txtPointName.Text.Trim().Split(',');
			foreach (string sName in sDelimNames)
			{
				iCount = 0;
				iSearchindex = 0;
				do
				{
					// The search resumes just after the last asterisk found, so each asterisk is
					// counted once.
					iAsterisk = sName.IndexOf("*", iSearchindex, StringComparison.Ordinal);
					if (iAsterisk > -1)
					{
						iSearchindex = iAsterisk + 1;
						iCount++;
						if (iLimit > -1)
						{
							if (iCount > iLimit)
							{
								IsValid = false;
								// The break leaves only this name's loop; later names are still
								// scanned, but IsValid stays false.
								break;
							}
						}
					}
				} while (iAsterisk > -1);
			}
			if (IsValid == false)
			{
				MessageBox.Show(LocalizedStrings.PointSearch_Msg_DescriptionCheck, LocalizedStrings.ReportUtilities_Msg_Title,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.txtPointName.Text = "";
			}
			return IsValid;
		}

		// Selecting area of bounding polyline for report filter.
		private void btnSelectAreaObject_Click(object sender, EventArgs e)
		{
			object oSelObject = null;
			// Any earlier area is dropped first, so a cancelled or wrong pick leaves no area set.
			this.SelectedObjectArea = null;
			oSelObject = Utilities.SelectionUtilities.SelectSingleObject(LocalizedStrings.PointSearch_Form_SelectAreaObject);
			if (oSelObject != null)
			{
				try
				{
					// The selection is tried as a Polyline, then a ParcelSegment, then a
					// SurveyFigure; each failed cast falls to the next catch, and only a closed
					// object is kept. An open object gives the not-closed message, and a type
					// matching none of the three gives the wrong-object message.
					global::Autodesk.AutoCAD.DatabaseServices.Polyline poly = (global::Autodesk.AutoCAD.DatabaseServices.Polyline)oSelObject;
					if (poly.Closed)
					{
						this.SelectedObjectArea = poly;
					}
					else
					{
						MessageBox.Show(LocalizedStrings.CogoPointReport_Msg_AreaNotClosed,
					LocalizedStrings.PointReport_Msg_Title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
					}
				}
				catch
				{
					try
					{
						global::Autodesk.Civil.DatabaseServices.ParcelSegment parSeg =
							(global::Autodesk.Civil.DatabaseServices.ParcelSegment)oSelObject;
						if (parSeg.Closed)
						{
							this.SelectedObjectArea = parSeg;
						}
						else
						{
							MessageBox.Show(LocalizedStrings.CogoPointReport_Msg_AreaNotClosed,
						LocalizedStrings.PointReport_Msg_Title,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
						}
					}
					catch
					{
						try
						{
							global::Autodesk.Civil.DatabaseServices.SurveyFigure svFig =
							(global::Autodesk.Civil.DatabaseServices.SurveyFigure)oSelObject;
							if (svFig.Closed)
							{
								this.SelectedObjectArea = svFig;
							}
							else
							{
								MessageBox.Show(LocalizedStrings.CogoPointReport_Msg_AreaNotClosed,
						LocalizedStrings.PointReport_Msg_Title,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
							}
						}
						catch
						{
							MessageBox.Show(LocalizedStrings.CogoPointReport_Msg_WrongObjectSelected,
						LocalizedStrings.PointReport_Msg_Title,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
						}
					}
				}
				// Filters are reapplied only when a closed object was kept.
				if (this.SelectedObjectArea != null)
				{
					ApplyPointFilters();
				}
			}
		}

		/// <summary>
		/// Adds filters to the report columns according to points selected.
		/// </summary>
		/// <remarks>Set chkbox true for filters to apply.</remarks>
		private void ApplyPointFilters()
		{
			// If no filtering selected, simply return
			if (chkPointName.Checked == false && chkDescription.Checked == false
				&& chkelevationRange.Checked == false && chkArea.Checked == false
				&& m_chkUDP_Classes.Checked == false)
			{
				// With no filter checked, every row is shown again and the progress dialog is
				// stopped, as on the normal exit.
				for (int i = 0; i < m_dgv.Rows.Count; i++)
				{
					m_dgv.Rows[i].Visible = true;
				}
				if (_dlgProg.IsCancelled == false)
				{
					_dlgProg.stop();
				}
				return;
			}

			string sLow = string.Empty;
			string sHigh = string.Empty;

			// Both bounds must convert to doubles before any row is touched; otherwise a message
			// is shown and the grid stays as it was.
			if (chkelevationRange.Checked == true)
			{
				sLow = txtStartElevation.Text.Trim();
				sHigh = txtEndElevation.Text.Trim();
				if (!ValidElevationValue(sLow) || !ValidElevationValue(sHigh))
				{
					System.Windows.Forms.MessageBox.Show(LocalizedStrings.PointSearch_Msg_ElevationCheck, LocalizedStrings.PointReport_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			try
			{
				initProgressDlg(LocalizedStrings.Str_PointProximityReport, LocalizedStrings.Str_ApplyingPointFilters,
					0, m_dgv.Rows.Count,
					true, false, 0, 0);
				// When a search already has the dialog showing, the dialog is reset for the filter
				// phase but not started again.
				if (_dlgProg.Visible == false)
				{
					_dlgProg.start();
				}
				for (int iRowIndex = 0; iRowIndex < m_dgv.Rows.Count; iRowIndex++)
				{
					try
					{
						// Check if user pressed stop button. If so, stop progress bar.
						if (_dlgProg.IsCancelled == true)
						{
							_dlgProg.stop();
							return;
						}
						_dlgProg.incrementMain();

						DataGridViewRow selectedRow = m_dgv.Rows[iRowIndex];
						// Each checked filter with usable input adds one test to this row's
						// manager, and manageVisibility then sets the row's visibility.
						Utilities.DataGridViewRowVisibilityManager rw = new Utilities.DataGridViewRowVisibilityManager(selectedRow);

						// PointName filter
						if (chkPointName.Checked == true)
						{
							// An empty name or description box adds no test, so that filter has no
							// effect until text is entered.
							if (txtPointName.Text.Trim() != string.Empty)
							{
								string pointname = selectedRow.Cells[LocalizedStrings.PointReport_Property_PointName].Value.ToString();
								rw.addFilter(new Utilities.PointNameFilter(pointname, txtPointName.Text.Trim()));
							}
						}
						// Description filter
						if (chkDescription.Checked == true)
						{
							if (txtDescription.Text.Trim() != string.Empty)
							{
								string sFiltrDesc = selectedRow.Cells[LocalizedStrings.PointReport_Property_RawDescription].Value.ToString();
								rw.addFilter(new Utilities.PointDescriptionFilter(sFiltrDesc, txtDescription.Text.Trim()));
							}
						}
						// Elevation filter
						if (chkelevationRange.Checked == true)
						{
							// Elevation cells hold formatted text. An empty elevation makes the
							// conversion throw, and the catch below then hides the row.
							double dElevationFiltr = System.Convert.ToDouble(selectedRow.Cells[LocalizedStrings.PointReport_Property_Elevation].Value.ToString());
							rw.addFilter(new Utilities.PointElevationFilter(dElevationFiltr, System.Convert.ToDouble(sLow), System.Convert.ToDouble(sHigh)));
						}
						string PointFilterName = this.m_cbUDP_Name.Text;
						string PointFilterValue = this.m_txtUDP_Value.Text;
						// The property filter applies only to drawing points. The grid column is
						// looked up by the selected property name with "_" for spaces, as
						// AddPropertyRows named it.
						if ((m_chkUDP_Classes.Checked) && (radioDrawingPoints.Checked) && PointFilterName != "" && PointFilterValue != "")
						{
							string PointFilterString = selectedRow.Cells[PointFilterName.Replace(" ", "_")].Value.ToString();
							rw.addFilter(new Utilities.PointUDPFilter(PointFilterString, PointFilterValue));
						}
						// Area filter
						if (chkArea.Checked == true)
						{
							double dNorthingFiltr = System.Convert.ToDouble(selectedRow.Cells[LocalizedStrings.PointReport_Property_Northing].Value.ToString());
							double dEastingFiltr = System.Convert.ToDouble(selectedRow.Cells[LocalizedStrings.PointReport_Property_Easting].Value.ToString());
							rw.addFilter(new Utilities.PointAreaFilter(dNorthingFiltr, dEastingFiltr, this.SelectedObjectArea));
						}
						rw.manageVisibility();
					}
					catch
					{
						// Any failure while testing a row hides that row instead of stopping the
						// filtering.
						m_dgv.Rows[iRowIndex].Visible = false;
					}
				}
			}
			catch
			{
			}
			// The total counts only the visible rows.
			this.m_lblTotal.Text = LocalizedStrings.PointReport_Total + getVisibleRowsCount();
			if (_dlgProg.IsCancelled == false)
			{
				_dlgProg.stop();
			}
		}

		/// <summary>
		/// Get total number of points in report grid.
		/// </summary>
		/// <remarks>Only visible rows are counted.</remarks>
		private int getVisibleRowsCount()
		{
			// Counts the rows whose Visible flag is set; an empty grid gives zero.
			int iCount = 0;
			if (m_dgv.Rows.Count > 0)
			{
				for (int i = 0; i < m_dgv.Rows.Count; i++)
				{
					if (m_dgv.Rows[i].Visible == true)
					{
						iCount++;
					}
				}
			}
			return iCount;
		}

		private string GetCurrentPrecision()
		{
			// Builds one unit of the last coordinate decimal from the ambient coordinate
			// precision: "0.", then precision minus one zeros, then "1". A precision of 3 gives
			// "0.001", and a precision of 0 or 1 gives "0.1".
			string Precision = "";
			int iFormatPrec = global::Autodesk.Civil.Custom.Utilities.C3DCOM.AeccSurveyDb.Settings.DrawingSettings.
				AmbientSettings.CoordinateSettings.Precision.Value;
			for (int i = 0; i < iFormatPrec - 1; i++)
			{
				Precision += "0";
			}
			Precision = "0." + Precision + "1";
			return Precision;
		}

		private bool ValidElevationValue(string strCheck)
		{
			bool Validity = false;
			try
			{
				double dValue = System.Convert.ToDouble(strCheck);
				Validity = true;
			}
			catch
			{
			}
			return Validity;
		}

		private void GetMaxMinElevation(out double MinElevation, out double MaxElevation)
		{

			// Both values start at plus and minus one trillion and are narrowed over the drawing
			// points or, in survey mode, over the points of the project whose name matches the
			// combo text.
			MinElevation = 1000000000000;
			MaxElevation = -1000000000000;


			global::Autodesk.AECC.Interop.UiLand.IAeccDocument doc = Utilities.C3DCOM.AeccDoc;
			if (this.radioDrawingPoints.Checked)
			{
				for (int i = 0; i < doc.Points.Count; i++)
				{
					foreach (global::Autodesk.AECC.Interop.Land.AeccPoint point in doc.Points)
					{
						if (MinElevation > point.Elevation)
						{
							MinElevation = point.Elevation;
						}
						if (MaxElevation < point.Elevation)
						{
							MaxElevation = point.Elevation;
						}
					}
				}
			}
			else
			{
				global::Autodesk.AECC.Interop.Survey.AeccSurveyProject svProj = null;
				global::Autodesk.AECC.Interop.Survey.AeccSurveyPoint svPoint = null;
				var svProjects = Utilities.C3DCOM.AeccSurveyDoc.Projects;
				for (int i = 0; i < svProjects.Count; i++)
				{
					svProj = svProjects[i];
					if (this.cmbSurveyDatabase.Text == svProj.Name)
					{
						break;
					}
				}
				foreach (var pt in (int[])svProj.GetPointNumbers())
				{
					svPoint = svProj.GetPointByNumber(pt);
					if (MinElevation > svPoint.Elevation)
					{
						MinElevation = svPoint.Elevation;
					}
					if (MaxElevation < svPoint.Elevation)
					{
						MaxElevation = svPoint.Elevation;
					}
				}
			}
		}

		private bool PointAlreadyAdded(PointNEData pt, PointNEData ptMatch)
		{
			// Reads the point number and the closest-point number of every grid row into two
			// lists, then looks for the pair across those lists rather than within a single row.
			// Example: with an existing row (5, 7), the pair (7, 5) counts as added because 5 is
			// already listed as a point number.
			bool bAlreadyAdded = false;
			List<string> PtNumCol = new List<string>();
			List<string> PtMatchCol = new List<string>();
			for (int i = 0; i < m_dgv.Rows.Count; i++)
			{
				string act_PtNum = this.m_dgv.Rows[i].Cells[LocalizedStrings.PointReport_Property_PointNumber].Value.ToString();
				string act_PtMatchNum = this.m_dgv.Rows[i].Cells[LocalizedStrings.PointReport_Property_ClosestPointNumber].Value.ToString();
				PtNumCol.Add(act_PtNum);
				PtMatchCol.Add(act_PtMatchNum);
			}
			if (PtNumCol.Contains(pt.Number.ToString()))
			{
				if (PtMatchCol.Contains(ptMatch.Number.ToString()))
				{
					bAlreadyAdded = true;
				}
			}

			if (PtNumCol.Contains(ptMatch.Number.ToString()) || PtMatchCol.Contains(pt.Number.ToString()))
			{
				bAlreadyAdded = true;
			}
			return bAlreadyAdded;
		}

		private void ChangeRowBackColor(System.Drawing.Color color, DataGridView grid, int ptNum)
		{
			// Paints every cell of every row in the grid with the given color.
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				foreach (DataGridViewCell cell in grid.Rows[i].Cells)
				{
					cell.Style.BackColor = color;
				}
			}
		}

		/// <summary>
		/// Write the report.
		/// </summary>
		private void WriteReport()
		{
			// The HTML is written to the report settings control's temporary file. m_header starts
			// with the title, can be extended by RenderUserSetting, and ends with the tab-joined
			// column headings.
			m_header = new List<string>();
			Utilities.HTMLReportWriter htmlW = new Utilities.HTMLReportWriter(m_rs.TempHTMLFile);
			htmlW.HtmlBegin();
			htmlW.RenderHeader(LocalizedStrings.PointSearch_Html_Title);
			m_header.Add(LocalizedStrings.PointSearch_Html_Title);
			htmlW.BodyBegin();
			htmlW.RenderH(LocalizedStrings.PointSearch_Html_Title, 1, "center");
			htmlW.RenderUserSetting(ref m_header);
			htmlW.RenderDateInfo();
			List<string> aHeaders = new List<string>();
			// Each key names a grid column, with spaces written as underscores, and each value is
			// the heading to show; only these columns reach the report, in the dictionary's order.
			Dictionary<string, string> dict = this.m_rs.GetReportSettings();
			foreach (KeyValuePair<string, string> kvp in dict)
			{
				aHeaders.Add(kvp.Value);
			}
			string header = string.Empty;
			for (int i = 0; i < aHeaders.Count; i++)
			{
				if (i == 0)
				{
					header = aHeaders[i];
				}
				else
				{
					header = header + "\t" + aHeaders[i];
				}
			}
			m_header.Add(header);
			// Indexed by grid row. Hidden rows keep a null entry, which the table loop below
			// skips.
			List<string>[] strRows = new List<string>[this.m_dgv.RowCount];
			m_rows = new List<string>();
			for (int r = 0; r < this.m_dgv.RowCount; r++)
			{
				DataGridViewRow row = this.m_dgv.Rows[r];
				if (this.m_dgv.Rows[r].Visible == true)
				{
					string sRow = string.Empty;
					strRows[r] = new List<string>();
					int i = 0;
					foreach (KeyValuePair<string, string> kvp in dict)
					{
						// A cell that cannot be read is skipped, so that row's text line and table
						// row simply carry fewer values.
						try
						{
							if (i == 0)
							{
								sRow = row.Cells[kvp.Key.Replace(" ", "_")].Value.ToString();
							}
							else
							{
								sRow = sRow + "\t" + row.Cells[kvp.Key.Replace(" ", "_")].Value.ToString();
							}
							i++;
							strRows[r].Add(row.Cells[kvp.Key.Replace(" ", "_")].Value.ToString());
						}
						catch { }
					}
					m_rows.Add(sRow);
				}
			}
			htmlW.RenderBr();
			htmlW.TableBegin("1", "100%");
			htmlW.TrBegin();
			foreach (string hdr in aHeaders)
			{
				htmlW.RenderTd(hdr, true, "center", null);
			}
			htmlW.TrEnd();
			for (int r = 0; r < this.m_dgv.RowCount; r++)
			{
				if (strRows[r] != null)
				{
					htmlW.TrBegin();
					foreach (var col in strRows[r])
					{
						htmlW.RenderTd(col, false, "right", null);
					}
					htmlW.TrEnd();
				}
			}
			htmlW.TableEnd();
			htmlW.RenderBr();
			htmlW.BodyEnd();
			htmlW.HtmlEnd();
			// The header and row lines are set on the control before GenerateReport is called.
			m_rs.Header = m_header;
			m_rs.Rows = m_rows;
			m_rs.GenerateReport();
		}

		private void reportSettings_ColumnChanged(object sender, Controls.ColumnEventArgs e)
		{
			// Copies the heading and the shown state chosen in the report settings to the grid
			// column with the same name.
			this.m_dgv.Columns[e.ColumnName].HeaderText = e.ColumnHeader;
			this.m_dgv.Columns[e.ColumnName].Visible = e.ColumnDisplayed;
		}

		private void reportSettings_RowChanged(object sender, Controls.RowEventArgs e)
		{
			// Moves the grid column to the display position chosen in the report settings.
			this.m_dgv.Columns[e.ColumnName].DisplayIndex = e.NewDisplayIndex;
		}
		#endregion
	}
}
