/*
 * Builds one XML summary of a Civil 3D project from the folder dialog's selections, then turns it
 * into an HTML report through an XSLT stylesheet. CreateXml runs three stages: survey databases
 * through the COM survey interface, drawings opened one at a time under a lock and one read
 * transaction each, and data shortcut files matched against the drawings just collected. Every
 * info object is created against the XmlDocument held by m_ps. One progress dialog, shared with
 * the folder dialog, carries the cancel flag that every loop checks. CreateHtmlFile writes the
 * XML, transforms it and opens the result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Resources;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

using System.ComponentModel;
using System.Windows;

using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;

using Autodesk.Civil.ApplicationServices;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Autodesk.Civil.DatabaseServices;

using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiSurvey;
using Autodesk.AECC.Interop.Survey;
using Autodesk.AECC.Interop.Land;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.Custom.Utilities;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;
using Exception = System.Exception;

namespace Autodesk.Civil.Custom
{
    /// <summary>
    /// Holds the session state for one report: the document manager, the original and working
    /// drawings, the lock and transaction of the drawing being read, and the lists that gather info
    /// objects before they are assigned to the summary. The constructor runs initialize, and it
    /// must succeed before run or CreateXml are useful, since both read m_dm first.
    /// </summary>
    public class ProjectSummaryReport
	{
        #region Private Fields

        /// <summary>
        /// The application's document collection. It is used to read the active drawing, to open
        /// each selected drawing and to add a drawing from the template in createNewDwg.
        /// </summary>
        private DocumentCollection m_dm;
        /// <summary>
        /// The drawing that was active at setup. Each selected path is compared with its file name,
        /// so a matching drawing is read in place and closeWorkingDwg keeps it open. It is taken
        /// again from the active document on the first open of another drawing.
        /// </summary>
        private Document           m_docOrig;
        /// <summary>
        /// Transaction of the drawing being read. One is started per drawing inside CreateXml, and
        /// it is handed to ExtractAlignmentData, so all objects of one drawing are opened through
        /// it.
        /// </summary>
        private Transaction        m_tr;
        /// <summary>
        /// Civil document of the drawing being read, taken from the active document right after
        /// that drawing is chosen or opened; sites, surfaces, alignments, corridors and the other
        /// collections come from it.
        /// </summary>
        private CivilDocument      m_cvDoc;
        /// <summary>
        /// The drawing being read now: either m_docOrig itself or a drawing opened read-only, which
        /// closeWorkingDwg closes once its features are read or when a run is cancelled.
        /// </summary>
        private Document           m_docCurrent;
        /// <summary>
        /// Lock on m_docCurrent, taken after the drawing is chosen or opened and released by the
        /// using block that wraps the drawing's transaction.
        /// </summary>
        private DocumentLock       m_dl;

        /// <summary>
        /// The folder selection dialog. Besides showing the folder tree, it supplies every
        /// selection CreateXml reads: the Features paths, the Databases, Drawings and Shortcuts
        /// lists, and the XML, XSLT and HTML file paths.
        /// </summary>
        protected FolderSelection m_dlgFS = new FolderSelection();
        /// <summary>
        /// Progress dialog shared with the folder dialog through setProgressDlg. Its IsCancelled
        /// flag is the one cancel signal that every loop here checks, and each stage's catch block
        /// sets it too, so an error ends the run like a cancel.
        /// </summary>
        private  ProgressDlg      m_dlgProgress = new ProgressDlg();

        /// <summary>
        /// The summary being built. CreateXml replaces it at the start of every run, and its xmlDoc
        /// is the document that every info object in that run is created against.
        /// </summary>
        private ProjectInfo.ProjectSummary        m_ps                  = new ProjectInfo.ProjectSummary();
        /// <summary>
        /// Drawing infos of the drawing stage. The shortcut stage searches them for referenced
        /// objects to list consumer drawings, which is why that stage must run after this list is
        /// filled.
        /// </summary>
        private List<ProjectInfo.Drawing>         m_drawings            = new List<ProjectInfo.Drawing>();
        /// <summary>
        /// Survey database infos, one per project path. They are kept in a list so the path lookup
        /// in CreateXml can skip a project that was already reported.
        /// </summary>
        private List<ProjectInfo.SurveyDatabase>  m_surveyDBs           = new List<ProjectInfo.SurveyDatabase>();
        /// <summary>
        /// Survey figures found in the model space of the drawing being read. This field and the
        /// lists below it hold one drawing's results at a time and are handed to that drawing's
        /// info when its transaction ends.
        /// </summary>
        private List<ProjectInfo.SurveyFigureInfo> m_surveyfiguresDwg   = new List<ProjectInfo.SurveyFigureInfo>();
        private List<ProjectInfo.SurveyNetworkInfo> m_surveyNetworksDwg = new List<ProjectInfo.SurveyNetworkInfo>();
        private List<ProjectInfo.PointInfo>       m_pointsDwg           = new List<ProjectInfo.PointInfo>();
        private List<ProjectInfo.PointGroupInfo>  m_pointgroupsDwg      = new List<ProjectInfo.PointGroupInfo>();
        private List<ProjectInfo.SiteInfo>        m_sitesDwg            = new List<ProjectInfo.SiteInfo>();
        private List<ProjectInfo.CenterlineAlignmentInfo>      m_clAlignmentsDwg         = new List<ProjectInfo.CenterlineAlignmentInfo>();
        private List<ProjectInfo.OffsetAlignmentInfo>          m_offsetAlignmentsDwg     = new List<ProjectInfo.OffsetAlignmentInfo>();
        private List<ProjectInfo.CurbReturnAlignmentInfo>      m_curbReturnAlignmentsDwg = new List<ProjectInfo.CurbReturnAlignmentInfo>();
        private List<ProjectInfo.MiscellaneousAlignmentInfo>   m_miscAlignmentsDwg      = new List<ProjectInfo.MiscellaneousAlignmentInfo>();
        private List<ProjectInfo.CorridorInfo>    m_corridorsDwg        = new List<ProjectInfo.CorridorInfo>();
        private List<ProjectInfo.IntersectionInfo> m_intersectionsDwg    = new List<ProjectInfo.IntersectionInfo>();
        private List<ProjectInfo.SurfaceInfo>     m_surfacesDwg         = new List<ProjectInfo.SurfaceInfo>();
        private List<ProjectInfo.PipeNetworkInfo> m_pipenetworksDwg     = new List<ProjectInfo.PipeNetworkInfo>();
        private List<ProjectInfo.AssemblyInfo>    m_assembliesDwg       = new List<ProjectInfo.AssemblyInfo>();
        private List<ProjectInfo.SubassemblyInfo> m_subassembliesDwg    = new List<ProjectInfo.SubassemblyInfo>();
        private List<ProjectInfo.CatchmentInfo>   m_catchmentsDwg       = new List<ProjectInfo.CatchmentInfo>();
        private List<ProjectInfo.ViewFrameGroupInfo> m_viewFrameGroupsDwg = new List<ProjectInfo.ViewFrameGroupInfo>();
        private List<ProjectInfo.PointCloudInfo>  m_pointCloudsDwg      = new List<ProjectInfo.PointCloudInfo>();
        private List<ProjectInfo.ExternalReferenceInfo> m_xrefs         = new List<ProjectInfo.ExternalReferenceInfo>();
        private List<ProjectInfo.DrawingCustomPropertyInfo> m_dwgCustProps = new List<ProjectInfo.DrawingCustomPropertyInfo>();

        /// <summary>
        /// Source of the client and owner fields that are written into the summary just before the
        /// HTML report is built.
        /// </summary>
        private Autodesk.Civil.Custom.Utilities.ReportUserSetting m_rus = new Autodesk.Civil.Custom.Utilities.ReportUserSetting();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the dialogs and empty lists through the field initializers, then calls
        /// initialize. Exceptions thrown by initialize do not leave the constructor, so a failed
        /// setup shows up later as null or unwired fields, not as an error here.
        /// </summary>
        public ProjectSummaryReport()
		{
			try
			{
                this.initialize();
            }
			catch 
			{
			}
		}

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens each alignment in oic with the given transaction and sorts it by alignment type
        /// into one of the four lists. Its profiles, profile views and sample line groups are
        /// attached when the matching flag is set. The lists are only appended to, so a caller can
        /// pass either a site's own lists or the drawing-level fields. sDwg is stored on every info
        /// object and is later used to match consumer drawings.
        /// </summary>
        private void ExtractAlignmentData(ObjectIdCollection    oic,
                                          Transaction           tr,
                                          string                sDwg,
                                          bool                  bProfiles,
                                          bool                  bProfileViews,
                                          bool                  bSampleLineGroups,
                                          ref List<ProjectInfo.CenterlineAlignmentInfo> clAlignInfos,
                                          ref List<ProjectInfo.CurbReturnAlignmentInfo> curbReturnAlignInfos,
                                          ref List<ProjectInfo.OffsetAlignmentInfo> offsetAlignInfos,
                                          ref List<ProjectInfo.MiscellaneousAlignmentInfo> miscAlignInfos)
        {
            // Every info object built here, at any depth, is created against this one XmlDocument,
            // so all nodes can be joined into the single summary tree.
            XmlDocument doc = m_ps.xmlDoc;

            foreach (ObjectId id in oic)
            {
                // On cancel the lists passed in keep whatever was added before this point; the
                // caller decides what to do with the partial result.
                if (m_dlgProgress.IsCancelled)
                {
                    return;
                }

                // The cast expects every id in oic to be an alignment. An exception here is not
                // caught in this method; it goes up to the handler around the caller.
                Autodesk.Civil.DatabaseServices.Alignment align = (Autodesk.Civil.DatabaseServices.Alignment)tr.GetObject(id, OpenMode.ForRead);

                List<ProjectInfo.ProfileInfo> profInfos = new List<ProjectInfo.ProfileInfo>();
                List<ProjectInfo.ProfileViewInfo> profViewInfos = new List<ProjectInfo.ProfileViewInfo>();
                List<ProjectInfo.SampleLineGroupInfo> sampLineGroupInfos = new List<ProjectInfo.SampleLineGroupInfo>();

                // Each alignment gets its own fresh profile, profile view and sample line group
                // lists, so children are never shared between alignments even when a flag is off.
                if (bProfiles)
                {
                    ObjectIdCollection oicProfiles = align.GetProfileIds();

                    foreach (ObjectId profid in oicProfiles)
                    {
                        Autodesk.Civil.DatabaseServices.Profile prof = (Autodesk.Civil.DatabaseServices.Profile)tr.GetObject(profid, OpenMode.ForRead);
                        // IsReferenceObject is kept on each profile, because the shortcut stage
                        // counts only referenced profiles when it lists consumer drawings.
                        ProjectInfo.ProfileInfo profInfo = new ProjectInfo.ProfileInfo(ref doc, prof.Name, prof.Description, prof.StyleName, prof.IsReferenceObject, sDwg);
                        // Profile types without a case here leave Type unset on the info object.
                        switch (prof.ProfileType)
                        {
                            case ProfileType.FG:
                                profInfo.Type = LocalizedStrings.FINISHED_GROUND;
                                break;
                            case ProfileType.EG:
                                profInfo.Type = LocalizedStrings.EXISTING_GROUND;
                                break;
                            case ProfileType.File:
                                profInfo.Type = LocalizedStrings.FILE;
                                break;
                            case ProfileType.OffsetProfile:
                                profInfo.Type = LocalizedStrings.OFFSET;
                                break;
                            case ProfileType.Superimposed:
                                profInfo.Type = LocalizedStrings.SUPERIMPOSED;
                                break;
                            case ProfileType.CorridorFeature:
                                profInfo.Type = LocalizedStrings.CORRIDOR_FEATURE;
                                break;
                            case ProfileType.CurbReturnProfile:
                                profInfo.Type = LocalizedStrings.CURB_RETURN;
                                break;
                        }
                        profInfos.Add(profInfo);
                    }
                }

                if (bProfileViews)
                {
                    ObjectIdCollection oicProfViews = align.GetProfileViewIds();

                    foreach (ObjectId profviewid in oicProfViews)
                    {
                        ProfileView profView = (ProfileView)tr.GetObject(profviewid, OpenMode.ForRead);
                        // Besides the common fields, profile views also record their layer.
                        ProjectInfo.ProfileViewInfo profViewInfo = new ProjectInfo.ProfileViewInfo(ref doc, profView.Name, profView.Description, profView.StyleName, profView.IsReferenceObject, sDwg);
                        profViewInfo.Layer = profView.Layer;
                        profViewInfos.Add(profViewInfo);
                    }
                }

                if (bSampleLineGroups)
                {
                    ObjectIdCollection oicSampLineGroups = align.GetSampleLineGroupIds();

                    foreach (ObjectId samplinegroupid in oicSampLineGroups)
                    {
                        SampleLineGroup samplineGrp = (SampleLineGroup)tr.GetObject(samplinegroupid, OpenMode.ForRead);
                        // Sample line groups are stored with an empty style string, and their
                        // description and reference flag come from the group itself.
                        ProjectInfo.SampleLineGroupInfo samplineGrpInfo = new ProjectInfo.SampleLineGroupInfo(ref doc, samplineGrp.Name, samplineGrp.Description, "", samplineGrp.IsReferenceObject, sDwg);
                        // Only the number of sample lines is kept, stored as text.
                        samplineGrpInfo.SampleLineCount = samplineGrp.GetSampleLineIds().Count.ToString();
                        sampLineGroupInfos.Add(samplineGrpInfo);
                    }
                }

                // Alignment types not listed in this switch are read but added to none of the four
                // lists.
                switch(align.AlignmentType)
                {
                    case AlignmentType.Centerline:
                        // All four alignment kinds receive the same child lists built above; only
                        // the info class and the localized Type text differ between the cases.
                        ProjectInfo.CenterlineAlignmentInfo clAlignInfo = 
                            new ProjectInfo.CenterlineAlignmentInfo(ref doc, align.Name, align.Description, align.StyleName, align.IsReferenceObject, profInfos, profViewInfos, sampLineGroupInfos, sDwg);
                        clAlignInfo.Layer = align.Layer;
                        clAlignInfo.Type = LocalizedStrings.CENTERLINE;
                        clAlignInfos.Add(clAlignInfo);
                        break;
                    case AlignmentType.CurbReturn:
                        ProjectInfo.CurbReturnAlignmentInfo curbReturnAlignInfo = 
                            new ProjectInfo.CurbReturnAlignmentInfo(ref doc, align.Name, align.Description, align.StyleName, align.IsReferenceObject, profInfos, profViewInfos, sampLineGroupInfos, sDwg);
                        curbReturnAlignInfo.Layer = align.Layer;
                        curbReturnAlignInfo.Type = LocalizedStrings.CURB_RETURN;
                        curbReturnAlignInfos.Add(curbReturnAlignInfo);
                        break;
                    case AlignmentType.Offset:
                        // No layer is read for offset alignments, while the other three kinds
                        // record one.
                        ProjectInfo.OffsetAlignmentInfo offsetAlignInfo = 
                            new ProjectInfo.OffsetAlignmentInfo(ref doc, align.Name, align.Description, align.StyleName, align.IsReferenceObject, profInfos, profViewInfos, sampLineGroupInfos, sDwg);
                        offsetAlignInfo.Type = LocalizedStrings.OFFSET;
                        offsetAlignInfos.Add(offsetAlignInfo);
                        break;
                    // Utility alignments are reported in the miscellaneous list under the
                    // miscellaneous type text.
                    case AlignmentType.Utility:
                        ProjectInfo.MiscellaneousAlignmentInfo miscAlignInfo = 
                            new ProjectInfo.MiscellaneousAlignmentInfo(ref doc, align.Name, align.Description, align.StyleName, align.IsReferenceObject, profInfos, profViewInfos, sampLineGroupInfos, sDwg);
                        miscAlignInfo.Layer = align.Layer;
                        miscAlignInfo.Type = LocalizedStrings.MISCELLANEOUS;
                        miscAlignInfos.Add(miscAlignInfo);
                        break;
                }
            }
        }

        /// <summary>
        /// Stays true until the first drawing that is not the original is opened; that first open
        /// runs createNewDwg and resets m_docOrig, and later opens skip it.
        /// </summary>
        private bool m_bFirstTime = true;

        /// <summary>
        /// Needs an open drawing: when none is active, createNewDwg is tried first so
        /// MdiActiveDocument can be read and locked.
        /// </summary>
        public void initialize()
		{
            try
            {
                // The document manager is stored first, because createNewDwg adds its template
                // drawing through m_dm.
                m_dm = Application.DocumentManager;
                 
                //no dwg exists
                if (m_dm.MdiActiveDocument == null)
                {
                    // createNewDwg still checks DWGTITLED and adds a drawing only when that
                    // variable reports an untitled drawing.
                    createNewDwg();
                }

                // Whatever drawing is active after the check becomes the original one. If none is
                // active, the LockDocument call on the next line throws, and the catch below
                // leaves the dialog wiring undone.
                m_docOrig = m_dm.MdiActiveDocument;
                // The returned lock is not stored. When the original drawing is among the selected
                // ones, CreateXml takes a separate lock on it into m_dl.
                m_docOrig.LockDocument();

                // Passed by reference so the folder dialog works with this same progress dialog
                // instance and sees the same cancel flag.
                m_dlgFS.setProgressDlg(ref m_dlgProgress);
                // Gives the folder dialog a reference back to this report object.
                m_dlgFS.setParent(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The folder tree is rebuilt on each run while the dialog is hidden, so the list reflects
        /// the current disk contents; a visible dialog is left as it is.
        /// </summary>
        public void run()
        {
            try
            {
                // Nothing is shown while no drawing is active.
                if (m_dm.MdiActiveDocument != null)
                {
                    // The dialog is created again only if the field has become null.
                    if (m_dlgFS == null)
                    {
                        m_dlgFS = new FolderSelection();
                    }

                    //refresh always for latest
                    if (!m_dlgFS.Visible)
                    {
                        // The tree is rebuilt before the dialog is shown, so it is already filled
                        // when the dialog appears.
                        m_dlgFS.initializeFolderTreeView();
                        // Shown modeless: this call returns while the dialog stays open, and the
                        // application stays usable at the same time.
                        Application.ShowModelessDialog(m_dlgFS);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds a drawing from the QNEW template, but only when the active drawing has never been
        /// saved (DWGTITLED is 0); a titled drawing needs nothing.
        /// </summary>
        private void createNewDwg()
        {
            //is there unsaved one
            object oTitledDwg = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("DWGTITLED");

            // DWGTITLED comes back as an object and is converted to a number. A value of 0 marks a
            // drawing that has not been saved under a name; any other value leaves things
            // unchanged.
            bool bUnsavedDwg = false;

            if (Convert.ToInt16(oTitledDwg) == 0)
            {
                bUnsavedDwg = true;
            }

            if (bUnsavedDwg == false)
            {
                // A titled drawing leaves the document collection unchanged.
                return;
            }

            //get the path to the template drawing to use for new drawings
            Autodesk.AutoCAD.ApplicationServices.IConfigurationSection pcs = Autodesk.AutoCAD.ApplicationServices.Application.UserConfigurationManager.OpenCurrentProfile();
            // Stays empty when the profile has no General section, and the empty name is then
            // passed to Add.
            string sTemplateFile = "";

            // Only the General subsection of the current profile is read to find the template
            // path.
            if (pcs.ContainsSubsection("General"))
            {
                // The property is read with an empty default, so a missing QnewTemplate entry also
                // leaves the template name empty.
                sTemplateFile = pcs.OpenSubsection("General").ReadProperty("QnewTemplate", "").ToString();
            }

            // The new document is not returned from here; callers read MdiActiveDocument
            // afterwards to pick up the active drawing.
            m_dm.Add(sTemplateFile);
        }

        /// <summary>
        /// Sets the main bar range from 0 to the item count; incrementMain is called once per item,
        /// so a count of 3 fills the bar after three steps.
        /// </summary>
        private void setProgressMainTask(string sMainTaskText, int iMainTaskItemCount)
        {
            m_dlgProgress.setMainTaskText(sMainTaskText);
            m_dlgProgress.setMinMain(0);
            m_dlgProgress.setMaxMain(iMainTaskItemCount);
        }

        /// <summary>
        /// Resets the main bar to an empty 0..0 range between stages.
        /// </summary>
        private void setProgressMainTask()
        {
            // Called after the survey and drawing stages finish, so the main bar shows no leftover
            // text or range.
            m_dlgProgress.setMainTaskText("");
            m_dlgProgress.setMinMain(0);
            m_dlgProgress.setMaxMain(0);
        }

        private void setProgressSubTask(string sSubTaskText, int iSubTaskItemCount)
        {
            // Same layout as the main bar. The sub bar counts items inside one survey project; for
            // example, 250 point numbers give a range of 0 to 250 with one incrementSub per point.
            m_dlgProgress.setSubTaskText(sSubTaskText);
            m_dlgProgress.setMinSub(0);
            m_dlgProgress.setMaxSub(iSubTaskItemCount);
        }

        private void setProgressSubTask()
        {
            // Cleared after each points, figures or networks pass, so the next pass starts from an
            // empty range and text.
            m_dlgProgress.setSubTaskText("");
            m_dlgProgress.setMinSub(0);
            m_dlgProgress.setMaxSub(0);
        }

        /// <summary>
        /// Besides reporting the cancel, this closes any working drawing and shows the folder
        /// dialog again, so callers only need to return when it is true.
        /// </summary>
        private bool isCancelled()
        {
            // Only reads the flag; it is not reset here.
            bool bCancelled = false;
            if (m_dlgProgress.IsCancelled)
            {
                bCancelled = true;
                // closeWorkingDwg keeps the original drawing open, so a cancel while the original
                // was being read leaves that drawing as it was.
                closeWorkingDwg();
                if (!m_dlgFS.Visible)
                {
                    // The folder dialog was hidden at the start of CreateXml. Showing it again
                    // lets the user change the selection and start another run.
                    m_dlgFS.Show();
                }
            }
            return bCancelled;
        }

        /// <summary>
        /// Runs three stages in fixed order (survey databases, drawings, data shortcuts); the
        /// shortcut stage reads m_drawings to find consumer drawings, so it has to come after the
        /// drawing stage.
        /// </summary>
        public void CreateXml()
        {
            // Without an active drawing, nothing is collected and both dialogs are left as they
            // are.
            if (m_dm.MdiActiveDocument == null)
            {
                return;
            }

            // The folder dialog is hidden during collection and shown again at the end or on
            // cancel.
            m_dlgFS.Hide();

            // A new summary, and so a new XmlDocument, per run; nodes from an earlier run are not
            // reused.
            m_ps = new ProjectInfo.ProjectSummary();

            // The sub bar is shown only during the survey stage, where the points, figures and
            // networks inside each project are counted.
            m_dlgProgress.hideSubTask();
            // Progress starts before any stage. stop is called in each stage's error handler and
            // once all three stages have passed the cancel checks.
            m_dlgProgress.start();

            /***** SURVEY *****/
            try
            {
                // Feature selections are tested as path strings made from localized names joined
                // by backslashes, parent first. A sub-feature such as points under survey
                // databases is matched by the parent name, a backslash and the child name.
                if (m_dlgFS.Features.Contains(LocalizedStrings.SURVEY_DATABASES))
                {
                    // With no selected databases, the stage is skipped and SurveyDatabases is not
                    // set on the new summary.
                    if (m_dlgFS.Databases.Count > 0)
                    {
                        // A new list for each run, so the path lookup below only removes
                        // duplicates within the current run.
                        m_surveyDBs = new List<ProjectInfo.SurveyDatabase>();
                        setProgressMainTask(LocalizedStrings.SURVEY_DATABASES, m_dlgFS.Databases.Count);
                        m_dlgProgress.showSubTask();

                        foreach (string db in m_dlgFS.Databases)
                        {
                            // A cancel stops at the next database. The databases read so far are
                            // still assigned to the summary below, and the check after the stage
                            // then ends the run.
                            if (m_dlgProgress.IsCancelled)
                            {
                                break;
                            }

                            // The bar advances once for each selected path, before that path is
                            // processed. With three paths it reads 1, 2 and 3 as the paths are
                            // taken in turn.
                            m_dlgProgress.incrementMain(1);

                            // Works out the parent of the database folder. Example:
                            // "C:\Work\Survey\Proj1\Proj1.db" gives "C:\Work\Survey\Proj1", the
                            // loop trims to "C:\Work\Survey\", and the last Remove drops the
                            // backslash to give "C:\Work\Survey".
                            string surveyDir = Path.GetDirectoryName(db);
                            for (; !surveyDir.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal); surveyDir = surveyDir.Remove(surveyDir.Length - 1)) ;
                            surveyDir = surveyDir.Remove(surveyDir.Length - 1);
                            // The survey document comes from the COM helper. It works on a working
                            // folder, not on a single database file, which is why the folder is
                            // derived above.
                            IAeccSurveyDocument aeccSurveyDoc = C3DCOM.AeccSurveyDoc;
                            // The working folder is changed only when it differs, so several
                            // databases in one folder share one setting.
                            if (aeccSurveyDoc.Projects.GetWorkingFolder() != surveyDir)
                            {
                                aeccSurveyDoc.Projects.SetWorkingFolder(surveyDir);
                            }

                            IAeccSurveyProjectCollection projectCollection = aeccSurveyDoc.Projects;
                            // The working folder lists every project in it, not only the selected
                            // one, so the same project can turn up for several selected paths.
                            foreach (AeccSurveyProject proj in projectCollection)
                            {
                                // The progress text names each project as it is visited, including
                                // projects that were already reported for an earlier path.
                                m_dlgProgress.setMainTaskText(LocalizedStrings.SURVEY_DATABASES + ":  " + proj.Name);
                                // Projects are matched by path so each survey database appears
                                // once in the report even when reached through several selections.
                                ProjectInfo.SurveyDatabase surveyDb = m_surveyDBs.Find(delegate(ProjectInfo.SurveyDatabase objdb) { return objdb.Path == proj.Path; });
                                if (surveyDb == null)
                                {
                                    XmlDocument xmlDoc = m_ps.xmlDoc;

                                    // The database info starts with the project name and path. Its
                                    // settings and child lists are filled before it is added to
                                    // m_surveyDBs.
                                    surveyDb = new ProjectInfo.SurveyDatabase(ref xmlDoc, proj.Name, proj.Path);

                                    IAeccSurveyProjectSettings settings = proj.GetProjectSettings();
                                    surveyDb.ProjectGUID = proj.ProjectGUID;
                                    // Angle and distance units are stored as the integer values of
                                    // their COM enumerations, not as text.
                                    surveyDb.AngleUnit = (int)(settings.AngleUnit);
                                    surveyDb.DistUnit = (int)(settings.DistanceUnit);
                                    surveyDb.Zone = settings.Zone;

                                    if (m_dlgFS.Features.Contains(LocalizedStrings.SURVEY_DATABASES + "\\" + LocalizedStrings.POINTS))
                                    {
                                        List<ProjectInfo.SurveyPointInfo> surveyPointInfos = new List<ProjectInfo.SurveyPointInfo>();

                                        // The point numbers come back as an untyped array; each
                                        // number is then used to fetch its point.
                                        Array keys = (Array)proj.GetPointNumbers();

                                        // The sub bar range is the number of point numbers, and
                                        // one step is taken for each point read.
                                        setProgressSubTask(LocalizedStrings.SURVEY_POINTS, keys.Length);
                                        for (int i = 0; i < keys.Length; i++)
                                        {
                                            if (m_dlgProgress.IsCancelled)
                                            {
                                                break;
                                            }

                                            m_dlgProgress.incrementSub(1);

                                            // Each array element is unboxed to int, which requires
                                            // the stored values to be boxed Int32. Any other
                                            // element type throws, and the outer catch then ends
                                            // the whole run.
                                            AeccSurveyPoint point = proj.GetPointByNumber((int)keys.GetValue(i));

                                            // Each point is fetched again by its number. Its
                                            // number, description, name, id and network id go into
                                            // the info, and the number is cast to uint.
                                            ProjectInfo.SurveyPointInfo surveyPointInfo = new ProjectInfo.SurveyPointInfo(ref xmlDoc, (uint)point.Number, point.Description, point.Name, point.ID, point.NetworkId);
                                            surveyPointInfo.Project = proj.Name;
                                            surveyPointInfos.Add(surveyPointInfo);
                                        }

                                        // Assigned even after a cancel, so a cancelled pass keeps
                                        // the points read so far.
                                        surveyDb.Points = surveyPointInfos;
                                        setProgressSubTask();
                                    }

                                    if (m_dlgFS.Features.Contains(LocalizedStrings.SURVEY_DATABASES + "\\" + LocalizedStrings.FIGURES))
                                    {
                                        List<ProjectInfo.SurveyFigureInfo> surveyFigureInfos = new List<ProjectInfo.SurveyFigureInfo>();

                                        // The figure count is read once for the bar range, and
                                        // then the same collection is iterated.
                                        setProgressSubTask(LocalizedStrings.SURVEY_FIGURES, proj.Figures.Count);

                                        IAeccSurveyFigureCollection figureCol = proj.Figures;
                                        foreach (AeccSurveyFigure figure in figureCol)
                                        {
                                            if (m_dlgProgress.IsCancelled)
                                            {
                                                break;
                                            }

                                            m_dlgProgress.incrementSub(1);

                                            // Figures carry more fields than points or networks:
                                            // the breakline, closed and lot line flags, the layer,
                                            // the site and the point count.
                                            ProjectInfo.SurveyFigureInfo surveyFigureInfo = new ProjectInfo.SurveyFigureInfo(ref xmlDoc, figure.ID, figure.Name, figure.Style, "", figure.NetworkId, figure.IsBreakline, figure.IsClosed, figure.IsLotLine, figure.Layer, figure.Site, figure.PointCount);
                                            surveyFigureInfo.Project = proj.Name;
                                            surveyFigureInfos.Add(surveyFigureInfo);
                                        }

                                        surveyDb.Figures = surveyFigureInfos;
                                        setProgressSubTask();
                                    }

                                    if (m_dlgFS.Features.Contains(LocalizedStrings.SURVEY_DATABASES + "\\" + LocalizedStrings.NETWORKS))
                                    {
                                        List<ProjectInfo.SurveyNetworkInfo> surveyNetworkInfos = new List<ProjectInfo.SurveyNetworkInfo>();

                                        setProgressSubTask(LocalizedStrings.SURVEY_NETWORKS, proj.Networks.Count);

                                        IAeccSurveyNetworkCollection networkCol = proj.Networks;
                                        foreach (AeccSurveyNetwork network in networkCol)
                                        {
                                            if (m_dlgProgress.IsCancelled)
                                            {
                                                break;
                                            }

                                            m_dlgProgress.incrementSub(1);

                                            // Besides the project name, networks keep only their
                                            // id, name and description.
                                            ProjectInfo.SurveyNetworkInfo surveyNetworkInfo = new ProjectInfo.SurveyNetworkInfo(ref xmlDoc, network.ID, network.Name, network.Description);
                                            surveyNetworkInfo.Project = proj.Name;
                                            surveyNetworkInfos.Add(surveyNetworkInfo);
                                        }

                                        surveyDb.Networks = surveyNetworkInfos;
                                        setProgressSubTask();
                                    }

                                    // Empty child nodes are dropped before the database is added,
                                    // so unselected point, figure and network sections leave no
                                    // empty elements.
                                    surveyDb.removeEmptyXmlNodes();

                                    // Only databases built in this pass reach the list. A project
                                    // already seen is skipped whole, children included, so the
                                    // progress text above is all it gets.
                                    m_surveyDBs.Add(surveyDb);
                                }
                            }
                        }

                        // Assigned once, after every selected database has been visited or the
                        // loop has been cancelled.
                        m_ps.SurveyDatabases = m_surveyDBs;
                        setProgressMainTask();
                    }
                }
            }
            catch (Exception ex)
            {
                // An error in any database ends the survey stage. Stopping progress and setting
                // IsCancelled makes the check below close the working drawing, show the folder
                // dialog and return, so no report is written.
                m_dlgProgress.stop();
                m_dlgProgress.IsCancelled = true;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            // Checked between stages so a cancel during the survey stage skips drawings and
            // shortcuts.
            if (isCancelled()) { return; }

            /***** DRAWINGS *****/
            try
            {
                // The sub bar stays hidden for the drawing stage, which uses only the main bar.
                m_dlgProgress.hideSubTask();
                if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS))
                {
                    if (m_dlgFS.Drawings.Count > 0)
                    {
                        // A fresh list for every run in which drawings are collected, so drawings
                        // from an earlier run are not mixed in.
                        m_drawings = new List<ProjectInfo.Drawing>();

                        setProgressMainTask(LocalizedStrings.DRAWINGS, m_dlgFS.Drawings.Count);

                        foreach (string dwg in m_dlgFS.Drawings)
                        {
                            if (m_dlgProgress.IsCancelled)
                            {
                                break;
                            }

                            // One main step per selected drawing, taken before the drawing is
                            // opened, so a drawing that fails to open still moves the bar.
                            m_dlgProgress.incrementMain(1);

                            XmlDocument xmlDoc = m_ps.xmlDoc;
                            // Each drawing gets its own info node in the shared XmlDocument. It
                            // joins m_drawings only after all its features are read and its empty
                            // nodes are removed.
                            ProjectInfo.Drawing drawing = new ProjectInfo.Drawing(ref xmlDoc);

                            // The per-drawing lists are replaced for every drawing because each
                            // Drawing object keeps the list instances assigned to it at the end of
                            // the loop.
                            m_pointsDwg                  = new List<ProjectInfo.PointInfo>();
                            m_pointgroupsDwg             = new List<ProjectInfo.PointGroupInfo>();
                            m_pointCloudsDwg             = new List<ProjectInfo.PointCloudInfo>();
                            m_surfacesDwg                = new List<ProjectInfo.SurfaceInfo>();
                            m_clAlignmentsDwg            = new List<ProjectInfo.CenterlineAlignmentInfo>();
                            m_offsetAlignmentsDwg        = new List<ProjectInfo.OffsetAlignmentInfo>();
                            m_curbReturnAlignmentsDwg    = new List<ProjectInfo.CurbReturnAlignmentInfo>();
                            m_miscAlignmentsDwg          = new List<ProjectInfo.MiscellaneousAlignmentInfo>();
                            m_sitesDwg                   = new List<ProjectInfo.SiteInfo>();
                            m_catchmentsDwg              = new List<ProjectInfo.CatchmentInfo>();
                            m_pipenetworksDwg            = new List<ProjectInfo.PipeNetworkInfo>();
                            m_corridorsDwg               = new List<ProjectInfo.CorridorInfo>();
                            m_assembliesDwg              = new List<ProjectInfo.AssemblyInfo>();
                            m_subassembliesDwg           = new List<ProjectInfo.SubassemblyInfo>();
                            m_intersectionsDwg           = new List<ProjectInfo.IntersectionInfo>();
                            m_surveyfiguresDwg           = new List<ProjectInfo.SurveyFigureInfo>();
                            m_surveyNetworksDwg          = new List<ProjectInfo.SurveyNetworkInfo>();
                            m_viewFrameGroupsDwg         = new List<ProjectInfo.ViewFrameGroupInfo>();
                            m_xrefs                      = new List<ProjectInfo.ExternalReferenceInfo>();
                            m_dwgCustProps               = new List<ProjectInfo.DrawingCustomPropertyInfo>();

                            // Name is the full path as it was selected. The same string is stored
                            // as Drawing on the infos below, and the shortcut stage looks for
                            // project names inside it.
                            drawing.Name = dwg;

                            // Keeps only the file name for the progress text. Example:
                            // "C:\Proj\Site.dwg" gives "Site.dwg".
                            int nLastBack = dwg.LastIndexOf("\\", StringComparison.Ordinal);
                            // If the path has no backslash, LastIndexOf returns -1 and
                            // Substring(0) keeps the whole string.
                            string sDwgName = dwg.Substring(nLastBack + 1);

                            m_dlgProgress.setMainTaskText(LocalizedStrings.DRAWINGS + ":  " + sDwgName);

                            // Paths are compared upper-cased, so a different case still counts as
                            // the drawing already open; that drawing is used in place and not
                            // reopened.
                            if (m_docOrig.Database.Filename.ToUpper() == dwg.ToUpper()) //drawing is current
                            {
                                m_docCurrent = m_docOrig;
                                m_dlgProgress.Focus();
                                // Stored in m_dl so the using block below releases it when this
                                // drawing is done.
                                m_dl = m_docCurrent.LockDocument();
                            }
                            else
                            {
                                try
                                {
                                    // Runs for the first non-original drawing of the object's
                                    // lifetime, not of each run, since nothing sets m_bFirstTime
                                    // back to true.
                                    if (m_bFirstTime == true)
                                    {
                                        m_bFirstTime = false;
                                        // If the original drawing is untitled, a template drawing
                                        // is added first. m_docOrig is then taken from the active
                                        // document, which may be the drawing just added.
                                        createNewDwg();
                                        m_docOrig = m_dm.MdiActiveDocument;
                                    }

                                    // Opened read-only; a drawing that cannot be opened is
                                    // reported and skipped, and the rest of the list carries on.
                                    m_docCurrent = m_dm.Open(dwg, true);
                                    m_dlgProgress.Focus();
                                    m_dl = m_docCurrent.LockDocument();
                                }
                                catch (Exception e)
                                {
                                    System.Windows.Forms.MessageBox.Show(e.Message);
                                    // continue skips the rest of the loop body, so this path gets
                                    // no entry in m_drawings. The per-drawing lists were already
                                    // reset, and the next drawing resets them again.
                                    continue;
                                }
                            }

                            // The Civil document is taken from the active document, which is the
                            // drawing just opened or the original one, so it matches m_docCurrent.
                            m_cvDoc = CivilApplication.ActiveDocument;

                            // Coordinate zone and drawing units come from the Civil drawing
                            // settings and are read before the transaction starts.
                            drawing.CoordinateZone = m_cvDoc.Settings.DrawingSettings.UnitZoneSettings.CoordinateSystemCode;
                            // Units other than meters and feet leave DrawingUnit unset.
                            switch (m_cvDoc.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits)
                            {
                                case Autodesk.Civil.DrawingUnitType.Meters:
                                    drawing.DrawingUnit = LocalizedStrings.METERS;
                                    break;
                                case Autodesk.Civil.DrawingUnitType.Feet:
                                    drawing.DrawingUnit = LocalizedStrings.FEET;
                                    break;
                            }

                            // Disposing m_dl at the end of this block unlocks the drawing before
                            // closeWorkingDwg runs.
                            using (m_dl)
                            {
                                // One transaction covers every object read from this drawing.
                                using (m_tr = m_docCurrent.Database.TransactionManager.StartTransaction())
                                {
                                    /***** SURVEY *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SURVEY + "\\" + LocalizedStrings.NETWORKS))
                                    {
                                        try
                                        {
                                            // Opens the block table and model space record through
                                            // m_tr. The networks, figures, catchments and point
                                            // clouds sections each repeat this full scan of model
                                            // space.
                                            BlockTable blkTable = (BlockTable)m_tr.GetObject(m_docCurrent.Database.BlockTableId, OpenMode.ForRead);
                                            BlockTableRecord modelSpaceRec = (BlockTableRecord)m_tr.GetObject(blkTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);

                                            DBObjectCollection dbObjectCol = new DBObjectCollection();
                                            // Model space is scanned by DXF class name, and the
                                            // matches are collected first and processed in a
                                            // second pass where the cancel check applies.
                                            foreach (ObjectId id in modelSpaceRec)
                                            {
                                                // id.GetObject opens through the database's top
                                                // transaction, which is m_tr here. Every model space
                                                // item is cast to Entity before its class is
                                                // checked.
                                                Entity ent = (Entity)id.GetObject(OpenMode.ForRead);
                                                ObjectId objId = ent.ObjectId;
                                                // string.Equals compares the DXF class name
                                                // ordinally and with case, so only an exact name
                                                // matches.
                                                if (objId.ObjectClass.DxfName.Equals("AECC_SVNETWORK"))
                                                {
                                                    dbObjectCol.Add(ent);
                                                }
                                            }

                                            foreach (DBObject obj in dbObjectCol)
                                            {
                                                if (m_dlgProgress.IsCancelled)
                                                {
                                                    break;
                                                }

                                                ObjectId objId = obj.ObjectId;

                                                // The cast relies on the DXF name check above, which
                                                // let only survey network entities through.
                                                SurveyNetworkEntity network = (SurveyNetworkEntity)((Entity)objId.GetObject(OpenMode.ForRead));

                                                // The network info is filled from name, style and
                                                // layer only; no drawing path is stored on it.
                                                ProjectInfo.SurveyNetworkInfo surveyNetworkInfo = new ProjectInfo.SurveyNetworkInfo(ref xmlDoc);
                                                surveyNetworkInfo.Name = network.Name;
                                                surveyNetworkInfo.Style = network.StyleName;
                                                surveyNetworkInfo.Layer = network.Layer;
                                                m_surveyNetworksDwg.Add(surveyNetworkInfo);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // The error is shown, and the remaining features of
                                            // this drawing are still read, since this catch covers
                                            // only the network scan.
                                            System.Windows.Forms.MessageBox.Show(e.ToString());
                                        }
                                    }

                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SURVEY + "\\" + LocalizedStrings.FIGURES))
                                    {
                                        try
                                        {
                                            BlockTable blkTable = (BlockTable)m_tr.GetObject(m_docCurrent.Database.BlockTableId, OpenMode.ForRead);
                                            BlockTableRecord modelSpaceRec = (BlockTableRecord)m_tr.GetObject(blkTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);

                                            DBObjectCollection dbObjectCol = new DBObjectCollection();
                                            foreach (ObjectId id in modelSpaceRec)
                                            {
                                                Entity ent = (Entity)id.GetObject(OpenMode.ForRead);
                                                ObjectId objId = ent.ObjectId;
                                                if (objId.ObjectClass.DxfName.Equals("AECC_SVFIGURE"))
                                                {
                                                    dbObjectCol.Add(ent);
                                                }
                                            }

                                            foreach (DBObject obj in dbObjectCol)
                                            {
                                                if (m_dlgProgress.IsCancelled)
                                                {
                                                    break;
                                                }

                                                ObjectId objId = obj.ObjectId;

                                                SurveyFigure figure = (SurveyFigure)((Entity)objId.GetObject(OpenMode.ForRead));

                                                ProjectInfo.SurveyFigureInfo surveyFigureInfo = new ProjectInfo.SurveyFigureInfo(ref xmlDoc);
                                                surveyFigureInfo.Name = figure.Name;
                                                surveyFigureInfo.Style = figure.StyleName;
                                                surveyFigureInfo.Layer = figure.Layer;
                                                // Figures record the drawing path, unlike the
                                                // network infos above.
                                                surveyFigureInfo.Drawing = dwg;
                                                m_surveyfiguresDwg.Add(surveyFigureInfo);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            System.Windows.Forms.MessageBox.Show(e.ToString());
                                        }
                                    }

                                    /***** DRAWING CUSTOM PROPERTIES *****/
                                    ProjectInfo.DrawingCustomPropertyInfo dwgCustPropInfo = null;
                                    DatabaseSummaryInfo dbSummaryInfo = m_docCurrent.Database.SummaryInfo;
                                    // Custom properties are always collected, whether or not any
                                    // feature is selected.
                                    IDictionaryEnumerator enDwgCustProps = dbSummaryInfo.CustomProperties;
                                    while (enDwgCustProps.MoveNext())
                                    {
                                        // Each custom property's key and value are stored as their
                                        // ToString text, in the order the enumerator returns them.
                                        dwgCustPropInfo = new ProjectInfo.DrawingCustomPropertyInfo(ref xmlDoc);
                                        dwgCustPropInfo.Name = enDwgCustProps.Key.ToString();
                                        dwgCustPropInfo.Value = enDwgCustProps.Value.ToString();

                                        m_dwgCustProps.Add(dwgCustPropInfo);
                                    }

                                    /***** XREFS *****/
                                    try
                                    {
                                        if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.EXTERNAL_REFERENCES))
                                        {
                                            Database db = m_docCurrent.Database;

                                            Transaction tr = m_tr;

                                            // Xrefs are resolved before the graph is read so each
                                            // node's status is current.
                                            db.ResolveXrefs(true, false);

                                            XrefGraph xg = db.GetHostDwgXrefGraph(true);
                                            
                                            XrefGraphNode xNode = null;

                                            // NumNodes includes the host node, so a drawing with
                                            // two attached xrefs gives 3, and the loop reads nodes
                                            // 1 and 2.
                                            int numNodes = xg.NumNodes;
                                            // Starts at 1 because node 0 of the host graph is the
                                            // host drawing itself; nested xrefs are left out and
                                            // only directly attached ones are listed.
                                            for (int i = 1; i < numNodes; i++)
                                            {
                                                // The info is created for every node, but only
                                                // non-nested nodes are filled and added to m_xrefs.
                                                ProjectInfo.ExternalReferenceInfo incDwg = new ProjectInfo.ExternalReferenceInfo(ref xmlDoc);

                                                xNode = xg.GetXrefNode(i);
                                                if (!xNode.IsNested)
                                                {
                                                    incDwg.Name = xNode.Name;

                                                    // Statuses without a case here leave Status unset.
                                                    switch (xNode.XrefStatus)
                                                    {
                                                        case XrefStatus.FileNotFound:
                                                            incDwg.Status = LocalizedStrings.FILE_NOT_FOUND;
                                                            break;
                                                        case XrefStatus.NotAnXref:
                                                            incDwg.Status = LocalizedStrings.NOT_AN_EXTERNAL_REFERENCE;
                                                            break;
                                                        case XrefStatus.Resolved:
                                                            incDwg.Status = LocalizedStrings.RESOLVED;
                                                            break;
                                                        case XrefStatus.Unloaded:
                                                            incDwg.Status = LocalizedStrings.UNLOADED;
                                                            break;
                                                        case XrefStatus.Unreferenced:
                                                            incDwg.Status = LocalizedStrings.UNREFERENCED;
                                                            break;
                                                        case XrefStatus.Unresolved:
                                                            incDwg.Status = LocalizedStrings.UNRESOLVED;
                                                            break;
                                                    }

                                                    // A file name is read only for resolved xrefs, since
                                                    // only those have a loaded xref database.
                                                    if (xNode.XrefStatus == XrefStatus.Resolved)
                                                    {
                                                        BlockTableRecord xrefBlock = (BlockTableRecord)tr.GetObject(xNode.BlockTableRecordId, OpenMode.ForRead);
                                                        // GetXrefDatabase(false) returns the loaded xref
                                                        // database without including unresolved ones, and
                                                        // its file name becomes the File field.
                                                        incDwg.File = xrefBlock.GetXrefDatabase(false).Filename;
                                                    }

                                                    m_xrefs.Add(incDwg);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        System.Windows.Forms.MessageBox.Show(e.ToString());
                                    }

                                    /***** POINTS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.POINTS))
                                    {
                                        // Points and point groups are read through the COM
                                        // document of the active drawing, not through m_tr, so
                                        // they come from whichever drawing is active at this
                                        // moment.
                                        IAeccPoints points = C3DCOM.AeccDoc.Points;
                                        // Each point property is read in its own try block so one
                                        // failing property does not drop the point; the two style
                                        // fields fall back to the none value.
                                        for (int i = 0; i < points.Count; i++)
                                        {
                                            if (m_dlgProgress.IsCancelled)
                                            {
                                                break;
                                            }

                                            // COM items are taken by zero-based index, from 0 up
                                            // to Count minus one.
                                            IAeccPoint point = points.Item(i);

                                            ProjectInfo.PointInfo pointInfo = new ProjectInfo.PointInfo(ref xmlDoc);

                                            try
                                            {
                                                pointInfo.Description = point.FullDescription;
                                            }
                                            catch { }

                                            try
                                            {
                                                pointInfo.Drawing = dwg;
                                            }
                                            catch { }

                                            try
                                            {
                                                pointInfo.LabelStyle = point.get_LabelStyle().Name;
                                            }
                                            catch
                                            {
                                                pointInfo.LabelStyle = LocalizedStrings.NONE_VALUE;
                                            }

                                            try
                                            {
                                                pointInfo.Layer = point.Layer;
                                            }
                                            catch { }

                                            try
                                            {
                                                pointInfo.Name = point.Name;
                                            }
                                            catch { }

                                            try
                                            {
                                                pointInfo.Number = (uint)point.Number;
                                            }
                                            catch { }

                                            try
                                            {
                                                pointInfo.RawDescription = point.RawDescription;
                                            }
                                            catch { }
                                            
                                            try
                                            {
                                                pointInfo.Style = point.StyleName;
                                            }
                                            catch 
                                            {
                                                pointInfo.Style = LocalizedStrings.NONE_VALUE;
                                            }

                                            try
                                            {
                                                pointInfo.IsSurveyPoint = point.SurveyPoint;
                                            }
                                            catch { }

                                            // A point is added even when every guarded read
                                            // failed; its fields then keep their defaults apart
                                            // from the two style fallbacks.
                                            m_pointsDwg.Add(pointInfo);
                                        }
                                    }

                                    /***** POINT GROUPS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.POINT_GROUPS))
                                    {
                                        IAeccPointGroups pointGrps = C3DCOM.AeccDoc.PointGroups;

                                        if (pointGrps.Count > 0)
                                        {
                                            for (int i = 0; i < pointGrps.Count; i++)
                                            {
                                                IAeccPointGroup pointGrp = pointGrps.Item(i);
                                                // Point groups with no points are left out of the
                                                // report.
                                                if (pointGrp.PointCount > 0)
                                                {
                                                    // The cancel check sits inside the non-empty test,
                                                    // so empty groups are passed over without reaching
                                                    // it.
                                                    if (m_dlgProgress.IsCancelled)
                                                    {
                                                        break;
                                                    }

                                                    ProjectInfo.PointGroupInfo pointGrpInfo = new ProjectInfo.PointGroupInfo(ref xmlDoc);

                                                    try
                                                    {
                                                        pointGrpInfo.Name = pointGrp.Name;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.IsUpToDate = pointGrp.IsUpToDate;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.Count = pointGrp.PointCount;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.Description = pointGrp.Description;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // On error, point group style names fall back to an
                                                        // empty string, where points fall back to the none
                                                        // value.
                                                        pointGrpInfo.Style = pointGrp.get_PointStyle().Name;
                                                    }
                                                    catch
                                                    {
                                                        pointGrpInfo.Style = "";
                                                    }

                                                    try
                                                    {
                                                        pointGrpInfo.LabelStyle = pointGrp.get_PointLabelStyle().Name;
                                                    }
                                                    catch
                                                    {
                                                        pointGrpInfo.LabelStyle = "";
                                                    }
                                                    
                                                    try
                                                    {
                                                        pointGrpInfo.RawDescription = pointGrp.RawDescription;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.Drawing = dwg;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.Elevation = pointGrp.Elevation;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.OverrideElevation = pointGrp.OverrideElevation;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.OverridePointLabelStyle = pointGrp.OverridePointLabelStyle;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.OverridePointStyle = pointGrp.OverridePointStyle;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        pointGrpInfo.OverrideRawDescription = pointGrp.OverrideRawDescription;
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // The query text comes from the group's query
                                                        // builder. A group without one leaves QueryText
                                                        // unset through the silent catch.
                                                        pointGrpInfo.QueryText = pointGrp.QueryBuilder.QueryStatement.QueryText;
                                                    }
                                                    catch { }

                                                    m_pointgroupsDwg.Add(pointGrpInfo);
                                                }
                                            }
                                        }
                                    }

                                    /***** SITES *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SITES))
                                    {
                                        // Site ids come from the Civil document of this drawing,
                                        // and each site is opened through m_tr.
                                        foreach (ObjectId siteId in m_cvDoc.GetSiteIds())
                                        {
                                            // Fresh child lists for each site, so one site's
                                            // parcels, alignments and feature lines are never
                                            // shared with another site.
                                            List<ProjectInfo.ParcelInfo> parcelInfos = new List<ProjectInfo.ParcelInfo>();
                                            List<ProjectInfo.CenterlineAlignmentInfo> clAlignmentInfos = new List<ProjectInfo.CenterlineAlignmentInfo>();
                                            List<ProjectInfo.OffsetAlignmentInfo> offsetAlignmentInfos = new List<ProjectInfo.OffsetAlignmentInfo>();
                                            List<ProjectInfo.CurbReturnAlignmentInfo> curbRetAlignmentInfos = new List<ProjectInfo.CurbReturnAlignmentInfo>();
                                            List<ProjectInfo.MiscellaneousAlignmentInfo> miscAlignmentInfos = new List<ProjectInfo.MiscellaneousAlignmentInfo>();
                                            List<ProjectInfo.FeatureLineInfo> featureLineInfos = new List<ProjectInfo.FeatureLineInfo>();
                
                                            // Each site is opened before the name test, including
                                            // the ones skipped below.
                                            Autodesk.Civil.DatabaseServices.Site site = (Autodesk.Civil.DatabaseServices.Site)m_tr.GetObject(siteId, OpenMode.ForRead);
                
                                            // Sites whose names look like a braced GUID (starting
                                            // "{", ending "}", containing "-") are left out.
                                            if (site.Name.StartsWith("{", StringComparison.Ordinal) && site.Name.EndsWith("}", StringComparison.Ordinal) && site.Name.Contains("-"))
                                            {
                                                continue;
                                            }

                                            // Parcels are read only when Parcels under Sites is
                                            // selected; otherwise the site is built with an empty
                                            // parcel list.
                                            if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SITES + "\\" + LocalizedStrings.PARCELS))
                                            {
                                                foreach (ObjectId parcelId in site.GetParcelIds())
                                                {
                                                    // A cancel stops only the parcel loop. The site is
                                                    // still built and added with the parcels read so
                                                    // far.
                                                    if (m_dlgProgress.IsCancelled)
                                                    {
                                                        break;
                                                    }

                                                    Autodesk.Civil.DatabaseServices.Parcel parcel = (Autodesk.Civil.DatabaseServices.Parcel)m_tr.GetObject(parcelId, OpenMode.ForRead);
                                                    // Parcels store the drawing path, their layer, and
                                                    // their number cast to uint.
                                                    ProjectInfo.ParcelInfo parcelInfo = new ProjectInfo.ParcelInfo(ref xmlDoc, parcel.Name, parcel.Description, parcel.StyleName, dwg);
                                                    parcelInfo.Number = (uint)parcel.Number;
                                                    parcelInfo.Layer = parcel.Layer;
                                                    parcelInfos.Add(parcelInfo);
                                                }
                                            }

                                            if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SITES + "\\" + LocalizedStrings.ALIGNMENTS))
                                            {
                                                // Profiles, profile views and sample line groups are
                                                // collected only when their own sub-feature under
                                                // site alignments is selected as well.
                                                bool bProfiles = false;
                                                bool bProfileViews = false;
                                                bool bSampleLineGroups = false;

                                                if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SITES + "\\" + LocalizedStrings.ALIGNMENTS + "\\" + LocalizedStrings.PROFILES))
                                                {
                                                    bProfiles = true;
                                                }

                                                if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SITES + "\\" + LocalizedStrings.ALIGNMENTS + "\\" + LocalizedStrings.PROFILE_VIEWS))
                                                {
                                                    bProfileViews = true;
                                                }

                                                if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SITES + "\\" + LocalizedStrings.ALIGNMENTS + "\\" + LocalizedStrings.SAMPLE_LINE_GROUPS))
                                                {
                                                    bSampleLineGroups = true;
                                                }

                                                // Site alignments go into the site's own lists,
                                                // separate from the drawing-level alignment lists.
                                                ExtractAlignmentData(site.GetAlignmentIds(), m_tr, dwg, bProfiles, bProfileViews, bSampleLineGroups, ref clAlignmentInfos, ref curbRetAlignmentInfos, ref offsetAlignmentInfos, ref miscAlignmentInfos);
                                            }

                                            // Feature lines are read only when their own path
                                            // under Sites is selected, and this loop has no cancel
                                            // check, so all of a site's feature lines are read.
                                            if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SITES + "\\" + LocalizedStrings.FEATURE_LINES))
                                            {
                                                foreach (ObjectId fId in site.GetFeatureLineIds())
                                                {
                                                    Autodesk.Civil.DatabaseServices.FeatureLine fl = (Autodesk.Civil.DatabaseServices.FeatureLine)m_tr.GetObject(fId, OpenMode.ForRead);
                                                    ProjectInfo.FeatureLineInfo featureLineInfo = new ProjectInfo.FeatureLineInfo(ref xmlDoc, fl.Name, fl.Description, fl.StyleName, dwg);
                                                    // A feature line with an empty name is shown with
                                                    // the none value.
                                                    if (featureLineInfo.Name == "")
                                                    {
                                                        featureLineInfo.Name = LocalizedStrings.NONE_VALUE;
                                                    }
                                                    featureLineInfo.Layer = fl.Layer;
                                                    featureLineInfos.Add(featureLineInfo);
                                                }
                                            }

                                            // Parcels and feature lines go in through the
                                            // constructor and the four alignment lists through
                                            // properties afterwards; only then are empty nodes
                                            // removed, so unfilled sections drop out.
                                            ProjectInfo.SiteInfo siteInfo = new ProjectInfo.SiteInfo(ref xmlDoc, site.Name, site.Description, site.StyleName, parcelInfos, featureLineInfos, dwg);
                                            siteInfo.CenterlineAlignments = clAlignmentInfos;
                                            siteInfo.CurbReturnAlignments = curbRetAlignmentInfos;
                                            siteInfo.OffsetAlignments = offsetAlignmentInfos;
                                            siteInfo.MiscellaneousAlignments = miscAlignmentInfos;
                                            siteInfo.removeEmptyXmlNodes();

                                            m_sitesDwg.Add(siteInfo);
                                        }
                                    }
                
                                    /***** SURFACES *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.SURFACES))
                                    {
                                        foreach (ObjectId surfid in m_cvDoc.GetSurfaceIds())
                                        {
                                            // A cancel stops at the next surface; the surfaces
                                            // already read stay in the list.
                                            if (m_dlgProgress.IsCancelled)
                                            {
                                                break;
                                            }

                                            Autodesk.Civil.DatabaseServices.Surface surface = (Autodesk.Civil.DatabaseServices.Surface)m_tr.GetObject(surfid, OpenMode.ForRead);
                                            // Referenced surfaces keep IsReferenceObject, which
                                            // the shortcut stage uses to list consumer drawings.
                                            ProjectInfo.SurfaceInfo surfaceInfo = new ProjectInfo.SurfaceInfo(ref xmlDoc, surface.Name, surface.Description, surface.StyleName, surface.IsReferenceObject, dwg);
                                            surfaceInfo.Layer = surface.Layer;

                                            // Exact type comparison: a surface whose runtime type
                                            // is none of these four keeps no Type.
                                            if (typeof(Autodesk.Civil.DatabaseServices.GridSurface) == surface.GetType())
                                            {
                                                // The four checks are not chained, but at most one
                                                // can match, since each compares the exact runtime
                                                // type.
                                                surfaceInfo.Type = LocalizedStrings.GRID_SURFACE;
                                            }

                                            if (typeof(Autodesk.Civil.DatabaseServices.GridVolumeSurface) == surface.GetType())
                                            {
                                                surfaceInfo.Type = LocalizedStrings.GRID_VOLUME_SURFACE;
                                            }

                                            if (typeof(Autodesk.Civil.DatabaseServices.TinSurface) == surface.GetType())
                                            {
                                                surfaceInfo.Type = LocalizedStrings.TIN_SURFACE;
                                            }

                                            if (typeof(Autodesk.Civil.DatabaseServices.TinVolumeSurface) == surface.GetType())
                                            {
                                                surfaceInfo.Type = LocalizedStrings.TIN_VOLUME_SURFACE;
                                            }

                                            m_surfacesDwg.Add(surfaceInfo);
                                        }
                                    }

                                    /***** CATCHMENTS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.CATCHMENTS))
                                    {
                                        try
                                        {
                                            BlockTable blkTable = (BlockTable)m_tr.GetObject(m_docCurrent.Database.BlockTableId, OpenMode.ForRead);
                                            BlockTableRecord modelSpaceRec = (BlockTableRecord)m_tr.GetObject(blkTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);

                                            DBObjectCollection dbObjectCol = new DBObjectCollection();
                                            foreach (ObjectId id in modelSpaceRec)
                                            {
                                                Entity ent = (Entity)id.GetObject(OpenMode.ForRead);
                                                ObjectId objId = ent.ObjectId;
                                                if (objId.ObjectClass.DxfName.Equals("AECC_CATCHMENT"))
                                                {
                                                    dbObjectCol.Add(ent);
                                                }
                                            }

                                            foreach (DBObject obj in dbObjectCol)
                                            {
                                                if (m_dlgProgress.IsCancelled)
                                                {
                                                    break;
                                                }

                                                ObjectId objId = obj.ObjectId;

                                                Autodesk.Civil.DatabaseServices.Catchment catchment = (Autodesk.Civil.DatabaseServices.Catchment)((Entity)objId.GetObject(OpenMode.ForRead));

                                                // Catchments receive name, description, style, layer
                                                // and drawing through the constructor and need
                                                // nothing more.
                                                ProjectInfo.CatchmentInfo catchmentInfo = new ProjectInfo.CatchmentInfo(ref xmlDoc, catchment.Name, catchment.Description, catchment.StyleName, catchment.Layer, dwg);
                                                m_catchmentsDwg.Add(catchmentInfo);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            System.Windows.Forms.MessageBox.Show(e.ToString());
                                        }
                                    }

                                    /***** ALIGNMENTS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.ALIGNMENTS))
                                    {
                                        // Drawing-level alignment flags come from paths under
                                        // Alignments itself, separate from the flags used for site
                                        // alignments.
                                        bool bProfiles = false;
                                        bool bProfileViews = false;
                                        bool bSampleLineGroups = false;

                                        if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.ALIGNMENTS + "\\" + LocalizedStrings.PROFILES))
                                        {
                                            bProfiles = true;
                                        }

                                        if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.ALIGNMENTS + "\\" + LocalizedStrings.PROFILE_VIEWS))
                                        {
                                            bProfileViews = true;
                                        }

                                        if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.ALIGNMENTS + "\\" + LocalizedStrings.SAMPLE_LINE_GROUPS))
                                        {
                                            bSampleLineGroups = true;
                                        }

                                        // The drawing-level list fields are filled in place here
                                        // and assigned to the drawing after the transaction ends.
                                        ExtractAlignmentData(m_cvDoc.GetAlignmentIds(), m_tr, dwg, bProfiles, bProfileViews, bSampleLineGroups, ref m_clAlignmentsDwg, ref m_curbReturnAlignmentsDwg, ref m_offsetAlignmentsDwg, ref m_miscAlignmentsDwg);
                                    }

                                    /***** CORRIDORS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.CORRIDORS))
                                    {
                                        // The outer catch is silent. Errors inside a single
                                        // corridor are shown by the inner catch.
                                        try
                                        {
                                            // Each corridor has its own try block, so one failing
                                            // corridor is reported and the loop goes on to the
                                            // next.
                                            foreach (ObjectId corridorid in m_cvDoc.CorridorCollection)
                                            {
                                                try
                                                {
                                                    // break inside the inner try still leaves the
                                                    // foreach, so a cancel ends the whole corridor loop.
                                                    if (m_dlgProgress.IsCancelled)
                                                    {
                                                        break;
                                                    }

                                                    Corridor corridor = (Corridor)m_tr.GetObject(corridorid, OpenMode.ForRead);

                                                    // A referenced corridor is skipped; the corridors
                                                    // after it are still listed.
                                                    if (corridor.IsReferenceObject)
                                                    {
                                                        // The message goes to the command line of the active
                                                        // document, once for each referenced corridor.
                                                        Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + LocalizedStrings.SKIP_REFERENCED_CORRIDORS + "\n");
                                                        continue;
                                                    }

                                                    ProjectInfo.CorridorInfo corridorInfo = new ProjectInfo.CorridorInfo(ref xmlDoc, corridor.Name, corridor.Description, corridor.StyleName, dwg);
                                                    corridorInfo.Layer = corridor.Layer;

                                                    BaselineCollection baselines = corridor.Baselines;

                                                    List<ProjectInfo.BaselineInfo> baselineInfos = new List<ProjectInfo.BaselineInfo>();

                                                    bool bSkippedFeatureLineBaseline = false;

                                                    foreach (Baseline baseline in baselines)
                                                    {
                                                        // Feature-line based baselines are left out, and the
                                                        // skip message is written once per corridor, not
                                                        // once per baseline.
                                                        if (baseline.IsFeatureLineBased())
                                                        {
                                                            bSkippedFeatureLineBaseline = true;
                                                            continue;
                                                        }

                                                        ProjectInfo.BaselineInfo baselineInfo = new ProjectInfo.BaselineInfo(ref xmlDoc);

                                                        List<ProjectInfo.BaselineRegionInfo> baseregionInfos = new List<ProjectInfo.BaselineRegionInfo>();

                                                        // The alignment and profile are opened for their
                                                        // names; the alignment also formats the region
                                                        // stations below.
                                                        Autodesk.Civil.DatabaseServices.Alignment alignment = (Autodesk.Civil.DatabaseServices.Alignment)m_tr.GetObject(baseline.AlignmentId, OpenMode.ForRead);
                                                        Autodesk.Civil.DatabaseServices.Profile profile = (Autodesk.Civil.DatabaseServices.Profile)m_tr.GetObject(baseline.ProfileId, OpenMode.ForRead);

                                                        foreach (BaselineRegion baseregion in baseline.BaselineRegions)
                                                        {
                                                            // Region stations are written as station strings
                                                            // with equations applied, using the baseline's
                                                            // alignment.
                                                            string sStartStation = alignment.GetStationStringWithEquations(baseregion.StartStation);
                                                            string sEndStation = alignment.GetStationStringWithEquations(baseregion.EndStation);
                                                            // Each region records the name of the assembly
                                                            // assigned to it along with its formatted start and
                                                            // end stations.
                                                            Autodesk.Civil.DatabaseServices.Assembly assembly = (Autodesk.Civil.DatabaseServices.Assembly)m_tr.GetObject(baseregion.AssemblyId, OpenMode.ForRead);

                                                            ProjectInfo.BaselineRegionInfo baselineregioninfo = new ProjectInfo.BaselineRegionInfo(ref xmlDoc, baseregion.Name, assembly.Name, sStartStation, sEndStation);

                                                            baseregionInfos.Add(baselineregioninfo);
                                                        }

                                                        baselineInfo.AlignmentName = alignment.Name;
                                                        baselineInfo.ProfileName = profile.Name;
                                                        baselineInfo.Regions = baseregionInfos;
                                                        baselineInfos.Add(baselineInfo);
                                                    }

                                                    if (bSkippedFeatureLineBaseline)
                                                    {
                                                        Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + LocalizedStrings.SKIP_FEATURELINE_BASED_BASELINES + "\n");
                                                    }

                                                    // A corridor whose baselines were all skipped is
                                                    // still added, with an empty baseline list.
                                                    corridorInfo.Baselines = baselineInfos;

                                                    m_corridorsDwg.Add(corridorInfo);
                                                }
                                                catch (Exception e)
                                                {
                                                    System.Windows.Forms.MessageBox.Show(e.ToString());
                                                }
                                            }
                                        }
                                        catch { }
                                    }

                                    /***** INTERSECTIONS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.INTERSECTIONS))
                                    {
                                        // Intersections keep only name, description, style and
                                        // drawing path.
                                        foreach (ObjectId intxnid in m_cvDoc.GetIntersectionIds())
                                        {
                                            if (m_dlgProgress.IsCancelled)
                                            {
                                                break;
                                            }

                                            Autodesk.Civil.DatabaseServices.Intersection intxn = (Autodesk.Civil.DatabaseServices.Intersection)m_tr.GetObject(intxnid, OpenMode.ForRead);
                                            ProjectInfo.IntersectionInfo intxnInfo = new ProjectInfo.IntersectionInfo(ref xmlDoc, intxn.Name, intxn.Description, intxn.StyleName, dwg);
                                            m_intersectionsDwg.Add(intxnInfo);
                                        }
                                    }

                                    /***** PIPE NETWORKS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.PIPE_NETWORKS))
                                    {
                                        foreach (ObjectId nwid in m_cvDoc.GetPipeNetworkIds())
                                        {
                                            if (m_dlgProgress.IsCancelled)
                                            {
                                                break;
                                            }

                                            // Pipes and structures are collected for each network
                                            // before the pipe end structures are resolved by id.
                                            List<ProjectInfo.PipeInfo> pipeInfos = new List<ProjectInfo.PipeInfo>();
                                            List<ProjectInfo.StructureInfo> structureInfos = new List<ProjectInfo.StructureInfo>();

                                            Autodesk.Civil.DatabaseServices.Network network = (Autodesk.Civil.DatabaseServices.Network)m_tr.GetObject(nwid, OpenMode.ForRead);

                                            // The network's optional properties are each guarded;
                                            // label styles fall back to the none value when null
                                            // or when reading them fails.
                                            ProjectInfo.PipeNetworkInfo pipeNwInfo = new ProjectInfo.PipeNetworkInfo(ref xmlDoc, network.Name, network.Description, network.ReferenceAlignmentName, network.ReferenceSurfaceName, network.IsReferenceObject, dwg);

                                            try
                                            {
                                                pipeNwInfo.PartsList = network.PartsListName;
                                            }
                                            catch { }
                                            
                                            try
                                            {
                                                pipeNwInfo.SectionLayer = network.PipeNetworkSectionLayerName;
                                            }
                                            catch { }

                                            try
                                            {
                                                // The plan label style falls back to the none value
                                                // only when the read fails. The profile and
                                                // structure label styles below also turn a null name
                                                // into the none value.
                                                pipeNwInfo.PipePlanLabelStyle = network.PipePlanLabelStyleName;
                                            }
                                            catch
                                            {
                                                pipeNwInfo.PipePlanLabelStyle = LocalizedStrings.NONE_VALUE;
                                            }

                                            try
                                            {
                                                pipeNwInfo.PipePlanLayer = network.PipePlanLayerName;
                                            }
                                            catch { }

                                            try
                                            {
                                                if (network.PipeProfileLabelStyleName != null)
                                                {
                                                    pipeNwInfo.PipeProfileLabelStyle = network.PipeProfileLabelStyleName;
                                                }
                                                else
                                                {
                                                    pipeNwInfo.PipeProfileLabelStyle = LocalizedStrings.NONE_VALUE;
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                pipeNwInfo.PipeProfileLayer = network.PipeProfileLayerName;
                                            }
                                            catch { }

                                            try
                                            {
                                                if (network.StructurePlanLabelStyleName != null)
                                                {
                                                    pipeNwInfo.StructurePlanLabelStyle = network.StructurePlanLabelStyleName;
                                                }
                                                else
                                                {
                                                    pipeNwInfo.StructurePlanLabelStyle = LocalizedStrings.NONE_VALUE;
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                pipeNwInfo.StructurePlanLayer = network.StructurePlanLayerName;
                                            }
                                            catch { }

                                            try
                                            {
                                                if (network.StructureProfileLabelStyleName != null)
                                                {
                                                    pipeNwInfo.StructureProfileLabelStyle = network.StructureProfileLabelStyleName;
                                                }
                                                else
                                                {
                                                    pipeNwInfo.StructureProfileLabelStyle = LocalizedStrings.NONE_VALUE;
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                pipeNwInfo.StructureProfileLayer = network.StructureProfileLayerName;
                                            }
                                            catch { }

                                            /* PIPES */
                                            foreach (ObjectId pipeId in network.GetPipeIds())
                                            {
                                                // The pipe loop has no cancel check; every pipe of
                                                // the network is read.
                                                Pipe pipe = (Pipe)m_tr.GetObject(pipeId, OpenMode.ForRead);

                                                // Reference alignment and surface names go straight
                                                // into the pipe info together with the drawing path.
                                                ProjectInfo.PipeInfo pipeInfo = new ProjectInfo.PipeInfo(ref xmlDoc, pipe.Name, pipe.Description, pipe.StyleName, pipe.RefAlignmentName, pipe.RefSurfaceName, dwg);
                                                pipeInfo.Layer = pipe.Layer;
                                                
                                                try
                                                {
                                                    pipeInfo.Network = pipe.NetworkName;
                                                }
                                                catch { }
                                                
                                                try
                                                {
                                                    // Start and end structure ids are kept as ObjectId
                                                    // text so they can be matched against structure ids
                                                    // below.
                                                    pipeInfo.StartStructureId = pipe.StartStructureId.ToString();
                                                }
                                                catch { }
                                                
                                                try
                                                {
                                                    pipeInfo.EndStructureId = pipe.EndStructureId.ToString();
                                                }
                                                catch { }

                                                try
                                                {
                                                    pipeInfo.RuleSet = pipe.RuleSetStyleName;
                                                }
                                                catch { }
                                                
                                                pipeInfos.Add(pipeInfo);
                                            }

                                            /* STRUCTURES */
                                            foreach (ObjectId structId in network.GetStructureIds())
                                            {
                                                Structure structure = (Structure)m_tr.GetObject(structId, OpenMode.ForRead);

                                                ProjectInfo.StructureInfo structInfo = new ProjectInfo.StructureInfo(ref xmlDoc, structure.Name, structure.Description, structure.StyleName, structure.RefAlignmentName, structure.RefSurfaceName, dwg);
                                                structInfo.Layer = structure.Layer;
                                                
                                                try
                                                {
                                                    structInfo.Network = structure.NetworkName;
                                                }
                                                catch { }

                                                try
                                                {
                                                    structInfo.RuleSet = structure.RuleSetStyleName;
                                                }
                                                catch { }

                                                try
                                                {
                                                    // The structure's own ObjectId as text, in the same
                                                    // ToString form as the pipe's start and end ids, so
                                                    // the string comparison below can match them.
                                                    structInfo.Id = structure.Id.ToString();
                                                }
                                                catch { }

                                                structureInfos.Add(structInfo);
                                            }

                                            pipeNwInfo.Pipes = pipeInfos;
                                            pipeNwInfo.Structures = structureInfos;

                                            // Resolves pipe end structure names by comparing id
                                            // strings; an end with no matching structure keeps no
                                            // name.
                                            foreach (ProjectInfo.PipeInfo pipeinfo in pipeNwInfo.Pipes)
                                            {
                                                // Each pipe is compared with every structure, so 20
                                                // pipes and 15 structures make 300 comparisons. Both
                                                // ends are tested in the same pass.
                                                foreach (ProjectInfo.StructureInfo structInfo in pipeNwInfo.Structures)
                                                {
                                                    // If a pipe's start id text equals the Id of
                                                    // structure S1 and its end id text equals that of
                                                    // S2, StartStructure becomes S1's name and
                                                    // EndStructure S2's.
                                                    if (structInfo.Id == pipeinfo.StartStructureId)
                                                    {
                                                        pipeinfo.StartStructure = structInfo.Name;
                                                    }

                                                    if (structInfo.Id == pipeinfo.EndStructureId)
                                                    {
                                                        pipeinfo.EndStructure = structInfo.Name;
                                                    }
                                                }
                                            }

                                            m_pipenetworksDwg.Add(pipeNwInfo);
                                        }
                                    }

                                    /***** ASSEMBLIES *****/
                                    try
                                    {
                                        if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.ASSEMBLIES))
                                        {
                                            // Errors while iterating assemblies are shown by the
                                            // inner catch; an error reading the collection count
                                            // is swallowed by this silent one.
                                            try
                                            {
                                                // The assembly list must be filled before
                                                // subassemblies are attached below, since they are
                                                // linked by assembly name.
                                                if (m_cvDoc.AssemblyCollection.Count > 0)
                                                {
                                                    try
                                                    {
                                                        foreach (ObjectId assemid in m_cvDoc.AssemblyCollection)
                                                        {
                                                            // Besides the common fields, assemblies store their
                                                            // code set style and display name.
                                                            Autodesk.Civil.DatabaseServices.Assembly assembly = (Autodesk.Civil.DatabaseServices.Assembly)m_tr.GetObject(assemid, OpenMode.ForRead);
                                                            ProjectInfo.AssemblyInfo assemblyInfo = new ProjectInfo.AssemblyInfo(ref xmlDoc, assembly.Name, assembly.Description, assembly.CodeSetStyleName, assembly.DisplayName, assembly.StyleName, dwg);
                                                            assemblyInfo.Layer = assembly.Layer;

                                                            m_assembliesDwg.Add(assemblyInfo);
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        System.Windows.Forms.MessageBox.Show(e.ToString());
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        System.Windows.Forms.MessageBox.Show(e.ToString());
                                    }

                                    // Subassemblies are read only when their own path under
                                    // assemblies is selected. They are attached to the assemblies
                                    // collected above, so with assemblies unselected, no assembly
                                    // receives them.
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.ASSEMBLIES + "\\" + LocalizedStrings.SUBASSEMBLIES))
                                    {
                                        try
                                        {
                                            if (m_cvDoc.SubassemblyCollection.Count > 0)
                                            {
                                                try
                                                {
                                                    foreach (ObjectId subassemblyid in m_cvDoc.SubassemblyCollection)
                                                    {
                                                        // Invalid ids in the collection are passed over
                                                        // without opening them.
                                                        if (subassemblyid.IsValid)
                                                        {
                                                            Autodesk.Civil.DatabaseServices.Subassembly subassembly = (Autodesk.Civil.DatabaseServices.Subassembly)m_tr.GetObject(subassemblyid, OpenMode.ForRead);
                                                            // The style name is read on its own with an empty
                                                            // fallback, so a failing style read does not stop
                                                            // the info from being built.
                                                            string sSubassemStyle = "";
                                                            try
                                                            {
                                                                sSubassemStyle = subassembly.StyleName;
                                                            }
                                                            catch { }
                                                            ProjectInfo.SubassemblyInfo subassemblyInfo = new ProjectInfo.SubassemblyInfo(ref xmlDoc, subassembly.Name, subassembly.Description, sSubassemStyle, dwg);
                                                            subassemblyInfo.Layer = subassembly.Layer;

                                                            // Subassemblies without a valid assembly id keep no
                                                            // assembly name and are attached to no assembly.
                                                            if (subassembly.AssemblyId.IsValid)
                                                            {
                                                                Autodesk.Civil.DatabaseServices.Assembly assembly = (Autodesk.Civil.DatabaseServices.Assembly)m_tr.GetObject(subassembly.AssemblyId, OpenMode.ForRead);
                                                                subassemblyInfo.Assembly = assembly.Name;
                                                            }

                                                            subassemblyInfo.CodeSetStyleName = subassembly.CodeSetStyleName;

                                                            List<string> subassemblyinfoPointlist = new List<string>();
                                                            List<string> subassemblyinfoLinklist = new List<string>();
                                                            List<string> subassemblyinfoShapelist = new List<string>();

                                                            // Points, links and shapes each become one
                                                            // comma-joined code string per element, so a
                                                            // subassembly with 4 points yields a point list of 4
                                                            // strings.
                                                            PointCollection points = subassembly.Points;
                                                            LinkCollection links = subassembly.Links;
                                                            ShapeCollection shapes = subassembly.Shapes;

                                                            foreach (Autodesk.Civil.DatabaseServices.Point point in points)
                                                            {
                                                                CodeCollection codes = point.Codes;
                                                                string sCodes = "";
                                                                // Codes are joined with commas. Example: codes
                                                                // "Crown" and "ETW" give "Crown,ETW"; no codes give
                                                                // "".
                                                                for (int i = 0; i < codes.Count; i++)
                                                                {
                                                                    if (i == 0)
                                                                    {
                                                                        sCodes = codes[i];
                                                                    }
                                                                    else
                                                                    {
                                                                        sCodes = sCodes + "," + codes[i];
                                                                    }
                                                                }
                                                                subassemblyinfoPointlist.Add(sCodes);
                                                            }

                                                            // Link codes are joined the same way as point codes.
                                                            foreach (Autodesk.Civil.DatabaseServices.Link link in links)
                                                            {
                                                                CodeCollection codes = link.Codes;
                                                                string sCodes = "";
                                                                for (int i = 0; i < codes.Count; i++)
                                                                {
                                                                    if (i == 0)
                                                                    {
                                                                        sCodes = codes[i];
                                                                    }
                                                                    else
                                                                    {
                                                                        sCodes = sCodes + "," + codes[i];
                                                                    }
                                                                }
                                                                subassemblyinfoLinklist.Add(sCodes);
                                                            }

                                                            foreach (Autodesk.Civil.DatabaseServices.Shape shape in shapes)
                                                            {
                                                                CodeCollection codes = shape.Codes;
                                                                string sCodes = "";
                                                                for (int i = 0; i < codes.Count; i++)
                                                                {
                                                                    if (i == 0)
                                                                    {
                                                                        sCodes = codes[i];
                                                                    }
                                                                    else
                                                                    {
                                                                        sCodes = sCodes + "," + codes[i];
                                                                    }
                                                                }
                                                                subassemblyinfoShapelist.Add(sCodes);
                                                            }

                                                            subassemblyInfo.Points = subassemblyinfoPointlist;
                                                            subassemblyInfo.Links = subassemblyinfoLinklist;
                                                            subassemblyInfo.Shapes = subassemblyinfoShapelist;

                                                            // Every valid subassembly is kept in the drawing's
                                                            // list, even one that ends up attached to no
                                                            // assembly.
                                                            m_subassembliesDwg.Add(subassemblyInfo);
                                                        }
                                                    }

                                                    // Subassemblies are attached to assemblies by name,
                                                    // so two assemblies with the same name both receive
                                                    // the same subassemblies.
                                                    foreach (ProjectInfo.AssemblyInfo assemblyInfo in m_assembliesDwg)
                                                    {
                                                        // A new list for each assembly; an assembly with no
                                                        // matching subassembly gets an empty list.
                                                        List<ProjectInfo.SubassemblyInfo> subassemblyInfos = new List<ProjectInfo.SubassemblyInfo>();
                                                        foreach (ProjectInfo.SubassemblyInfo subassemblyInfo in m_subassembliesDwg)
                                                        {
                                                            if (subassemblyInfo.Assembly == assemblyInfo.Name)
                                                            {
                                                                subassemblyInfos.Add(subassemblyInfo);
                                                            }
                                                        }
                                                        assemblyInfo.Subassemblies = subassemblyInfos;
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    System.Windows.Forms.MessageBox.Show(e.ToString());
                                                }
                                            }
                                        }
                                        catch { }
                                    }

                                    /***** VIEW FRAME GROUPS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.VIEW_FRAME_GROUPS))
                                    {
                                        try
                                        {
                                            // View frame groups come from the Civil document. Each
                                            // field is read in its own try, so a failing property
                                            // leaves only that field empty.
                                            foreach (ObjectId vfgid in m_cvDoc.GetViewFrameGroupIds())
                                            {
                                                if (m_dlgProgress.IsCancelled)
                                                {
                                                    break;
                                                }

                                                Autodesk.Civil.DatabaseServices.ViewFrameGroup viewframegroup = (Autodesk.Civil.DatabaseServices.ViewFrameGroup)m_tr.GetObject(vfgid, OpenMode.ForRead);

                                                ProjectInfo.ViewFrameGroupInfo vfgInfo = new ProjectInfo.ViewFrameGroupInfo(ref xmlDoc);
                                                try
                                                {
                                                    vfgInfo.Name = viewframegroup.Name;
                                                }
                                                catch { }
                                                try
                                                {
                                                    vfgInfo.Description = viewframegroup.Description;
                                                }
                                                catch { }
                                                try
                                                {
                                                    vfgInfo.Style = viewframegroup.StyleName;
                                                }
                                                catch { }
                                                try
                                                {
                                                    // The reference flag lets the shortcut stage find
                                                    // drawings that consume a view frame group.
                                                    vfgInfo.IsReference = viewframegroup.IsReferenceObject;
                                                }
                                                catch { }
                                                try
                                                {
                                                    vfgInfo.Layer = viewframegroup.Layer;
                                                }
                                                catch { }
                                                vfgInfo.Drawing = dwg;

                                                m_viewFrameGroupsDwg.Add(vfgInfo);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            System.Windows.Forms.MessageBox.Show(e.ToString());
                                        }
                                    }

                                    /***** POINT CLOUDS *****/
                                    if (m_dlgFS.Features.Contains(LocalizedStrings.DRAWINGS + "\\" + LocalizedStrings.POINT_CLOUDS))
                                    {
                                        try
                                        {
                                            BlockTable blkTable = (BlockTable)m_tr.GetObject(m_docCurrent.Database.BlockTableId, OpenMode.ForRead);
                                            BlockTableRecord modelSpaceRec = (BlockTableRecord)m_tr.GetObject(blkTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);

                                            DBObjectCollection dbObjectCol = new DBObjectCollection();
                                            foreach (ObjectId id in modelSpaceRec)
                                            {
                                                Entity ent = (Entity)id.GetObject(OpenMode.ForRead);
                                                ObjectId objId = ent.ObjectId;
                                                if (objId.ObjectClass.DxfName.Equals("ACDBPOINTCLOUD"))
                                                {
                                                    dbObjectCol.Add(ent);
                                                }
                                            }

                                            foreach (DBObject obj in dbObjectCol)
                                            {
                                                if (m_dlgProgress.IsCancelled)
                                                {
                                                    break;
                                                }

                                                ObjectId objId = obj.ObjectId;

                                                // The point cloud is opened again from its id; only
                                                // its layer is read directly from the entity.
                                                Autodesk.AutoCAD.DatabaseServices.Entity ent = (Autodesk.AutoCAD.DatabaseServices.Entity)objId.GetObject(OpenMode.ForRead);

                                                string name = "";
                                                string description = "";
                                                string style = "";
                                                // Only Civil point clouds get a name; other point
                                                // clouds are listed with empty name, description and
                                                // style.
                                                if (PointCloudUtility.IsCivilPointCloud(ent.ObjectId))
                                                {
                                                    name = PointCloudUtility.GetCivilPointCloudName(ent.ObjectId);
                                                }

                                                ProjectInfo.PointCloudInfo pointCloudInfo = new ProjectInfo.PointCloudInfo(ref xmlDoc, name, description, style, ent.Layer, dwg);
                                                m_pointCloudsDwg.Add(pointCloudInfo);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            System.Windows.Forms.MessageBox.Show(e.ToString());
                                        }
                                    }


                                    // Nothing was changed; committing ends the read transaction
                                    // normally.
                                    m_tr.Commit();
                                }
                            }

                            // The working drawing is closed after the transaction is disposed; the
                            // original drawing is never closed.
                            closeWorkingDwg();
                            
                            // The lists are assigned after the working drawing is closed; they
                            // hold info objects already built, so nothing here reads the closed
                            // drawing.
                            drawing.CenterlineAlignments = m_clAlignmentsDwg;
                            drawing.OffsetAlignments = m_offsetAlignmentsDwg;
                            drawing.CurbReturnAlignments = m_curbReturnAlignmentsDwg;
                            drawing.MiscellaneousAlignments = m_miscAlignmentsDwg;
                            drawing.Assemblies = m_assembliesDwg;
                            drawing.Corridors = m_corridorsDwg;
                            drawing.Intersections = m_intersectionsDwg;
                            drawing.PipeNetworks = m_pipenetworksDwg;
                            drawing.PointGroups = m_pointgroupsDwg;
                            drawing.Points = m_pointsDwg;
                            drawing.Catchments = m_catchmentsDwg;
                            drawing.Sites = m_sitesDwg;
                            drawing.Surfaces = m_surfacesDwg;
                            drawing.SurveyFigures = m_surveyfiguresDwg;
                            drawing.SurveyNetworks = m_surveyNetworksDwg;
                            drawing.ViewFrameGroups = m_viewFrameGroupsDwg;
                            drawing.PointClouds = m_pointCloudsDwg;
                            drawing.CustomProperties = m_dwgCustProps;
                            drawing.Xrefs = m_xrefs;

                            // Empty feature sections of this drawing are removed before it joins
                            // the list.
                            drawing.removeEmptyXmlNodes();

                            m_drawings.Add(drawing);
                        }

                        // Assigned even when a cancel broke the loop; the check after the stage
                        // then ends the run.
                        m_ps.Drawings = m_drawings;
                        setProgressMainTask();
                    }
                }
            }
            catch (Exception ex)
            {
                // An error that reaches this catch ends the whole run like a cancel. The using
                // blocks have already disposed the transaction and lock, and isCancelled below
                // closes a working drawing left open.
                m_dlgProgress.stop();
                m_dlgProgress.IsCancelled = true;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            if (isCancelled()) { return; }

            /***** SHORTCUTS ******/
            try
            {
                // Consumer drawings are searched for in m_drawings, which this run's drawing stage
                // fills when drawings are selected.
                if (m_dlgFS.Features.Contains(LocalizedStrings.DATA_SHORTCUTS))
                {
                    if (m_dlgFS.Shortcuts.Count > 0)
                    {
                        XmlDocument xmlDoc = m_ps.xmlDoc;

                        // Shortcut infos are sorted into one list per object type. profInfos here
                        // holds shortcut profiles, separate from the drawing profiles read
                        // earlier.
                        List<ProjectInfo.ShortcutCenterlineAlignmentInfo> centerlineAlignInfos = new List<ProjectInfo.ShortcutCenterlineAlignmentInfo>();
                        List<ProjectInfo.ShortcutOffsetAlignmentInfo> offsetAlignInfos = new List<ProjectInfo.ShortcutOffsetAlignmentInfo>();
                        List<ProjectInfo.ShortcutCurbReturnAlignmentInfo> curbReturnAlignInfos = new List<ProjectInfo.ShortcutCurbReturnAlignmentInfo>();
                        List<ProjectInfo.ShortcutMiscellaneousAlignmentInfo> miscAlignInfos = new List<ProjectInfo.ShortcutMiscellaneousAlignmentInfo>();
                        List<ProjectInfo.ShortcutSurfaceInfo> surfaceInfos = new List<ProjectInfo.ShortcutSurfaceInfo>();
                        List<ProjectInfo.ShortcutPipeNetworkInfo> pipenetInfos = new List<ProjectInfo.ShortcutPipeNetworkInfo>();
                        List<ProjectInfo.ShortcutViewFrameGroupInfo> vfgInfos = new List<ProjectInfo.ShortcutViewFrameGroupInfo>();
                        List<ProjectInfo.ShortcutProfileInfo> profInfos = new List<ProjectInfo.ShortcutProfileInfo>();
                        List<ProjectInfo.ShortcutProjectInfo> projectInfos = new List<ProjectInfo.ShortcutProjectInfo>();

                        // These three are reused across iterations and set again for every
                        // shortcut file.
                        XmlDocument shortcutXmlDoc = null;
                        XmlNode node = null;
                        string sType = "";

                        ProjectInfo.ShortcutInfo sci = null;

                        foreach (string shortcut in m_dlgFS.Shortcuts)
                        {
                            // The FileInfo is used only to walk up the folder tree for the project
                            // name.
                            FileInfo fi = new FileInfo(shortcut);

                            // A new base info for each file, replaced below when the type string
                            // is known.
                            sci = new ProjectInfo.ShortcutInfo(ref xmlDoc);

                            shortcutXmlDoc = new XmlDocument();
                            // No resolver, so external DTDs and entities named in a shortcut file
                            // are not fetched while loading.
                            shortcutXmlDoc.XmlResolver = null;
                            // A file that is not well-formed XML throws here, and the outer catch
                            // ends the run.
                            shortcutXmlDoc.Load(shortcut);

                            // Each shortcut file is read for its first Object node only; its type
                            // attribute picks the info class.
                            node = shortcutXmlDoc.DocumentElement.SelectSingleNode("/ProjectInfo/Shortcuts/Shortcut/Criteria/Object");
                            // If the file lacks that Object node or its type attribute, the access
                            // throws a null reference error, which also ends the run.
                            sType = node.Attributes["type"].Value;

                            // The project name is the folder two levels above the shortcut's
                            // folder. Example: "...\Road\_Shortcuts\Alignments\A.xml" gives
                            // "Road".
                            string sShortcutProjectFolderName = fi.Directory.Parent.Parent.Name;

                            // Matching is on exact type strings; any other type adds nothing to
                            // the typed lists.
                            switch (sType)
                            {
                                case "AeccDbAlignment":
                                    ProjectInfo.ShortcutCenterlineAlignmentInfo clInfo = new ProjectInfo.ShortcutCenterlineAlignmentInfo(ref xmlDoc);
                                    // setXmlData fills the info from the loaded file and its
                                    // Object node, and it is given the folder-derived project
                                    // name.
                                    clInfo.setXmlData(ref shortcutXmlDoc, ref node, sShortcutProjectFolderName);
                                    sci = clInfo;
                                    centerlineAlignInfos.Add(clInfo);
                                    break;
                                case "AeccDbAlignmentOffset":
                                    ProjectInfo.ShortcutOffsetAlignmentInfo ofInfo = new ProjectInfo.ShortcutOffsetAlignmentInfo(ref xmlDoc);
                                    ofInfo.setXmlData(ref shortcutXmlDoc, ref node, sShortcutProjectFolderName);
                                    sci = ofInfo;
                                    offsetAlignInfos.Add(ofInfo);
                                    break;
                                case "AeccDbAlignmentCurbReturn":
                                    ProjectInfo.ShortcutCurbReturnAlignmentInfo crInfo = new ProjectInfo.ShortcutCurbReturnAlignmentInfo(ref xmlDoc);
                                    crInfo.setXmlData(ref shortcutXmlDoc, ref node, sShortcutProjectFolderName);
                                    sci = crInfo;
                                    curbReturnAlignInfos.Add(crInfo);
                                    break;
                                case "AeccDbAlignmentMisc":
                                    ProjectInfo.ShortcutMiscellaneousAlignmentInfo miscInfo = new ProjectInfo.ShortcutMiscellaneousAlignmentInfo(ref xmlDoc);
                                    miscInfo.setXmlData(ref shortcutXmlDoc, ref node, sShortcutProjectFolderName);
                                    sci = miscInfo;
                                    miscAlignInfos.Add(miscInfo);
                                    break;
                                case "AeccDbVAlignment":
                                    ProjectInfo.ShortcutProfileInfo profInfo = new ProjectInfo.ShortcutProfileInfo(ref xmlDoc);
                                    profInfo.setXmlData(ref shortcutXmlDoc, ref node, sShortcutProjectFolderName);
                                    sci = profInfo;
                                    profInfos.Add(profInfo);
                                    break;
                                case "AeccDbSurfaceTin":
                                    ProjectInfo.ShortcutSurfaceInfo surInfo = new ProjectInfo.ShortcutSurfaceInfo(ref xmlDoc);
                                    surInfo.setXmlData(ref shortcutXmlDoc, ref node, sShortcutProjectFolderName);
                                    sci = surInfo;
                                    surfaceInfos.Add(surInfo);
                                    break;
                                case "AeccDbNetwork":
                                    ProjectInfo.ShortcutPipeNetworkInfo pipeNetworkInfo = new ProjectInfo.ShortcutPipeNetworkInfo(ref xmlDoc);
                                    pipeNetworkInfo.setXmlData(ref shortcutXmlDoc, ref node, sShortcutProjectFolderName);
                                    sci = pipeNetworkInfo;
                                    pipenetInfos.Add(pipeNetworkInfo);
                                    break;
                                case "AeccDbViewFrameGroup":
                                    ProjectInfo.ShortcutViewFrameGroupInfo vfg = new ProjectInfo.ShortcutViewFrameGroupInfo(ref xmlDoc);
                                    vfg.setXmlData(ref shortcutXmlDoc, ref node, sShortcutProjectFolderName);
                                    sci = vfg;
                                    vfgInfos.Add(vfg);
                                    break;
                            }

                            // Shortcut projects are kept once per name; a type that matches no
                            // case still counts toward its project through the base ShortcutInfo.
                            ProjectInfo.ShortcutProjectInfo projInfo = projectInfos.Find(delegate(ProjectInfo.ShortcutProjectInfo proj) { return proj.Name == sci.Project; });
                            // A project name seen again is not added twice; the description of its
                            // first shortcut is the one kept.
                            if (projInfo == null)
                            {
                                projInfo = new ProjectInfo.ShortcutProjectInfo(ref xmlDoc);
                                projInfo.Name = sci.Project;
                                projInfo.Description = sci.ProjectDesc;
                                projectInfos.Add(projInfo);
                            }
                        }

                        #region Consumer Drawings
                        List<string> sConsumerdwgs = null;

                        #region Gather Profiles
                        foreach (ProjectInfo.ShortcutProfileInfo shortcutProfile in profInfos)
                        {
                            // A new list for each shortcut profile. A drawing path is added once
                            // for every matching profile in it, so the same path can appear more
                            // than once.
                            sConsumerdwgs = new List<string>();

                            // A consumer drawing is a collected drawing holding a referenced
                            // object with the same name whose drawing path contains the shortcut's
                            // project name.
                            foreach (ProjectInfo.Drawing dwg in m_drawings)
                            {
                                foreach (ProjectInfo.CenterlineAlignmentInfo al in dwg.CenterlineAlignments)
                                {
                                    foreach (ProjectInfo.ProfileInfo prof in al.Profiles)
                                    {
                                        // Profiles are searched under all four alignment kinds,
                                        // since a referenced profile may sit under any of them.
                                        if (prof.IsReference && prof.Name == shortcutProfile.Name && prof.Drawing.Contains(shortcutProfile.Project))
                                        {
                                            sConsumerdwgs.Add(prof.Drawing);
                                        }
                                    }
                                }
                                foreach (ProjectInfo.OffsetAlignmentInfo al in dwg.OffsetAlignments)
                                {
                                    foreach (ProjectInfo.ProfileInfo prof in al.Profiles)
                                    {
                                        if (prof.IsReference && prof.Name == shortcutProfile.Name && prof.Drawing.Contains(shortcutProfile.Project))
                                        {
                                            sConsumerdwgs.Add(prof.Drawing);
                                        }
                                    }
                                }
                                foreach (ProjectInfo.CurbReturnAlignmentInfo al in dwg.CurbReturnAlignments)
                                {
                                    foreach (ProjectInfo.ProfileInfo prof in al.Profiles)
                                    {
                                        if (prof.IsReference && prof.Name == shortcutProfile.Name && prof.Drawing.Contains(shortcutProfile.Project))
                                        {
                                            sConsumerdwgs.Add(prof.Drawing);
                                        }
                                    }
                                }
                                foreach (ProjectInfo.MiscellaneousAlignmentInfo al in dwg.MiscellaneousAlignments)
                                {
                                    foreach (ProjectInfo.ProfileInfo prof in al.Profiles)
                                    {
                                        if (prof.IsReference && prof.Name == shortcutProfile.Name && prof.Drawing.Contains(shortcutProfile.Project))
                                        {
                                            sConsumerdwgs.Add(prof.Drawing);
                                        }
                                    }
                                }
                            }

                            shortcutProfile.ConsumerDrawings = sConsumerdwgs;
                        }
                        #endregion

                        #region Gather Centerline Alignments
                        foreach (ProjectInfo.ShortcutCenterlineAlignmentInfo shortcutAlign in centerlineAlignInfos)
                        {
                            // Centerline shortcuts are compared only with the drawings' centerline
                            // alignments; each other kind below is searched only in its own list.
                            sConsumerdwgs = new List<string>();

                            foreach (ProjectInfo.Drawing dwg in m_drawings)
                            {
                                foreach (ProjectInfo.CenterlineAlignmentInfo al in dwg.CenterlineAlignments)
                                {
                                    // The drawing test is a substring test: a drawing at
                                    // C:\Jobs\Road\Plan.dwg matches project Road, and so does one
                                    // under C:\Jobs\Roadway.
                                    if (al.IsReference && al.Name == shortcutAlign.Name && al.Drawing.Contains(shortcutAlign.Project))
                                    {
                                        sConsumerdwgs.Add(al.Drawing);
                                    }
                                }
                            }

                            shortcutAlign.ConsumerDrawings = sConsumerdwgs;
                        }
                        #endregion

                        #region Gather Offset Alignments
                        foreach (ProjectInfo.ShortcutOffsetAlignmentInfo shortcutAlign in offsetAlignInfos)
                        {
                            sConsumerdwgs = new List<string>();

                            foreach (ProjectInfo.Drawing dwg in m_drawings)
                            {
                                foreach (ProjectInfo.OffsetAlignmentInfo al in dwg.OffsetAlignments)
                                {
                                    if (al.IsReference && al.Name == shortcutAlign.Name && al.Drawing.Contains(shortcutAlign.Project))
                                    {
                                        sConsumerdwgs.Add(al.Drawing);
                                    }
                                }
                            }

                            shortcutAlign.ConsumerDrawings = sConsumerdwgs;
                        }
                        #endregion

                        #region Gather Curb Return Alignments
                        foreach (ProjectInfo.ShortcutCurbReturnAlignmentInfo shortcutAlign in curbReturnAlignInfos)
                        {
                            sConsumerdwgs = new List<string>();

                            foreach (ProjectInfo.Drawing dwg in m_drawings)
                            {
                                foreach (ProjectInfo.CurbReturnAlignmentInfo al in dwg.CurbReturnAlignments)
                                {
                                    if (al.IsReference && al.Name == shortcutAlign.Name && al.Drawing.Contains(shortcutAlign.Project))
                                    {
                                        sConsumerdwgs.Add(al.Drawing);
                                    }
                                }
                            }

                            shortcutAlign.ConsumerDrawings = sConsumerdwgs;
                        }
                        #endregion

                        #region Gather Miscellaneous Alignments
                        foreach (ProjectInfo.ShortcutMiscellaneousAlignmentInfo shortcutAlign in miscAlignInfos)
                        {
                            sConsumerdwgs = new List<string>();

                            foreach (ProjectInfo.Drawing dwg in m_drawings)
                            {
                                foreach (ProjectInfo.MiscellaneousAlignmentInfo al in dwg.MiscellaneousAlignments)
                                {
                                    if (al.IsReference && al.Name == shortcutAlign.Name && al.Drawing.Contains(shortcutAlign.Project))
                                    {
                                        sConsumerdwgs.Add(al.Drawing);
                                    }
                                }
                            }

                            shortcutAlign.ConsumerDrawings = sConsumerdwgs;
                        }
                        #endregion

                        #region Gather Surfaces
                        foreach (ProjectInfo.ShortcutSurfaceInfo shortcutSurface in surfaceInfos)
                        {
                            sConsumerdwgs = new List<string>();

                            foreach (ProjectInfo.Drawing dwg in m_drawings)
                            {
                                foreach (ProjectInfo.SurfaceInfo surface in dwg.Surfaces)
                                {
                                    if (surface.IsReference && surface.Name == shortcutSurface.Name && surface.Drawing.Contains(shortcutSurface.Project))
                                    {
                                        sConsumerdwgs.Add(surface.Drawing);
                                    }
                                }
                            }

                            shortcutSurface.ConsumerDrawings = sConsumerdwgs;
                        }
                        #endregion

                        #region Gather Pipe Networks
                        foreach (ProjectInfo.ShortcutPipeNetworkInfo shortcutNetwork in pipenetInfos)
                        {
                            sConsumerdwgs = new List<string>();

                            foreach (ProjectInfo.Drawing dwg in m_drawings)
                            {
                                foreach (ProjectInfo.PipeNetworkInfo pipeNw in dwg.PipeNetworks)
                                {
                                    if (pipeNw.IsReference && pipeNw.Name == shortcutNetwork.Name && pipeNw.Drawing.Contains(shortcutNetwork.Project))
                                    {
                                        sConsumerdwgs.Add(pipeNw.Drawing);
                                    }
                                }
                            }

                            shortcutNetwork.ConsumerDrawings = sConsumerdwgs;
                        }
                        #endregion

                        #region Gather View Frame Groups
                        foreach (ProjectInfo.ShortcutViewFrameGroupInfo vfg in vfgInfos)
                        {
                            sConsumerdwgs = new List<string>();

                            foreach (ProjectInfo.Drawing dwg in m_drawings)
                            {
                                foreach (ProjectInfo.ViewFrameGroupInfo viewFrameGrp in dwg.ViewFrameGroups)
                                {
                                    if (viewFrameGrp.IsReference && viewFrameGrp.Name == vfg.Name && viewFrameGrp.Drawing.Contains(vfg.Project))
                                    {
                                        sConsumerdwgs.Add(viewFrameGrp.Drawing);
                                    }
                                }
                            }

                            vfg.ConsumerDrawings = sConsumerdwgs;
                        }
                        #endregion
                        #endregion

                        #region Consumer Profile Info
                        List<ProjectInfo.ShortcutProfileInfo> shortcutProfiles = null;

                        #region Centerline Alignments
                        foreach (ProjectInfo.ShortcutCenterlineAlignmentInfo clAlign in centerlineAlignInfos)
                        {
                            // A shortcut profile that matches no alignment's project and handle is
                            // attached nowhere, though its consumer drawings are still set.
                            shortcutProfiles = new List<ProjectInfo.ShortcutProfileInfo>();

                            foreach (ProjectInfo.ShortcutProfileInfo prof in profInfos)
                            {
                                // Shortcut profiles are attached to shortcut alignments by
                                // matching project and parent handle.
                                if (clAlign.Project == prof.Project && clAlign.Handle == prof.ParentHandle)
                                {
                                    shortcutProfiles.Add(prof);
                                }
                            }

                            clAlign.Profiles = shortcutProfiles;
                        }
                        #endregion

                        #region Curb Return Alignments
                        foreach (ProjectInfo.ShortcutCurbReturnAlignmentInfo crAlign in curbReturnAlignInfos)
                        {
                            shortcutProfiles = new List<ProjectInfo.ShortcutProfileInfo>();

                            foreach (ProjectInfo.ShortcutProfileInfo prof in profInfos)
                            {
                                if (crAlign.Project == prof.Project && crAlign.Handle == prof.ParentHandle)
                                {
                                    shortcutProfiles.Add(prof);
                                }
                            }

                            crAlign.Profiles = shortcutProfiles;
                        }
                        #endregion

                        #region Miscellaneous Alignments
                        foreach (ProjectInfo.ShortcutMiscellaneousAlignmentInfo miscAlign in miscAlignInfos)
                        {
                            shortcutProfiles = new List<ProjectInfo.ShortcutProfileInfo>();

                            foreach (ProjectInfo.ShortcutProfileInfo prof in profInfos)
                            {
                                if (miscAlign.Project == prof.Project && miscAlign.Handle == prof.ParentHandle)
                                {
                                    shortcutProfiles.Add(prof);
                                }
                            }

                            miscAlign.Profiles = shortcutProfiles;
                        }
                        #endregion

                        #region Offset Alignments
                        // Offset alignments come last but are matched the same way; the four
                        // blocks are independent, so their order does not change the result.
                        foreach (ProjectInfo.ShortcutOffsetAlignmentInfo offsetAlign in offsetAlignInfos)
                        {
                            shortcutProfiles = new List<ProjectInfo.ShortcutProfileInfo>();

                            foreach (ProjectInfo.ShortcutProfileInfo prof in profInfos)
                            {
                                if (offsetAlign.Project == prof.Project && offsetAlign.Handle == prof.ParentHandle)
                                {
                                    shortcutProfiles.Add(prof);
                                }
                            }

                            offsetAlign.Profiles = shortcutProfiles;
                        }
                        #endregion

                        #region Projects
                        List<ProjectInfo.ShortcutCenterlineAlignmentInfo> sProjCenterlineAligns = null;
                        List<ProjectInfo.ShortcutOffsetAlignmentInfo> sProjOffsetAligns = null;
                        List<ProjectInfo.ShortcutMiscellaneousAlignmentInfo> sProjMiscAligns = null;
                        List<ProjectInfo.ShortcutCurbReturnAlignmentInfo> sProjCurbReturnAligns = null;
                        List<ProjectInfo.ShortcutSurfaceInfo> sProjSurfaces = null;
                        List<ProjectInfo.ShortcutPipeNetworkInfo> sProjNetworks = null;
                        List<ProjectInfo.ShortcutViewFrameGroupInfo> sProjVFGs = null;

                        // Each project gets its own lists, filled by matching the shortcut's
                        // project name.
                        foreach (ProjectInfo.ShortcutProjectInfo proj in projectInfos)
                        {
                            // New lists for each project. Profiles are not listed per project
                            // here; they reach a project only through the alignments they were
                            // attached to above.
                            sProjCenterlineAligns = new List<ProjectInfo.ShortcutCenterlineAlignmentInfo>();
                            sProjOffsetAligns = new List<ProjectInfo.ShortcutOffsetAlignmentInfo>();
                            sProjCurbReturnAligns = new List<ProjectInfo.ShortcutCurbReturnAlignmentInfo>();
                            sProjMiscAligns = new List<ProjectInfo.ShortcutMiscellaneousAlignmentInfo>();
                            sProjSurfaces = new List<ProjectInfo.ShortcutSurfaceInfo>();
                            sProjNetworks = new List<ProjectInfo.ShortcutPipeNetworkInfo>();
                            sProjVFGs = new List<ProjectInfo.ShortcutViewFrameGroupInfo>();

                            foreach (ProjectInfo.ShortcutCenterlineAlignmentInfo align in centerlineAlignInfos)
                            {
                                if (align.Project == proj.Name)
                                {
                                    sProjCenterlineAligns.Add(align);
                                }
                            }

                            foreach (ProjectInfo.ShortcutOffsetAlignmentInfo align in offsetAlignInfos)
                            {
                                if (align.Project == proj.Name)
                                {
                                    sProjOffsetAligns.Add(align);
                                }
                            }

                            foreach (ProjectInfo.ShortcutCurbReturnAlignmentInfo align in curbReturnAlignInfos)
                            {
                                if (align.Project == proj.Name)
                                {
                                    sProjCurbReturnAligns.Add(align);
                                }
                            }

                            foreach (ProjectInfo.ShortcutMiscellaneousAlignmentInfo align in miscAlignInfos)
                            {
                                if (align.Project == proj.Name)
                                {
                                    sProjMiscAligns.Add(align);
                                }
                            }

                            foreach (ProjectInfo.ShortcutSurfaceInfo surface in surfaceInfos)
                            {
                                if (surface.Project == proj.Name)
                                {
                                    sProjSurfaces.Add(surface);
                                }
                            }

                            foreach (ProjectInfo.ShortcutPipeNetworkInfo network in pipenetInfos)
                            {
                                if (network.Project == proj.Name)
                                {
                                    sProjNetworks.Add(network);
                                }
                            }

                            foreach (ProjectInfo.ShortcutViewFrameGroupInfo vfg in vfgInfos)
                            {
                                if (vfg.Project == proj.Name)
                                {
                                    sProjVFGs.Add(vfg);
                                }
                            }

                            proj.CenterlineAlignments = sProjCenterlineAligns;
                            proj.CurbReturnAlignments = sProjCurbReturnAligns;
                            proj.MiscellaneousAlignments = sProjMiscAligns;
                            proj.OffsetAlignments = sProjOffsetAligns;
                            proj.PipeNetworks = sProjNetworks;
                            proj.Surfaces = sProjSurfaces;
                            proj.ViewFrameGroups = sProjVFGs;
                            // Empty type sections are removed per project, so a project with only
                            // surfaces lists no alignment sections.
                            proj.removeEmptyXmlNodes();
                        }

                        m_ps.ShortcutProjects = projectInfos;
                        #endregion
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors in the shortcut stage end the run the same way as in the other two
                // stages.
                m_dlgProgress.stop();
                m_dlgProgress.IsCancelled = true;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

            // A cancel during the shortcut stage ends the run before anything is written.
            if (isCancelled()) { return; }

            // Empty nodes are removed before the client and owner settings and date are set.
            m_ps.removeEmptyXmlNodes();
            
            // Progress stops only after all stages have passed their cancel checks; the HTML step
            // below can still fail on its own.
            m_dlgProgress.stop();

            /**** USER SETTINGS ****/
            m_ps.ClientContact   = m_rus.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.CONTACT);
            // Each value is looked up by a section, client or owner, and a key; the two sections
            // share the address, city, state and zip keys.
            m_ps.ClientCompany   = m_rus.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.COMPANY);
            m_ps.ClientAddress1  = m_rus.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.ADDRESS1);
            m_ps.ClientAddress2  = m_rus.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.ADDRESS2);
            m_ps.ClientCity      = m_rus.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.CITY);
            m_ps.ClientState     = m_rus.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.STATE);
            m_ps.ClientZip       = m_rus.GetSettingValue(LocalizedStrings.CLIENT, LocalizedStrings.ZIP);

            // The owner section uses a preparer key where the client section uses contact.
            m_ps.OwnerCompany   = m_rus.GetSettingValue(LocalizedStrings.OWNER,  LocalizedStrings.COMPANY);
            m_ps.OwnerPreparer  = m_rus.GetSettingValue(LocalizedStrings.OWNER,  LocalizedStrings.PREPARER);
            m_ps.OwnerAddress1  = m_rus.GetSettingValue(LocalizedStrings.OWNER,  LocalizedStrings.ADDRESS1);
            m_ps.OwnerAddress2  = m_rus.GetSettingValue(LocalizedStrings.OWNER,  LocalizedStrings.ADDRESS2);
            m_ps.OwnerCity      = m_rus.GetSettingValue(LocalizedStrings.OWNER,  LocalizedStrings.CITY);
            m_ps.OwnerState     = m_rus.GetSettingValue(LocalizedStrings.OWNER,  LocalizedStrings.STATE);
            m_ps.OwnerZip       = m_rus.GetSettingValue(LocalizedStrings.OWNER,  LocalizedStrings.ZIP);

            // The timestamp uses the current culture's default format inside the localized date
            // text.
            m_ps.DateTime = string.Format(LocalizedStrings.Common_Html_Date, System.DateTime.Now.ToString());
            
            // The report is built only after every stage finished without a cancel.
            CreateHtmlFile();

            // The folder dialog is shown again after the report, also when CreateHtmlFile reported
            // an error.
            m_dlgFS.Show();
        }

        /// <summary>
        /// The XML is written to disk first because the stylesheet transform reads the file, not
        /// the document in memory; the HTML is then opened with its associated program.
        /// </summary>
        private void CreateHtmlFile()
		{
            // The process object is used only to open the HTML file, and nothing waits for it.
            Process p = new Process();
            try
            {
                //Load the display data
                m_ps.File = m_dlgFS.XmlFile;
                // writeXmlFile writes to the path set on m_ps.File just before, taken from the
                // folder dialog.
                m_ps.writeXmlFile();

                //Load the template
                System.Xml.Xsl.XslCompiledTransform xslt = new System.Xml.Xsl.XslCompiledTransform();
                // The stylesheet path comes from the folder dialog; a stylesheet that fails to
                // load throws into the catch below.
                xslt.Load(m_dlgFS.XsltFile);
                //Transform
                xslt.Transform(m_ps.File, m_dlgFS.HtmlFile);

                // UseShellExecute must be true to start a document file rather than an executable.
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = m_dlgFS.HtmlFile;
                p.Start();
            }
            catch (Exception ex)
            {
                // A failure in writing, transforming or opening stops progress, sets the cancel
                // flag and shows the error; CreateXml then still shows the folder dialog.
                m_dlgProgress.stop();
                m_dlgProgress.IsCancelled = true;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
		}

		/// <summary>
		/// Closes and discards the working drawing unless it has the same file name as the original
		/// one, which is kept open.
		/// </summary>
		private void closeWorkingDwg()
		{
			// A null working drawing means none is open, as after an earlier close.
			if(m_docCurrent != null)
			{
				// Close the document if it's not the original one.
				if (m_docCurrent.Database.Filename != m_docOrig.Database.Filename)
				{
					// The file names are compared with case here, while the drawing loop compared
					// them upper-cased. CloseAndDiscard closes the drawing without saving it.
					m_docCurrent.CloseAndDiscard();
					// Cleared so a later call, such as the one in isCancelled after a normal
					// close, finds nothing to close.
					m_docCurrent = null;
				}
			}
        }

        #endregion
    }
}
