using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

using Autodesk.AECC.Interop.Survey;
using Autodesk.AECC.Interop.UiSurvey;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Checks through COM whether the survey subsystem can be reached and holds at least one survey
    /// database.
    /// </summary>
    public static class SurveyUtilities
    {
        internal static bool IsSurveyAccessible()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            IAeccSurveyDocument aeccSurveyDoc = C3DCOM.AeccSurveyDoc;

            // The survey document is fetched before this initialisation runs. A failure here
            // returns false without a message.
            if (!C3DCOM.InitCivil3D())
            {
                return false;
            }

            try
            {
                // A Projects count of zero means no survey databases, which is reported on the
                // command line and not treated as an error.
                if (aeccSurveyDoc.Projects.Count == 0)
                {
                    ed.WriteMessage("\nNo Survey Databases exist.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Problem Accessing Survey Databases");
                return false;
            }

            return true;
        }
    }
}
