/*
 * Shows a Windows Forms dialog that collects an occupied point, a backsight (a point or a picked
 * direction), a list of COGO points and a set of report columns, then writes a stakeout report as
 * HTML and as tab-joined text lines. WriteReport drives everything. It cleans the typed point list
 * under the shared progress dialog, resolves the occupied point and the backsight reference into
 * _ptBSRef in radial mode, and calls RadialStakeout or ConsecutiveReport depending on the radio
 * buttons. Both builders return one string list per point, with cells in the order of the selected
 * property names; WriteReport renders these as table rows and joins them with tabs for Rows before
 * calling reportSettings.GenerateReport. A picked backsight direction must exist before a radial
 * report that uses it, because _dBacksightDir is only set by that pick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.Custom;
using Autodesk.Civil.Custom.Utilities;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.Civil;
namespace Autodesk.Civil.Custom
{
    /// <summary>
    /// Dialog form whose state lives in the fields below and in the control values. Each press of
    /// the create button rebuilds the header and rows from scratch, so only _dBacksightDir and
    /// _ptBSRef carry over between reports.
    /// </summary>
    public class RadialStakeOutReport : System.Windows.Forms.Form
    {
        /// <summary>
        /// One progress dialog reused for both list-cleaning passes in WriteReport; initProgressDlg
        /// reconfigures it each time before start() is called.
        /// </summary>
        private ProgressDlg _dlgProg;
        /// <summary>
        /// Backsight direction from the last two-point pick in btnSelectBacksightAngle_Click. It
        /// stays 0 until a pick is made, and WriteReport reads it only when the backsight-angle
        /// option is checked and txtBSDir is not empty.
        /// </summary>
        private double _dBacksightDir;
        /// <summary>
        /// Plan position (X easting, Y northing) standing for the backsight in radial mode: either
        /// the backsight point's coordinates or a point built along _dBacksightDir. RadialStakeout
        /// reads this field, not its ptBSRef parameter, when it computes angles.
        /// </summary>
        private Point2d _ptBSRef;
        /// <summary>
        /// Header lines for the exported text: the report title, then whatever RenderUserSetting
        /// leaves in the list it gets by ref, then the tab-joined column titles. WriteReport
        /// replaces the list at the start of every report.
        /// </summary>
        private List<string> m_header;
        /// <summary>
        /// One tab-joined string per point row, rebuilt in WriteReport just before the row builders
        /// run.
        /// </summary>
        private List<string> m_rows;

        private System.ComponentModel.IContainer components;
        private Button btnCreateReport;
        private Button btnSelectPointBasePoint;
        private TextBox txtBasePointNumber;
        private Button btnSelectPointBackSightPoint;
        private TextBox txtBacksightPointNumber;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RadioButton radioRadial;
        private RadioButton radioConsecutive;
        private Label lblOccPoint;
        private GroupBox groupBox3;
        private Button btnSelectCOGOPoints;
        private Button btnClose;
        private Panel panel1;
        private ComboBox cmbAngleType;
        private Label label3;
        /// <summary>
        /// Column chooser and export target. The constructor fills it with property rows, and
        /// WriteReport reads the chosen columns through GetReportSettings, writes HTML to its
        /// TempHTMLFile and passes Header and Rows back before GenerateReport.
        /// </summary>
        private Autodesk.Civil.Custom.Controls.ReportSettings reportSettings;
        private Autodesk.Civil.Custom.Utilities.CtrlWindowState ctrlWindowState1;
        private TextBox txtBSDir;
        private Button btnSelectBacksightAngle;
        private CheckBox chkBacksightAngle;
        private CheckBox chkBacksightPoint;
        private System.Windows.Forms.Label txtReportDescription;
        private TextBox txtPointNumbers;

        /// <summary>
        /// Exposes the same list WriteReport fills. A list set here is discarded at the start of
        /// the next WriteReport, which always starts a new one.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public List<string> Header
        {
            get { return m_header; }
            set { m_header = value; }
        }

        /// <summary>
        /// Tab-joined point rows from the last report. WriteReport assigns a new list before
        /// building, so a list set here lasts only until the next report gets that far.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public List<string> Rows
        {
            get { return m_rows; }
            set { m_rows = value; }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the progress dialog and the empty lists before InitializeComponent, then sets
        /// the pick icons and registers every report column. The button images are assigned after
        /// InitializeComponent because the buttons only exist once it has run.
        /// </summary>
        public RadialStakeOutReport()
        {
            _dlgProg = new ProgressDlg();
            m_header = new List<string>();
            m_rows = new List<string>();
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Each button gets its own 16x16 bitmap made from the same icon resource.
            btnSelectPointBackSightPoint.Image = new System.Drawing.Icon(LocalizedStrings.generic_pick_object, 16, 16).ToBitmap();
            btnSelectPointBasePoint.Image = new System.Drawing.Icon(LocalizedStrings.generic_pick_object, 16, 16).ToBitmap();
            btnSelectCOGOPoints.Image = new System.Drawing.Icon(LocalizedStrings.generic_pick_object, 16, 16).ToBitmap();

            // Add the print options to the list of report settings
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_PointNumber, LocalizedStrings.PointReport_Html_TblTitle_PointNumber, true, true);
            // Each row pairs a property key with its column title. RadialStakeout and
            // ConsecutiveReport match the keys, with spaces turned into underscores, against these
            // same property strings. A key added here without a matching branch there yields no
            // cell for that column.
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_PointName, LocalizedStrings.PointReport_Html_TblTitle_PointName, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_Description, LocalizedStrings.PointReport_Html_TblTitle_Description, true, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_RawDescription, LocalizedStrings.PointReport_Html_TblTitle_RawDescription, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.RadialStakeoutReport_Property_Angle, LocalizedStrings.RadialStakeoutReport_Html_Angle, true, true);
            reportSettings.AddPropertyRow(LocalizedStrings.RadialStakeoutReport_Property_Distance, LocalizedStrings.RadialStakeoutReport_Html_Distance, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.RadialStakeoutReport_Property_CummulativeHorizontalDistance, LocalizedStrings.RadialStakeoutReport_Html_CummulativeDistance, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.RadialStakeoutReport_Property_SlopeDistance, LocalizedStrings.RadialStakeoutReport_Html_SlopeDistance, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.RadialStakeoutReport_Property_CummulativeSlopeDistance, LocalizedStrings.RadialStakeoutReport_Html_CummulativeSlopeDistance, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.RadialStakeoutReport_Property_Direction, LocalizedStrings.RadialStakeoutReport_Html_Direction, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.RadialStakeoutReport_Property_Slope, LocalizedStrings.RadialStakeoutReport_Html_Slope, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.RadialStakeoutReport_Property_ElevationDifference, LocalizedStrings.RadialStakeoutReport_Html_ElevationDifference, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_Northing, LocalizedStrings.PointReport_Html_TblTitle_Northing, true, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_Easting, LocalizedStrings.PointReport_Html_TblTitle_Easting, true, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_Elevation, LocalizedStrings.PointReport_Html_TblTitle_Elevation, true, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_Latitude, LocalizedStrings.PointReport_Html_TblTitle_Latitude, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_Longitude, LocalizedStrings.PointReport_Html_TblTitle_Longitude, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_GridNorthing, LocalizedStrings.PointReport_Html_TblTitle_GridNorthing, false, true);
            reportSettings.AddPropertyRow(LocalizedStrings.PointReport_Property_GridEasting, LocalizedStrings.PointReport_Html_TblTitle_GridEasting, false, true);


        }



        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			// Releases the designer's component container only when disposing is true, that is, on
			// an explicit Dispose and not during finalization.
			if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadialStakeOutReport));
            btnCreateReport = new Button();
            btnSelectPointBackSightPoint = new Button();
            txtBacksightPointNumber = new TextBox();
            btnSelectPointBasePoint = new Button();
            txtBasePointNumber = new TextBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBox2 = new GroupBox();
            chkBacksightAngle = new CheckBox();
            chkBacksightPoint = new CheckBox();
            txtBSDir = new TextBox();
            btnSelectBacksightAngle = new Button();
            cmbAngleType = new ComboBox();
            label3 = new Label();
            lblOccPoint = new Label();
            radioRadial = new RadioButton();
            radioConsecutive = new RadioButton();
            groupBox3 = new GroupBox();
            txtPointNumbers = new TextBox();
            btnSelectCOGOPoints = new Button();
            panel1 = new Panel();
            btnClose = new Button();
            groupBox1 = new GroupBox();
            txtReportDescription = new System.Windows.Forms.Label();
            reportSettings = new Autodesk.Civil.Custom.Controls.ReportSettings();
            ctrlWindowState1 = new Autodesk.Civil.Custom.Utilities.CtrlWindowState();
            tableLayoutPanel1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // btnCreateReport
            // 
            resources.ApplyResources(btnCreateReport, "btnCreateReport");
            btnCreateReport.Name = "btnCreateReport";
            btnCreateReport.UseVisualStyleBackColor = true;
            btnCreateReport.Click += new System.EventHandler(btnCreateReport_Click);
            // 
            // btnSelectPointBackSightPoint
            // 
            resources.ApplyResources(btnSelectPointBackSightPoint, "btnSelectPointBackSightPoint");
            btnSelectPointBackSightPoint.Name = "btnSelectPointBackSightPoint";
            btnSelectPointBackSightPoint.UseVisualStyleBackColor = true;
            btnSelectPointBackSightPoint.Click += new System.EventHandler(btnSelectPointBackSightPoint_Click);
            // 
            // txtBacksightPointNumber
            // 
            resources.ApplyResources(txtBacksightPointNumber, "txtBacksightPointNumber");
            txtBacksightPointNumber.Name = "txtBacksightPointNumber";
            // 
            // btnSelectPointBasePoint
            // 
            resources.ApplyResources(btnSelectPointBasePoint, "btnSelectPointBasePoint");
            btnSelectPointBasePoint.Name = "btnSelectPointBasePoint";
            btnSelectPointBasePoint.UseVisualStyleBackColor = true;
            btnSelectPointBasePoint.Click += new System.EventHandler(this.btnSelectPointBasePoint_Click);
            // 
            // txtBasePointNumber
            // 
            resources.ApplyResources(txtBasePointNumber, "txtBasePointNumber");
            txtBasePointNumber.Name = "txtBasePointNumber";
            //
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(groupBox2, 0, 1);
            tableLayoutPanel1.Controls.Add(groupBox3, 0, 2);
            tableLayoutPanel1.Controls.Add(panel1, 0, 4);
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 0);
            tableLayoutPanel1.Controls.Add(reportSettings, 0, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(chkBacksightAngle);
            groupBox2.Controls.Add(chkBacksightPoint);
            groupBox2.Controls.Add(txtBSDir);
            groupBox2.Controls.Add(btnSelectBacksightAngle);
            groupBox2.Controls.Add(cmbAngleType);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(lblOccPoint);
            groupBox2.Controls.Add(btnSelectPointBasePoint);
            groupBox2.Controls.Add(txtBasePointNumber);
            groupBox2.Controls.Add(radioRadial);
            groupBox2.Controls.Add(radioConsecutive);
            groupBox2.Controls.Add(txtBacksightPointNumber);
            groupBox2.Controls.Add(btnSelectPointBackSightPoint);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // chkBacksightAngle
            // 
            resources.ApplyResources(chkBacksightAngle, "chkBacksightAngle");
            chkBacksightAngle.Name = "chkBacksightAngle";
            chkBacksightAngle.UseVisualStyleBackColor = true;
            chkBacksightAngle.CheckedChanged += new System.EventHandler(chkBacksightAngle_CheckedChanged);
            // 
            // chkBacksightPoint
            // 
            resources.ApplyResources(chkBacksightPoint, "chkBacksightPoint");
            chkBacksightPoint.Name = "chkBacksightPoint";
            chkBacksightPoint.UseVisualStyleBackColor = true;
            chkBacksightPoint.CheckedChanged += new System.EventHandler(chkBacksightPoint_CheckedChanged);
            // 
            // txtBSDir
            // 
            resources.ApplyResources(txtBSDir, "txtBSDir");
            txtBSDir.Name = "txtBSDir";
            txtBSDir.ReadOnly = true;
            // 
            // btnSelectBacksightAngle
            // 
            resources.ApplyResources(btnSelectBacksightAngle, "btnSelectBacksightAngle");
            btnSelectBacksightAngle.Image = LocalizedStrings.PickEntityBmp;
            btnSelectBacksightAngle.Name = "btnSelectBacksightAngle";
            btnSelectBacksightAngle.UseVisualStyleBackColor = true;
            btnSelectBacksightAngle.Click += new System.EventHandler(btnSelectBacksightAngle_Click);
            // 
            // cmbAngleType
            // 
            cmbAngleType.FormattingEnabled = true;
            resources.ApplyResources(cmbAngleType, "cmbAngleType");
            cmbAngleType.Name = "cmbAngleType";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // lblOccPoint
            // 
            resources.ApplyResources(lblOccPoint, "lblOccPoint");
            lblOccPoint.Name = "lblOccPoint";
            // 
            // radioRadial
            // 
            resources.ApplyResources(radioRadial, "radioRadial");
            radioRadial.Checked = true;
            radioRadial.Name = "radioRadial";
            radioRadial.TabStop = true;
            radioRadial.UseVisualStyleBackColor = true;
            radioRadial.CheckedChanged += new System.EventHandler(radioRadial_CheckedChanged);
            // 
            // radioConsecutive
            // 
            resources.ApplyResources(radioConsecutive, "radioConsecutive");
            radioConsecutive.Name = "radioConsecutive";
            radioConsecutive.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Controls.Add(txtPointNumbers);
            groupBox3.Controls.Add(btnSelectCOGOPoints);
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            // 
            // txtPointNumbers
            // 
            resources.ApplyResources(txtPointNumbers, "txtPointNumbers");
            txtPointNumbers.Name = "txtPointNumbers";
            // 
            // btnSelectCOGOPoints
            // 
            resources.ApplyResources(btnSelectCOGOPoints, "btnSelectCOGOPoints");
            btnSelectCOGOPoints.Name = "btnSelectCOGOPoints";
            btnSelectCOGOPoints.UseVisualStyleBackColor = true;
            btnSelectCOGOPoints.Click += new System.EventHandler(btnSelectCOGOPoints_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(btnClose);
            panel1.Controls.Add(btnCreateReport);
            panel1.Name = "panel1";
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(txtReportDescription);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // txtReportDescription
            // 
            resources.ApplyResources(txtReportDescription, "txtReportDescription");
            txtReportDescription.Name = "txtReportDescription";
            // 
            // reportSettings
            // 
            resources.ApplyResources(reportSettings, "reportSettings");
            reportSettings.Header = (System.Collections.Generic.List<string>)(resources.GetObject("reportSettings.Header"));
            reportSettings.Name = "reportSettings";
            reportSettings.Parent = this;
            reportSettings.Rows = (System.Collections.Generic.List<string>)(resources.GetObject("reportSettings.Rows"));
            //
            // ctrlWindowState1
            //
            ctrlWindowState1.Parent = this;
            // 
            // RadialStakeOutReport
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnClose;
            Controls.Add(tableLayoutPanel1);
            MinimizeBox = false;
            Name = "RadialStakeOutReport";
            ShowIcon = false;
            Load += new System.EventHandler(this.RadialStakeOutReport_Load);
            tableLayoutPanel1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            panel1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Sets the starting mode and fills the angle-type list. The items go in the same order
        /// that the row builders map to angle type codes 0 to 3, so the selected index and the code
        /// agree while the list stays as built here.
        /// </summary>
        private void RadialStakeOutReport_Load(object sender, EventArgs e)
        {
            // radioRadial is already checked in InitializeComponent, and assigning the same value
            // raises no CheckedChanged.
            radioRadial.Checked = true;
            // If the box was unchecked, this fires chkBacksightPoint_CheckedChanged. That handler
            // enables the point entry, disables the direction entry and unchecks the angle box.
            chkBacksightPoint.Checked = true;
            cmbAngleType.Items.Add(LocalizedStrings.RadialStakeoutReport_AngleType_TurnedAnglePlus);
            cmbAngleType.Items.Add(LocalizedStrings.RadialStakeoutReport_AngleType_TurnedAngleMinus);
            cmbAngleType.Items.Add(LocalizedStrings.RadialStakeoutReport_AngleType_DeflectionPlus);
            cmbAngleType.Items.Add(LocalizedStrings.RadialStakeoutReport_AngleType_DeflectionMinus);
            // Index 0, the turned angle plus option, is also the code the row builders fall back
            // to when the text matches no item.
            cmbAngleType.SelectedIndex = 0;
        }

        /// <summary>
        /// Reconfigures the shared _dlgProg for one pass. Callers pass the entry count as
        /// iMainTaskMax and then call start(). The subtask bar is hidden when bShowSubTask is
        /// false, and this form is passed to both setParent and setLocation.
        /// </summary>
        public void initProgressDlg(string sCaption = "", string sMainTask = "", int iMainTaskMin = 0, int iMainTaskMax = 0, bool bShowCancel = true, bool bShowSubTask = false, int iSubTaskMin = 0, int iSubTaskMax = 0)
        {
            _dlgProg.setCaption(sCaption);
            _dlgProg.setMainTaskText(sMainTask);
            _dlgProg.showCancel(bShowCancel);
            if (!bShowSubTask)
            {
                _dlgProg.hideSubTask();
            }
            // The main bar is the one advanced by incrementMain in WriteReport; the subtask range
            // is set even when the subtask is hidden.
            _dlgProg.setProgressType(ProgressDlg.progressTypes.MAIN);
            _dlgProg.setMinMain(iMainTaskMin);
            _dlgProg.setMaxMain(iMainTaskMax);
            _dlgProg.setMinSub(iSubTaskMin);
            _dlgProg.setMaxSub(iSubTaskMax);
            _dlgProg.setParent(this);
            _dlgProg.setLocation(this);
        }

        /// <summary>
        /// Lets the user pick a COGO point in the drawing for the occupied point. Any failure in
        /// the try block lands in the catch, which shows an error and clears the box.
        /// </summary>
        private void btnSelectPointBasePoint_Click(object sender, EventArgs e)
        {
            object oSelectedPoint;
            oSelectedPoint = SelectionUtilities.SelectSingleObject(LocalizedStrings.RadialStakeoutReport_Prompt_SelectOccupiedPoint);
            try
            {
                // The explicit cast throws InvalidCastException for any other object type, and a
                // null selection throws on the PointNumber access below; both go to the catch.
                Autodesk.Civil.DatabaseServices.CogoPoint cogoPoint = (Autodesk.Civil.DatabaseServices.CogoPoint)oSelectedPoint;

                AeccPoint p = PointUtilities.GetPointObjectByNumber(System.Convert.ToInt32(cogoPoint.PointNumber));
                // The box prefers the point's name and falls back to its number. WriteReport later
                // tries the text as an integer first and as a name second.
                if (p.Name != "")
                {
                    txtBasePointNumber.Text = p.Name;
                }
                else
                {
                    txtBasePointNumber.Text = cogoPoint.PointNumber.ToString();
                }
            }
            catch
            {
                MessageBox.Show(LocalizedStrings.RadialStakeOutReport_Msg_PointObjectNotSelected, LocalizedStrings.ReportUtilities_Msg_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                txtBasePointNumber.Text = "";
            }
        }

        /// <summary>
        /// Same flow as btnSelectPointBasePoint_Click, filling the backsight box instead.
        /// </summary>
        private void btnSelectPointBackSightPoint_Click(object sender, EventArgs e)
        {
            object oSelectedPoint;
            oSelectedPoint = SelectionUtilities.SelectSingleObject(LocalizedStrings.RadialStakeoutReport_Prompt_SelectBacksightPoint);
            try
            {
                Autodesk.Civil.DatabaseServices.CogoPoint cogoPoint = (Autodesk.Civil.DatabaseServices.CogoPoint)oSelectedPoint;

                AeccPoint p = PointUtilities.GetPointObjectByNumber(System.Convert.ToInt32(cogoPoint.PointNumber));
                if (p.Name != "")
                {
                    txtBacksightPointNumber.Text = p.Name;
                }
                else
                {
                    txtBacksightPointNumber.Text = cogoPoint.PointNumber.ToString();
                }
            }
            catch
            {
                MessageBox.Show(LocalizedStrings.RadialStakeOutReport_Msg_PointObjectNotSelected, LocalizedStrings.ReportUtilities_Msg_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                txtBacksightPointNumber.Text = "";
            }
        }

        /// <summary>
        /// Validates the occupied point box when focus leaves it; a value that fails
        /// CheckPointNumberValid is reported and cleared. The check only accepts numbers, so a
        /// point name or empty text fails it.
        /// </summary>
        private void txtBasePointNumber_Leave(object sender, EventArgs e)
        {
            if (!CheckPointNumberValid(txtBasePointNumber.Text.Trim()))
            {
                MessageBox.Show(LocalizedStrings.RadialStakeOutReport_Msg_NotValidPointNumber, LocalizedStrings.ReportUtilities_Msg_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                txtBasePointNumber.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same check as txtBasePointNumber_Leave, applied to the backsight box.
        /// </summary>
        private void txtBacksightPointNumber_Leave(object sender, EventArgs e)
        {
            if (!CheckPointNumberValid(txtBacksightPointNumber.Text.Trim()))
            {
                MessageBox.Show(LocalizedStrings.RadialStakeOutReport_Msg_NotValidPointNumber, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtBacksightPointNumber.Text = string.Empty;
            }
        }

        /// <summary>
        /// Escape also reaches this handler, because btnClose is the form's CancelButton.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Keeps the two backsight options exclusive. Checking the point box enables point entry
        /// and unchecks the angle box; unchecking it does the reverse. Setting the other box's
        /// CheckState fires that box's handler, which sets this box to the state it already has. No
        /// further event is raised, so the pair settles after one round.
        /// </summary>
        private void chkBacksightPoint_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBacksightPoint.CheckState == CheckState.Checked)
            {
                txtBacksightPointNumber.Enabled = true;
                btnSelectPointBackSightPoint.Enabled = true;

                txtBSDir.Enabled = false;
                btnSelectBacksightAngle.Enabled = false;
                chkBacksightAngle.CheckState = CheckState.Unchecked;
            }
            else
            {
                txtBacksightPointNumber.Enabled = false;
                btnSelectPointBackSightPoint.Enabled = false;

                txtBSDir.Enabled = true;
                btnSelectBacksightAngle.Enabled = true;
                chkBacksightAngle.CheckState = CheckState.Checked;

            }
        }

        /// <summary>
        /// Mirror of chkBacksightPoint_CheckedChanged with the states swapped: checking the angle
        /// box enables the direction pick and unchecks the point box.
        /// </summary>
        private void chkBacksightAngle_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBacksightAngle.CheckState == CheckState.Unchecked)
            {
                txtBacksightPointNumber.Enabled = true;
                btnSelectPointBackSightPoint.Enabled = true;

                txtBSDir.Enabled = false;
                btnSelectBacksightAngle.Enabled = false;
                chkBacksightPoint.CheckState = CheckState.Checked;
            }
            else
            {
                txtBacksightPointNumber.Enabled = false;
                btnSelectPointBackSightPoint.Enabled = false;

                txtBSDir.Enabled = true;
                btnSelectBacksightAngle.Enabled = true;
                chkBacksightPoint.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Radio buttons in one container uncheck each other, so this handler also runs when
        /// radioConsecutive is chosen and radioRadial loses its check. The else branch then
        /// disables every occupied and backsight control, since the consecutive path in WriteReport
        /// reads none of them.
        /// </summary>
        private void radioRadial_CheckedChanged(object sender, EventArgs e)
        {
            if (radioRadial.Checked)
            {
                radioConsecutive.Checked = false;
                txtBasePointNumber.Enabled = true;
                btnSelectPointBasePoint.Enabled = true;
                chkBacksightPoint.Enabled = true;
                txtBacksightPointNumber.Enabled = true;
                btnSelectPointBackSightPoint.Enabled = true;

                chkBacksightAngle.Enabled = true;

                txtBSDir.Enabled = true;
                btnSelectBacksightAngle.Enabled = true;
            }
            else
            {
                radioConsecutive.Checked = true;
                txtBasePointNumber.Enabled = false;
                lblOccPoint.Enabled = false;
                btnSelectPointBasePoint.Enabled = false;
                chkBacksightPoint.Enabled = false;
                txtBacksightPointNumber.Enabled = false;
                btnSelectPointBackSightPoint.Enabled = false;

                chkBacksightAngle.Enabled = false;

                txtBSDir.Enabled = false;
                btnSelectBacksightAngle.Enabled = false;
            }
        }

        /// <summary>
        /// Adds a picked set of COGO points to the point list box. SelectCOGOPoints returns numbers
        /// and fills names through its out parameter. Numbers are compressed into ranges by
        /// CreateListOfPointNumbers and names are appended one by one, all comma-separated after
        /// any text already there. For example, existing text 5 with picks 7, 8, 9 and a name CP1
        /// gives 5,7-9,CP1.
        /// </summary>
        private void btnSelectCOGOPoints_Click(object sender, EventArgs e)
        {
            int[] arrPointArray = null;
            List<string> arrPointNames = new List<string>();
            List<int> arrPointNumbers = new List<int>();
            arrPointNumbers = SelectionUtilities.SelectCOGOPoints(out arrPointNames);
            if (arrPointNumbers.Count > 0)
            {
                // CreateListOfPointNumbers takes an int[] and reads PointList[0] without a check,
                // so it is only called when Count is above zero.
                arrPointArray = new int[arrPointNumbers.Count];
                arrPointNumbers.CopyTo(arrPointArray, 0);
                // Trimmed text decides whether a comma is needed, so a box holding only spaces is
                // treated as empty and gets no leading comma.
                if (txtPointNumbers.Text.Trim().Equals(string.Empty))
                {
                    txtPointNumbers.Text = CreateListOfPointNumbers(arrPointArray);
                }
                else
                {
                    txtPointNumbers.Text = txtPointNumbers.Text.Trim() + "," + CreateListOfPointNumbers(arrPointArray);
                }
            }
            if (arrPointNames.Count > 0)
            {
                foreach (string PointName in arrPointNames)
                {
                    if (txtPointNumbers.Text.Trim().Equals(string.Empty))
                    {
                        txtPointNumbers.Text = PointName;
                    }
                    else
                    {
                        txtPointNumbers.Text = txtPointNumbers.Text.Trim() + "," + PointName;
                    }
                }
            }
        }

        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            WriteReport();
        }

        /// <summary>
        /// Picks two points to define the backsight direction. Two angles come from the pick: the
        /// stored _dBacksightDir, used later to build the reference point, and a bearing converted
        /// to degrees only for display in txtBSDir.
        /// </summary>
        private void btnSelectBacksightAngle_Click(object sender, EventArgs e)
        {
            Point3d ptStart = new Point3d();
            Point3d ptEnd = new Point3d();

            // The pick fills ptStart and ptEnd by ref. CalcBearingRad is given Y before X, that is
            // northing then easting, for each point.
            SelectionUtilities.PickTwoPointsToDefineDirection(LocalizedStrings.Str_SelectFirstPointBSDir, ref ptStart, LocalizedStrings.Str_SelectSecondPointBSDir, ref ptEnd);
            double dAngle = CalculationUtilities.CalcBearingRad(ptStart.Y, ptStart.X, ptEnd.Y, ptEnd.X);

            //-------------------------------
            // calc our Backsight Dir
            //-------------------------------
            _dBacksightDir = CalculationUtilities.GetAngleFromPoints(ptStart, ptEnd);
            // Radians become degrees, then negatives are wrapped into 0 to 360. A bearing of
            // -0.5236 rad becomes about -30 degrees and then 330.
            dAngle = dAngle * 180 / System.Math.PI;
            if (dAngle < 0) { dAngle = 360 + dAngle; }
            // WriteReport only checks this text for being non-empty and never parses it back; it
            // is shown again as a heading in the report.
            txtBSDir.Text = GeneralFunctions.ConvertAngleToCurrentCivil3DSettings(dAngle);
        }

        /// <summary>
        /// A value is valid when it converts to an unsigned 32-bit integer and a point with that
        /// number exists. Empty text, names, decimals and negative numbers fail the conversion and
        /// return false at once. For example, 12 passes if point 12 exists, while -3 and CP1 fail.
        /// </summary>
        private bool CheckPointNumberValid(string EnteredPoint)
        {
            bool bValid = true;
            try
            {
                System.Convert.ToUInt32(EnteredPoint);
            }
            catch
            {
                bValid = false;
                return bValid;
            }
            // A null lookup result means no point has that number, which turns the result false.
            AeccPoint p = PointUtilities.GetPointObjectByNumber(System.Convert.ToInt32(EnteredPoint));
            if (p == null)
            {
                bValid = false;
            }
            return bValid;
        }

        private bool CheckAngleValid(string EnteredAngle)
        {
            return false;
        }

        /// <summary>
        /// Attaches a balloon tooltip with the angle hint to ctrl; ShowAlways lets it appear even
        /// when the form is not the active window.
        /// </summary>
        private void ApplyToolTipAngle(System.Windows.Forms.Control ctrl)
        {
            System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
            tip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            tip.IsBalloon = true;
            tip.ShowAlways = true;
            tip.SetToolTip(ctrl, LocalizedStrings.RadialStakeOutReport_ToolTip_AngleTextBox);
        }

        /// <summary>
        /// This method converts an array of point (int) numbers e.g. 200, 201, 204, 205, 206, 208, 210, 211
        /// to the text representation 200,201,204-206,208,210,211
        /// </summary>
        /// <param name="PointList">array of int point numbers</param>
        /// <returns>string</returns>
        private string CreateListOfPointNumbers(int[] PointList)
        {
            // The first number starts the string. Each later number is either appended after a
            // comma or, when it is exactly one more than its predecessor, opens a run that the
            // inner loop walks. Tracing 200, 201, 204, 205, 206, 208, 210, 211 gives
            // 200-201,204-206,208,210-211. Each run is written as a dash and its last member, then
            // a comma and the number that broke it, and a run reaching the end is closed in the
            // catch.
            string strPointList = PointList[0].ToString();
            int nStart = 0;
            int nEnd = 0;
            for (int i = 1; i < PointList.Length; i++)
            {
                try
                {
                    int first = PointList[i - 1];
                    int second = PointList[i];
                    if ((second - 1) != first)
                    {
                        strPointList = strPointList + "," + second.ToString();
                    }
                    else // (PointList[i] - 1) == PointList[i-1]
                    {
                        nStart = second;
                        // ++i consumes the number after the run's second member, so the outer loop
                        // resumes after it. When the run's second member is the last element, this
                        // index is past the end and the IndexOutOfRangeException goes to the
                        // catch; [1, 2] becomes 1-2 that way.
                        nEnd = PointList[++i];

                        // A run that reaches the end of the array leaves this loop through the
                        // index exception, not through the condition.
                        while (PointList.Length > (i - 1) && (nEnd - nStart) == 1) // if we have more values to check and the sequence continues
                        {
                            nStart = nEnd;
                            nEnd = PointList[++i];
                        }
                        strPointList = strPointList + "-" + nStart.ToString() + "," + nEnd.ToString();
                    }
                }
                catch
                {
                    // Closes a run that ran off the end with a dash and the array's last value;
                    // for example, [1, 2, 3] becomes 1-3. The outer loop then ends because i has
                    // already passed the last index.
                    strPointList = strPointList + "-" + PointList[PointList.Length - 1].ToString();
                }
            }
            return strPointList;
        }

        /// <summary>
        /// Builds the report in stages and returns early on missing input. It cleans the typed
        /// point list under the progress dialog, resolves the occupied point and backsight
        /// reference in radial mode, and opens the HTML. It then collects the selected columns,
        /// builds rows with RadialStakeout or ConsecutiveReport, writes the point tables and hands
        /// header and rows to reportSettings.
        /// </summary>
        private void WriteReport()
        {
            // A fresh header list for each run, so lines from an earlier report never carry into
            // this one.
            m_header = new List<string>();

            if (txtPointNumbers.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show(LocalizedStrings.PointSelection_Msg_NoPoints, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            IAeccDocument oCivDoc = C3DCOM.AeccDoc;
            IAeccDatabase oCivDb = C3DCOM.AeccDb;

            AeccPoint ptOcc = null;
            // Points List
            List<string>[] rows = null;
            AeccPoint ptBS = null;

            List<string> pts = new List<string>();
            // GetPointNumberStringFromTextList splits the box text into the entry strings checked
            // below. The cleaning loops tell numbers from names by whether Convert.ToInt32
            // succeeds.
            pts = PointUtilities.GetPointNumberStringFromTextList(txtPointNumbers.Text);
            List<string> pts_radial = new List<string>();
            List<string> pts_consecutive = new List<string>();
            // We eliminate the pts that have no coordinates
            if (radioRadial.Checked)
            {
                // The progress range is the entry count, so one incrementMain per entry fills the
                // bar exactly.
                initProgressDlg(LocalizedStrings.Str_RadialInverseReport, LocalizedStrings.Str_CleaningPointList, 0, pts.Count, true, false, 0, 0);
                _dlgProg.start();
                foreach (string s in pts)
                {
                    // Cancellation is checked before each entry. A cancel ends the whole report
                    // before any HTML is opened.
                    if (_dlgProg.IsCancelled)
                    {
                        _dlgProg.stop();
                        return;
                    }
                    _dlgProg.incrementMain();
                    // Convert.ToInt32 throws for a non-numeric entry, so names reach the catch and
                    // are looked up by name instead. For example, 12 is checked as point number
                    // 12, and CP1 as the name CP1.
                    try
                    {
                        // An entry that matches no point is dropped without a message.
                        if (PointUtilities.GetPointObjectByNumber(System.Convert.ToInt32(s)) != null)
                        {
                            // Radial mode keeps only the first copy of each entry, so a point
                            // listed twice gets one row.
                            if (!pts_radial.Contains(s))
                            {
                                pts_radial.Add(s);
                            }
                        }
                    }
                    catch
                    {
                        if (PointUtilities.GetPointObjectByName(s) != null)
                        {
                            if (!pts_radial.Contains(s))
                            {
                                pts_radial.Add(s);
                            }
                        }
                    }

                }
                // When the pass is cancelled partway, stop() has already been called inside the
                // loop before the return.
                if (!_dlgProg.IsCancelled)
                {
                    _dlgProg.stop();
                }
            }
            else
            {
                initProgressDlg(LocalizedStrings.Str_ConsecutiveInverseReport, LocalizedStrings.Str_CleaningPointList, 0, pts.Count, true, false, 0, 0);
                _dlgProg.start();
                foreach (string s in pts)
                {
                    if (_dlgProg.IsCancelled)
                    {
                        _dlgProg.stop();
                        return;
                    }
                    _dlgProg.incrementMain();
                    try
                    {
                        if (PointUtilities.GetPointObjectByNumber(System.Convert.ToInt32(s)) != null)
                        {

                            // Duplicates and order are kept here, because ConsecutiveReport
                            // measures each entry against the entries next to it in this list.
                            pts_consecutive.Add(s);
                        }
                    }
                    catch
                    {
                        if (PointUtilities.GetPointObjectByName(s) != null)
                        {
                            pts_consecutive.Add(s);
                        }
                    }

                }
                if (!_dlgProg.IsCancelled)
                {
                    _dlgProg.stop();
                }
            }


            if (radioRadial.Checked)
            {
                // We check if we have valid Occupied Point and Backsight Point
                //********************************************************
                // GET OCCUPIED POINT
                //********************************************************
                try
                {
                    // An empty occupied box stops the report here, after the cleaning pass has
                    // already run.
                    if (txtBasePointNumber.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show(LocalizedStrings.Str_Msg_NoOccupiedPointSpecified, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    int Id = 0;
                    // TryParse leaves Id at 0 for text that is not an integer, so 0 selects the
                    // name lookup; a box showing a point's name resolves by name.
                    int.TryParse(txtBasePointNumber.Text.Trim(), out Id);
                    if (Id != 0)
                    {
                        // Any exception from either lookup lands in the catch below and shows the
                        // not-found message.
                        ptOcc = oCivDoc.Points.Find(Id);
                    }
                    else
                    {
                        ptOcc = PointUtilities.GetPointObjectByName(txtBasePointNumber.Text.Trim());
                    }
                }
                catch
                {
                    MessageBox.Show(LocalizedStrings.Str_Msg_OccPtNotFound, LocalizedStrings.MsgForm_Title);
                    return;
                }
                // A name that matches no point gives null rather than throwing.
                if (ptOcc == null)
                {
                    MessageBox.Show(LocalizedStrings.Str_Msg_OccPtNotFound, LocalizedStrings.MsgForm_Title);
                    return;
                }

                //********************************************************
                // GET BACKSIGHT POINT  -or- ANGLE
                //********************************************************
                try
                {
                    int Id = 0;
                    // Backsight from a point: its plan coordinates become _ptBSRef. If the name
                    // lookup returns null, reading Easting throws and the catch reports that the
                    // backsight point was not found.
                    if (chkBacksightPoint.Checked == true)
                    {
                        if (txtBacksightPointNumber.Text.Trim() == string.Empty)
                        {
                            MessageBox.Show(LocalizedStrings.Str_Msg_NoBacksightPointSpecfied, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        int.TryParse(txtBacksightPointNumber.Text.Trim(), out Id);
                        if (Id != 0)
                        {
                            ptBS = oCivDoc.Points.Find(Id);
                            _ptBSRef = new Point2d(ptBS.Easting, ptBS.Northing);
                        }
                        else
                        {
                            ptBS = PointUtilities.GetPointObjectByName(txtBacksightPointNumber.Text.Trim());
                            _ptBSRef = new Point2d(ptBS.Easting, ptBS.Northing);
                        }
                    }
                    else
                    {
                        // Backsight from a direction: non-empty txtBSDir text means a pick has set
                        // _dBacksightDir. A reference point is built from the occupied point's
                        // plan position, that direction and a length of 500. It then stands in for
                        // the backsight point as the second point passed to Calc.AngleRadians.
                        if (txtBSDir.Text != string.Empty)
                        {
                            Point3d ptStart = new Point3d(ptOcc.Easting, ptOcc.Northing, 0);
                            Point3d p0 = Utility.PolarPoint(ptStart, _dBacksightDir, 500);
                            _ptBSRef = new Point2d(p0.X, p0.Y);
                        }
                        else
                        {
                            MessageBox.Show(LocalizedStrings.Str_Msg_NoBackSightAngle, LocalizedStrings.ReportUtilities_Msg_Title);
                            return;
                        }
                    }
                }
                catch
                {
                    MessageBox.Show(LocalizedStrings.Str_Msg_BsPointNotFound, LocalizedStrings.ReportUtilities_Msg_Title);
                    return;
                }
            }  // if radioRadial.Checked



            // The HTML goes to reportSettings.TempHTMLFile. The one early exit below still calls
            // HtmlEnd before returning.
            HTMLReportWriter writer = new HTMLReportWriter(reportSettings.TempHTMLFile);
            writer.HtmlBegin();
            if (radioRadial.Checked)
            {
                writer.RenderHeader(LocalizedStrings.RadialStakeoutReport_Html_Title);
                // The title is also the first line of the exported header.
                m_header.Add(LocalizedStrings.RadialStakeoutReport_Html_Title);
            }
            else
            {
                writer.RenderHeader(LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive);
                m_header.Add(LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive);
            }
            writer.BodyBegin();

            if (radioRadial.Checked)
            {
                writer.RenderH(LocalizedStrings.RadialStakeoutReport_Html_Title, 1, "center");
            }
            else
            {
                writer.RenderH(LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, 1, "center");
            }

            //*******-- HEADER --********
            writer.RenderUserSetting(ref m_header);
            writer.RenderDateInfo();
            //*******-- END HEADER --********


            //Table Headers
            List<string> columnTitles = new List<string>();   // The column titles (the settings' values)
            List<string> propertyNames = new List<string>();  // The property names (the settings' keys)
            // Each setting's key is the property name that picks a cell, and its value is the
            // column title. Both lists keep the same order, so title i heads the cells produced
            // for property i.
            foreach (KeyValuePair<string, string> kvp in reportSettings.GetReportSettings())
            {
                columnTitles.Add(kvp.Value.ToString());
                propertyNames.Add(kvp.Key.ToString());

            }

            //1.1 Create our perimeter HEADER as String
            string ssHeader = string.Empty;  // We save all the headers including Units. 
            // Titles are joined with tab characters. For example, Point Number, Northing and
            // Easting become one line with a tab between each pair.
            for (int i = 0; i < columnTitles.Count; i++)
            {
                if (i == 0)
                {
                    ssHeader = columnTitles[i];
                }
                else
                {
                    ssHeader = ssHeader + "\t" + columnTitles[i];
                }
            }
            // 2. We Render the header for CSV report.
            m_header.Add(ssHeader);

            // A new list is assigned just before the builders run, so a report that stopped
            // earlier leaves the previous rows in place.
            m_rows = new List<string>();
            if (radioRadial.Checked)
            {
                // ptOcc and ptBS are only resolved in radial mode; the consecutive builder takes
                // neither.
                rows = RadialStakeout(pts_radial, propertyNames, ptOcc, ptBS, _ptBSRef);
            }
            else
            {
                rows = ConsecutiveReport(pts_consecutive, propertyNames);
            }
            // RadialStakeout does not return null here. A null result means ConsecutiveReport
            // stopped on a bad point after showing its own message, so the HTML is closed and
            // nothing is exported.
            if (rows == null)
            {
                writer.HtmlEnd();
                return;
            }
            //1.2 Create our points as strings
            string sTemp = string.Empty;
            // Cells of each row are joined with tabs, like the header. RadialStakeout leaves null
            // entries at the end of the array when it skips the occupied or backsight point, and
            // those are left out of the export.
            for (int i = 0; i < rows.Length; i++)
            {
                List<string> r = rows[i];
                if (r != null)
                {
                    for (int j = 0; j < r.Count; j++)
                    {
                        if (j == 0)
                        {
                            sTemp = r[j];
                        }
                        else
                        {
                            sTemp = sTemp + "\t" + r[j];
                        }
                    }
                    m_rows.Add(sTemp);
                    sTemp = string.Empty;
                }
            }


            if (rows != null)
            {
                // Display the Occupied point and backsight
                string sElevation = string.Empty;
                string sElevationBS = string.Empty;

                writer.RenderLine("", true);
                // The chosen angle type is printed above the tables in both modes.
                writer.RenderH(LocalizedStrings.Str_TurnedAngleType + ": " + cmbAngleType.Text, 4, "left");

                // Only radial mode gets the station table. It holds the occupied point row, then
                // either the backsight point rows or, for a picked direction, a heading with the
                // direction text after the table closes.
                if (!radioConsecutive.Checked)
                {
                    // OCCUPIED POINT
                    //***************
                    if (ptOcc.Elevation != PointUtilities.NullElev)
                    {
                        // A missing elevation, marked by PointUtilities.NullElev, is shown as an
                        // empty cell instead of a number.
                        sElevation = FormattingUtilities.ConvertElevationToCurrentAmbientSetting(ptOcc.Elevation);
                    }
                    else
                    {
                        sElevation = string.Empty;
                    }
                    writer.TableBegin("1", "50%");
                    writer.TrBegin();
                    writer.RenderTd(LocalizedStrings.Str_OccupiedPoint, true, "center");
                    writer.RenderTd(LocalizedStrings.Str_Northing, true, "center");
                    writer.RenderTd(LocalizedStrings.Str_Easting, true, "center");
                    writer.RenderTd(LocalizedStrings.Str_Elevation, true, "center");
                    writer.TrEnd();

                    writer.TrBegin();
                    // The box text is printed as typed or picked, so the table shows a name or a
                    // number as the user saw it.
                    writer.RenderTd(txtBasePointNumber.Text, false, "right");
                    writer.RenderTd(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(ptOcc.Northing).ToString(), false, "right");
                    writer.RenderTd(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(ptOcc.Easting).ToString(), false, "right");
                    writer.RenderTd(sElevation, false, "right");
                    writer.TrEnd();
                    // The same check box that chose how _ptBSRef was built decides which backsight
                    // form is printed.
                    if (chkBacksightPoint.CheckState == CheckState.Checked)
                    {
                        // BACKSIGHT POINT
                        //****************
                        if (ptBS.Elevation != PointUtilities.NullElev)
                        {
                            sElevationBS = FormattingUtilities.ConvertElevationToCurrentAmbientSetting(ptBS.Elevation);
                        }
                        else
                        {
                            sElevationBS = string.Empty;
                        }
                        writer.TrBegin();
                        writer.RenderTd(LocalizedStrings.Str_BacksightPoint, true, "center");
                        writer.RenderTd(LocalizedStrings.Str_Northing, true, "center");
                        writer.RenderTd(LocalizedStrings.Str_Easting, true, "center");
                        writer.RenderTd(LocalizedStrings.Str_Elevation, true, "center");
                        writer.TrEnd();

                        writer.TrBegin();
                        writer.RenderTd(txtBacksightPointNumber.Text, false, "right");
                        writer.RenderTd(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(ptBS.Northing).ToString(), false, "right");
                        writer.RenderTd(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(ptBS.Easting).ToString(), false, "right");
                        writer.RenderTd(sElevationBS, false, "right");
                        writer.TrEnd();

                        writer.TableEnd();
                    }
                    else
                    {
                        writer.TableEnd();
                        // For a picked direction, the table holds only the occupied point, and the
                        // direction text follows as a heading.
                        writer.RenderH(LocalizedStrings.Str_BacksightDirection + ": " + txtBSDir.Text, 4, "left");
                    }

                }
                writer.RenderLine("", true);

                //Points
                {
                    //Table Headers
                    writer.TableBegin("1", "100%");
                    writer.TrBegin();
                    // The HTML column titles come from the same columnTitles list as the exported
                    // header.
                    foreach (string sHeader in columnTitles)
                    {
                        writer.RenderTd(sHeader, true, "center");
                    }
                    writer.TrEnd();

                    for (int i = 0; i < rows.Length; i++)
                    {
                        writer.TrBegin();
                        try  // Bug if blanks
                        {
                            // A null entry in rows makes this foreach throw; the catch swallows
                            // it, so that row is written as an empty table row. Null cells within
                            // a row are skipped, which moves the later cells of that row one
                            // column left.
                            foreach (string sRow in rows[i])
                            {
                                if (sRow != null)
                                {
                                    writer.RenderTd(sRow, false, "right");
                                }

                            }
                        }
                        catch
                        {
                            // do nothing
                        }
                        writer.TrEnd();
                    }
                    writer.TableEnd();
                }

                writer.RenderBr();

                writer.BodyEnd();

                writer.HtmlEnd();



                // Header and Rows are handed over only after the HTML is complete, and
                // GenerateReport is called after both are set.
                reportSettings.Header = m_header;
                reportSettings.Rows = m_rows;

                //CSV exported
                reportSettings.GenerateReport();
            }  // rows != null
        }

        /// <summary>
        /// Builds one row per listed point, each measured from the occupied point. It covers plan
        /// and slope distance with running totals, elevation difference, slope, direction, and the
        /// angle formed with the backsight reference. The occupied point is skipped, and so is the
        /// backsight point in point-backsight mode, so the result can end in null entries.
        /// </summary>
        private List<string>[] RadialStakeout(List<string> pts, List<string> propertyNames, AeccPoint ptOcc, AeccPoint ptBS, Point2d ptBSRef)
        {
            // Sized for every entry. iRow only advances for points that get a row, so each skipped
            // point leaves one null slot at the end.
            List<string>[] rows = new List<string>[pts.Count];

            // Get User Element Settings to collect precision for Angle and distance
            IAeccDocument oCivDoc = C3DCOM.AeccDoc;
            IAeccDatabase oCivDb = C3DCOM.AeccDb;

            int iRow = 0;
            AeccPoint ptEntry = null;

            double dDist2D = 0;
            double dDistCum = 0;
            double dVert = 0;
            double dDist3D = 0;
            double dDistSlopeCum = 0;
            double dVertCum = 0;

            // Numbers resolve through Points.Find and names through GetPointObjectByName. TryParse
            // leaves id at 0 for a name, so 0 picks the name branch.
            foreach (string sEntry in pts)
            {
                int id = 0;
                int.TryParse(sEntry, out id);
                if (id != 0)
                {
                    ptEntry = oCivDoc.Points.Find(id);
                    // Points listed by number are compared with the occupied point by Number, and
                    // those listed by name by Name.
                    if (ptEntry.Number == ptOcc.Number)
                    {
                        continue; // If we have selected from the point list the occupied point we skip it.                    
                    }
                    else
                    {
                        // The backsight test only applies when a backsight point was chosen; with
                        // a picked direction, ptBS is null and must not be read.
                        if (chkBacksightPoint.Checked)
                        {
                            if (ptEntry.Number == ptBS.Number)
                            {
                                continue; // If we have selected from the point list the backsight point we skip it.
                            }
                        }
                    }
                }
                else
                {
                    ptEntry = PointUtilities.GetPointObjectByName(sEntry);
                    if (ptEntry.Name == ptOcc.Name)
                    {
                        continue; // If we have selected from the point list the occupied point we skip it.                    
                    }
                    else
                    {
                        if (chkBacksightPoint.Checked)
                        {
                            if (ptEntry.Name == ptBS.Name)
                            {
                                continue; // If we have selected from the point list the backsight point we skip it.
                            }
                        }
                    }
                }
                rows[iRow] = new List<string>();
                // The code matches the item order added in RadialStakeOutReport_Load, so it equals
                // cmbAngleType's selected index. It is passed to Calc.AngleRadians together with
                // the occupied, reference and target points.
                uint uAngleType;

                // We select the clockwise or counterclockwise angle and the turned option.
                if (cmbAngleType.Text == LocalizedStrings.RadialStakeoutReport_AngleType_TurnedAnglePlus)
                {
                    uAngleType = 0;
                }
                else if (cmbAngleType.Text == LocalizedStrings.RadialStakeoutReport_AngleType_TurnedAngleMinus)
                {
                    uAngleType = 1;
                }
                else if (cmbAngleType.Text == LocalizedStrings.RadialStakeoutReport_AngleType_DeflectionPlus)
                {
                    uAngleType = 2;
                }
                else if (cmbAngleType.Text == LocalizedStrings.RadialStakeoutReport_AngleType_DeflectionMinus)
                {
                    uAngleType = 3;
                }
                else  // wrong input, we use the default output.
                {
                    // Text that matches none of the four items, for example text typed into the
                    // combo box, falls back to code 0.
                    uAngleType = 0;
                }

                // Cummulative Distances. We calc them independant for each point from Occupied Point instead of for each segments
                dDist2D = CalculationUtilities.Distance2D(ptOcc.Easting, ptOcc.Northing, ptEntry.Easting, ptEntry.Northing);
                // Each distance is measured from the occupied point, so the running total adds
                // radial legs. Points 10 and 20 units away give cumulative values of 10 and then
                // 30.
                dDistCum += dDist2D;

                // Slope terms need both elevations. If either is NullElev, the slope distance
                // falls back to the plan distance and the cumulative slope distance still grows by
                // it.
                if (ptOcc.Elevation != PointUtilities.NullElev && ptEntry.Elevation != PointUtilities.NullElev)
                {
                    dVert = CalculationUtilities.GetVerticalDistance(ptOcc.Elevation, ptEntry.Elevation);
                    dVertCum += dVert;

                    // Slope Distance
                    // The slope distance is built from its horizontal and vertical parts. For
                    // example, 3 and 4 give 5.
                    dDist3D = System.Math.Sqrt(dDist2D * dDist2D + dVert * dVert);
                    dDistSlopeCum += dDist3D;
                }
                else
                {
                    dDist3D = dDist2D;
                    dDistSlopeCum += dDist3D;
                }

                for (int i = 0; i < propertyNames.Count; i++)
                {
                    try
                    {
                        // Report setting keys are compared with the property names after spaces
                        // become underscores. Cells are added in the order of propertyNames,
                        // which is also the column order of the header row. Every matched branch
                        // must add exactly one cell, even a blank one on failure, or every later
                        // column shifts under the wrong title.
                        string sPropertyName = propertyNames[i].Replace(" ", "_");
                        // Angle Turned or the Deflection.
                        if (sPropertyName == LocalizedStrings.PointReport_Property_PointNumber)
                        {
                            rows[iRow].Add(ptEntry.Number.ToString());
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_Angle)
                        {
                            // Calc.AngleRadians gets the occupied point first, the backsight
                            // reference second and the target third. The result is formatted with
                            // the drawing's ambient angle unit, precision, rounding, format and
                            // sign.
                            Point2d pt0 = new Point2d(ptOcc.Easting, ptOcc.Northing);
                            // Reads the _ptBSRef field set in WriteReport, not the ptBSRef
                            // parameter; from WriteReport both carry the same value.
                            Point2d pt1 = new Point2d(_ptBSRef.X, _ptBSRef.Y);
                            Point2d pt2 = new Point2d(ptEntry.Easting, ptEntry.Northing);
                            string sAngle = string.Empty;
                            // Settings from the drawing
                            AeccSettingsAngle angleSettings;
                            angleSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.AngleSettings;
                            try
                            {
                                sAngle = FormattingUtilities.FormatAngle(Calc.AngleRadians(pt0, pt1, pt2, uAngleType), angleSettings.Unit.Value, angleSettings.Precision.Value, angleSettings.Rounding.Value, angleSettings.Format.Value, angleSettings.Sign.Value);
                            }
                            catch
                            {
                                sAngle = string.Empty;  // If the angle is wrong, we set the string to empty
                            }
                            rows[iRow].Add(sAngle);
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_PointName)
                        {
                            if (ptEntry.Name.Trim() != "")
                            {
                                rows[iRow].Add(ptEntry.Name.ToString());
                            }
                            else
                            {
                                // An unnamed point gets a single space as its cell value.
                                rows[iRow].Add(" ");
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_PointGroup)
                        {
                            rows[iRow].Add(PointUtilities.GetPointGroup(ptEntry.Number));
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Northing)
                        {
                            rows[iRow].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(ptEntry.Northing).ToString());
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Easting)
                        {
                            rows[iRow].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(ptEntry.Easting).ToString());
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Elevation)
                        {
                            if (ptEntry.Elevation != PointUtilities.NullElev)
                            {
                                rows[iRow].Add(FormattingUtilities.ConvertElevationToCurrentAmbientSetting(ptEntry.Elevation).ToString());
                            }
                            else
                            {
                                rows[iRow].Add(string.Empty);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_ElevationDifference)
                        {
                            string sVert = string.Empty;
                            if (ptOcc.Elevation != PointUtilities.NullElev && ptEntry.Elevation != PointUtilities.NullElev)
                            {
                                int iElevPrecision = oCivDb.Settings.DrawingSettings.AmbientSettings.ElevationSettings.Precision.Value;
                                // The N format uses the drawing's elevation precision as its
                                // decimal count and adds group separators. With precision 2,
                                // 1234.5 becomes 1,234.50 under an English culture.
                                sVert = dVert.ToString("N" + iElevPrecision.ToString());
                            }
                            rows[iRow].Add(sVert);
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Description)
                        {
                            rows[iRow].Add(ptEntry.FullDescription);
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_RawDescription)
                        {
                            rows[iRow].Add(ptEntry.RawDescription);
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Latitude)
                        {
                            string sStr = string.Empty;
                            try
                            {
                                // Latitude is converted from radians to degrees before formatting.
                                // Any exception yields an empty cell, so the column still gets
                                // exactly one value.
                                sStr = FormattingUtilities.ConvertLatLongToCurrentPointSetting((ptEntry.Latitude * 180 / System.Math.PI), true);
                                rows[iRow].Add(sStr);
                            }
                            catch
                            {
                                sStr = string.Empty;
                                rows[iRow].Add(sStr);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Longitude)
                        {
                            string sStr = string.Empty;
                            try
                            {
                                sStr = FormattingUtilities.ConvertLatLongToCurrentPointSetting((ptEntry.Longitude * 180 / System.Math.PI), false);
                                rows[iRow].Add(sStr);
                            }
                            catch
                            {
                                sStr = string.Empty;
                                rows[iRow].Add(sStr);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_GridNorthing)
                        {
                            string sStr = string.Empty;
                            try
                            {
                                sStr = FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(ptEntry.GridNorthing).ToString();
                                rows[iRow].Add(sStr);
                            }
                            catch
                            {
                                sStr = string.Empty;
                                rows[iRow].Add(sStr);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_GridEasting)
                        {
                            string sStr = string.Empty;
                            try
                            {
                                sStr = FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(ptEntry.GridEasting).ToString();
                                rows[iRow].Add(sStr);
                            }
                            catch
                            {
                                sStr = string.Empty;
                                rows[iRow].Add(sStr);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_Distance)
                        {
                            IAeccSettingsDistance distanceSettings;
                            distanceSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
                            // Plan distance uses the drawing's ambient distance unit, precision,
                            // rounding and sign settings.
                            string sDist = FormattingUtilities.FormatDistance(dDist2D, distanceSettings.Unit.Value, distanceSettings.Precision.Value, distanceSettings.Rounding.Value, distanceSettings.Sign.Value);
                            rows[iRow].Add(sDist);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_CummulativeHorizontalDistance)
                        {
                            IAeccSettingsDistance distanceSettings;
                            distanceSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
                            string sDist = FormattingUtilities.FormatDistance(dDistCum, distanceSettings.Unit.Value, distanceSettings.Precision.Value, distanceSettings.Rounding.Value, distanceSettings.Sign.Value); rows[iRow].Add(sDist);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_Slope)
                        {
                            // Gradeslope settings: nothing to do, they are fixed in CalculationUtilities.GetSlope
                            var gradeSlopeSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.GradeSlopeSettings;
                            string sGradeSlope = string.Empty;
                            if (ptOcc.Elevation != PointUtilities.NullElev && ptEntry.Elevation != PointUtilities.NullElev)
                            {
                                // GetSlope returns formatted text. Without both elevations, the
                                // cell stays empty.
                                sGradeSlope = CalculationUtilities.GetSlope(ptOcc.Easting, ptOcc.Northing, ptOcc.Elevation, ptEntry.Easting, ptEntry.Northing, ptEntry.Elevation);
                            }
                            rows[iRow].Add(sGradeSlope);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_SlopeDistance)
                        {
                            // Settings from the drawing
                            IAeccSettingsDistance distanceSettings;
                            distanceSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
                            rows[iRow].Add(FormattingUtilities.FormatDistance(dDist3D, distanceSettings.Unit.Value, distanceSettings.Precision.Value, distanceSettings.Rounding.Value, distanceSettings.Sign.Value));
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_CummulativeSlopeDistance)
                        {
                            // Settings from the drawing
                            IAeccSettingsDistance distanceSettings;
                            distanceSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
                            rows[iRow].Add(FormattingUtilities.FormatDistance(dDistSlopeCum, distanceSettings.Unit.Value, distanceSettings.Precision.Value, distanceSettings.Rounding.Value, distanceSettings.Sign.Value));

                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_Direction)
                        {
                            string sDirection = string.Empty;
                            double dDirection = 0;
                            // Settings from the drawing
                            AeccSettingsDirection directionSettings;
                            directionSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DirectionSettings;
                            // Bearings use CalcBearingRad with northing before easting, while
                            // north and south azimuths use Calc.Azimuth with easting as X. For any
                            // other measurement type, dDirection stays 0 before formatting.
                            if (directionSettings.MeasurementType.Value == AeccMeasurementType.aeccMeasurementBearings)
                            {
                                dDirection = CalculationUtilities.CalcBearingRad(ptOcc.Northing, ptOcc.Easting, ptEntry.Northing, ptEntry.Easting);
                            }
                            else if (directionSettings.MeasurementType.Value == AeccMeasurementType.aeccMeasurementNorthAzimuth || directionSettings.MeasurementType.Value == AeccMeasurementType.aeccMeasurementSouthAzimuth)
                            {
                                Point2d ptStart = new Point2d(ptOcc.Easting, ptOcc.Northing);
                                Point2d ptEnd = new Point2d(ptEntry.Easting, ptEntry.Northing);
                                dDirection = Calc.Azimuth(ptStart, ptEnd);
                            }
                            sDirection = FormattingUtilities.FormatDirection(dDirection, directionSettings.Unit.Value, directionSettings.Precision.Value, directionSettings.Rounding.Value,
                                         directionSettings.Format.Value, directionSettings.Direction.Value, directionSettings.Capitalization.Value, directionSettings.Sign.Value,
                                         directionSettings.MeasurementType.Value, directionSettings.BearingQuadrant.Value);
                            rows[iRow].Add(sDirection);
                        }
                    }
                    catch
                    {
                        // We dont want an error here
                    }
                }
                // Only reached for points that were not skipped, so rows fill from index 0 without
                // gaps. A row whose property loop swallowed an exception still counts.
                iRow = iRow + 1;
            }
            return rows;
        }

        /// <summary>
        /// Builds one row per entry in list order, each measured from the point to the next one.
        /// The last point's next point is the first, but the last row shows blanks for the angle
        /// and every leg value. The angle at a point uses its previous and next neighbours. A
        /// failed point lookup shows a message and returns null, except a bad first number, which
        /// returns an empty array.
        /// </summary>
        private List<string>[] ConsecutiveReport(List<string> pts, List<string> propertyNames)
        {
            List<string>[] rows = new List<string>[pts.Count];
            IAeccDocument oCivDoc = C3DCOM.AeccDoc;
            IAeccDatabase oCivDb = C3DCOM.AeccDb;
            string sAngle = string.Empty;

            AeccPoint pFirst = null;
            AeccPoint pPrevious = null;
            AeccPoint pCurrent = null;
            AeccPoint pNext = null;

            double dDist2D = 0;
            double dDistCum = 0;
            double dVert = 0;
            double dDist3D = 0;
            double dDistSlopeCum = 0;
            double dVertCum = 0;
            int id = 0;
            string sPointName = string.Empty;


            AeccSettingsAngle angleSettings;
            // Angle settings are read once here; RadialStakeout reads them again for each angle
            // cell.
            angleSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.AngleSettings;

            // Validation of first point
            if (pts.Count == 0)
            {
                // An empty cleaned list returns null, so WriteReport closes the HTML and exports
                // nothing.
                MessageBox.Show(LocalizedStrings.PointSelection_Msg_NoPoints, LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            int.TryParse(pts[0], out id);
            // int.TryParse leaves id at 0 for names, so 0 sends the lookup to the name branch, and
            // a point numbered 0 would be looked up by name.
            if (id != 0)
            {
                try
                {
                    pFirst = oCivDoc.Points.Find(id);
                }
                catch (System.Exception)
                {
                    MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointNumber, id.ToString()), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // An empty array is not null, so WriteReport goes on and writes the tables
                    // with column titles and no point rows.
                    rows = new List<string>[0];
                    return rows;
                }
            }
            else
            {
                try
                {
                    sPointName = pts[0].Trim();
                    pFirst = PointUtilities.GetPointObjectByName(pts[0].Trim());
                }
                catch (System.Exception)
                {
                    MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointName, sPointName), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    rows = null;
                    return null;
                }
            }
            // Validation of last point
            id = 0;
            // The last entry is looked up only to fail early; the result is discarded, and the
            // loop finds it again.
            int.TryParse(pts[pts.Count - 1], out id);
            if (id != 0)
            {
                try
                {
                    oCivDoc.Points.Find(id);
                }
                catch (System.Exception)
                {
                    MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointNumber, id.ToString()), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    rows = null;
                    return null;
                }
            }
            else
            {
                try
                {
                    sPointName = pts[pts.Count - 1].Trim();
                    PointUtilities.GetPointObjectByName(pts[pts.Count - 1].Trim());
                }
                catch (System.Exception)
                {
                    MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointName, sPointName), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    rows = null;
                    return null;
                }
            }


            // Each iteration looks up the current, previous and next points again from the
            // strings, so a point can be found up to three times.
            for (int i = 0; i < pts.Count; i++)
            {
                // We get our pCurrent CogoPoint
                id = 0;
                int.TryParse(pts[i], out id);
                if (id != 0)
                {
                    try
                    {
                        pCurrent = oCivDoc.Points.Find(id);
                    }
                    catch (System.Exception)
                    {
                        MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointNumber, id.ToString()), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        rows = null;
                        return null;
                    }
                }
                else
                {
                    try
                    {
                        sPointName = pts[i].Trim();
                        pCurrent = PointUtilities.GetPointObjectByName(pts[i].Trim());
                    }
                    catch (System.Exception)
                    {
                        MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointName, sPointName), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        rows = null;
                        return null;
                    }
                }

                // If is not the first point get the id for the Previous point.
                if (i > 0)
                {
                    // pPrevious is the entry before this one; for i = 0 it is set from pNext
                    // further down.
                    id = 0;
                    int.TryParse(pts[i - 1], out id);
                    if (id != 0)
                    {
                        try
                        {
                            pPrevious = oCivDoc.Points.Find(id);
                        }
                        catch (System.Exception)
                        {
                            MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointNumber, id.ToString()), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            rows = null;
                            return null;
                        }
                    }
                    else
                    {
                        try
                        {
                            sPointName = pts[i - 1].Trim();
                            pPrevious = PointUtilities.GetPointObjectByName(pts[i - 1].Trim());
                        }
                        catch (System.Exception)
                        {
                            MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointName, sPointName), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            rows = null;
                            return null;
                        }
                    }
                }
                // If there are more points get the id for the points next to the current one
                if (i < pts.Count - 1)
                {
                    id = 0;
                    int.TryParse(pts[i + 1], out id);
                    if (id != 0)
                    {
                        try
                        {
                            pNext = oCivDoc.Points.Find(id);
                        }
                        catch (System.Exception)
                        {
                            MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointNumber, id.ToString()), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            rows = null;
                            return null;
                        }
                    }
                    else
                    {
                        try
                        {
                            sPointName = pts[i + 1].Trim();
                            pNext = PointUtilities.GetPointObjectByName(pts[i + 1].Trim());
                        }
                        catch (System.Exception)
                        {
                            MessageBox.Show(string.Format(LocalizedStrings.Str_Msg_InvalidPointName, sPointName), LocalizedStrings.RadialStakeoutReport_Html_TitleConsecutive, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            rows = null;
                            return null;
                        }
                    }
                }
                else  // For the last point the next point is the first point
                {
                    // pFirst closes the loop: for entries A, B, C, the last row pairs C with A,
                    // although its leg cells are left blank.
                    pNext = pFirst;
                }
                // For the first point the previous point is the next one
                if (i == 0)
                {
                    // For the first row, previous and next are the same point. Its angle cell is
                    // blank anyway, so this only keeps pPrevious set; with a single entry, both
                    // are that point itself.
                    pPrevious = pNext;
                }
                rows[i] = new List<string>();

                uint uAngleType;

                // We select the clockwise or counterclockwise angle and the turned option.
                if (cmbAngleType.Text == LocalizedStrings.RadialStakeoutReport_AngleType_TurnedAnglePlus)
                {
                    uAngleType = 0;
                }
                else if (cmbAngleType.Text == LocalizedStrings.RadialStakeoutReport_AngleType_TurnedAngleMinus)
                {
                    uAngleType = 1;
                }
                else if (cmbAngleType.Text == LocalizedStrings.RadialStakeoutReport_AngleType_DeflectionPlus)
                {
                    uAngleType = 2;
                }
                else if (cmbAngleType.Text == LocalizedStrings.RadialStakeoutReport_AngleType_DeflectionMinus)
                {
                    uAngleType = 3;
                }
                else  // wrong input, we use the default output.
                {
                    uAngleType = 0;
                }

                // Distances from the current point to the next one, and their running totals
                dDist2D = CalculationUtilities.Distance2D(pCurrent.Easting, pCurrent.Northing, pNext.Easting, pNext.Northing);
                dDistCum += dDist2D;

                if (pCurrent.Elevation != PointUtilities.NullElev && pNext.Elevation != PointUtilities.NullElev)
                {
                    dVert = CalculationUtilities.GetVerticalDistance(pCurrent.Elevation, pNext.Elevation);
                    dVertCum += dVert;

                    // Slope Distance
                    dDist3D = System.Math.Sqrt(dDist2D * dDist2D + dVert * dVert);
                    dDistSlopeCum += dDist3D;
                }
                else
                {

                    dDist3D = dDist2D;
                    dDistSlopeCum += dDist3D;
                }

                for (int z = 0; z < propertyNames.Count; z++)
                {
                    try
                    {
                        string sPropertyName = propertyNames[z].Replace(" ", "_");
                        if (sPropertyName == LocalizedStrings.PointReport_Property_PointNumber)
                        {
                            rows[i].Add(pCurrent.Number.ToString());
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_Angle)
                        {
                            // Only interior points get an angle: for A-B-C, only B has one. With
                            // fewer than three entries, every angle cell is blank.
                            if (i == 0)
                            {
                                sAngle = string.Empty;
                            }
                            else if (i == (pts.Count - 1))
                            {
                                sAngle = string.Empty;
                            }
                            else
                            {
                                try
                                {
                                    Point2d pt0 = new Point2d(pCurrent.Easting, pCurrent.Northing);
                                    Point2d pt1 = new Point2d(pPrevious.Easting, pPrevious.Northing);
                                    Point2d pt2 = new Point2d(pNext.Easting, pNext.Northing);
                                    // pCurrent goes first, pPrevious second and pNext third, the
                                    // same order RadialStakeout uses for occupied point, backsight
                                    // reference and target.
                                    sAngle = FormattingUtilities.FormatAngle(Calc.AngleRadians(pt0, pt1, pt2, uAngleType), angleSettings.Unit.Value, angleSettings.Precision.Value, angleSettings.Rounding.Value, angleSettings.Format.Value, angleSettings.Sign.Value);
                                }
                                catch
                                {
                                    sAngle = string.Empty;  // If the angle is wrong, we set the string to empty
                                }

                            }
                            rows[i].Add(sAngle);
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_PointName)
                        {
                            if (pCurrent.Name.Trim() != "")
                            {
                                rows[i].Add(pCurrent.Name);
                            }
                            else
                            {
                                // An unnamed point gets an empty string here, where RadialStakeout
                                // uses a single space.
                                rows[i].Add(string.Empty);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_PointGroup)
                        {
                            rows[i].Add(PointUtilities.GetPointGroup(pCurrent.Number));
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Northing)
                        {
                            rows[i].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(pCurrent.Northing).ToString());
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Easting)
                        {
                            rows[i].Add(FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(pCurrent.Easting).ToString());
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Elevation)
                        {
                            string sStr = string.Empty;
                            if (pCurrent.Elevation != PointUtilities.NullElev)
                            {
                                sStr = FormattingUtilities.ConvertElevationToCurrentAmbientSetting(pCurrent.Elevation);
                            }
                            rows[i].Add(sStr);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_ElevationDifference)
                        {
                            string sVert = string.Empty;
                            // The last row's leg is the closing leg back to the first point. Its
                            // elevation difference is left blank, as are its distance, slope and
                            // direction cells below.
                            if (i == (pts.Count - 1))
                            {
                                sVert = string.Empty;
                            }
                            else if (pCurrent.Elevation != PointUtilities.NullElev && pNext.Elevation != PointUtilities.NullElev)
                            {
                                int iElevPrecision = oCivDb.Settings.DrawingSettings.AmbientSettings.ElevationSettings.Precision.Value;
                                // Same N-format rule as in RadialStakeout, with the drawing's
                                // elevation precision as the decimal count.
                                sVert = dVert.ToString("N" + iElevPrecision.ToString());
                            }
                            rows[i].Add(sVert);
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Description)
                        {
                            rows[i].Add(pCurrent.FullDescription);
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_RawDescription)
                        {
                            rows[i].Add(pCurrent.RawDescription);
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Latitude)
                        {
                            string sStr = string.Empty;
                            try
                            {
                                sStr = FormattingUtilities.ConvertLatLongToCurrentPointSetting((pCurrent.Latitude * 180 / System.Math.PI), true);
                                rows[i].Add(sStr);
                            }
                            catch
                            {
                                sStr = string.Empty;
                                rows[i].Add(sStr);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_Longitude)
                        {
                            string sStr = string.Empty;
                            try
                            {
                                sStr = FormattingUtilities.ConvertLatLongToCurrentPointSetting((pCurrent.Longitude * 180 / System.Math.PI), false);
                                rows[i].Add(sStr);
                            }
                            catch
                            {
                                sStr = string.Empty;
                                rows[i].Add(sStr);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_GridNorthing)
                        {
                            string sStr = string.Empty;
                            try
                            {
                                sStr = FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(pCurrent.GridNorthing).ToString();
                                rows[i].Add(sStr);
                            }
                            catch
                            {
                                sStr = string.Empty;
                                rows[i].Add(sStr);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.PointReport_Property_GridEasting)
                        {
                            string sStr = string.Empty;
                            try
                            {
                                sStr = FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(pCurrent.GridEasting).ToString();
                                rows[i].Add(sStr);
                            }
                            catch
                            {
                                sStr = string.Empty;
                                rows[i].Add(sStr);
                            }
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_Distance)
                        {
                            string sDist = string.Empty;
                            if (i == (pts.Count - 1))
                            {
                                sDist = string.Empty;
                            }
                            else
                            {
                                // Settings from the drawing
                                IAeccSettingsDistance distanceSettings;
                                distanceSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
                                sDist = FormattingUtilities.FormatDistance(dDist2D, distanceSettings.Unit.Value, distanceSettings.Precision.Value, distanceSettings.Rounding.Value, distanceSettings.Sign.Value);
                            }
                            rows[i].Add(sDist);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_CummulativeHorizontalDistance)
                        {
                            string sDist = string.Empty;
                            if (i == (pts.Count - 1))
                            {
                                sDist = string.Empty;
                            }
                            else
                            {
                                // Settings from the drawing
                                IAeccSettingsDistance distanceSettings;
                                distanceSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
                                sDist = FormattingUtilities.FormatDistance(dDistCum, distanceSettings.Unit.Value, distanceSettings.Precision.Value, distanceSettings.Rounding.Value, distanceSettings.Sign.Value);
                            }
                            rows[i].Add(sDist);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_Slope)
                        {
                            string sGradeSlope = string.Empty;
                            if (i == (pts.Count - 1))
                            {
                                sGradeSlope = string.Empty;
                            }
                            else if (pCurrent.Elevation != PointUtilities.NullElev && pNext.Elevation != PointUtilities.NullElev)
                            {
                                // Gradeslope settings: nothing to do, they are fixed in CalculationUtilities.GetSlope
                                var gradeSlopeSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.GradeSlopeSettings;
                                // GetSlope gets the current point's coordinates and then the next
                                // point's, so the slope belongs to the leg leaving this point.
                                sGradeSlope = CalculationUtilities.GetSlope(pCurrent.Easting, pCurrent.Northing, pCurrent.Elevation, pNext.Easting, pNext.Northing, pNext.Elevation);
                            }
                            rows[i].Add(sGradeSlope);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_SlopeDistance)
                        {
                            string sDist = string.Empty;
                            if (i == (pts.Count - 1))
                            {
                                sDist = string.Empty;
                            }
                            else
                            {
                                // Settings from the drawing
                                IAeccSettingsDistance distanceSettings;
                                distanceSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
                                sDist = FormattingUtilities.FormatDistance(dDist3D, distanceSettings.Unit.Value, distanceSettings.Precision.Value, distanceSettings.Rounding.Value, distanceSettings.Sign.Value);
                            }
                            rows[i].Add(sDist);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_CummulativeSlopeDistance)
                        {
                            string sDist = string.Empty;
                            if (i == (pts.Count - 1))
                            {
                                sDist = string.Empty;
                            }
                            else
                            {
                                // Settings from the drawing
                                IAeccSettingsDistance distanceSettings;
                                distanceSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DistanceSettings;
                                sDist = FormattingUtilities.FormatDistance(dDistSlopeCum, distanceSettings.Unit.Value, distanceSettings.Precision.Value, distanceSettings.Rounding.Value, distanceSettings.Sign.Value);
                            }
                            rows[i].Add(sDist);
                        }
                        else if (sPropertyName == LocalizedStrings.RadialStakeoutReport_Property_Direction)
                        {
                            string sDirection = string.Empty;
                            double dDirection = 0;
                            // Settings from the drawing
                            AeccSettingsDirection directionSettings;
                            directionSettings = oCivDb.Settings.DrawingSettings.AmbientSettings.DirectionSettings;
                            // Direction settings are read even for the last row, which then gets
                            // an empty cell.
                            if (i == (pts.Count - 1))
                            {
                                sDirection = string.Empty;
                            }
                            else
                            {
                                if (directionSettings.MeasurementType.Value == AeccMeasurementType.aeccMeasurementBearings)
                                {
                                    dDirection = CalculationUtilities.CalcBearingRad(pCurrent.Northing, pCurrent.Easting, pNext.Northing, pNext.Easting);
                                }
                                else if (directionSettings.MeasurementType.Value == AeccMeasurementType.aeccMeasurementNorthAzimuth || directionSettings.MeasurementType.Value == AeccMeasurementType.aeccMeasurementSouthAzimuth)
                                {
                                    Point2d ptStart = new Point2d(pCurrent.Easting, pCurrent.Northing);
                                    Point2d ptEnd = new Point2d(pNext.Easting, pNext.Northing);
                                    dDirection = Calc.Azimuth(ptStart, ptEnd);
                                }
                                sDirection = FormattingUtilities.FormatDirection(dDirection, directionSettings.Unit.Value, directionSettings.Precision.Value, directionSettings.Rounding.Value,
                                             directionSettings.Format.Value, directionSettings.Direction.Value, directionSettings.Capitalization.Value, directionSettings.Sign.Value,
                                             directionSettings.MeasurementType.Value, directionSettings.BearingQuadrant.Value);
                            }
                            rows[i].Add(sDirection);
                        }
                    }
                    catch
                    {
                        //We dont want an error here, because for instance we cannot calculate certain aspects for the last point.  
                        //This is why we try!
                    }

                }
            }
            // Every slot has been given a list, since rows[i] is created for each entry; only the
            // lookup failures above return null.
            return rows;
        }

    }


}
