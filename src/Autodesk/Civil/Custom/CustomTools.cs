/*
 * Registers Civil 3D command-line commands. Each one checks that the active drawing has the data a
 * report or tool needs, such as COGO points, alignments, profiles, corridors, survey projects or
 * surfaces. If the data is there, it opens a modal dialog or runs a tool object; if not, it writes
 * a localized message to the command line. Every command is static except the project summary,
 * which is an instance method. That instance keeps one ProjectSummaryReport in m_psr and reuses it
 * on later runs.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.Custom.Utilities;
using C3DApp = Autodesk.Civil.ApplicationServices.CivilApplication;
using C3DCOM = Autodesk.Civil.Custom.Utilities.C3DCOM;
using AeccUiLandAutomation = Autodesk.AECC.Interop.UiLand;
using AeccUiSurveyAutomation = Autodesk.AECC.Interop.UiSurvey;

namespace Autodesk.Civil.Custom
{
    public class CustomTools
    {
        /// <summary>
        /// Report object for the project summary command. The constructor leaves it null, it is
        /// created on the first run, and later runs on the same instance reuse it.
        /// </summary>
        private ProjectSummaryReport m_psr;

        public CustomTools()
        {
            m_psr = null;
        }

        #region UTILITIES

        [CommandMethod("AeccReportPointProx")]
        public static void cmd_ReportPointProx()
        {
            // The editor and both COM documents are fetched before InitCivil3D runs, but they are
            // only used after that check passes.
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            AeccUiSurveyAutomation.IAeccSurveyDocument csurvey = C3DCOM.AeccSurveyDoc;
            AeccUiLandAutomation.IAeccDocument aeccDocument = C3DCOM.AeccDoc;

            // If initialization fails, the method returns without writing a message of its own.
            if (C3DCOM.InitCivil3D() == false)
            {
                return;
            }

            // Only stops when both counts are zero. For example, 0 survey projects and 3 COGO
            // points still opens the point search dialog.
            if (csurvey.Projects.Count == 0 && aeccDocument.Points.Count == 0)
            {
                ed.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoSurveyProjectsOrCOGOpoints);
                return;
            }

            // ShowDialog is modal, so the command does not finish until the dialog closes.
            PointSearch dlg = new PointSearch();
            dlg.ShowDialog();
            return;
        }//end

        #endregion
        #region ALIGNMENT
        [CommandMethod("AeccReportAlignPoints")]
        public static void cmd_AlignPointsReport()
        {
            // Check to see if there is an alignment in this file first 
            if (AlignmentUtilities.GetAlignments()[0] != null)
            {
                // The drawing has an alignment, but the report also needs COGO points; with zero
                // points only the message is written.
                if (C3DCOM.AeccDoc.Points.Count > 0)
                {
                    HorizontalAlignmentReport dlg = new HorizontalAlignmentReport();
                    dlg.ShowDialog();
                    return;
                }
                else
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoCOGOPoints);
                }
            }
            else
            {
                // Reached when the first entry of the alignment list is null.
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoAlignments);
            }
        } //end


        [CommandMethod("AeccReportProfGeom")]
        public static void cmd_ReportProfGeom()
        {
            Autodesk.Civil.ApplicationServices.CivilDocument civilDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
            Database mdb = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Stays false unless the scan below finds an alignment with at least one profile.
            bool HasProfiles = false;

            // The alignments are read under a document lock and a transaction. The transaction is
            // never committed, so disposing it aborts it; nothing is changed because objects are
            // opened ForRead only.
            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = mdb.TransactionManager.StartTransaction())
                {
                    // Any exception during the scan is swallowed and ends the loop. HasProfiles
                    // keeps the value it had at that point, so a failure before any profile is
                    // found leads to the no-profiles message.
                    try
                    {
                        //check if the alignment has profiles
                        foreach (ObjectId alignId in civilDoc.GetAlignmentIds())
                        {
                            // The loop stops at the first alignment whose profile count is above
                            // zero. For alignments with 0, 0 and 2 profiles, the third sets the
                            // flag.
                            if (((Autodesk.Civil.DatabaseServices.Alignment)(tr.GetObject(alignId, OpenMode.ForRead))).GetProfileIds().Count > 0)
                            {
                                HasProfiles = true;
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }

                }

            }
            //we can run profile report only when profiles exists in the alignment
            if (HasProfiles)
            {
                // The lock and the transaction are already disposed by this point, so the dialog
                // opens with the document unlocked.
                ProfileReport prfRep = new ProfileReport();
                prfRep.ShowDialog();
                return;
            }
            else
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoProfiles);
            }
        }
        #endregion
        #region COGO
        [CommandMethod("AeccReportCorridorPoints")]
        public static void cmd_ReportCorridorPoints()
        {
            // Both the first corridor entry and the first alignment entry must be non-null. If
            // either is null, the corridor message is written.
            if (CorridorUtilities.GetCorridors()[0] != null && AlignmentUtilities.GetAlignments()[0] != null)
            {
                BridgeDeckSurfaceGeometry dlg = new BridgeDeckSurfaceGeometry();
                dlg.ShowDialog();
                return;
            }
            else
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoCorridors);
            }
        }

        [CommandMethod("AeccReportCogoPoint")]
        public static void cmd_ReportCogoPoint()
        {
            // The COGO point report opens only when the drawing has at least one COGO point.
            if (C3DCOM.AeccDoc.Points.Count > 0)
            {
                CogoReporting dlg = new CogoReporting();
                dlg.ShowDialog();
                return;
            }
            else
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoCOGOPoints);
            }
        }

        #endregion
        #region SURVEY
        [CommandMethod("AeccReportSurveyFigure")]
        public static void cmd_ReportSurveyFigure()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            // Same order as the other survey commands: fetch the survey document, initialize Civil
            // 3D, then require at least one survey project.
            AeccUiSurveyAutomation.IAeccSurveyDocument pDoc = C3DCOM.AeccSurveyDoc;
            if (C3DCOM.InitCivil3D() == false)
            {
                return;
            }
            // A drawing with no survey projects gets the message and no dialog.
            if (pDoc.Projects.Count == 0)
            {
                ed.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoSurveyProjects);
                return;
            }
            SurveyFigureReport dlg = new SurveyFigureReport();
            dlg.ShowDialog();
            return;
        }//end


        [CommandMethod("AeccReportRadialConsecutiveInv")]
        public static void cmd_ReportRadialConsecutiveInv()
        {
            // Uses the same COGO point count check as the COGO point report.
            if (C3DCOM.AeccDoc.Points.Count > 0)
            {
                RadialStakeOutReport dlg = new RadialStakeOutReport();
                dlg.ShowDialog();
                return;
            }
            else
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoCOGOPoints);
            }
        }

        [CommandMethod("AeccReportSurveyPoints")]
        public static void cmd_ReportSurveyPoints()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            AeccUiSurveyAutomation.IAeccSurveyDocument pDoc = C3DCOM.AeccSurveyDoc;
            // Initialization must succeed before the project count is read from pDoc.
            if (C3DCOM.InitCivil3D() == false)
            {
                return;
            }
            if (pDoc.Projects.Count == 0)
            {
                ed.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoSurveyProjects);
                return;
            }
            SurveyPointReport dlg = new SurveyPointReport();
            dlg.ShowDialog();
            return;
        }

        [CommandMethod("AeccReportSurveyFigureNode")]
        public static void cmd_ReportSurveyFigureNode()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            AeccUiSurveyAutomation.IAeccSurveyDocument pDoc = C3DCOM.AeccSurveyDoc;
            // Same initialization and project-count checks as the survey figure report, but this
            // opens the figure dialog.
            if (C3DCOM.InitCivil3D() == false)
            {
                return;
            }
            if (pDoc.Projects.Count == 0)
            {
                ed.WriteMessage("\n" + LocalizedStrings.ReportMain_Msg_NoSurveyProjects);
                return;
            }
            SurveyFigures dlg = new SurveyFigures();
            dlg.ShowDialog();
            return;
        }//end

        [CommandMethod("AeccConvertStarNetDATtoFBK")]
        public static void cmd_ConvertStarNetDATtoFBK()
        {
            // Only initialization is checked here; the conversion dialog needs no drawing data to
            // open.
            if (C3DCOM.InitCivil3D() == false)
            {
                return;
            }
            ConvertStarNetDATtoFBK dlg = new ConvertStarNetDATtoFBK();
            dlg.ShowDialog();
            return;
        }


        #endregion
        #region QUICK CROSS SECTION

        [CommandMethod("AeccCreateQuickCrossSection")]
        public static void cmd_QuickCrossSection()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            AeccUiLandAutomation.IAeccDocument aeccDocument = C3DCOM.AeccDoc;

            // Initialization comes before the surface count is read.
            if (C3DCOM.InitCivil3D() == false)
            {
                return;
            }

            // Needs at least one surface. No dialog is shown here; the tool object runs its
            // command flow directly.
            if (aeccDocument.Surfaces.Count == 0)
            {
                ed.WriteMessage("\n" + LocalizedStrings.SurfacefromEntities_Msg_NoTiNSurfaces);
                return;
            }
            QuickCrossSection qc = new QuickCrossSection();
            // CreateQuickCrossSection runs on a new QuickCrossSection each time, so no state
            // carries over between runs.
            qc.CreateQuickCrossSection();
        }


        #endregion
        #region Surface HighLowPoints

        [CommandMethod("AeccDrawSurfaceHighLowPoints")]
        public static void cmdSurfaceHighLowPoints()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            AeccUiLandAutomation.IAeccDocument aeccDocument = C3DCOM.AeccDoc;

            if (C3DCOM.InitCivil3D() == false)
            {
                return;
            }

            // Same surface count check as the quick cross section command.
            if (aeccDocument.Surfaces.Count == 0)
            {
                ed.WriteMessage("\n" + LocalizedStrings.SurfacefromEntities_Msg_NoTiNSurfaces);
                return;
            }
            SurfaceHighLowPoints SHLP = new SurfaceHighLowPoints();
            // A new SurfaceHighLowPoints object is created on every run.
            SHLP.DrawHighLowPoints();
        }
        #endregion
        #region Surface From Entities

        [CommandMethod("AeccCreateSurfaceFromEntities")]
        public static void cmd_CreateSurfaceFromEntities()
        {
            // Unlike the two surface tools above, this checks only initialization, not whether the
            // drawing has surfaces.
            if (C3DCOM.InitCivil3D() == false)
            {
                return;
            }
            SurfaceFromEntities dlg = new SurfaceFromEntities();
            dlg.ShowDialog();
        }
        #endregion

        #region Project Summary

        /// <summary>
        /// CommandFlags.Session makes this command run in the application context instead of one
        /// document's context. Because it is an instance method, it reads and writes m_psr on the
        /// CustomTools instance that runs it.
        /// </summary>
        [CommandMethod("AeccReportProjectSummary", CommandFlags.Session)]
        public void cmd_ReportProjectSummary()
        {
            try
            {
                // Lazy creation: the first run builds the report, and later runs on the same
                // instance call run on that same object.
                if (m_psr == null)
                {
                    m_psr = new ProjectSummaryReport();
                }
                this.m_psr.run();
            }
            catch (System.SystemException e)
            {
                // Only exceptions derived from System.SystemException are caught and shown in a
                // message box; any other exception passes on to the caller.
                MessageBox.Show(e.Message);
            }
        }
        #endregion

    }
}
