/*
 * A Windows Forms dialog that lists the profiles of all alignments in the active Civil document,
 * except existing-ground profiles. The user can include or exclude each profile and narrow its
 * station range, then write an HTML report of the symmetric parabolic vertical curves in those
 * ranges. Load builds ProfileItem records, the grid handlers keep them in step with the user's
 * edits, and WriteReport walks the included items through AppendReport and WriteCurveInfo.
 * ProfileCurveItem reads each curve and uses SightDistanceTool to work out required lengths, sight
 * distances and violation codes (0 no criterion, 1 met, 2 violated), which become the report cells
 * and highlights. The profileItems list is the state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.Custom.Controls;
using Autodesk.Civil.Custom.Utilities;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using CivApp = Autodesk.Civil.ApplicationServices.CivilApplication;

namespace Autodesk.Civil.Custom
{
    /// <summary>
    /// The controls are created in InitializeComponent and the report columns in the constructor.
    /// The grid stays empty until the Load event fills it.
    /// </summary>
    public class ProfileReport : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox1;
        private DataGridView GridViewProfiles;
        private Panel panel1;
        private Button btnCreateReport;
        private Button btnDone;
        private ReportSettings reportSettings;
        private GroupBox groupBox2;
        private CheckBox chkSagCurve;
        private CheckBox chkCrestCurve;
        private GroupBox gbDescription;
        private Label txtReportDescription;
        private DataGridViewCheckBoxColumn Include;
        private DataGridViewTextBoxColumn ProfileName;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn StartingStation;
        private DataGridViewTextBoxColumn EndingStation;
        private DataGridViewTextBoxColumn AlignmentName;

        /// <summary>
        /// Holds one record per listed profile. It is sorted by name, matched to grid rows by
        /// profile name plus alignment name, and read in this order when the report is written.
        /// </summary>
        private List<ProfileItem> profileItems = new List<ProfileItem>();

        /// <summary>
        /// InitializeComponent has to run first, because it creates the reportSettings control that
        /// the rows below are added to.
        /// </summary>
        public ProfileReport()
        {
            InitializeComponent();

            // The first argument of each row is the key that AppendReport and WriteCurveInfo
            // compare against these same LocalizedStrings, so renaming one side alone leaves that
            // column blank. The order in which rows are added here is the order WriteCurveInfo
            // walks the keys of GetReportSettings.
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_PVIStation, LocalizedStrings.Profile_PVIStation, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_DesignSpeed, LocalizedStrings.Profile_DesignSpeed, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_GradeIn, LocalizedStrings.Profile_GradeIn, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_GradeOut, LocalizedStrings.Profile_GradeOut, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_AlgebraicDifference, LocalizedStrings.Profile_AD, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_CurveType, LocalizedStrings.Profile_Type, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_CurveLength, LocalizedStrings.Profile_Length, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_ReqLengthValue, LocalizedStrings.Profile_ReqLength, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_CurHSDValue, LocalizedStrings.Profile_CurHSD, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_ReqHSDValue, LocalizedStrings.Profile_ReqHSD, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_CurPSDValue, LocalizedStrings.Profile_CurPSD, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_ReqPSDValue, LocalizedStrings.Profile_ReqPSD, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_CurSSDValue, LocalizedStrings.Profile_CurSSD, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_ReqSSDValue, LocalizedStrings.Profile_ReqSSD, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_KValue, LocalizedStrings.Profile_K, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_MinHSDKValue, LocalizedStrings.Profile_MinHSDK, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_MinPSDKValue, LocalizedStrings.Profile_MinPSDK, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_MinSSDKValue, LocalizedStrings.Profile_MinSSDK, true, true);
            this.reportSettings.AddPropertyRow(LocalizedStrings.Profile_ViolationStatus, LocalizedStrings.Profile_Violation, true, true);
        }

        /// <summary>
        /// Collects the profiles, clamps each one's station range to its alignment, and only then
        /// fills the grid, once the document lock has been released.
        /// </summary>
        private void ProfileReport_Load(object sender, EventArgs e)
        {
            CivilDocument civilDoc = CivApp.ActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;

            // Every database read in this form is wrapped in a document lock and a transaction
            // that is never committed. Objects are opened for read only, so disposing the
            // transaction discards nothing.
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Any exception stops the scan, but the items added before it stay in the list
                    // and are still shown.
                    try
                    {
                        foreach (ObjectId alignmentId in civilDoc.GetAlignmentIds())
                        {
                            Alignment curAlignment = (Alignment)tr.GetObject(alignmentId, OpenMode.ForRead);
                            foreach (ObjectId profileId in curAlignment.GetProfileIds())
                            {
                                Profile curProfile = (Profile)tr.GetObject(profileId, OpenMode.ForRead);
                                // Existing-ground profiles are left out, so they never reach the
                                // grid or the report.
                                if (curProfile.ProfileType != ProfileType.EG)
                                {
                                    ProfileItem profileItem = new ProfileItem();
                                    // Items start out included, which matches the checked Include
                                    // cell that PopulateProfileGridView writes for them.
                                    profileItem.Include = true;
                                    profileItem.Name = curProfile.Name;
                                    profileItem.ProfileId = profileId;
                                    profileItem.AlignmentName = curAlignment.Name;
                                    profileItem.AlignmentId = alignmentId;

                                    // The range is clamped to the part the alignment covers. For
                                    // example, a profile starting at 0 on an alignment starting at
                                    // 100 gets 100. The Initial values are the limits later edits
                                    // are checked against, and the Current values begin equal to
                                    // them.
                                    if (curProfile.StartingStation < curAlignment.StartingStation)
                                    {
                                        profileItem.InitialStartingStation = curAlignment.StartingStation;
                                        profileItem.CurrentStartingStation = profileItem.InitialStartingStation;
                                    }
                                    else
                                    {
                                        profileItem.InitialStartingStation = curProfile.StartingStation;
                                        profileItem.CurrentStartingStation = profileItem.InitialStartingStation;
                                    }

                                    // The same clamp is applied at the far end. A profile ending
                                    // at 1200 on an alignment ending at 1000 gets 1000.
                                    if (curProfile.EndingStation > curAlignment.EndingStation)
                                    {
                                        profileItem.InitialEndingStation = curAlignment.EndingStation;
                                        profileItem.CurrentEndingStation = profileItem.InitialEndingStation;
                                    }
                                    else
                                    {
                                        profileItem.InitialEndingStation = curProfile.EndingStation;
                                        profileItem.CurrentEndingStation = profileItem.InitialEndingStation;
                                    }

                                    profileItems.Add(profileItem);
                                }
                            }
                        }
                    }
                    catch
                    {
                        //Ignore errors
                    }
                }
            }

            PopulateProfileGridView();
        }

        /// <summary>
        /// Sorts the items by ordinal name and adds one grid row for each item whose alignment and
        /// profile can still be opened and whose stations can be formatted. Skipped items stay in
        /// the list with Include still set.
        /// </summary>
        private void PopulateProfileGridView()
        {
            profileItems.Sort();
            CivilDocument civilDoc = CivApp.ActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    foreach (ProfileItem item in profileItems)
                    {
                        Alignment align = tr.GetObject(item.AlignmentId, OpenMode.ForRead) as Alignment;
                        Profile profile = tr.GetObject(item.ProfileId, OpenMode.ForRead) as Profile;
                        // An id that no longer opens as the expected type gives null from the
                        // as-cast, and that item gets no row.
                        if (align == null || profile == null)
                            continue;
                        string startingFixedStation;
                        string endingFixedStation;
                        try
                        {
                            // The row shows the Initial clamped stations as strings that include
                            // station equations. A station the alignment rejects with
                            // ArgumentOutOfRangeException drops the whole row.
                            startingFixedStation = align.GetStationStringWithEquations(item.InitialStartingStation);
                            endingFixedStation = align.GetStationStringWithEquations(item.InitialEndingStation);
                        }
                        catch (System.ArgumentOutOfRangeException)
                        {
                            continue;
                        }
                        // The values must follow the column order set in InitializeComponent:
                        // Include, ProfileName, Description, StartingStation, EndingStation,
                        // AlignmentName.
                        this.GridViewProfiles.Rows.Add(new object[] { item.Include, item.Name, profile.Description,
                            startingFixedStation, endingFixedStation, item.AlignmentName});
                    }
                }
            }
        }

        /// <summary>
        /// A checkbox cell does not raise CellValueChanged until its edit is committed. Committing
        /// as soon as the cell turns dirty makes each click on Include update the matching item
        /// right away.
        /// </summary>
        private void GridViewProfiles_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (GridViewProfiles.IsCurrentCellDirty)
            {
                GridViewProfiles.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void GridViewProfiles_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the Include column changes an item here. Edits to other columns end in the
            // repaint below and are handled in CellEndEdit.
            if (GridViewProfiles.Columns[e.ColumnIndex].Name == "Include")
            {
                DataGridViewCheckBoxCell isIncludedCell = (DataGridViewCheckBoxCell)this.GridViewProfiles.Rows[e.RowIndex].Cells["Include"];
                DataGridViewTextBoxCell profileNameCell = (DataGridViewTextBoxCell)this.GridViewProfiles.Rows[e.RowIndex].Cells["ProfileName"];
                DataGridViewTextBoxCell alignmentNameCell = (DataGridViewTextBoxCell)this.GridViewProfiles.Rows[e.RowIndex].Cells["AlignmentName"];
                // Rows are matched to items by profile and alignment name, as profiles of two
                // alignments may share a name. A row whose names are not filled in yet matches no
                // item.
                ProfileItem profileItem = profileItems.Find(profileItem => profileItem.Name == (string)profileNameCell.Value && profileItem.AlignmentName == (string)alignmentNameCell.Value);
                // Returning early also skips the repaint. The item is left unchanged when no
                // record matches the row's names.
                if (profileItem == null)
                    return;
                // The checkbox value is unboxed straight to bool, so this relies on the cell
                // always holding true or false. Rows added by PopulateProfileGridView give it a
                // bool.
                if ((bool)isIncludedCell.Value == false)
                    profileItem.Include = false;
                else
                    profileItem.Include = true;

            }
            this.GridViewProfiles.Invalidate();
        }

        /// <summary>
        /// Handles the two editable station columns. The typed text is turned into a raw station
        /// limited by the item's Initial range, and either the item's Current station is updated or
        /// the cell is put back to the last accepted value. Other columns fall through the switch
        /// untouched.
        /// </summary>
        private void GridViewProfiles_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewTextBoxCell profileNameCell = (DataGridViewTextBoxCell)this.GridViewProfiles.Rows[e.RowIndex].Cells["ProfileName"];
            DataGridViewTextBoxCell alignmentNameCell = (DataGridViewTextBoxCell)this.GridViewProfiles.Rows[e.RowIndex].Cells["AlignmentName"];
            // The item is found from the row's profile and alignment names, in the same way as
            // CellValueChanged.
            ProfileItem profileItem = profileItems.Find(profileItem => profileItem.Name == profileNameCell.Value.ToString() && profileItem.AlignmentName == alignmentNameCell.Value.ToString());

            DataGridViewColumn column = GridViewProfiles.Columns[e.ColumnIndex];

            CivilDocument civilDoc = CivApp.ActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Alignment align = null;
                    DataGridViewTextBoxCell cell;
                    switch (column.Name.ToString())
                    {
                        case "StartingStation":
                            cell = (DataGridViewTextBoxCell)this.GridViewProfiles.Rows[e.RowIndex].Cells["StartingStation"];
                            align = tr.GetObject(profileItem.AlignmentId, OpenMode.ForRead) as Alignment;
                            if (align != null)
                            {
                                // The typed text is handed to StationStringToRaw together with the
                                // alignment and the item's Initial start and end, which bound what
                                // may be entered. The starting and ending columns use the same
                                // bounds.
                                StationStringToRaw ssr = new StationStringToRaw(cell.Value.ToString(), align,
                                    profileItem.InitialStartingStation,
                                    profileItem.InitialEndingStation);
                                // A RawStation of -999999.0 is treated as a rejected entry. The
                                // item keeps its Current station and the cell shows it again as an
                                // equated station string.
                                if (ssr.RawStation != -999999.0)
                                {
                                    profileItem.CurrentStartingStation = ssr.RawStation;
                                    // On success the cell shows the EquatedStation string, so what
                                    // the user typed is replaced by its formatted form.
                                    cell.Value = ssr.EquatedStation;
                                }
                                else
                                {
                                    cell.Value = align.GetStationStringWithEquations(profileItem.CurrentStartingStation);
                                }
                            }

                            break;
                        // Mirrors the starting-station case for CurrentEndingStation. Neither case
                        // compares the new value with the other end of the range.
                        case "EndingStation":
                            cell = (DataGridViewTextBoxCell)this.GridViewProfiles.Rows[e.RowIndex].Cells["EndingStation"];
                            align = tr.GetObject(profileItem.AlignmentId, OpenMode.ForRead) as Alignment;
                            if (align != null)
                            {
                                StationStringToRaw ssr = new StationStringToRaw(cell.Value.ToString(), align,
                                    profileItem.InitialStartingStation,
                                    profileItem.InitialEndingStation);
                                if (ssr.RawStation != -999999.0)
                                {
                                    profileItem.CurrentEndingStation = ssr.RawStation;
                                    cell.Value = ssr.EquatedStation;
                                }
                                else
                                {
                                    cell.Value = align.GetStationStringWithEquations(profileItem.CurrentEndingStation);
                                }
                            }

                            break;
                    }
                }
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // The item list is released before the form closes.
            this.profileItems = null;
            this.Close();
        }

        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            WriteReport();
        }

        /// <summary>
        /// Formats a length with the profile ambient distance settings, reading unit, precision,
        /// rounding and sign through the COM settings object on every call. The report also uses it
        /// for K values and sight distances.
        /// </summary>
        private string FormatDistSettings(double distance)
        {
            Autodesk.AECC.Interop.Land.AeccSettingsDistance aeccSetting = C3DCOM.AeccDb.Settings.ProfileSettings.AmbientSettings.DistanceSettings;
            return FormattingUtilities.FormatDistance(distance, aeccSetting.Unit.Value, aeccSetting.Precision.Value, aeccSetting.Rounding.Value, aeccSetting.Sign.Value, false);
        }

        /// <summary>
        /// Formats a grade with the profile ambient grade-slope settings, read through the COM
        /// settings object on every call. It is used for the grades in and out and for the
        /// algebraic difference.
        /// </summary>
        private string FormatGradeSettings(double grade)
        {
            Autodesk.AECC.Interop.Land.AeccSettingsGradeSlope aeccSetting = C3DCOM.AeccDb.Settings.ProfileSettings.AmbientSettings.GradeSlopeSettings;
            return FormattingUtilities.FormatGrade(grade, aeccSetting.Format.Value, aeccSetting.Precision.Value, aeccSetting.Rounding.Value, aeccSetting.Sign.Value);
        }

        /// <summary>
        /// Writes the whole HTML file in a fixed order: the document begins, then the header, the
        /// body start, the title, the user settings, the date and the abbreviations line. One
        /// section follows for each included profile, then the body and document are closed before
        /// the report is generated.
        /// </summary>
        private void WriteReport()
        {
            HTMLReportWriter writer = new HTMLReportWriter(reportSettings.TempHTMLFile);
            writer.HtmlBegin();
            // Write the web page Header section
            writer.RenderHeader(LocalizedStrings.ProfileVerticalCurveCriteria_Html_Title);
            // Write HTML Body
            writer.BodyBegin();
            writer.RenderH(LocalizedStrings.ProfileVerticalCurveCriteria_Html_Title, 1, "center");
            writer.RenderUserSetting();
            writer.RenderDateInfo();
            writer.RenderBr();
            writer.RenderLine(LocalizedStrings.Profile_CriteriaAbbreviations, false);

            CivilDocument civilDoc = CivApp.ActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // One tool is built per report from the document's profile settings. If those
                    // settings come back null, the tool is marked invalid and every sight-distance
                    // value it gives is -1.
                    SightDistanceTool sdTool = new SightDistanceTool(civilDoc.Settings.GetSettings<SettingsProfile>());
                    foreach (ProfileItem profItem in profileItems)
                    {
                        // Excluded items are skipped. Included items are written in the sorted
                        // order of profileItems, not in the current row order of the grid.
                        if (profItem.Include == true)
                        {
                            Alignment align = tr.GetObject(profItem.AlignmentId, OpenMode.ForRead) as Alignment;
                            Profile profile = tr.GetObject(profItem.ProfileId, OpenMode.ForRead) as Profile;
                            this.AppendReport(sdTool, profItem, align, profile, writer);
                        }
                    }
                }
            }
            writer.BodyEnd();
            writer.HtmlEnd();
            // Runs after BodyEnd and HtmlEnd, so the writer has finished the file held in
            // TempHTMLFile.
            reportSettings.GenerateReport();
        }

        /// <summary>
        /// Writes one profile's section: a rule, the profile name, its Current station range, and a
        /// table. The table has a header row taken from the report settings and one row per
        /// qualifying vertical curve.
        /// </summary>
        private void AppendReport(SightDistanceTool sdTool, ProfileItem profileItem, Alignment align, Profile profile, HTMLReportWriter writer)
        {
            if (profileItem == null) return;
            if (writer == null) return;
            if (align == null || profile == null)
                return;

            // A profile with fewer than two PVIs writes nothing at all, not even its name.
            if (profile.PVIs.Count < 2) return;

            writer.RenderHr();
            writer.RenderLine((LocalizedStrings.Profile_Name + ":  " + profileItem.Name), false);
            string fixedStartingStation = align.GetStationStringWithEquations(profileItem.CurrentStartingStation);
            string fixedEndingStation = align.GetStationStringWithEquations(profileItem.CurrentEndingStation);
            writer.RenderLine(String.Format(LocalizedStrings.Alignment_Html_Station_Range, fixedStartingStation, fixedEndingStation), false);
            writer.RenderBr();
            writer.TableBegin("1", "100%");

            // The settings are read again for each profile, so the columns match whatever is
            // selected in the report settings when the report is made.
            Dictionary<string, string> settings = reportSettings.GetReportSettings();
            bool checkHSD = false;
            bool checkPSD = false;
            bool checkSSD = false;

            writer.TrBegin();
            foreach (KeyValuePair<string, string> item in settings)
            {
                writer.RenderTd(item.Value, true, "center", null, null, null, null);
                // A criterion counts as selected when either its minimum-K column or its
                // required-distance column is present. For example, choosing only the required PSD
                // column sets checkPSD, and that flag then controls PSD highlighting and the
                // violation status.
                if (item.Key == LocalizedStrings.Profile_MinHSDKValue || item.Key == LocalizedStrings.Profile_ReqHSDValue)
                    checkHSD = true;
                else if (item.Key == LocalizedStrings.Profile_MinPSDKValue || item.Key == LocalizedStrings.Profile_ReqPSDValue)
                    checkPSD = true;
                else if (item.Key == LocalizedStrings.Profile_MinSSDKValue || item.Key == LocalizedStrings.Profile_ReqSSDValue)
                    checkSSD = true;
            }
            writer.TrEnd();

            // The first and last PVIs are never examined. With three PVIs, only index 1 is
            // checked.
            for (int i = 1; i <= profile.PVIs.Count - 2; i++)
            {
                ProfilePVI pvi = profile.PVIs[i];
                // Only symmetric parabolic PVIs whose station lies within the item's Current
                // range, both ends included, are reported.
                if (pvi.PVIType == PVIType.ParabolaSymmetric && pvi.Station >= profileItem.CurrentStartingStation && pvi.Station <= profileItem.CurrentEndingStation)
                {
                    if (pvi.VerticalCurve is ProfileParabolaSymmetric)
                    {
                        ProfileCurveItem curveItem = new ProfileCurveItem(pvi.VerticalCurve as ProfileParabolaSymmetric, sdTool);

                        // The Crest and Sag checkboxes filter curves by type. A curve of any other
                        // type is written by neither branch.
                        if (curveItem.CurveType == VerticalCurveType.Crest)
                        {
                            if (chkCrestCurve.Checked == true)
                                WriteCurveInfo(curveItem, align, writer, settings, checkHSD, checkPSD, checkSSD);
                        }
                        else if (curveItem.CurveType == VerticalCurveType.Sag)
                        {
                            if (chkSagCurve.Checked == true)
                                WriteCurveInfo(curveItem, align, writer, settings, checkHSD, checkPSD, checkSSD);
                        }
                    }
                }
            }

            writer.TableEnd();
            writer.RenderBr();
        }

        /// <summary>
        /// Writes one table row with a cell for each settings key, in the same order as the header
        /// row so the columns line up. A key none of the branches knows gives an empty cell. Values
        /// of -1 come from criteria or sight distances that could not be found, and they are
        /// formatted like any other number.
        /// </summary>
        private void WriteCurveInfo(ProfileCurveItem profileCurveItem, Alignment alignment, HTMLReportWriter writer, Dictionary<string, string> settings, bool checkHSD, bool checkPSD, bool checkSSD)
        {
            writer.TrBegin();
            foreach (string key in settings.Keys)
            {
                string value = "";
                bool isHighLighted = false;
                if (key == LocalizedStrings.Profile_PVIStation)
                    value = alignment.GetStationStringWithEquations(profileCurveItem.PVIStation);
                else if (key == LocalizedStrings.Profile_DesignSpeed)
                    value = profileCurveItem.HighestDesignSpeed.ToString();
                else if (key == LocalizedStrings.Profile_GradeIn)
                    value = FormatGradeSettings(profileCurveItem.GradeIn);
                else if (key == LocalizedStrings.Profile_GradeOut)
                    value = FormatGradeSettings(profileCurveItem.GradeOut);
                else if ((key == LocalizedStrings.Profile_AlgebraicDifference))
                    value = FormatGradeSettings(profileCurveItem.GradeChange);
                else if (key == LocalizedStrings.Profile_CurveType)
                    value = profileCurveItem.CurveType.ToString();
                else if (key == LocalizedStrings.Profile_CurveLength)
                    value = FormatDistSettings(profileCurveItem.Length);
                else if (key == LocalizedStrings.Profile_ReqLengthValue)
                {
                    value = FormatDistSettings(profileCurveItem.ReqLength);
                    // The required length is highlighted when any selected criterion is violated.
                    // Its value comes from the larger of the PSD and SSD based lengths on crests,
                    // or from HSD on sags.
                    if ((checkHSD == true && profileCurveItem.ViolationHSD == 2) ||
                        (checkPSD == true && profileCurveItem.ViolationPSD == 2) ||
                        (checkSSD == true && profileCurveItem.ViolationSSD == 2))
                        isHighLighted = true;
                }
                else if (key == LocalizedStrings.Profile_KValue)
                    value = FormatDistSettings(profileCurveItem.K);
                else if (key == LocalizedStrings.Profile_CurHSDValue)
                {
                    //Current HSD only applies to SAG Curves
                    if (profileCurveItem.CurveType == VerticalCurveType.Sag)
                        value = FormatDistSettings(profileCurveItem.CurHSD);
                }
                else if (key == LocalizedStrings.Profile_CurPSDValue)
                {
                    //Current PSD only applies to CREST Curves
                    if (profileCurveItem.CurveType == VerticalCurveType.Crest)
                        value = FormatDistSettings(profileCurveItem.CurPSD);
                }
                else if (key == LocalizedStrings.Profile_CurSSDValue)
                {
                    //Current SSD only applies to CREST Curves
                    if (profileCurveItem.CurveType == VerticalCurveType.Crest)
                        value = FormatDistSettings(profileCurveItem.CurSSD);
                }
                else if (key == LocalizedStrings.Profile_MinHSDKValue)
                {
                    //Min HSD K only applies to SAG Curves
                    if (profileCurveItem.CurveType == VerticalCurveType.Sag)
                    {
                        // The minimum K is shown for any sag curve whenever this column is
                        // present. It is highlighted when the curve's K is below it.
                        value = FormatDistSettings(profileCurveItem.MinimumKValueHSD);
                        if (profileCurveItem.ViolationHSD == 2)
                            isHighLighted = true;
                    }
                }
                else if (key == LocalizedStrings.Profile_ReqHSDValue)
                {
                    //Req HSD only applies to SAG Curves
                    if (checkHSD == true && profileCurveItem.CurveType == VerticalCurveType.Sag)
                    {
                        // checkHSD is already true whenever this key is present, because its
                        // presence set the flag in AppendReport. In effect only the curve type
                        // decides here.
                        value = FormatDistSettings(profileCurveItem.ReqHSD);
                        if (profileCurveItem.ViolationHSD == 2)
                            isHighLighted = true;
                    }
                }
                else if (key == LocalizedStrings.Profile_MinPSDKValue)
                {
                    //Min PSD only applies to CREST Curves
                    if (profileCurveItem.CurveType == VerticalCurveType.Crest)
                    {
                        // The minimum K for passing sight distance is shown for any crest curve
                        // and highlighted when the curve's K falls short of it.
                        value = FormatDistSettings(profileCurveItem.MinimumKValuePSD);
                        if (profileCurveItem.ViolationPSD == 2)
                            isHighLighted = true;
                    }
                }
                else if (key == LocalizedStrings.Profile_ReqPSDValue)
                {
                    //Req PSD only applies to CREST Curves
                    if (checkPSD == true && profileCurveItem.CurveType == VerticalCurveType.Crest)
                    {
                        value = FormatDistSettings(profileCurveItem.ReqPSD);
                        if (profileCurveItem.ViolationPSD == 2)
                            isHighLighted = true;
                    }
                }
                else if (key == LocalizedStrings.Profile_MinSSDKValue)
                {
                    //Min SSD only applies to CREST Curves
                    if (profileCurveItem.CurveType == VerticalCurveType.Crest)
                    {
                        // The minimum K for stopping sight distance is shown for any crest curve
                        // and highlighted when the curve's K falls short of it.
                        value = FormatDistSettings(profileCurveItem.MinimumKValueSSD);
                        if (profileCurveItem.ViolationSSD == 2)
                            isHighLighted = true;
                    }
                }
                else if (key == LocalizedStrings.Profile_ReqSSDValue)
                {
                    //Req SSD only applies to CREST Curves
                    if (checkSSD == true && profileCurveItem.CurveType == VerticalCurveType.Crest)
                    {
                        value = FormatDistSettings(profileCurveItem.ReqSSD);
                        if (profileCurveItem.ViolationSSD == 2)
                            isHighLighted = true;
                    }
                }
                else if (key == LocalizedStrings.Profile_ViolationStatus)
                {
                    // Sag curves take their status from HSD. Any other curve type takes it from
                    // PSD, possibly replaced by SSD below. If the matching criterion is not
                    // selected, the cell stays empty.
                    if (profileCurveItem.CurveType == VerticalCurveType.Sag)
                    {
                        if (checkHSD)
                        {
                            // Code 0 shows the no-criteria text, 1 shows "No" because the
                            // criterion is met, and 2 shows a highlighted "Yes".
                            switch (profileCurveItem.ViolationHSD)
                            {
                                case 0:
                                    value = LocalizedStrings.Profile_NoCriteriaSpecified;
                                    break;
                                case 1:
                                    value = LocalizedStrings.ReportFormat_No;
                                    break;
                                case 2:
                                    value = LocalizedStrings.ReportFormat_Yes;
                                    isHighLighted = true;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (checkPSD)
                        {

                            switch (profileCurveItem.ViolationPSD)
                            {
                                case 0:
                                    value = LocalizedStrings.Profile_NoCriteriaSpecified;
                                    break;
                                case 1:
                                    value = LocalizedStrings.ReportFormat_No;
                                    break;
                                case 2:
                                    value = LocalizedStrings.ReportFormat_Yes;
                                    isHighLighted = true;
                                    break;
                            }
                        }
                        // On crest curves the SSD status is shown when the PSD status left the
                        // cell empty or found no criteria, and in place of a PSD "No" when SSD is
                        // violated, so either violated criterion gives "Yes".
                        if (value == "" || value == LocalizedStrings.Profile_NoCriteriaSpecified || profileCurveItem.ViolationSSD == 2)
                        {
                            if (checkSSD)
                            {
                                switch (profileCurveItem.ViolationSSD)
                                {
                                    case 0:
                                        value = LocalizedStrings.Profile_NoCriteriaSpecified;
                                        break;
                                    case 1:
                                        value = LocalizedStrings.ReportFormat_No;
                                        break;
                                    case 2:
                                        value = LocalizedStrings.ReportFormat_Yes;
                                        isHighLighted = true;
                                        break;
                                }
                            }
                        }
                    }
                }
                // Each cell is rendered as it is filled. An unmatched or inapplicable key still
                // produces an empty cell, so the row keeps its column count.
                writer.RenderTd(value, isHighLighted, "center", null, null, null, null);
            }
            writer.TrEnd();
        }

        /// <summary>
        /// Disposes the designer component container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, the grid columns and the event wiring. The column Name values must
        /// match the strings used in the grid handlers. ProfileName, Description and AlignmentName
        /// are read-only, so only Include and the two station columns can be edited. Both
        /// curve-type boxes start checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileReport));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.gbDescription = new GroupBox();
            this.txtReportDescription = new Label();
            this.groupBox2 = new GroupBox();
            this.chkSagCurve = new CheckBox();
            this.chkCrestCurve = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.GridViewProfiles = new DataGridView();
            this.Include = new DataGridViewCheckBoxColumn();
            this.ProfileName = new DataGridViewTextBoxColumn();
            this.Description = new DataGridViewTextBoxColumn();
            this.StartingStation = new DataGridViewTextBoxColumn();
            this.EndingStation = new DataGridViewTextBoxColumn();
            this.AlignmentName = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.btnCreateReport = new Button();
            this.btnDone = new Button();
            this.reportSettings = new ReportSettings();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbDescription.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridViewProfiles)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.gbDescription, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.reportSettings, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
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
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.chkSagCurve);
            this.groupBox2.Controls.Add(this.chkCrestCurve);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chkSagCurve
            // 
            resources.ApplyResources(this.chkSagCurve, "chkSagCurve");
            this.chkSagCurve.Checked = true;
            this.chkSagCurve.CheckState = CheckState.Checked;
            this.chkSagCurve.Name = "chkSagCurve";
            this.chkSagCurve.UseVisualStyleBackColor = true;
            // 
            // chkCrestCurve
            // 
            resources.ApplyResources(this.chkCrestCurve, "chkCrestCurve");
            this.chkCrestCurve.Checked = true;
            this.chkCrestCurve.CheckState = CheckState.Checked;
            this.chkCrestCurve.Name = "chkCrestCurve";
            this.chkCrestCurve.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.GridViewProfiles);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // GridViewProfiles
            // 
            this.GridViewProfiles.AllowUserToAddRows = false;
            this.GridViewProfiles.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.GridViewProfiles, "GridViewProfiles");
            this.GridViewProfiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridViewProfiles.Columns.AddRange(new DataGridViewColumn[] {
                this.Include,
                this.ProfileName,
                this.Description,
                this.StartingStation,
                this.EndingStation,
                this.AlignmentName});
            this.GridViewProfiles.Name = "GridViewProfiles";
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.GridViewProfiles.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GridViewProfiles.RowHeadersVisible = false;
            this.GridViewProfiles.CellEndEdit += new DataGridViewCellEventHandler(this.GridViewProfiles_CellEndEdit);
            this.GridViewProfiles.CellValueChanged += new DataGridViewCellEventHandler(this.GridViewProfiles_CellValueChanged);
            this.GridViewProfiles.CurrentCellDirtyStateChanged += new EventHandler(this.GridViewProfiles_CurrentCellDirtyStateChanged);
            // 
            // Include
            // 
            this.Include.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Include, "Include");
            this.Include.Name = "Include";
            this.Include.Resizable = DataGridViewTriState.True;
            this.Include.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // ProfileName
            // 
            this.ProfileName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ProfileName, "ProfileName");
            this.ProfileName.Name = "ProfileName";
            this.ProfileName.ReadOnly = true;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Description.FillWeight = 70F;
            resources.ApplyResources(this.Description, "Description");
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            // 
            // StartingStation
            // 
            this.StartingStation.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.StartingStation, "StartingStation");
            this.StartingStation.Name = "StartingStation";
            // 
            // EndingStation
            // 
            this.EndingStation.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.EndingStation, "EndingStation");
            this.EndingStation.Name = "EndingStation";
            // 
            // AlignmentName
            // 
            this.AlignmentName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.AlignmentName, "AlignmentName");
            this.AlignmentName.Name = "AlignmentName";
            this.AlignmentName.ReadOnly = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnCreateReport);
            this.panel1.Controls.Add(this.btnDone);
            this.panel1.Name = "panel1";
            // 
            // btnCreateReport
            // 
            resources.ApplyResources(this.btnCreateReport, "btnCreateReport");
            this.btnCreateReport.Name = "btnCreateReport";
            this.btnCreateReport.UseVisualStyleBackColor = true;
            this.btnCreateReport.Click += new EventHandler(this.btnCreateReport_Click);
            // 
            // btnDone
            // 
            resources.ApplyResources(this.btnDone, "btnDone");
            this.btnDone.Name = "btnDone";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new EventHandler(this.btnDone_Click);
            // 
            // reportSettings
            // 
            resources.ApplyResources(this.reportSettings, "reportSettings");
            this.reportSettings.Header = ((List<string>)(resources.GetObject("reportSettings.Header")));
            this.reportSettings.Name = "reportSettings";
            this.reportSettings.Parent = this;
            this.reportSettings.Rows = ((List<string>)(resources.GetObject("reportSettings.Rows")));
            // 
            // ProfileReport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimizeBox = false;
            this.Name = "ProfileReport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ProfileReport_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbDescription.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridViewProfiles)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One listed profile. The Initial stations are the range clamped at load, which bounds
        /// user edits. The Current stations are the range the user has set, which selects the
        /// curves that are reported.
        /// </summary>
        internal class ProfileItem : IComparable<ProfileItem>
        {
            internal string Name { get; set; }
            internal bool Include { get; set; }
            internal ObjectId ProfileId { get; set; }
            internal string AlignmentName { get; set; }
            internal ObjectId AlignmentId { get; set; }
            internal double CurrentStartingStation { get; set; }
            internal double CurrentEndingStation { get; set; }
            internal double InitialStartingStation { get; set; }
            internal double InitialEndingStation { get; set; }
            #region IComparable Members

            public int CompareTo(ProfileItem other)
            {
                // Ordinal comparison sorts by character code, so "B" comes before "a". Items with
                // equal names compare as equal, and List.Sort does not keep their earlier order.
                return String.Compare(this.Name, other.Name, StringComparison.Ordinal);
            }

            #endregion
        }

        /// <summary>
        /// Holds the headlight angle and heights and the eye and object heights read from the
        /// profile creation settings. Its methods either ask a curve for its actual sight distance
        /// or work out the sight distance a curve of a given K would give. Every method returns
        /// -1.0 when there is no result.
        /// </summary>
        internal class SightDistanceTool
        {
            private double HSDAngle { get; set; }
            private double HSDHeight { get; set; }
            private double PSDEyeHeight { get; set; }
            private double PSDObjectHeight { get; set; }
            private double SSDEyeHeight { get; set; }
            private double SSDObjectHeight { get; set; }
            private bool Valid { get; set; }

            public SightDistanceTool(SettingsProfile settings)
            {
                //Check settings
                if (settings == null)
                {
                    // With no settings, the heights stay 0 and Valid stays false, so the public
                    // methods return -1 without using them.
                    this.Valid = false;
                    return;
                }
                this.HSDAngle = settings.ProfilesCreation.HeadlightAngle.Value;
                this.HSDHeight = settings.ProfilesCreation.HeadlightHeight.Value;
                this.PSDEyeHeight = settings.ProfilesCreation.PassingEyeHeight.Value;
                this.PSDObjectHeight = settings.ProfilesCreation.PassingObjectHeight.Value;
                this.SSDEyeHeight = settings.ProfilesCreation.StopEyeHeight.Value;
                this.SSDObjectHeight = settings.ProfilesCreation.StopObjectHeight.Value;
                this.Valid = true;

            }

            /// <summary>
            /// Turns K into a curve length and then solves for sight distance on a crest of that
            /// length.
            /// </summary>
            private double GetCrestSDFromGradeChangeAndKValue(double gradeChange, double kValue, double eyeHeight, double objectHeight)
            {
                double verticalLen = GetCurveLengthFromGradeChangeAndKValue(gradeChange, kValue);
                return GetCrestSDFromGradeChangeAndCurveLength(gradeChange, verticalLen, eyeHeight, objectHeight);
            }

            /// <summary>
            /// The grade change is taken as a fraction and turned into percent. First S is tried
            /// with S &lt; L, where S = sqrt(100 L (sqrt(2 h1) + sqrt(2 h2))^2 / A). If that result
            /// is not shorter than L, the S &gt; L form L/2 + 100 (sqrt h1 + sqrt h2)^2 / A is
            /// used. For example, with A = 4, L = 200 and h1 = h2 = 2, the first gives 282.8, which
            /// is not below 200, so the second gives 300.
            /// </summary>
            private double GetCrestSDFromGradeChangeAndCurveLength(double gradeChange, double verticalLen, double eyeHeight, double objectHeight)
            {
                gradeChange = Math.Abs(gradeChange);
                gradeChange *= 100.0;

                if (gradeChange > 0 && verticalLen > 0 && eyeHeight > 0 && objectHeight > 0)
                {
                    double sqrts = Math.Sqrt(2.0 * eyeHeight) + Math.Sqrt(2.0 * objectHeight);
                    //If shortest sight distance exceeds the length of the curve, then the equation changes
                    double result = Math.Sqrt(100.0 * verticalLen * sqrts * sqrts / gradeChange);
                    if (result < verticalLen)
                        return result;
                    sqrts = Math.Sqrt(eyeHeight) + Math.Sqrt(objectHeight);
                    result = verticalLen * 0.5 + 100.0 * sqrts * sqrts / gradeChange;
                    if (result > verticalLen - Tolerance.Global.EqualPoint)
                        return result;
                }
                // The result is -1 when any input is not positive, or when neither form is
                // consistent with its assumption within the point tolerance.
                return -1.0;
            }

            /// <summary>
            /// Turns K into a curve length and then solves for headlight sight distance on a sag of
            /// that length.
            /// </summary>
            private double GetSagSDFromGradeChangeAndKValue(double gradeChange, double kValue, double angle, double height)
            {
                double verticalLen = GetCurveLengthFromGradeChangeAndKValue(gradeChange, kValue);
                return GetSagSDFromGradeChangeAndCurveLength(gradeChange, verticalLen, angle, height);
            }

            /// <summary>
            /// The grade change is turned into percent A, and the angle is in radians because
            /// Math.Tan is used. For S &lt; L, the root of A S^2 - 200 L tan(a) S - 200 h L = 0 is
            /// taken. For example, with A = 4, L = 200, h = 0.6 and a = 0, S = sqrt(6000) = 77.5.
            /// Otherwise S = (A L + 200 h) / (2 A - 200 tan(a)).
            /// </summary>
            private double GetSagSDFromGradeChangeAndCurveLength(double gradeChange, double verticalLen, double angle, double height)
            {
                gradeChange = Math.Abs(gradeChange);
                gradeChange *= 100.0;

                if (gradeChange > 0 && verticalLen > 0 && height > 0)
                {
                    double tan = 200.0 * verticalLen * Math.Tan(angle);
                    double result = 0.5 * tan;
                    result += 0.5 * Math.Sqrt(tan * tan + 800.0 * gradeChange * verticalLen * height);
                    result /= gradeChange;

                    if (result < verticalLen)
                        return result;

                    //If shortest sight distance exceeds the length of the curve, then the equation changes
                    tan = 2.0 * gradeChange - 200.0 * Math.Tan(angle);
                    // The check keeps the division away from zero when 2 A equals 200 tan(a). In
                    // that case the result is -1.
                    if (Math.Abs(tan) > 0)
                    {
                        result = verticalLen * gradeChange + 200.0 * height;
                        result /= tan;
                        if (result > verticalLen - Tolerance.Global.EqualPoint)
                            return result;
                    }
                }
                return -1.0;
            }

            /// <summary>
            /// The length is |A| in percent times K. For example, a grade change of -0.03 with K =
            /// 50 gives 3 × 50 = 150.
            /// </summary>
            public double GetCurveLengthFromGradeChangeAndKValue(double gradeChange, double kValue)
            {
                gradeChange = Math.Abs(gradeChange);
                return gradeChange * 100.0 * kValue;
            }

            /// <summary>
            /// Asks the curve for its own headlight sight distance. Any exception from that call
            /// gives -1, the same as an invalid tool.
            /// </summary>
            public double GetHSD(ProfileParabolaSymmetric curveObj)
            {
                if (this.Valid)
                {
                    try
                    {
                        return curveObj.GetHeadlightSightDistance(HSDAngle, HSDHeight);
                    }
                    catch (Exception)
                    {
                    }
                }
                return -1.0;
            }

            /// <summary>
            /// The sight distance a sag curve built at the given K would give, used as the required
            /// HSD.
            /// </summary>
            public double GetRequiredHSD(double gradeChange, double kValue)
            {
                if (this.Valid)
                    return GetSagSDFromGradeChangeAndKValue(gradeChange, kValue, HSDAngle, HSDHeight);
                return -1.0;
            }

            /// <summary>
            /// Asks the curve for its passing sight distance. Any exception gives -1.
            /// </summary>
            public double GetPSD(ProfileParabolaSymmetric curveObj)
            {
                if (this.Valid)
                {
                    try
                    {
                        return curveObj.GetPassingSightDistance(PSDEyeHeight, PSDObjectHeight);
                    }
                    catch (Exception)
                    {
                    }
                }
                return -1.0;
            }

            /// <summary>
            /// The passing sight distance a crest built at the given K would give, used as the
            /// required PSD.
            /// </summary>
            public double GetRequiredPSD(double gradeChange, double kValue)
            {
                if (this.Valid)
                    return GetCrestSDFromGradeChangeAndKValue(gradeChange, kValue, PSDEyeHeight, PSDObjectHeight);
                return -1.0;
            }

            /// <summary>
            /// Asks the curve for its stopping sight distance. Any exception gives -1.
            /// </summary>
            public double GetSSD(ProfileParabolaSymmetric curveObj)
            {
                if (this.Valid)
                {
                    try
                    {
                        return curveObj.GetStoppingSightDistance(SSDEyeHeight, SSDObjectHeight);
                    }
                    catch (Exception)
                    {
                    }
                }
                return -1.0;
            }

            /// <summary>
            /// The stopping sight distance a crest built at the given K would give, used as the
            /// required SSD.
            /// </summary>
            public double GetRequiredSSD(double gradeChange, double kValue)
            {
                if (this.Valid)
                    return GetCrestSDFromGradeChangeAndKValue(gradeChange, kValue, SSDEyeHeight, SSDObjectHeight);
                return -1.0;
            }
        }

        /// <summary>
        /// A snapshot of one symmetric parabolic curve, holding the curve's own values plus the
        /// criteria, sight distances and violation codes worked out once when it is built.
        /// </summary>
        internal class ProfileCurveItem
        {
            internal VerticalCurveType CurveType { get; set; }
            internal double PVIStation { get; set; }
            internal double HighestDesignSpeed { get; set; }
            internal double GradeIn { get; set; }
            internal double GradeOut { get; set; }
            internal double GradeChange { get; set; }
            internal double Length { get; set; }
            internal double ReqLength { get; set; }
            internal double CurHSD { get; set; }
            internal double ReqHSD { get; set; }
            internal double CurPSD { get; set; }
            internal double ReqPSD { get; set; }
            internal double CurSSD { get; set; }
            internal double ReqSSD { get; set; }
            internal double K { get; set; }
            internal double MinimumKValueHSD { get; set; }
            internal double MinimumKValuePSD { get; set; }
            internal double MinimumKValueSSD { get; set; }
            internal int ViolationHSD { get; set; }
            internal int ViolationPSD { get; set; }
            internal int ViolationSSD { get; set; }

            internal ProfileCurveItem(ProfileParabolaSymmetric curveObj, SightDistanceTool sdTool)
            {
                this.init(curveObj, sdTool);
            }

            /// <summary>
            /// Every derived value starts at -1 and every code at 0, so values that are not
            /// computed read as missing. Sag curves fill only the HSD values. Every other curve
            /// type fills the PSD and SSD values.
            /// </summary>
            private void init(ProfileParabolaSymmetric curveObj, SightDistanceTool sdTool)
            {
                CurveType = curveObj.CurveType;
                PVIStation = curveObj.PVIStation;
                HighestDesignSpeed = curveObj.HighestDesignSpeed;
                GradeIn = curveObj.GradeIn;
                GradeOut = curveObj.GradeOut;
                GradeChange = curveObj.GradeChange;
                Length = curveObj.Length;
                K = curveObj.K;
                ReqLength = -1.0;
                MinimumKValueHSD = -1.0;
                CurHSD = -1.0;
                ReqHSD = -1.0;
                ViolationHSD = 0;
                MinimumKValuePSD = -1.0;
                CurPSD = -1.0;
                ReqPSD = -1.0;
                ViolationPSD = 0;
                MinimumKValueSSD = -1.0;
                CurSSD = -1.0;
                ReqSSD = -1.0;
                ViolationSSD = 0;

                if (CurveType == VerticalCurveType.Sag)
                {
                    try
                    {
                        // Reading the minimum K can throw. If it does, the value stays -1 and the
                        // violation code becomes 0.
                        MinimumKValueHSD = curveObj.MinimumKValueHSD;
                    }
                    catch (Exception)
                    {
                    }
                    ViolationHSD = violation(MinimumKValueHSD, K);

                    CurHSD = sdTool.GetHSD(curveObj);
                    // Required values are worked out only from a positive minimum K. Otherwise
                    // ReqLength and ReqHSD stay -1.
                    if (MinimumKValueHSD > 0)
                    {
                        ReqLength = sdTool.GetCurveLengthFromGradeChangeAndKValue(GradeChange, MinimumKValueHSD);
                        ReqHSD = sdTool.GetRequiredHSD(GradeChange, MinimumKValueHSD);
                    }
                }
                else
                {
                    // The PSD and SSD minimums are read separately, so a failure in one does not
                    // stop the other.
                    try
                    {
                        MinimumKValuePSD = curveObj.MinimumKValuePSD;
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        MinimumKValueSSD = curveObj.MinimumKValueSSD;
                    }
                    catch (Exception)
                    {
                    }
                    ViolationPSD = violation(MinimumKValuePSD, K);
                    ViolationSSD = violation(MinimumKValueSSD, K);

                    CurPSD = sdTool.GetPSD(curveObj);
                    if (MinimumKValuePSD > 0)
                    {
                        ReqLength = sdTool.GetCurveLengthFromGradeChangeAndKValue(GradeChange, MinimumKValuePSD);
                        ReqPSD = sdTool.GetRequiredPSD(GradeChange, MinimumKValuePSD);
                    }
                    CurSSD = sdTool.GetSSD(curveObj);
                    if (MinimumKValueSSD > 0)
                    {
                        // The stricter of the two lengths wins. For example, a grade change of
                        // 0.04 with a PSD minimum K of 100 gives 400 and an SSD minimum K of 50
                        // gives 200, so ReqLength is 400. If PSD is missing, -1 loses to the SSD
                        // length.
                        ReqLength = Math.Max(ReqLength, sdTool.GetCurveLengthFromGradeChangeAndKValue(GradeChange, MinimumKValueSSD));
                        ReqSSD = sdTool.GetRequiredSSD(GradeChange, MinimumKValueSSD);
                    }
                }
            }

            /// <summary>
            /// Gives 0 when minK is exactly -1, meaning no criterion. It gives 2 when minK is above
            /// K; for example, minK 60 with K 45 gives 2. Otherwise it gives 1, including when the
            /// two are equal.
            /// </summary>
            private int violation(double minK, double K)
            {
                if (minK != -1.0)
                {
                    if (minK > K)
                        return 2;
                    return 1;
                }
                return 0;
            }
        }
    }
}
