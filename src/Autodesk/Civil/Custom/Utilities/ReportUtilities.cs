/*
 * Collects help topic IDs as string constants and wraps a few AutoCAD and Windows calls behind
 * static helpers. The helpers fetch the COM application object to find the help file, show
 * information message boxes, and open a file through the Windows shell. A failure to show help is
 * silently ignored, while a failure to open a file is reported to the user in a message box. The
 * members share no state, and no call order is needed.
 */
using System;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop.Common;


namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// With no access modifier the class is internal to its assembly, and every member is static.
    /// </summary>
    class ReportUtilities
    {
        #region Constants

        //Help topic constants.
        public const string IDH_AECC_REPORTS_CREATE_PI_STATION_REPORT =
            "IDH_AECC_REPORTS_CREATE_PI_STATION_REPORT";

        /// <summary>
        /// Each constant's value is exactly its own name, so the identifier and the topic string
        /// passed on stay the same.
        /// </summary>
        public const string IDH_AECC_REPORTS_CREATE_INCREMENTAL_STATIONING_REPORT_ALIGNMENTS =
            "IDH_AECC_REPORTS_CREATE_INCREMENTAL_STATIONING_REPORT_ALIGNMENTS";

        public const string IDH_AECC_REPORTS_CREATE_STAKEOUT_ALIGNMENT_REPORT =
            "IDH_AECC_REPORTS_CREATE_STAKEOUT_ALIGNMENT_REPORT";

        public const string IDH_AECC_REPORTS_CREATE_PVI_STATION_AND_CURVE_REPORT =
            "IDH_AECC_REPORTS_CREATE_PVI_STATION_AND_CURVE_REPORT";

        public const string IDH_AECC_REPORTS_CREATE_INCREMENTAL_STATIONING_REPORT_PROFILES =
            "IDH_AECC_REPORTS_CREATE_INCREMENTAL_STATIONING_REPORT_PROFILES";

        public const string IDH_AECC_REPORTS_CREATE_VERTICAL_CURVE_REPORT =
            "IDH_AECC_REPORTS_CREATE_VERTICAL_CURVE_REPORT";

        public const string IDH_AECC_REPORTS_CREATE_SLOPE_GRADE_REPORT =
            "IDH_AECC_REPORTS_CREATE_SLOPE_GRADE_REPORT";

        public const string IDH_AECC_REPORTS_CREATE_SECTION_DESIGN_REPORT =
            "IDH_AECC_REPORTS_CREATE_SECTION_DESIGN_REPORT";

        public const string IDH_AECC_REPORTS_CREATE_PARCEL_VOLUMES_REPORT =
            "IDH_AECC_REPORTS_CREATE_PARCEL_VOLUMES_REPORT";

        public const string IDH_AECC_REPORTS_CREATE_PARCEL_MAPCHECK_REPORT =
            "IDH_AECC_REPORTS_CREATE_PARCEL_MAPCHECK_REPORT";

        public const string IDH_AECC_REPORTS_CREATE_STATION_OFFSET_TO_POINTS_REPORT =
            "IDH_AECC_REPORTS_CREATE_STATION_OFFSET_TO_POINTS_REPORT";

        public const string IDH_AECC_REPORTS_CREATE_HEC_RAS_REPORT =
            "IDH_AECC_REPORTS_CREATE_HEC_RAS_REPORT";
        public const string IDH_AECC_REPORTS_CREATE_ALIGNMENT_DESIGN_CRITERIA_VERIFICATION =
            "IDH_AECC_REPORTS_CREATE_ALIGNMENT_DESIGN_CRITERIA_VERIFICATION";
        public const string IDH_AECC_REPORTS_CREATE_PROFILE_DESIGN_CRITERIA_VERIFICATION =
    "IDH_AECC_REPORTS_CREATE_PROFILE_DESIGN_CRITERIA_VERIFICATION";
        #endregion

        #region AutoCAD Variables

        public static AcadApplication AcadApp
        {
            get
            {
                // Casts the managed application's object to the COM interop type on each access,
                // so each caller gets a fresh reference rather than a cached one.
                return (AcadApplication)
                    Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Show the help file..
        /// </summary>
        /// <param name="topic">Help topic to display.</param>
        public static void OpenHelp(string topic)
        {
            try
            {
                // The help file path is read from the user's file preferences on every call, and
                // any exception is swallowed so a missing or broken help file fails silently.
                Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp
                    (AcadApp.Preferences.Files.HelpFilePath, topic);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Acad message box.
        /// </summary>
        /// <param name="msg">The message.</param>
        /// <param name="title">The title.</param>
        public static void ACADMsgBox(string msg, string title = null)
        {
            // If title is not provided, use default text
            title ??= LocalizedStrings.ReportUtilities_Msg_Title;
            // The box is modal with only an OK button, and it blocks until dismissed; a null title
            // has already been replaced by the localized default.
            System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// Open the file by the default browser
        /// </summary>
        /// <param name="fileName"></param>
        public static void OpenFileByDefaultBrowser(string fileName)
        {
            try
            {
                // UseShellExecute true makes Windows open the file with its associated program,
                // such as a browser for an HTML file, instead of trying to run it as an
                // executable.
                System.Diagnostics.Process.Start(
                    new System.Diagnostics.ProcessStartInfo(fileName)
                        {
                            UseShellExecute = true
                        }
                    );
            }
            catch (Exception ex)
            {
                // Shows only the exception message, with no title or details.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        #endregion
    }
}
