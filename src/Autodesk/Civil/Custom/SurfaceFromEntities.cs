/*
 * A dialog that scans model space in the active drawing for polylines, 3D polylines, lines, text,
 * block references and points, and lists their layers in a linework grid and a points grid. It
 * then adds the objects on the checked layers to a new or existing TIN surface. The constructor
 * loads default options from the Civil command settings and fills six entity lists, one pass over
 * model space per list. Shown groups those lists by layer into grid rows. The Import button
 * validates the form, then adds points, text, blocks, lines, breaklines and contours inside one
 * transaction, then rebuilds the surface and commits. Save and Load Setup write the grid state to
 * a semicolon-separated text file and match it back by layer.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

using AcD = Autodesk.AutoCAD.DatabaseServices;

using Autodesk.Civil.Custom.Utilities;

namespace Autodesk.Civil.Custom
{
	/// <summary>
	/// A modeless-capable form whose state lives in the entity lists, the option flags and the two
	/// grids; every import reads the grids afresh, so the grid contents are the only selection
	/// state.
	/// </summary>
	public class SurfaceFromEntities : System.Windows.Forms.Form
	{
		/// <summary>
		/// These flags copy the check state of the four contour menu items through setUiSettings.
		/// They are passed to SurfaceMinimizeFlatAreaOptions when contours are added, so they must
		/// match the menu at import time.
		/// </summary>
		bool m_bAddPointsToEdges;
		bool m_bAddPointsToTriangles;
		bool m_bFillGaps;
		bool m_bSwapEdges;

		/// <summary>
		/// These are the elevation limits, seeded from the create-surface settings. The Z text
		/// boxes update them as the user types, and import parses them again before use.
		/// </summary>
		double m_dMinZ;
		double m_dMaxZ;

		/// <summary>
		/// The constructor fills each entity list once. Shown reads Layer and Linetype from them to
		/// build grid rows. Import filters them by layer name to get ObjectIds and, for point
		/// files, positions.
		/// </summary>
		List<Autodesk.AutoCAD.DatabaseServices.Entity> m_listLine = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
		List<Autodesk.AutoCAD.DatabaseServices.Entity> m_listDBText = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
		List<Autodesk.AutoCAD.DatabaseServices.Entity> m_listBlockRef = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
		/// <summary>
		/// The contour list holds both lightweight Polyline and Polyline2d entities. The breakline
		/// list holds Polyline3d entities.
		/// </summary>
		List<Autodesk.AutoCAD.DatabaseServices.Entity> m_listContour = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
		List<Autodesk.AutoCAD.DatabaseServices.Entity> m_listBreakline = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
		List<Autodesk.AutoCAD.DatabaseServices.Entity> m_listDBPoint = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();

		/// <summary>
		/// Load sets this to the drawing's folder with a trailing separator. It is the start folder
		/// for the setup dialogs and the prefix for generated .pts files.
		/// </summary>
		string m_sDefaultPath = String.Empty;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ComboBox cmb_Existing;
		private System.Windows.Forms.GroupBox gBoxApply;
		private System.Windows.Forms.TextBox txt_Create;
		private System.Windows.Forms.RadioButton rbtn_Existing;
		private System.Windows.Forms.RadioButton rbtn_Create;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// The linework grid has four columns: Select, Layer, a hidden Linetype used to match saved
		/// setups, and Description. A description is required on every checked row at import.
		/// </summary>
		private DataGridView m_dgvLinework;
		private DataGridViewCheckBoxColumn m_colSelect_Lw;
		private DataGridViewTextBoxColumn m_colLayer_Lw;
		private DataGridViewTextBoxColumn m_colLinetype_Lw;
		private Panel panel2;
		private Button btn_Close;
		private Button m_btnImport;
		/// <summary>
		/// The points grid has three columns: Select, Layer and File. The File column is visible
		/// only while the create-point-files box is checked.
		/// </summary>
		private DataGridView m_dgvPoints;
		private DataGridViewCheckBoxColumn m_colSelect_Pts;
		private DataGridViewTextBoxColumn m_colLayer_Pts;
		private DataGridViewTextBoxColumn m_colFile_Pts;
		private Label label1;
		private Label lblSurfaceDesc;
		private TextBox txtSurfaceDesc;
		private Autodesk.Civil.Custom.Utilities.CtrlWindowState ctrlWindowState1;
		private Label label2;
		private ComboBox cmb_SurfaceStyle;
		private GroupBox gbDescription;
		private Label txtReportDescription;
		private Label lbl_datagridview;
		private CheckBox m_chkCreatePointFiles;
		private GroupBox m_gpSupp;
		private TextBox txtMidOrdinateDist;
		private Label label5;
		private Label label6;
		private TextBox txtSuppDistance;
		private GroupBox m_gpWeed;
		private Label label4;
		private TextBox txtWeedingAngle;
		private Label label3;
		private TextBox txtWeedingDistance;
		private CheckBox m_chkWeeding;
		private Label lblprogress;
		private GroupBox m_gbContourData;
		private Panel panel1;
		private Button btn_LoadSetup;
		private Button btn_SaveSetup;
		private DataGridViewTextBoxColumn m_colDesc_Lw;
		private TextBox m_tbMaxZ;
		private TextBox m_tbMinZ;
		private CheckBox m_chkApplyMaxZ;
		private CheckBox m_chkApplyMinZ;
		private Panel m_panelContours;
		private ToolStrip m_ts;
		private ToolStripDropDownButton m_dd;
		private ToolStripMenuItem m_miFillGaps;
		private ToolStripMenuItem m_miSwapEdges;
		private ToolStripMenuItem m_miAddPointsToTriangles;
		private ToolStripMenuItem m_miAddPointsToEdges;

		/// <summary>
		/// Builds the form, copies command defaults into the controls, then runs the six
		/// model-space scans behind a wait window before the form is first shown.
		/// </summary>
		public SurfaceFromEntities()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These values come from the drawing's Civil settings and only pre-fill the controls;
			// import reads the controls, not the settings.
			CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
			Autodesk.Civil.Settings.SettingsCmdCreateSurface setCmdCreateSurface = civDoc.Settings.GetSettings<Autodesk.Civil.Settings.SettingsCmdCreateSurface>();

			m_chkApplyMinZ.Checked = setCmdCreateSurface.BuildOptions.ExcludeElevationsLessThan.Value;
			m_dMinZ = setCmdCreateSurface.BuildOptions.ElevationLessThan.Value;
			m_tbMinZ.Text = m_dMinZ.ToString();

			m_chkApplyMaxZ.Checked = setCmdCreateSurface.BuildOptions.ExcludeElevationsGreaterThan.Value;
			m_dMaxZ = setCmdCreateSurface.BuildOptions.ElevationGreaterThan.Value;
			m_tbMaxZ.Text = m_dMaxZ.ToString();

			Autodesk.Civil.Settings.SettingsCmdAddSurfaceContours setCmdAddContour = civDoc.Settings.GetSettings<Autodesk.Civil.Settings.SettingsCmdAddSurfaceContours>();
			txtMidOrdinateDist.Text = setCmdAddContour.AddDataOptions.MidOrdinateDistance.Value.ToString();
			txtSuppDistance.Text = setCmdAddContour.AddDataOptions.SupplementingDistance.Value.ToString();
			txtWeedingDistance.Text = setCmdAddContour.AddDataOptions.WeedingDistance.Value.ToString();
			txtWeedingAngle.Text = setCmdAddContour.AddDataOptions.WeedingAngle.Value.ToString();
			m_miAddPointsToEdges.Checked = setCmdAddContour.AddDataOptions.AddPointsToFlatEdges.Value;
			m_miAddPointsToTriangles.Checked = setCmdAddContour.AddDataOptions.AddPointsToFlatTriangles.Value;
			m_miFillGaps.Checked = setCmdAddContour.AddDataOptions.FillGapsInContourData.Value;
			m_miSwapEdges.Checked = setCmdAddContour.AddDataOptions.SwapEdges.Value;

			// Hide the Linetype column from users, used for internal comparison only
			m_dgvLinework.Columns[m_colLinetype_Lw.Name].Visible = false;
			// The File column starts hidden; chkCreatePointFiles_CheckedChanged shows it when
			// point files are requested.
			m_dgvPoints.Columns[m_colFile_Pts.Name].Visible = false;
			// Row 5 holds the Save and Load Setup panel. This widens it from the designer's 35
			// pixels to 110.
			this.tableLayoutPanel1.RowStyles[5].Height = 110;

			// The scans block the UI thread, so each prompt change is followed by Refresh to
			// repaint the wait window before the next scan starts.
			WaitMessage showWait = new WaitMessage();
			showWait.prompt = LocalizedStrings.SurfaceFromEntities_LoadingPrompt;
			Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			showWait.Show();
			// Centres the wait window over the drawing window. For example, a window at Y=100 with
			// height 800 and a wait window of height 100 gives 100 + 400 - 50 = 450.
			showWait.Top = Autodesk.AutoCAD.Windows.WindowExtension.GetLocation(doc.Window).Y + ((Autodesk.AutoCAD.Windows.WindowExtension.GetSize(doc.Window).Height) / 2 - (showWait.Size.Height / 2));
			showWait.Left = Autodesk.AutoCAD.Windows.WindowExtension.GetLocation(doc.Window).X + ((Autodesk.AutoCAD.Windows.WindowExtension.GetSize(doc.Window).Width) / 2 - (showWait.Size.Width / 2));
			showWait.Refresh();

			showWait.prompt = LocalizedStrings.SurfaceFromEntities_LoadingContours;
			showWait.Refresh();
			// Each get method takes its own document lock and transaction and walks model space
			// again, so six full passes are made. The three point-type scans share one prompt.
			getPolyline2dObjects();

			showWait.prompt = LocalizedStrings.SurfaceFromEntities_LoadingBreaklines;
			showWait.Refresh();
			getPolyline3dObjects();

			showWait.prompt = LocalizedStrings.SurfaceFromEntities_LoadingLines;
			showWait.Refresh();
			getLineObjects();

			showWait.prompt = LocalizedStrings.SurfaceFromEntities_LoadingPoints;
			showWait.Refresh();
			getDBTextObjects();

			showWait.prompt = LocalizedStrings.SurfaceFromEntities_LoadingPoints;
			showWait.Refresh();
			getBlockRefObjects();

			showWait.prompt = LocalizedStrings.SurfaceFromEntities_LoadingPoints;
			showWait.Refresh();
			getDBPointObjects();

			// The wait window is closed and disposed here, before the form itself becomes visible.
			showWait.Close();
			showWait.Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container; the controls are disposed by the base
			// Form.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurfaceFromEntities));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			this.cmb_Existing = new System.Windows.Forms.ComboBox();
			this.gBoxApply = new System.Windows.Forms.GroupBox();
			this.m_tbMaxZ = new System.Windows.Forms.TextBox();
			this.m_tbMinZ = new System.Windows.Forms.TextBox();
			this.m_chkApplyMaxZ = new System.Windows.Forms.CheckBox();
			this.m_chkApplyMinZ = new System.Windows.Forms.CheckBox();
			this.cmb_SurfaceStyle = new System.Windows.Forms.ComboBox();
			this.txtSurfaceDesc = new System.Windows.Forms.TextBox();
			this.txt_Create = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblSurfaceDesc = new System.Windows.Forms.Label();
			this.rbtn_Existing = new System.Windows.Forms.RadioButton();
			this.rbtn_Create = new System.Windows.Forms.RadioButton();
			this.m_gbContourData = new System.Windows.Forms.GroupBox();
			this.m_panelContours = new System.Windows.Forms.Panel();
			this.m_ts = new System.Windows.Forms.ToolStrip();
			this.m_dd = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_miFillGaps = new System.Windows.Forms.ToolStripMenuItem();
			this.m_miSwapEdges = new System.Windows.Forms.ToolStripMenuItem();
			this.m_miAddPointsToTriangles = new System.Windows.Forms.ToolStripMenuItem();
			this.m_miAddPointsToEdges = new System.Windows.Forms.ToolStripMenuItem();
			this.m_chkWeeding = new System.Windows.Forms.CheckBox();
			this.m_gpSupp = new System.Windows.Forms.GroupBox();
			this.txtMidOrdinateDist = new System.Windows.Forms.TextBox();
			this.txtSuppDistance = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.m_gpWeed = new System.Windows.Forms.GroupBox();
			this.txtWeedingAngle = new System.Windows.Forms.TextBox();
			this.txtWeedingDistance = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.m_chkCreatePointFiles = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.m_dgvLinework = new System.Windows.Forms.DataGridView();
			this.m_colSelect_Lw = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.m_colLayer_Lw = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_colLinetype_Lw = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_colDesc_Lw = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lbl_datagridview = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btn_LoadSetup = new System.Windows.Forms.Button();
			this.btn_SaveSetup = new System.Windows.Forms.Button();
			this.m_dgvPoints = new System.Windows.Forms.DataGridView();
			this.m_colSelect_Pts = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.m_colLayer_Pts = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_colFile_Pts = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblprogress = new System.Windows.Forms.Label();
			this.m_btnImport = new System.Windows.Forms.Button();
			this.btn_Close = new System.Windows.Forms.Button();
			this.gbDescription = new System.Windows.Forms.GroupBox();
			this.txtReportDescription = new System.Windows.Forms.Label();
			this.ctrlWindowState1 = new Autodesk.Civil.Custom.Utilities.CtrlWindowState();
			this.gBoxApply.SuspendLayout();
			this.m_gbContourData.SuspendLayout();
			this.m_panelContours.SuspendLayout();
			this.m_ts.SuspendLayout();
			this.m_gpSupp.SuspendLayout();
			this.m_gpWeed.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dgvLinework)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dgvPoints)).BeginInit();
			this.panel2.SuspendLayout();
			this.gbDescription.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmb_Existing
			// 
			this.cmb_Existing.FormattingEnabled = true;
			resources.ApplyResources(this.cmb_Existing, "cmb_Existing");
			this.cmb_Existing.Name = "cmb_Existing";
			this.cmb_Existing.Sorted = true;
			// 
			// gBoxApply
			// 
			resources.ApplyResources(this.gBoxApply, "gBoxApply");
			this.gBoxApply.Controls.Add(this.m_tbMaxZ);
			this.gBoxApply.Controls.Add(this.m_tbMinZ);
			this.gBoxApply.Controls.Add(this.m_chkApplyMaxZ);
			this.gBoxApply.Controls.Add(this.m_chkApplyMinZ);
			this.gBoxApply.Controls.Add(this.cmb_SurfaceStyle);
			this.gBoxApply.Controls.Add(this.txtSurfaceDesc);
			this.gBoxApply.Controls.Add(this.txt_Create);
			this.gBoxApply.Controls.Add(this.cmb_Existing);
			this.gBoxApply.Controls.Add(this.label2);
			this.gBoxApply.Controls.Add(this.lblSurfaceDesc);
			this.gBoxApply.Controls.Add(this.rbtn_Existing);
			this.gBoxApply.Controls.Add(this.rbtn_Create);
			this.gBoxApply.Controls.Add(this.m_gbContourData);
			this.gBoxApply.Name = "gBoxApply";
			this.gBoxApply.TabStop = false;
			// 
			// m_tbMaxZ
			// 
			resources.ApplyResources(this.m_tbMaxZ, "m_tbMaxZ");
			this.m_tbMaxZ.Name = "m_tbMaxZ";
			this.m_tbMaxZ.TextChanged += new System.EventHandler(this.m_tbMaxZ_TextChanged);
			this.m_tbMaxZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_tbMaxZ_KeyPress);
			// 
			// m_tbMinZ
			// 
			resources.ApplyResources(this.m_tbMinZ, "m_tbMinZ");
			this.m_tbMinZ.Name = "m_tbMinZ";
			this.m_tbMinZ.TextChanged += new System.EventHandler(this.m_tbMinZ_TextChanged);
			this.m_tbMinZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_tbMinZ_KeyPress);
			// 
			// m_chkApplyMaxZ
			// 
			resources.ApplyResources(this.m_chkApplyMaxZ, "m_chkApplyMaxZ");
			this.m_chkApplyMaxZ.Name = "m_chkApplyMaxZ";
			this.m_chkApplyMaxZ.UseVisualStyleBackColor = true;
			this.m_chkApplyMaxZ.CheckedChanged += new System.EventHandler(this.m_chkApplyMaxZ_CheckedChanged);
			// 
			// m_chkApplyMinZ
			// 
			resources.ApplyResources(this.m_chkApplyMinZ, "m_chkApplyMinZ");
			this.m_chkApplyMinZ.Name = "m_chkApplyMinZ";
			this.m_chkApplyMinZ.UseVisualStyleBackColor = true;
			this.m_chkApplyMinZ.CheckedChanged += new System.EventHandler(this.m_chkApplyMinZ_CheckedChanged);
			// 
			// cmb_SurfaceStyle
			// 
			this.cmb_SurfaceStyle.FormattingEnabled = true;
			resources.ApplyResources(this.cmb_SurfaceStyle, "cmb_SurfaceStyle");
			this.cmb_SurfaceStyle.Name = "cmb_SurfaceStyle";
			// 
			// txtSurfaceDesc
			// 
			resources.ApplyResources(this.txtSurfaceDesc, "txtSurfaceDesc");
			this.txtSurfaceDesc.Name = "txtSurfaceDesc";
			// 
			// txt_Create
			// 
			resources.ApplyResources(this.txt_Create, "txt_Create");
			this.txt_Create.Name = "txt_Create";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// lblSurfaceDesc
			// 
			resources.ApplyResources(this.lblSurfaceDesc, "lblSurfaceDesc");
			this.lblSurfaceDesc.Name = "lblSurfaceDesc";
			// 
			// rbtn_Existing
			// 
			resources.ApplyResources(this.rbtn_Existing, "rbtn_Existing");
			this.rbtn_Existing.Name = "rbtn_Existing";
			this.rbtn_Existing.TabStop = true;
			this.rbtn_Existing.UseVisualStyleBackColor = true;
			// 
			// rbtn_Create
			// 
			resources.ApplyResources(this.rbtn_Create, "rbtn_Create");
			this.rbtn_Create.Checked = true;
			this.rbtn_Create.Name = "rbtn_Create";
			this.rbtn_Create.TabStop = true;
			this.rbtn_Create.UseVisualStyleBackColor = true;
			this.rbtn_Create.CheckedChanged += new System.EventHandler(this.rbtn_Create_CheckedChanged);
			// 
			// m_gbContourData
			// 
			this.m_gbContourData.Controls.Add(this.m_panelContours);
			this.m_gbContourData.Controls.Add(this.m_chkWeeding);
			this.m_gbContourData.Controls.Add(this.m_gpSupp);
			this.m_gbContourData.Controls.Add(this.m_gpWeed);
			resources.ApplyResources(this.m_gbContourData, "m_gbContourData");
			this.m_gbContourData.Name = "m_gbContourData";
			this.m_gbContourData.TabStop = false;
			// 
			// m_panelContours
			// 
			this.m_panelContours.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_panelContours.Controls.Add(this.m_ts);
			resources.ApplyResources(this.m_panelContours, "m_panelContours");
			this.m_panelContours.Name = "m_panelContours";
			// 
			// m_ts
			// 
			this.m_ts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_ts.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.m_ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_dd});
			resources.ApplyResources(this.m_ts, "m_ts");
			this.m_ts.Name = "m_ts";
			// 
			// m_dd
			// 
			this.m_dd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_dd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_miFillGaps,
			this.m_miSwapEdges,
			this.m_miAddPointsToTriangles,
			this.m_miAddPointsToEdges});
			resources.ApplyResources(this.m_dd, "m_dd");
			this.m_dd.Name = "m_dd";
			// 
			// m_miFillGaps
			// 
			this.m_miFillGaps.Checked = true;
			this.m_miFillGaps.CheckOnClick = true;
			this.m_miFillGaps.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_miFillGaps.Name = "m_miFillGaps";
			resources.ApplyResources(this.m_miFillGaps, "m_miFillGaps");
			this.m_miFillGaps.CheckedChanged += new System.EventHandler(this.Settings_CheckedChanged);
			this.m_miFillGaps.Click += new System.EventHandler(this.Settings_Click);
			// 
			// m_miSwapEdges
			// 
			this.m_miSwapEdges.CheckOnClick = true;
			this.m_miSwapEdges.Name = "m_miSwapEdges";
			resources.ApplyResources(this.m_miSwapEdges, "m_miSwapEdges");
			this.m_miSwapEdges.CheckedChanged += new System.EventHandler(this.Settings_CheckedChanged);
			this.m_miSwapEdges.Click += new System.EventHandler(this.Settings_Click);
			// 
			// m_miAddPointsToTriangles
			// 
			this.m_miAddPointsToTriangles.Checked = true;
			this.m_miAddPointsToTriangles.CheckOnClick = true;
			this.m_miAddPointsToTriangles.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_miAddPointsToTriangles.Name = "m_miAddPointsToTriangles";
			resources.ApplyResources(this.m_miAddPointsToTriangles, "m_miAddPointsToTriangles");
			this.m_miAddPointsToTriangles.CheckedChanged += new System.EventHandler(this.Settings_CheckedChanged);
			this.m_miAddPointsToTriangles.Click += new System.EventHandler(this.Settings_Click);
			// 
			// m_miAddPointsToEdges
			// 
			this.m_miAddPointsToEdges.Checked = true;
			this.m_miAddPointsToEdges.CheckOnClick = true;
			this.m_miAddPointsToEdges.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_miAddPointsToEdges.Name = "m_miAddPointsToEdges";
			resources.ApplyResources(this.m_miAddPointsToEdges, "m_miAddPointsToEdges");
			this.m_miAddPointsToEdges.CheckedChanged += new System.EventHandler(this.Settings_CheckedChanged);
			this.m_miAddPointsToEdges.Click += new System.EventHandler(this.Settings_Click);
			// 
			// m_chkWeeding
			// 
			resources.ApplyResources(this.m_chkWeeding, "m_chkWeeding");
			this.m_chkWeeding.Name = "m_chkWeeding";
			this.m_chkWeeding.UseVisualStyleBackColor = true;
			this.m_chkWeeding.CheckedChanged += new System.EventHandler(this.m_chkWeeding_CheckedChanged);
			// 
			// m_gpSupp
			// 
			this.m_gpSupp.Controls.Add(this.txtMidOrdinateDist);
			this.m_gpSupp.Controls.Add(this.txtSuppDistance);
			this.m_gpSupp.Controls.Add(this.label5);
			this.m_gpSupp.Controls.Add(this.label6);
			resources.ApplyResources(this.m_gpSupp, "m_gpSupp");
			this.m_gpSupp.Name = "m_gpSupp";
			this.m_gpSupp.TabStop = false;
			// 
			// txtMidOrdinateDist
			// 
			resources.ApplyResources(this.txtMidOrdinateDist, "txtMidOrdinateDist");
			this.txtMidOrdinateDist.Name = "txtMidOrdinateDist";
			this.txtMidOrdinateDist.TextChanged += new System.EventHandler(this.txtMidOrdinateDist_TextChanged);
			this.txtMidOrdinateDist.Leave += new System.EventHandler(this.txtMidOrdinateDist_Leave);
			// 
			// txtSuppDistance
			// 
			resources.ApplyResources(this.txtSuppDistance, "txtSuppDistance");
			this.txtSuppDistance.Name = "txtSuppDistance";
			this.txtSuppDistance.TextChanged += new System.EventHandler(this.txtSuppDistance_TextChanged);
			this.txtSuppDistance.Leave += new System.EventHandler(this.txtSuppDistance_Leave);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// m_gpWeed
			// 
			this.m_gpWeed.Controls.Add(this.txtWeedingAngle);
			this.m_gpWeed.Controls.Add(this.txtWeedingDistance);
			this.m_gpWeed.Controls.Add(this.label4);
			this.m_gpWeed.Controls.Add(this.label3);
			resources.ApplyResources(this.m_gpWeed, "m_gpWeed");
			this.m_gpWeed.Name = "m_gpWeed";
			this.m_gpWeed.TabStop = false;
			// 
			// txtWeedingAngle
			// 
			resources.ApplyResources(this.txtWeedingAngle, "txtWeedingAngle");
			this.txtWeedingAngle.Name = "txtWeedingAngle";
			this.txtWeedingAngle.TextChanged += new System.EventHandler(this.txtWeedingAngle_TextChanged);
			this.txtWeedingAngle.Leave += new System.EventHandler(this.txtWeedingAngle_Leave);
			// 
			// txtWeedingDistance
			// 
			resources.ApplyResources(this.txtWeedingDistance, "txtWeedingDistance");
			this.txtWeedingDistance.Name = "txtWeedingDistance";
			this.txtWeedingDistance.TextChanged += new System.EventHandler(this.txtWeedingDistance_TextChanged);
			this.txtWeedingDistance.Leave += new System.EventHandler(this.txtWeedingDistance_Leave);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// m_chkCreatePointFiles
			// 
			resources.ApplyResources(this.m_chkCreatePointFiles, "m_chkCreatePointFiles");
			this.m_chkCreatePointFiles.Name = "m_chkCreatePointFiles";
			this.m_chkCreatePointFiles.UseVisualStyleBackColor = true;
			this.m_chkCreatePointFiles.CheckedChanged += new System.EventHandler(this.chkCreatePointFiles_CheckedChanged);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.m_dgvLinework, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lbl_datagridview, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.gBoxApply, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.m_dgvPoints, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.m_chkCreatePointFiles, 0, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 250F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			// 
			// m_dgvLinework
			// 
			this.m_dgvLinework.AllowUserToAddRows = false;
			this.m_dgvLinework.AllowUserToDeleteRows = false;
			this.m_dgvLinework.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.m_dgvLinework.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dgvLinework.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.m_colSelect_Lw,
			this.m_colLayer_Lw,
			this.m_colLinetype_Lw,
			this.m_colDesc_Lw});
			resources.ApplyResources(this.m_dgvLinework, "m_dgvLinework");
			this.m_dgvLinework.Name = "m_dgvLinework";
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.m_dgvLinework.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.m_dgvLinework.RowHeadersVisible = false;
			this.m_dgvLinework.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dgvLinework_CellEndEdit);
			// 
			// m_colSelect_Lw
			// 
			this.m_colSelect_Lw.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.m_colSelect_Lw.Frozen = true;
			resources.ApplyResources(this.m_colSelect_Lw, "m_colSelect_Lw");
			this.m_colSelect_Lw.Name = "m_colSelect_Lw";
			// 
			// m_colLayer_Lw
			// 
			this.m_colLayer_Lw.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.LightGray;
			this.m_colLayer_Lw.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.m_colLayer_Lw, "m_colLayer_Lw");
			this.m_colLayer_Lw.Name = "m_colLayer_Lw";
			this.m_colLayer_Lw.ReadOnly = true;
			// 
			// m_colLinetype_Lw
			// 
			this.m_colLinetype_Lw.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.LightGray;
			this.m_colLinetype_Lw.DefaultCellStyle = dataGridViewCellStyle3;
			resources.ApplyResources(this.m_colLinetype_Lw, "m_colLinetype_Lw");
			this.m_colLinetype_Lw.Name = "m_colLinetype_Lw";
			this.m_colLinetype_Lw.ReadOnly = true;
			// 
			// m_colDesc_Lw
			// 
			this.m_colDesc_Lw.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.m_colDesc_Lw, "m_colDesc_Lw");
			this.m_colDesc_Lw.Name = "m_colDesc_Lw";
			// 
			// lbl_datagridview
			// 
			resources.ApplyResources(this.lbl_datagridview, "lbl_datagridview");
			this.lbl_datagridview.Name = "lbl_datagridview";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.btn_LoadSetup);
			this.panel1.Controls.Add(this.btn_SaveSetup);
			this.panel1.Name = "panel1";
			// 
			// btn_LoadSetup
			// 
			resources.ApplyResources(this.btn_LoadSetup, "btn_LoadSetup");
			this.btn_LoadSetup.Name = "btn_LoadSetup";
			this.btn_LoadSetup.UseVisualStyleBackColor = true;
			this.btn_LoadSetup.Click += new System.EventHandler(this.btn_LoadSetup_Click);
			// 
			// btn_SaveSetup
			// 
			resources.ApplyResources(this.btn_SaveSetup, "btn_SaveSetup");
			this.btn_SaveSetup.Name = "btn_SaveSetup";
			this.btn_SaveSetup.UseVisualStyleBackColor = true;
			this.btn_SaveSetup.Click += new System.EventHandler(this.btn_SaveSetup_Click);
			// 
			// m_dgvPoints
			// 
			this.m_dgvPoints.AllowUserToAddRows = false;
			this.m_dgvPoints.AllowUserToDeleteRows = false;
			this.m_dgvPoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dgvPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.m_colSelect_Pts,
			this.m_colLayer_Pts,
			this.m_colFile_Pts});
			resources.ApplyResources(this.m_dgvPoints, "m_dgvPoints");
			this.m_dgvPoints.Name = "m_dgvPoints";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.m_dgvPoints.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.m_dgvPoints.RowHeadersVisible = false;
			this.m_dgvPoints.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dgvPoints_CellEndEdit);
			// 
			// m_colSelect_Pts
			// 
			this.m_colSelect_Pts.Frozen = true;
			resources.ApplyResources(this.m_colSelect_Pts, "m_colSelect_Pts");
			this.m_colSelect_Pts.Name = "m_colSelect_Pts";
			// 
			// m_colLayer_Pts
			// 
			this.m_colLayer_Pts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.LightGray;
			this.m_colLayer_Pts.DefaultCellStyle = dataGridViewCellStyle5;
			resources.ApplyResources(this.m_colLayer_Pts, "m_colLayer_Pts");
			this.m_colLayer_Pts.Name = "m_colLayer_Pts";
			this.m_colLayer_Pts.ReadOnly = true;
			// 
			// m_colFile_Pts
			// 
			this.m_colFile_Pts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.m_colFile_Pts, "m_colFile_Pts");
			this.m_colFile_Pts.Name = "m_colFile_Pts";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Controls.Add(this.lblprogress);
			this.panel2.Controls.Add(this.m_btnImport);
			this.panel2.Controls.Add(this.btn_Close);
			this.panel2.Name = "panel2";
			// 
			// lblprogress
			// 
			resources.ApplyResources(this.lblprogress, "lblprogress");
			this.lblprogress.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblprogress.Name = "lblprogress";
			// 
			// m_btnImport
			// 
			resources.ApplyResources(this.m_btnImport, "m_btnImport");
			this.m_btnImport.Name = "m_btnImport";
			this.m_btnImport.UseVisualStyleBackColor = true;
			this.m_btnImport.Click += new System.EventHandler(this.m_btnImport_Click);
			this.m_btnImport.Leave += new System.EventHandler(this.btn_Import_Leave);
			// 
			// btn_Close
			// 
			resources.ApplyResources(this.btn_Close, "btn_Close");
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.UseVisualStyleBackColor = true;
			this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// gbDescription
			// 
			resources.ApplyResources(this.gbDescription, "gbDescription");
			this.gbDescription.Controls.Add(this.txtReportDescription);
			this.gbDescription.Name = "gbDescription";
			this.gbDescription.TabStop = false;
			// 
			// txtReportDescription
			// 
			resources.ApplyResources(this.txtReportDescription, "txtReportDescription");
			this.txtReportDescription.Name = "txtReportDescription";
			// 
			// ctrlWindowState1
			// 
			this.ctrlWindowState1.Parent = this;
			// 
			// SurfaceFromEntities
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbDescription);
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimizeBox = false;
			this.Name = "SurfaceFromEntities";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.SurfaceFromEntities_Load);
			this.Shown += new System.EventHandler(this.SurfaceFromEntities_Shown);
			this.gBoxApply.ResumeLayout(false);
			this.gBoxApply.PerformLayout();
			this.m_gbContourData.ResumeLayout(false);
			this.m_gbContourData.PerformLayout();
			this.m_panelContours.ResumeLayout(false);
			this.m_panelContours.PerformLayout();
			this.m_ts.ResumeLayout(false);
			this.m_ts.PerformLayout();
			this.m_gpSupp.ResumeLayout(false);
			this.m_gpSupp.PerformLayout();
			this.m_gpWeed.ResumeLayout(false);
			this.m_gpWeed.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dgvLinework)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dgvPoints)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.gbDescription.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Collects lightweight and 2D polylines from model space into the contour list. The other
		/// five get methods follow the same lock, transaction and walk pattern and differ only in
		/// the type test and the target list.
		/// </summary>
		private void getPolyline2dObjects()
		{
			Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			Database curDb = doc.Database;
			// The lock is taken before the transaction. The nested using blocks release the
			// transaction, then the database, then the lock, in reverse order.
			DocumentLock doclock = doc.LockDocument();
			Transaction trans = null;
			BlockTable bt = null;

			using (doclock)
			{
				using (curDb)
				{
					trans = curDb.TransactionManager.StartTransaction();
					using (trans)
					{
						// Passing false for the last argument asks for the block table without
						// opening it if erased.
						bt = (BlockTable)trans.GetObject(
							curDb.BlockTableId,
							OpenMode.ForRead,
							false
							);

						// Enumerating the model-space record yields the ObjectIds of its top-level
						// entities only. Paper space and the contents of block definitions are not
						// scanned.
						foreach (ObjectId id in (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
						{
							// ObjectId.GetObject opens through the top transaction, which is the
							// one started just above.
							DBObject obj = id.GetObject(OpenMode.ForRead);

							// Polyline and Polyline2d are separate types, so each object passes at
							// most one of these two tests and is added once.
							if (obj is Polyline)
							{
								m_listContour.Add((Entity)obj);
							}

							if (obj is Polyline2d)
							{
								m_listContour.Add((Entity)obj);
							}
						}
						// The transaction is disposed without Commit. That aborts it, which is
						// harmless here because nothing was opened for write.
						return;
					}
				}
			}
		}

		/// <summary>
		/// Collects 3D polylines from model space into the breakline list.
		/// </summary>
		private void getPolyline3dObjects()
		{
			Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			Database curDb = doc.Database;
			DocumentLock doclock = doc.LockDocument();
			Transaction trans = null;
			BlockTable bt = null;

			using (doclock)
			{
				using (curDb)
				{
					trans = curDb.TransactionManager.StartTransaction();
					using (trans)
					{
						bt = (BlockTable)trans.GetObject(
							curDb.BlockTableId,
							OpenMode.ForRead,
							false
							);

						foreach (ObjectId id in (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
						{
							DBObject obj = id.GetObject(OpenMode.ForRead);

							// Only Polyline3d entities are added; 2D polylines go to the contour
							// list in the scan above.
							if (obj is Polyline3d)
							{
								m_listBreakline.Add((Entity)obj);
							}
						}
						return;
					}
				}
			}

		}

		/// <summary>
		/// Collects DBPoint entities from model space into the point list.
		/// </summary>
		private void getDBPointObjects()
		{
			Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			Database curDb = doc.Database;
			DocumentLock doclock = doc.LockDocument();
			Transaction trans = null;
			BlockTable bt = null;

			using (doclock)
			{
				using (curDb)
				{
					trans = curDb.TransactionManager.StartTransaction();
					using (trans)
					{
						bt = (BlockTable)trans.GetObject(
							curDb.BlockTableId,
							OpenMode.ForRead,
							false
							);

						foreach (ObjectId id in (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
						{
							DBObject obj = id.GetObject(OpenMode.ForRead);

							if (obj is DBPoint)
							{
								m_listDBPoint.Add((Entity)obj);
							}
						}
						return;

					}
				}
			}
		}

		/// <summary>
		/// Collects Line entities from model space into the line list, which import sends to
		/// AddFromLines.
		/// </summary>
		private void getLineObjects()
		{
			Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			Database curDb = doc.Database;
			DocumentLock doclock = doc.LockDocument();
			Transaction trans = null;
			BlockTable bt = null;

			using (doclock)
			{
				using (curDb)
				{
					trans = curDb.TransactionManager.StartTransaction();
					using (trans)
					{
						bt = (BlockTable)trans.GetObject(
							curDb.BlockTableId,
							OpenMode.ForRead,
							false
							);

						foreach (ObjectId id in (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
						{
							DBObject obj = id.GetObject(OpenMode.ForRead);

							if (obj is Line)
							{
								m_listLine.Add((Entity)obj);
							}
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// Collects single-line DBText entities. MText is a different type and does not pass this
		/// test.
		/// </summary>
		private void getDBTextObjects()
		{
			Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			Database curDb = doc.Database;
			DocumentLock doclock = doc.LockDocument();
			Transaction trans = null;
			BlockTable bt = null;

			using (doclock)
			{
				using (curDb)
				{
					trans = curDb.TransactionManager.StartTransaction();
					using (trans)
					{
						bt = (BlockTable)trans.GetObject(
							curDb.BlockTableId,
							OpenMode.ForRead,
							false
							);

						foreach (ObjectId id in (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
						{
							DBObject obj = id.GetObject(OpenMode.ForRead);

							if (obj is DBText)
							{
								m_listDBText.Add((Entity)obj);
							}
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// Collects block references from model space; import uses each one's insertion Position as
		/// the surface point.
		/// </summary>
		private void getBlockRefObjects()
		{
			Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			Database curDb = doc.Database;
			DocumentLock doclock = doc.LockDocument();
			Transaction trans = null;
			BlockTable bt = null;

			using (doclock)
			{
				using (curDb)
				{
					trans = curDb.TransactionManager.StartTransaction();
					using (trans)
					{
						bt = (BlockTable)trans.GetObject(
							curDb.BlockTableId,
							OpenMode.ForRead,
							false
							);

						foreach (ObjectId id in (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
						{
							DBObject obj = id.GetObject(OpenMode.ForRead);

							if (obj is BlockReference)
							{
								m_listBlockRef.Add((Entity)obj);
							}
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// Asks for a setup file name to write. It returns the chosen path, or null when the dialog
		/// is cancelled. CheckFileExists is false so a new name is accepted, and AddExtension
		/// appends the filter's extension when the user omits one.
		/// </summary>
		private string SaveSFMFile(string sInitialDirectory)
		{
			SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

			saveFileDialog1.Filter = LocalizedStrings.SurfaceFromEntities_FileSelect_Filter;
			saveFileDialog1.InitialDirectory = sInitialDirectory;
			saveFileDialog1.Title = LocalizedStrings.SurfaceFromEntities_FileSave_Prompt;
			saveFileDialog1.CheckFileExists = false;
			saveFileDialog1.AddExtension = true;

			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				return saveFileDialog1.FileName;
			else
				return null;
		}

		/// <summary>
		/// Asks for an existing setup file to read and returns its path, or null on cancel.
		/// </summary>
		private string LoadSFMFile(string sInitialDirectory)
		{
			OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

			openFileDialog1.Filter = LocalizedStrings.SurfaceFromEntities_FileSelect_Filter;
			openFileDialog1.InitialDirectory = sInitialDirectory;
			openFileDialog1.Title = LocalizedStrings.SurfaceFromEntities_FileOpen_Prompt;
			openFileDialog1.CheckFileExists = true;

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				return openFileDialog1.FileName;
			else
				return null;
		}

		#region UI Settings

		/// <summary>
		/// Copies the four menu checks into the fields. It runs on Load and on every menu item's
		/// CheckedChanged, including the changes made by the constructor.
		/// </summary>
		public void setUiSettings()
		{
			m_bFillGaps = m_miFillGaps.Checked;
			m_bSwapEdges = m_miSwapEdges.Checked;
			m_bAddPointsToTriangles = m_miAddPointsToTriangles.Checked;
			m_bAddPointsToEdges = m_miAddPointsToEdges.Checked;
		}

		#endregion UI Settings

		//**************************************************
		//                 E V E N T S
		//**************************************************
		#region EVENTS

		private void SurfaceFromEntities_Load(object sender, System.EventArgs e)
		{
			// Makes sure the flags match the menu even if no CheckedChanged fired after the
			// constructor set the items.
			setUiSettings();

			this.lblprogress.Text = "";

			//Create the default path to get the working folder and format for the query
			string [] sPathParts = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Name.Split(Path.DirectorySeparatorChar);

			// Rebuilds the drawing's folder with a trailing separator, so "C:\Jobs\Site.dwg" gives
			// "C:\Jobs\". A name with no folder leaves the path empty, and files then resolve
			// against the current directory.
			for(int i=0; i< sPathParts.Count()-1; i++)
				m_sDefaultPath+= sPathParts[i] + Path.DirectorySeparatorChar;

			#region SurfaceQueryData

			//Get an updated list of surfaces in the drawing
			string[] surfaceList = SurfaceUtilities.GetTinSurfaces();
			// A null first entry is taken to mean there are no TIN surfaces. In that case the
			// existing-surface combo stays empty and the Existing radio button will refuse to
			// switch.
			if (surfaceList[0] != null)
			{
				for (int j = 0; j < surfaceList.Length; j++)
					cmb_Existing.Items.Add(surfaceList[j]);			

				//Preselect the first surface
				if (cmb_Existing.Items.Count > 0)
					cmb_Existing.Text = cmb_Existing.Items[0].ToString();
			}

			//Get all the surface styles
			string[] stlList = SurfaceUtilities.GetSurfaceStyles();
			// Same null-first-entry convention for surface styles. With no styles, the style combo
			// stays empty and a new surface keeps the style that TinSurface.Create gives it.
			if (stlList[0] != null)
			{
				//Add all the items to the SurfaceStyle combobox
				for (int j = 0; j < stlList.Length; j++)
					cmb_SurfaceStyle.Items.Add(stlList[j]);			

				//Preselect the first surface style
				if (cmb_SurfaceStyle.Items.Count > 0)
					cmb_SurfaceStyle.Text = cmb_SurfaceStyle.Items[0].ToString();
			}

			// Create is the default radio choice, so the existing-surface combo starts disabled;
			// rbtn_Create_CheckedChanged toggles it.
			this.cmb_Existing.Enabled = false;
			#endregion SurfaceQueryData
		}

		/// <summary>
		/// Closes the form; the entity lists and grids are discarded with it.
		/// </summary>
		private void btn_Close_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Fills the grids after the form is on screen. The first Refresh paints the empty form so
		/// the user sees it while the rows are added.
		/// </summary>
		private void SurfaceFromEntities_Shown(object sender, System.EventArgs e)
		{
			this.Refresh();

			//Fill with Contour Layer Names
			foreach ( string entGroup in m_listContour.OrderBy(ent => ent.Layer).Select( ent => ent.Layer + "," + ent.Linetype ).Distinct() )
			{
				// Each distinct "layer,linetype" string becomes one row. For example, two
				// polylines on TOPO with Continuous and one on TOPO with DASHED give two rows.
				// Grouping is per list, so the same pair found among contours and 3D polylines
				// yields two rows.
				string[] layerLinetype = entGroup.Split(',');
				// Description is left unset, so its cell value stays null until edited; import and
				// Save Setup test for that null.
				m_dgvLinework.Rows.Add(new object[] { false, layerLinetype[0], layerLinetype[1]});
			}

			//Fill with Breakline Layer Names
			foreach ( string entGroup in m_listBreakline.OrderBy(ent => ent.Layer).Select( ent => ent.Layer  + "," + ent.Linetype ).Distinct() )
			{
				string[] layerLinetype = entGroup.Split(',');
				m_dgvLinework.Rows.Add(new object[] {false, layerLinetype[0], layerLinetype[1]});
			}

			//Fill with Line Layer Names
			foreach ( string entGroup in m_listLine.OrderBy(ent => ent.Layer).Select( ent => ent.Layer + "," + ent.Linetype ).Distinct() )
			{
				string[] layerLinetype = entGroup.Split(',');
				m_dgvLinework.Rows.Add(new object[] { false, layerLinetype[0], layerLinetype[1]});
			}

			//Fill with DBPoint Layer Names
			foreach ( string entGroup in m_listDBPoint.OrderBy(ent => ent.Layer).Select( ent => ent.Layer ).Distinct() )
			{
				// Point-type rows are keyed by layer only. A layer holding both points and text
				// therefore appears as two rows with the same layer name.
				m_dgvPoints.Rows.Add(new object[] { false, entGroup});
			}

			//Fill with DBText Layer Names
			foreach ( string entGroup in m_listDBText.OrderBy(ent => ent.Layer).Select( ent => ent.Layer ).Distinct() )
			{
				m_dgvPoints.Rows.Add(new object[] { false, entGroup});
			}

			//Fill with BlockRef Layer Names
			foreach ( string entGroup in m_listBlockRef.OrderBy(ent => ent.Layer).Select( ent => ent.Layer ).Distinct() )
			{
				m_dgvPoints.Rows.Add(new object[] { false, entGroup});
			}

			// Sorting by layer interleaves rows that came from different entity lists, so a row's
			// position says nothing about which list produced it.
			m_dgvLinework.Sort(m_colLayer_Lw, ListSortDirection.Ascending);
			m_dgvPoints.Sort(m_colLayer_Pts, ListSortDirection.Ascending);
			m_dgvLinework.ClearSelection();
			m_dgvPoints.ClearSelection();
		}

		/// <summary>
		/// Validates the form, then opens or creates the surface and adds every checked layer's
		/// objects in one transaction. Any early return before Commit leaves the drawing unchanged.
		/// </summary>
		private void m_btnImport_Click(object sender, EventArgs e)
		{
			// Min is parsed first and compared with the current m_dMaxZ. Max is then parsed and
			// compared with the new min. For example, with both boxes checked, min "10" and max
			// "5", the first test (10 >= 5) stops the import with the min-greater message.
			if (m_chkApplyMinZ.Checked)
			{
				try
				{
					m_dMinZ = Convert.ToDouble(m_tbMinZ.Text);
					if (m_chkApplyMaxZ.Checked && (m_dMinZ >= m_dMaxZ))
					{
						System.Windows.Forms.MessageBox.Show(LocalizedStrings.Str_Msg_MinZGreaterThanMaxZ, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show(LocalizedStrings.MsgForm_Err_RealNumber, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
			}
			if (m_chkApplyMaxZ.Checked)
			{
				try
				{
					m_dMaxZ = Convert.ToDouble(m_tbMaxZ.Text);
					if (m_chkApplyMinZ.Checked && (m_dMaxZ <= m_dMinZ))
					{
						System.Windows.Forms.MessageBox.Show(LocalizedStrings.Str_Msg_MaxZLessThanMinZ, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show(LocalizedStrings.MsgForm_Err_RealNumber, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
			}

			// Every checked linework row needs a description, because breakline and contour
			// operations copy it with Value.ToString. The cast to bool relies on Shown seeding
			// every Select cell with false.
			for (int i=0; i < m_dgvLinework.Rows.Count; i++)
			{
				DataGridViewRow dgvRow = m_dgvLinework.Rows[i];
				if ((bool)dgvRow.Cells[m_colSelect_Lw.Name].Value && dgvRow.Cells[m_colDesc_Lw.Name].Value == null)
				{
					System.Windows.Forms.MessageBox.Show(LocalizedStrings.SurfaceFromEntities_Msg_NoBreaklineName, this.Text);
					m_dgvLinework.CurrentCell = dgvRow.Cells[m_colDesc_Lw.Name];
					return;
				}
			}

			// File names are only required when point files are being written; otherwise the
			// ObjectIds are added directly.
			if (m_chkCreatePointFiles.Checked)
			{
				for (int i=0; i < m_dgvPoints.Rows.Count; i++)
				{
					DataGridViewRow dgvRow = m_dgvPoints.Rows[i];
					if ((bool)dgvRow.Cells[m_colSelect_Pts.Name].Value && dgvRow.Cells[m_colFile_Pts.Name].Value == null)
					{
						System.Windows.Forms.MessageBox.Show(LocalizedStrings.SurfaceFromEntities_Msg_NoPointDataName, this.Text);
						m_dgvPoints.CurrentCell = dgvRow.Cells[m_colFile_Pts.Name];
						return;
					}
				}
			}

			//Start AutoCAD Core objects
			Database curDb  = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
			Autodesk.AutoCAD.ApplicationServices.Document dacDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			Transaction tr = null;
			// The lock must be held while the transaction is open and the surface is opened for
			// write.
			DocumentLock docLock = dacDoc.LockDocument();

			CivilDocument civDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

			using (docLock)
			{
				tr = curDb.TransactionManager.StartTransaction();
				using (curDb)
				{
					using (tr)
					{
						try
						{
							ObjectId objSurfaceId;
							Autodesk.Civil.DatabaseServices.TinSurface tinSurface = null;

							WaitMessage showWait = new WaitMessage();
							if (rbtn_Create.Checked)
							{
								// Returning here, inside the transaction's using block, disposes
								// it uncommitted, so nothing is written.
								if (txt_Create.Text.Length == 0)
								{
									System.Windows.Forms.MessageBox.Show(LocalizedStrings.SurfaceFromEntities_Msg_NoSurfaceName, this.Text);
									return;
								}

								// The prompt is set now but the wait window is only shown after
								// the surface is opened, so the name checks can still return
								// without it.
								showWait.prompt = LocalizedStrings.SurfaceFromEntities_Msg_CreatingSurface;

								// The name is checked against the surfaces listed in the combo,
								// which is filled again with the drawing's surfaces after each build.
								if (cmb_Existing.Items.Contains(txt_Create.Text))
								{
									MessageBox.Show(this, LocalizedStrings.SurfaceFromEntities_Msg_SurfaceNameExisting, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return;
								}

								// Create adds the surface to the database under the given name. It
								// is opened for write through the transaction started above.
								objSurfaceId = Autodesk.Civil.DatabaseServices.TinSurface.Create(curDb,txt_Create.Text);
								tinSurface = (Autodesk.Civil.DatabaseServices.TinSurface)objSurfaceId.GetObject(OpenMode.ForWrite);

								// Styles are matched by the combo's text. If no name matches,
								// StyleId is left as Create set it.
								foreach (ObjectId styleId in civDoc.Styles.SurfaceStyles)
								{
									Autodesk.Civil.DatabaseServices.Styles.SurfaceStyle surStyle = (Autodesk.Civil.DatabaseServices.Styles.SurfaceStyle)styleId.GetObject(OpenMode.ForRead);
									if(cmb_SurfaceStyle.Text == surStyle.Name)
									{
										tinSurface.StyleId = styleId;
									}
								}
								tinSurface.Description = this.txtSurfaceDesc.Text;
							}
							else
							{
								// Appending reuses the surface named in the combo. Its description
								// and style are not changed.
								showWait.prompt = LocalizedStrings.SurfaceFromEntities_Msg_AppendingSurface;
								objSurfaceId = SurfaceUtilities.GetTinSurface(cmb_Existing.Text);
								tinSurface = (Autodesk.Civil.DatabaseServices.TinSurface)objSurfaceId.GetObject(OpenMode.ForWrite);
							}

							showWait.Show();

							// Same centring over the drawing window as in the constructor.
							showWait.Top = Autodesk.AutoCAD.Windows.WindowExtension.GetLocation(dacDoc.Window).Y + ((Autodesk.AutoCAD.Windows.WindowExtension.GetSize(dacDoc.Window).Height) / 2 - (showWait.Size.Height / 2));
							showWait.Left = Autodesk.AutoCAD.Windows.WindowExtension.GetLocation(dacDoc.Window).X + ((Autodesk.AutoCAD.Windows.WindowExtension.GetSize(dacDoc.Window).Width) / 2 - (showWait.Size.Width / 2));
							showWait.Refresh();

							//Let's build the surface
							//Exclusion level.
							tinSurface.BuildOptions.CrossingBreaklinesElevationOption = Autodesk.Civil.CrossingBreaklinesElevationType.UseLast;
							// Both exclusion flags are written on every run, so appending to an
							// existing surface replaces its earlier elevation limits with this
							// form's settings.
							if (m_chkApplyMinZ.Checked)
							{
								tinSurface.BuildOptions.ExecludeMinimumElevation = true;
								tinSurface.BuildOptions.MinimumElevation = m_dMinZ;
							}
							else
							{
								tinSurface.BuildOptions.ExecludeMinimumElevation = false;
							}
							if (m_chkApplyMaxZ.Checked)
							{
								tinSurface.BuildOptions.ExecludeMaximumElevation = true;
								tinSurface.BuildOptions.MaximumElevation = m_dMaxZ;
							}
							else
							{
								tinSurface.BuildOptions.ExecludeMaximumElevation = false;
							}

							//Points first -----
							if (m_dgvPoints.Rows.Count > 0)
							{
								// The points grid is walked three times: once for DBPoints, once
								// for text and once for block references. Each checked row's layer
								// is matched against that pass's list only.
								for (int i = 0; i < m_dgvPoints.Rows.Count; i++)
								{
									DataGridViewRow row = m_dgvPoints.Rows[i];

									if ((bool)row.Cells[m_colSelect_Pts.Name].Value)
									{
										string sLayer = row.Cells[m_colLayer_Pts.Name].Value.ToString();
										// These Where queries are lazy, so each enumeration below
										// re-filters the list using the row captured by the
										// lambda.
										IEnumerable<ObjectId> objPointIds = m_listDBPoint.Where( ent => ent.Layer == row.Cells[m_colLayer_Pts.Name].Value.ToString()).Select( ent => ent.ObjectId );
										IEnumerable<Entity> BuiltObjs = m_listDBPoint.Where( ent => ent.Layer == row.Cells[m_colLayer_Pts.Name].Value.ToString() );

										try
										{
											// The list is materialised once so the file writer can
											// index it.
											List<Entity> lstAsListed = BuiltObjs.ToList<Entity>();
											if (!m_chkCreatePointFiles.Checked)
											{
												string sPointDescription = "AutoCAD Point objects on " + sLayer;
												ObjectIdCollection idCollection = new ObjectIdCollection(objPointIds.ToArray());
												tinSurface.DrawingObjectsDefinition.AddFromPoints(idCollection, sPointDescription);
											}
											else
											{
												//First thing we have to do is save the data to an XYZ File.
												string sFile = (m_sDefaultPath + row.Cells[m_colFile_Pts.Name].Value.ToString()) + "_Points.pts";
												// Any old file is deleted first, because
												// FileMode.CreateNew throws when the file already
												// exists.
												if (File.Exists(sFile))
														File.Delete(sFile);

												using (FileStream fs = File.Open(sFile, FileMode.CreateNew, FileAccess.Write))
												{
													using (TextWriter ptsWriter = new StreamWriter(fs))
													{
														for (int iCntr = 0; iCntr < lstAsListed.Count(); iCntr++)
														{
															AcD.DBPoint curPoint = (AcD.DBPoint)lstAsListed[iCntr];
															// Each line is "Y X Z", separated by spaces.
															// Northing comes before easting to match the "NEZ
															// (space delimited)" format given when the file is
															// attached.
															ptsWriter.WriteLine(curPoint.Position.Y.ToString() + " " + curPoint.Position.X.ToString() + " " + curPoint.Position.Z.ToString());
														}
													}
												}
												// The point file is attached through the COM surface
												// looked up by name. The file is referenced from
												// disk, so it must stay where it was written.
												SurfaceUtilities.GetCOMTinSurface(tinSurface.Name).PointFiles.Add(sFile, "NEZ (space delimited)", false , false, false);
											}
										}
										catch (Exception ex)
										{
											// A failure on one layer is shown and the loop
											// continues; the transaction is still committed later
											// with whatever succeeded.
											System.Windows.Forms.MessageBox.Show(ex.ToString());
										}
									}                           
								}
							}

							//Third, TEXT objects.
							if (m_dgvPoints.Rows.Count > 0)
							{
								// Second pass over the same checked rows, this time matching
								// DBText entities by layer.
								for (int i = 0; i < m_dgvPoints.Rows.Count; i++)
								{
									DataGridViewRow row = m_dgvPoints.Rows[i];

									if ((bool)row.Cells[m_colSelect_Pts.Name].Value)
									{
										string sLayer = row.Cells[m_colLayer_Pts.Name].Value.ToString();
										IEnumerable<ObjectId> objPointIds = m_listDBText.Where( ent => ent.Layer == row.Cells[m_colLayer_Pts.Name].Value.ToString()).Select( ent => ent.ObjectId );
										IEnumerable<Entity> BuiltObjs = m_listDBText.Where( ent => ent.Layer == row.Cells[m_colLayer_Pts.Name].Value.ToString() );

										try
										{
											List<Entity> lstAsListed = BuiltObjs.ToList<Entity>();
											if (!m_chkCreatePointFiles.Checked)
											{
												string sPointDescription = "Text objects on " + sLayer;
												ObjectIdCollection idCollection = new ObjectIdCollection(objPointIds.ToArray());
												// Without point files, the text objects' ObjectIds
												// go straight into the surface's drawing-objects
												// definition under a per-layer description.
												tinSurface.DrawingObjectsDefinition.AddFromTexts(idCollection, sPointDescription);
											}
											else
											{
												string sFile = (m_sDefaultPath + row.Cells[m_colFile_Pts.Name].Value.ToString()) + "_Text.pts";
												if (File.Exists(sFile))
														File.Delete(sFile);

												using (FileStream fs = File.Open(sFile, FileMode.CreateNew, FileAccess.Write))
												{
													using (TextWriter ptsWriter = new StreamWriter(fs))
													{
														for (int iCntr = 0; iCntr < lstAsListed.Count(); iCntr++)
														{
															// The text Position is the text's insertion point,
															// and its Z gives the elevation written to the file.
															AcD.DBText curText = (AcD.DBText)lstAsListed[iCntr];
															ptsWriter.WriteLine(curText.Position.Y.ToString() + " " + curText.Position.X.ToString() + " " + curText.Position.Z.ToString());
														}
													}
												}
												SurfaceUtilities.GetCOMTinSurface(tinSurface.Name).PointFiles.Add(sFile, "NEZ (space delimited)", false , false, false);
											}
										}
										catch (Exception ex)
										{
											System.Windows.Forms.MessageBox.Show(ex.ToString());
										}
									}                           
								}
							}
							//Third, BLOCK objects.
							if (m_dgvPoints.Rows.Count > 0)
							{
								// Third pass over the checked rows, matching block references by
								// layer.
								for (int i = 0; i < m_dgvPoints.Rows.Count; i++)
								{
									DataGridViewRow row = m_dgvPoints.Rows[i];

									if ((bool)row.Cells[m_colSelect_Pts.Name].Value)
									{
										string sLayer = row.Cells[m_colLayer_Pts.Name].Value.ToString();
										IEnumerable<ObjectId> objPointIds = m_listBlockRef.Where( ent => ent.Layer == row.Cells[m_colLayer_Pts.Name].Value.ToString()).Select( ent => ent.ObjectId );
										IEnumerable<Entity> BuiltObjs = m_listBlockRef.Where( ent => ent.Layer == row.Cells[m_colLayer_Pts.Name].Value.ToString() );

										try
										{
											List<Entity> lstAsListed = BuiltObjs.ToList<Entity>();
											if (!m_chkCreatePointFiles.Checked)
											{
												string sPointDescription = "Block Reference objects on " + sLayer;
												ObjectIdCollection idCollection = new ObjectIdCollection(objPointIds.ToArray());
												tinSurface.DrawingObjectsDefinition.AddFromBlocks(idCollection, sPointDescription);
											}
											else
											{
												string sFile = (m_sDefaultPath + row.Cells[m_colFile_Pts.Name].Value.ToString()) + "_Blocks.pts";
												if (File.Exists(sFile))
														File.Delete(sFile);

												using (FileStream fs = File.Open(sFile, FileMode.CreateNew, FileAccess.Write))
												{
													using (TextWriter ptsWriter = new StreamWriter(fs))
													{
														for (int iCntr = 0; iCntr < lstAsListed.Count(); iCntr++)
														{
															AcD.BlockReference curBlock = (AcD.BlockReference)lstAsListed[iCntr];
															// Each block contributes its insertion point.
															ptsWriter.WriteLine(curBlock.Position.Y.ToString() + " " + curBlock.Position.X.ToString() + " " + curBlock.Position.Z.ToString());
														}
													}
												}
												SurfaceUtilities.GetCOMTinSurface(tinSurface.Name).PointFiles.Add(sFile, "NEZ (space delimited)", false , false, false);
											}
										}
										catch (Exception ex)
										{
											System.Windows.Forms.MessageBox.Show(ex.ToString());
										}
									}                           
								}
							}

							// A value that does not parse stays 0, because the empty catches
							// swallow the conversion error. The Leave handlers normally refill
							// empty boxes with defaults.
							double dMidOrdDistance = 0;
							double dSuppDistance = 0;
							double dWeedDistance = 0;
							double dWeedAngle = 0;
							try
							{	dMidOrdDistance = System.Convert.ToDouble(txtMidOrdinateDist.Text);	}
							catch{}
							try
							{	dSuppDistance = System.Convert.ToDouble(txtSuppDistance.Text);	}
							catch{}
							try
							{	dWeedDistance = System.Convert.ToDouble(txtWeedingDistance.Text);	}
							catch{}
							try
							{	dWeedAngle = System.Convert.ToDouble(txtWeedingAngle.Text);	}
							catch{}

							//Lines
							for (int i = 0; i < m_dgvLinework.Rows.Count; i++)
							{
								DataGridViewRow row = m_dgvLinework.Rows[i];
								// Lines are grouped per linework row by layer only. Rows that
								// share a layer but differ by linetype each add all the lines on
								// that layer.
								if ((bool)row.Cells[m_colSelect_Lw.Name].Value)
								{
									IEnumerable<ObjectId> objLineIds = m_listLine.Where( ent => ent.Layer == row.Cells[m_colLayer_Lw.Name].Value.ToString()).Select( ent => ent.ObjectId );
									string sLayerName = row.Cells[m_colLayer_Lw.Name].Value.ToString();

									// Only layers that actually hold Line entities reach
									// AddFromLines; rows from other entity types are skipped here.
									if (objLineIds.Count() > 0)
									{
										try
										{
											ObjectIdCollection curIdCol = new ObjectIdCollection(objLineIds.ToArray());

											string sBreaklineDescription = "";
											try {	sBreaklineDescription = row.Cells[m_colDesc_Lw.Name].Value.ToString();	}
											catch {}

											// For example, a layer named EDGE with description
											// Curb gives "Lines objects on EDGE:Curb".
											tinSurface.DrawingObjectsDefinition.AddFromLines(curIdCol,true,"Lines objects on " + sLayerName + ":" + sBreaklineDescription);
										}
										catch (Exception ex)
										{
											System.Windows.Forms.MessageBox.Show(ex.ToString());
										}
									}
								}
							}

							//Breaklines
							for (int i = 0; i < m_dgvLinework.Rows.Count; i++)
							{
								DataGridViewRow row = m_dgvLinework.Rows[i];
								if ((bool)row.Cells[m_colSelect_Lw.Name].Value)
								{
									IEnumerable<ObjectId> objLineIds = m_listBreakline.Where( ent => ent.Layer == row.Cells[m_colLayer_Lw.Name].Value.ToString()).Select( ent => ent.ObjectId );
									if (objLineIds.Count() > 0)
									{
										try
										{
											Autodesk.Civil.DatabaseServices.SurfaceOperationAddBreakline SurfBreak = null;
											ObjectIdCollection curIdCol = new ObjectIdCollection(objLineIds.ToArray());
											// With weeding unchecked, the fixed arguments 1, 1, 1,
											// 0 are passed instead of the text box values.
											if (m_chkWeeding.Checked)
												SurfBreak = tinSurface.BreaklinesDefinition.AddStandardBreaklines(curIdCol,dMidOrdDistance,dSuppDistance,dWeedDistance,dWeedAngle);
											else
												SurfBreak = tinSurface.BreaklinesDefinition.AddStandardBreaklines(curIdCol,1,1,1,0);
											// The operation's description is the row's Description
											// cell, which validation made non-null for checked
											// rows.
											SurfBreak.Description = row.Cells[m_colDesc_Lw.Name].Value.ToString();
										}
										catch (Exception ex)
										{
											System.Windows.Forms.MessageBox.Show(ex.ToString());
										}
									}
								}
							}
							//Contours
							for (int i = 0; i < m_dgvLinework.Rows.Count; i++)
							{
								DataGridViewRow dgvRow = m_dgvLinework.Rows[i];
								if ((bool)dgvRow.Cells[m_colSelect_Lw.Name].Value)
								{
									// Contours are matched by layer from the contour list. Empty
									// results skip the add, as for lines and breaklines.
									IEnumerable<ObjectId> contPolys = m_listContour.Where( ent => ent.Layer == dgvRow.Cells[m_colLayer_Lw.Name].Value.ToString()).Select( ent => ent.ObjectId );
									if (contPolys.Count() > 0)
									{
										try
										{
											//Options (building)
											Autodesk.Civil.DatabaseServices.SurfaceMinimizeFlatAreaOptions MinFlatAreaOptions = new Autodesk.Civil.DatabaseServices.SurfaceMinimizeFlatAreaOptions(m_bFillGaps, m_bSwapEdges, m_bAddPointsToTriangles, m_bAddPointsToEdges);                  
											ObjectIdCollection objContIdCol = new ObjectIdCollection(contPolys.ToArray());
											// Contours always receive the parsed text box values,
											// whatever the weeding checkbox says, plus the four
											// flat-area flags. The returned operation takes the
											// row's description.
											tinSurface.ContoursDefinition.AddContours(objContIdCol, dMidOrdDistance, dSuppDistance, dWeedDistance, dWeedAngle, MinFlatAreaOptions).Description = dgvRow.Cells[m_colDesc_Lw.Name].Value.ToString();
										}
										catch (Exception ex)
										{
											System.Windows.Forms.MessageBox.Show(ex.ToString());
										}
									}
								}
							}

							// Rebuild runs once after all additions, and then Commit makes them
							// permanent.
							tinSurface.Rebuild();
							tr.Commit();
							showWait.Close();
							showWait.Dispose();
							// The completion message stays until focus leaves the Import button.
							this.lblprogress.Text = LocalizedStrings.SurfaceFromEntities_Msg_SurfaceComplete;

							#region Requery
							//Get an updated list of surfaces in the drawing
							string[] surfaceList = SurfaceUtilities.GetTinSurfaces();
							// Refreshing the combo lets a newly created surface be chosen for
							// appending, and makes the duplicate-name test see it.
							if (surfaceList[0] != null)
							{
								cmb_Existing.Items.Clear();
								for (int j = 0; j < surfaceList.Length; j++)
									cmb_Existing.Items.Add(surfaceList[j]);			

								//Preselect the first surface
								if (cmb_Existing.Items.Count > 0)
									cmb_Existing.Text = cmb_Existing.Items[0].ToString();
							}
							#endregion Requery
						}
						catch (Exception ex)
						{
							// Any exception that escapes the steps above aborts the whole
							// transaction, so no object from this run is kept.
							System.Windows.Forms.MessageBox.Show(ex.Message);
							tr.Abort();
						}
					}
				}
			}
		}

		/// <summary>
		/// Switching to Existing is refused when the drawing has no TIN surfaces. In that case
		/// Create is re-checked, which re-enters this handler through its first branch.
		/// </summary>
		private void rbtn_Create_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbtn_Create.Checked)
			{
				txt_Create.Enabled = true;
				txtSurfaceDesc.Enabled = true;
				cmb_SurfaceStyle.Enabled = true;
				cmb_Existing.Enabled = false;
			}
			else
			{
				if (cmb_Existing.Items.Count > 0)
				{
					txt_Create.Enabled = false;
					txtSurfaceDesc.Enabled = false;
					cmb_SurfaceStyle.Enabled = false;
					cmb_Existing.Enabled = true;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(LocalizedStrings.SurfacefromEntities_Msg_NoTiNSurfaces, this.Text);
					rbtn_Create.Checked = true;
				}
			}
		}

		/// <summary>
		/// After a description edit, the trimmed value is compared with every other row's trimmed
		/// description. For example, " Ridge " on row 3 repeats "Ridge" on row 0. Each repeat shows
		/// a warning and moves the current cell back to the edited cell, but the value is kept.
		/// </summary>
		private void m_dgvLinework_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if(e.ColumnIndex == m_colDesc_Lw.Index )
			{
				// Get Description of current cell
				if (m_dgvLinework.Rows[e.RowIndex].Cells[m_colDesc_Lw.Name].Value != null)
				{
					string sNewValue = m_dgvLinework.Rows[e.RowIndex].Cells[m_colDesc_Lw.Name].Value.ToString().Trim();
					for (int i = 0; i < m_dgvLinework.Rows.Count; i++)
					{
						if (i != e.RowIndex)
						{
							// Find all cells that are not the current cell
							if (m_dgvLinework.Rows[i].Cells[m_colDesc_Lw.Name].Value != null)
							{
								//Returns false if there is no description
								string sOtherValue = m_dgvLinework.Rows[i].Cells[m_colDesc_Lw.Name].Value.ToString().Trim();

								// Empty descriptions never count as repeats, so many rows may be
								// left blank.
								if ((sOtherValue != String.Empty) && (sOtherValue == sNewValue))
								{
									//Found a repeat!
									MessageBox.Show(LocalizedStrings.SurfacefromEntities_Msg_BreaklineNaming, this.Text);
									m_dgvLinework.CurrentCell = m_dgvLinework[m_colDesc_Lw.Index, e.RowIndex];
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the same duplicate test to point file names, because two rows with one name
		/// would write to the same .pts files.
		/// </summary>
		private void m_dgvPoints_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			//Do not consider this event unless a file is changing
			//Or else it will obstruct casual use
			if (e.ColumnIndex == m_colFile_Pts.Index)
			{
				// Get FileName of current cell
				if (m_dgvPoints.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
				{
					string sNewValue = m_dgvPoints.Rows[e.RowIndex].Cells[m_colFile_Pts.Name].Value.ToString().Trim();
					for (int i = 0; i < m_dgvPoints.Rows.Count; i++)
					{
						if (i != e.RowIndex)
						{
							// Find all cells that are not the current cell
							if (m_dgvPoints.Rows[i].Cells[m_colFile_Pts.Name].Value != null)
							{
								//Returns false if there is no cell filename
								string sOtherValue = m_dgvPoints.Rows[i].Cells[m_colFile_Pts.Name].Value.ToString().Trim();

								if ((sOtherValue != String.Empty) && (sOtherValue == sNewValue))
								{
									//Found a repeat!
									MessageBox.Show(LocalizedStrings.SurfacefromEntities_Msg_PointGroupNaming, this.Text);
									m_dgvPoints.CurrentCell = m_dgvPoints[m_colFile_Pts.Index, e.RowIndex];
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves the grids only if at least one description or file name exists. Lines take the
		/// form "Breakline;True;TOPO;Continuous;Ridge", then one "AddPointsAsFile;False" line, then
		/// "PointData;True;PTS;North".
		/// </summary>
		private void btn_SaveSetup_Click(object sender, System.EventArgs e)
		{
			// Validate all entries first
			string sFile = "";
			bool bGoAhead = false;

			for (int i = 0; i < m_dgvLinework.Rows.Count; i++)
			{
				if (m_dgvLinework.Rows[i].Cells[m_colDesc_Lw.Name].Value != null)
				{
					bGoAhead = true;
					break;
				}
			}
			if (!bGoAhead)
			{
				for (int i = 0; i < m_dgvPoints.Rows.Count; i++)
				{
					if (m_dgvPoints.Rows[i].Cells[m_colFile_Pts.Name].Value != null)
					{
						bGoAhead = true;
						break;
					}
				}
			}
			if (!bGoAhead)
			{
				System.Windows.Forms.MessageBox.Show(LocalizedStrings.SurfaceFromEntities_Msg_NoGroupNames, this.Text);
				return;
			}

			sFile = SaveSFMFile(m_sDefaultPath);

			if ((sFile == null)) return;
			try
			{
				// FileMode.Create overwrites an existing setup file.
				using (FileStream fs = File.Open(sFile, FileMode.Create, FileAccess.Write))
				{
					using (TextWriter tr = new StreamWriter(fs))
					{
						for (int i = 0; i < m_dgvLinework.Rows.Count; i++)
						{
							DataGridViewRow row = m_dgvLinework.Rows[i];
							// A row that fails to format is skipped silently, and the outer catch
							// also hides any failure to open or write the file.
							try
							{
								string sName = "";
								try
								{
									sName = row.Cells[m_colDesc_Lw.Name].Value.ToString().Trim();
								}
								catch {}

								tr.WriteLine("Breakline;" +
											 row.Cells[m_colSelect_Lw.Name].Value.ToString() + ";" +
											 row.Cells[m_colLayer_Lw.Name].Value.ToString() + ";" +
											 row.Cells[m_colLinetype_Lw.Name].Value.ToString() + ";" +
											 sName);
							}
							catch {}
						}
						//One line to save state for creating PTS files or not
						tr.WriteLine("AddPointsAsFile;"+m_chkCreatePointFiles.Checked.ToString());
						for (int i = 0; i < m_dgvPoints.Rows.Count; i++)
						{
							DataGridViewRow row = m_dgvPoints.Rows[i];
							try
							{
								string sNamePt = "";
								try
								{
									sNamePt = row.Cells[m_colFile_Pts.Name].Value.ToString().Trim();
								}
								catch {}

								tr.WriteLine("PointData;" +
											 row.Cells[m_colSelect_Pts.Name].Value.ToString() + ";" +
											 row.Cells[m_colLayer_Pts.Name].Value.ToString() + ";" +
											 sNamePt);
							}
							catch {}
						}
					}
				}
			}
			catch{}
		}

		/// <summary>
		/// Reads a setup file and applies it to the existing rows. Saved layers with no matching
		/// row are ignored. Linework selections are cleared first; point rows keep their state
		/// unless a saved checked row matches them.
		/// </summary>
		private void btn_LoadSetup_Click(object sender, System.EventArgs e)
		{
			string sFile = LoadSFMFile(m_sDefaultPath);

			if (sFile != null)
			{
				using (FileStream fs = File.Open(sFile, FileMode.Open, FileAccess.Read))
				{
					using (TextReader tr = new StreamReader(fs))
					{
						for (int i = 0; i < m_dgvLinework.Rows.Count; i++)
							m_dgvLinework.Rows[i].Cells[m_colSelect_Lw.Name].Value = false;

						string str = tr.ReadLine();
						while (str != null)
						{
							// Fields are split on ';', so a layer or name that contains ';' shifts
							// the fields after it.
							String[] fields = str.Split(';');
							String sType = fields[0].Trim();
							String sSavedName = null;

							if (sType == "Breakline")
							{
								sSavedName = fields[4];
								for (int i = 0; i < m_dgvLinework.Rows.Count; i++)
								{
									DataGridViewRow row = m_dgvLinework.Rows[i];

									String sLayer = row.Cells[m_colLayer_Lw.Name].Value.ToString();
									String sLinetype = row.Cells[m_colLinetype_Lw.Name].Value.ToString();

									// Linework rows match on trimmed layer and linetype. Only the
									// first matching row is updated, and its description is always
									// restored.
									if ((sLayer == fields[2].Trim()) && (sLinetype == fields[3].Trim()))
									{
										row.Cells[m_colDesc_Lw.Name].Value = sSavedName;

										// The row is checked only when the saved select field
										// contains "True"; either way the search stops at this
										// first match.
										if (!fields[1].Contains("True")) break;
										// Do the following once the first one is found
										row.Cells[m_colSelect_Lw.Name].Value = true;
										break;
									}
								}
							}
							else if (sType == "AddPointsAsFile")
							{
								string sbAdd = fields[1];
								// Only the exact text "True" turns point files on. Any other value
								// turns them off.
								if (sbAdd == "True")
									m_chkCreatePointFiles.Checked = true;
								else if (sbAdd == "False")
									m_chkCreatePointFiles.Checked = false;
								else
									m_chkCreatePointFiles.Checked = false;
							}
							else
							{
								// Any other line is treated as point data. Its layer is compared
								// untrimmed, and every row with that layer is updated, but only
								// when the saved row was checked.
								sSavedName = fields[3];
								for (int i = 0; i < m_dgvPoints.Rows.Count; i++)
								{
									DataGridViewRow row = m_dgvPoints.Rows[i];

									if ((row.Cells[m_colLayer_Pts.Name].Value.ToString() == fields[2]))
										if (fields[1].Contains("True"))
										{
											row.Cells[m_colSelect_Pts.Name].Value = true;
											row.Cells[m_colFile_Pts.Name].Value = sSavedName;
										}
								}
							}
							str = tr.ReadLine();
						}
					}
				}
			}
		}

		/// <summary>
		/// The supplement and weed groups are enabled only with weeding on. Import reads those
		/// boxes for breaklines only when this box is checked.
		/// </summary>
		private void m_chkWeeding_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_chkWeeding.Checked)
			{
				m_gpSupp.Enabled = true;
				m_gpWeed.Enabled = true;
			}
			else
			{
				m_gpSupp.Enabled = false;
				m_gpWeed.Enabled = false;
			}
		}

		private void txtWeedingDistance_TextChanged(object sender, System.EventArgs e)
		{
			// Validation is skipped while the box is empty or ends in "." so typing "12." does not
			// warn mid-entry. A failing value only warns; the text is kept.
			if ((txtWeedingDistance.Text.Trim() != String.Empty)
				&& (!txtWeedingDistance.Text.EndsWith(".")))
			{
				if (!CalculationUtilities.IsPositiveNumber(txtWeedingDistance.Text))
				{
					MessageBox.Show(LocalizedStrings.MsgForm_Err_PositveNumber, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// On leaving the box, empty text becomes the default 15.0 and a trailing dot is completed,
		/// so "12." becomes "12.0".
		/// </summary>
		private void txtWeedingDistance_Leave(object sender, System.EventArgs e)
		{
			if (txtWeedingDistance.Text.Trim() == String.Empty)
			{
				txtWeedingDistance.Text = "15.0";
			}
			if (txtWeedingDistance.Text.EndsWith("."))
			{
				txtWeedingDistance.Text = txtWeedingDistance.Text + "0";
			}
		}

		/// <summary>
		/// Same mid-entry rules as the weeding distance box, applied to the weeding angle.
		/// </summary>
		private void txtWeedingAngle_TextChanged(object sender, System.EventArgs e)
		{
			if ((txtWeedingAngle.Text.Trim() != String.Empty)
				&& (!txtWeedingAngle.Text.EndsWith(".")))
			{
				if (!CalculationUtilities.IsPositiveNumber(txtWeedingAngle.Text))
					MessageBox.Show(LocalizedStrings.MsgForm_Err_PositveNumber, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Empty text becomes 4.0 and a trailing dot gets a zero appended.
		/// </summary>
		private void txtWeedingAngle_Leave(object sender, System.EventArgs e)
		{
			if (txtWeedingAngle.Text.Trim() == String.Empty)
			{
				txtWeedingAngle.Text = "4.0";
			}
			if (txtWeedingAngle.Text.EndsWith("."))
			{
				txtWeedingAngle.Text = txtWeedingAngle.Text + "0";
			}
		}

		/// <summary>
		/// Same mid-entry rules, applied to the supplementing distance.
		/// </summary>
		private void txtSuppDistance_TextChanged(object sender, System.EventArgs e)
		{
			if ((txtSuppDistance.Text.Trim() != String.Empty)
				&& (!txtSuppDistance.Text.EndsWith(".")))
			{
				if (!CalculationUtilities.IsPositiveNumber(txtSuppDistance.Text))
					MessageBox.Show(LocalizedStrings.MsgForm_Err_PositveNumber, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Empty text becomes 100.0 and a trailing dot gets a zero appended.
		/// </summary>
		private void txtSuppDistance_Leave(object sender, System.EventArgs e)
		{
			if (txtSuppDistance.Text.Trim() == String.Empty)
			{
				txtSuppDistance.Text = "100.0";
			}
			if (txtSuppDistance.Text.EndsWith("."))
			{
				txtSuppDistance.Text = txtSuppDistance.Text + "0";
			}
		}

		/// <summary>
		/// Same mid-entry rules, applied to the mid-ordinate distance.
		/// </summary>
		private void txtMidOrdinateDist_TextChanged(object sender, System.EventArgs e)
		{
			if ((txtMidOrdinateDist.Text.Trim() != String.Empty)
				&& (!txtMidOrdinateDist.Text.EndsWith(".")))
			{
				if (!CalculationUtilities.IsPositiveNumber(txtMidOrdinateDist.Text))
					MessageBox.Show(LocalizedStrings.MsgForm_Err_PositveNumber, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Empty text becomes 1.0 and a trailing dot gets a zero appended.
		/// </summary>
		private void txtMidOrdinateDist_Leave(object sender, System.EventArgs e)
		{
			if (txtMidOrdinateDist.Text.Trim() == String.Empty)
			{
				txtMidOrdinateDist.Text = "1.0";
			}
			if (txtMidOrdinateDist.Text.EndsWith("."))
			{
				txtMidOrdinateDist.Text = txtMidOrdinateDist.Text + "0";
			}
		}

		/// <summary>
		/// Clears the completion message once the user moves on from Import.
		/// </summary>
		private void btn_Import_Leave(object sender, System.EventArgs e)
		{
			this.lblprogress.Text = "";
		}

		private void chkCreatePointFiles_CheckedChanged(object sender, System.EventArgs e)
		{
			// Shows the File column only when point files will be written; import checks file
			// names only in that mode.
			m_dgvPoints.Columns[m_colFile_Pts.Name].Visible = m_chkCreatePointFiles.Checked;
		}

		private void Settings_Click(object sender, System.EventArgs e)
		{
			// Always show new settings when the settings button is pressed.
			m_dd.ShowDropDown();
		}

		private void Settings_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the four option flags in step with the menu each time an item is toggled.
			setUiSettings();
		}

		#region Min Max Limits
		private void m_chkApplyMinZ_CheckedChanged(object sender, System.EventArgs e)
		{
			// The text box is editable only while its limit is applied; import ignores the value
			// otherwise.
			m_tbMinZ.Enabled = m_chkApplyMinZ.Checked;
		}

		private void m_chkApplyMaxZ_CheckedChanged(object sender, System.EventArgs e)
		{
			m_tbMaxZ.Enabled = m_chkApplyMaxZ.Checked;
		}

		private void m_tbMinZ_TextChanged(object sender, System.EventArgs e)
		{
			// The value is parsed as the user types, with the same skip for empty or trailing-dot
			// text. A lone "-" fails the parse and warns. On failure m_dMinZ keeps its last good
			// value until import parses again.
			if ((m_tbMinZ.Text.Trim() != String.Empty)
				&& (!m_tbMinZ.Text.EndsWith(".")))
			{
				try
				{
					m_dMinZ = Convert.ToDouble(m_tbMinZ.Text);
				}
				catch 
				{
					MessageBox.Show(LocalizedStrings.MsgForm_Err_RealNumber, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void m_tbMaxZ_TextChanged(object sender, System.EventArgs e)
		{
			// Mirrors the min handler for m_dMaxZ, which the min-versus-max check at import reads.
			if ((m_tbMaxZ.Text.Trim() != String.Empty)
				&& (!m_tbMaxZ.Text.EndsWith(".")))
			{
				try
				{
					m_dMaxZ = Convert.ToDouble(m_tbMaxZ.Text);
				}
				catch 
				{
					MessageBox.Show(LocalizedStrings.MsgForm_Err_RealNumber, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		#endregion Min Max Limits

		/// <summary>
		/// Lets through minus, dot, backspace and the digits 0 to 9; any other key is marked handled
		/// and never reaches the box. Position and count are not checked, so text like "1-2" can be
		/// typed and is rejected by the parse in TextChanged and at import.
		/// </summary>
		private void checkKeyPressForRealNumber(KeyPressEventArgs e)
		{
			if (e.KeyChar.ToString() == "-")
				return;
			if (e.KeyChar.ToString() == ".")
				return;
			if (e.KeyChar == '\b')
				return;
			try
			{
				// A single-character string parses as Int32 only for 0 to 9, so any other key ends
				// in the catch.
				Convert.ToInt32(e.KeyChar.ToString());
			}
			catch
			{
				e.Handled = true;
			}
		}

		private void m_tbMinZ_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Both Z boxes share one key filter.
			checkKeyPressForRealNumber(e);
		}

		private void m_tbMaxZ_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			checkKeyPressForRealNumber(e);
		}
		#endregion EVENTS
	}
}
