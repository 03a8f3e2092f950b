using System;
using System.Collections.Generic;

using Autodesk.AECC.Interop.Survey;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Holds the survey figures of one survey project. The list is refilled from the database, from
    /// the drawing, or from a user selection.
    /// </summary>
    public class SurveyFiguresList
    {
        AeccSurveyProject surveyProject;
        List<AeccSurveyFigure> figureList;
        internal List<AeccSurveyFigure> FigureList
        {
            get { return figureList; }
        }

        /// <summary>
        /// If the project cannot be opened, the error is printed and the list stays empty.
        /// </summary>
        internal SurveyFiguresList(AeccSurveyProject surveyProject)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            figureList = new List<AeccSurveyFigure>();
            this.surveyProject = surveyProject;

            try
            {
                surveyProject.Open();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                ed.WriteMessage("\n" + ex.Message.ToString());
                return;
            }

            GetAllFiguresinDatabase();
        }

        internal void GetAllFiguresinDatabase()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            // Each loader replaces the list's contents rather than adding to them. TrimExcess also
            // releases the old capacity.
            figureList.Clear();
            figureList.TrimExcess();

            try
            {
                foreach (AeccSurveyFigure figure in surveyProject.Figures)
                {
                    figureList.Add(figure);
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                ed.WriteMessage("\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Keeps only the project's figures that currently exist in the active drawing's database.
        /// </summary>
        internal void GetAllFiguresInDrawing()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            var acadDatabase = ((AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication).ActiveDocument.Database;

            figureList.Clear();
            figureList.TrimExcess();

            try
            {
                foreach (AeccSurveyFigure figure in surveyProject.Figures)
                {
                    if (figure.IsInDrawing(acadDatabase))
                    {
                        figureList.Add(figure);
                    }
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                ed.WriteMessage("\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Asks the user to pick figure entities and maps each one back to its project figure.
        /// Returns false if the prompt was cancelled, in which case the previous list is kept.
        /// </summary>
        internal bool GetFiguresBySelection()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            bool returnIfSelected = false;

            using (doc.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    try
                    {
                        PromptSelectionOptions ps = new PromptSelectionOptions();
                        ps.MessageForAdding = "Select Figures: ";
                        ps.MessageForRemoval = "Remove Figures: ";
                        // AECC_SVFIGURE is the DXF name used to restrict the selection to survey
                        // figures.
                        SelectionFilter sf = new SelectionFilter(new TypedValue[] { new TypedValue((int)DxfCode.Start, "AECC_SVFIGURE") });

                        PromptSelectionResult selres = ed.GetSelection(ps, sf);
                        if (selres.Status != PromptStatus.OK)
                        {
                            ed.WriteMessage("\nNo Survey Figures Selected.");
                        }
                        else
                        {
                            ObjectId[] sset = selres.Value.GetObjectIds();
                            figureList.Clear();
                            figureList.TrimExcess();
                            AcadDatabase dataBase = ((AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication).ActiveDocument.Database;
                            foreach (ObjectId objId in sset)
                            {
                                foreach (AeccSurveyFigure figure in surveyProject.Figures)
                                {
                                    // The COM object id and the managed ObjectId are matched
                                    // through their text forms. The managed ToString wraps the
                                    // value in parentheses, so they are added here. Picked
                                    // entities with no matching figure are skipped silently.
                                    if ("(" + figure.GetObjectId(dataBase).ToString() + ")" == objId.ToString())
                                    {
                                        figureList.Add(figure);
                                        break;
                                    }
                                }
                            }
                            returnIfSelected = true;
                        }
                        tr.Commit();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        tr.Abort();
                        ed.WriteMessage("\nProblem occured because " + ex.Message.ToString());
                    }
                }
            }
            return returnIfSelected;
        }
    }
}
