using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.DatabaseServices;
using CivilApplication = Autodesk.Civil.ApplicationServices;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Lookups and picks of the active drawing's alignments, each read under a document lock and
    /// its own transaction.
    /// </summary>
    public static class AlignmentUtilities
    {
        /// <summary>
        /// Obtains a sorted array of the names of all alignments in the drawing. With none it is
        /// a one-element array holding null, as CorridorUtilities.GetCorridors gives.
        /// </summary>
        internal static string[] GetAlignments()
        {
            List<string> alignNames = new List<string>();
            CivilApplication.CivilDocument cDoc = CivilApplication.CivilApplication.ActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;

            using (DocumentLock dLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in cDoc.GetAlignmentIds())
                    {
                        Alignment align = (Alignment)tr.GetObject(id, OpenMode.ForRead);
                        alignNames.Add(align.Name);
                    }
                    tr.Commit();
                }
            }

            if (alignNames.Count == 0)
            {
                return new string[1];
            }
            alignNames.Sort();
            return alignNames.ToArray();
        }

        /// <summary>
        /// The alignment of that name, or null. The object stays readable after its transaction
        /// ends, so callers use it outside one.
        /// </summary>
        internal static Alignment RetrieveAlignmentObjectFromName(string name)
        {
            CivilApplication.CivilDocument cDoc = CivilApplication.CivilApplication.ActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;

            using (DocumentLock dLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in cDoc.GetAlignmentIds())
                    {
                        Alignment align = (Alignment)tr.GetObject(id, OpenMode.ForRead);
                        if (align.Name == name)
                        {
                            return align;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the point's station and offset on the alignment. True when the station, read
        /// back from its equated string, lies from startSta to endSta (equated stations, as the
        /// dialog's cells show them) and the offset, to either side, is no more than the
        /// tolerance; a point beyond both ends of the alignment is never on it.
        /// </summary>
        internal static bool IsPointOnAlignment(Alignment aln, CogoPoint pt, double startSta, double endSta, out double station, out double offset, double tolerance)
        {
            station = 0.0;
            offset = 0.0;
            try
            {
                aln.StationOffset(pt.Easting, pt.Northing, ref station, ref offset);
            }
            catch (Exception)
            {
                return false;
            }
            double equated = Convert.ToDouble(aln.GetStationStringWithEquations(station).Replace("+", ""));
            return equated >= startSta && equated <= endSta && Math.Abs(offset) <= tolerance;
        }

        /// <summary>
        /// Asks the user to pick an alignment; null when nothing is picked.
        /// </summary>
        internal static Alignment SelectAlignment()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptEntityOptions options = new PromptEntityOptions("\nSelect an alignment");
            options.SetRejectMessage("\nThe object is not an alignment.");
            options.AddAllowedClass(typeof(Alignment), true);
            PromptEntityResult result = ed.GetEntity(options);
            if (result.Status != PromptStatus.OK)
            {
                return null;
            }
            return result.ObjectId.GetObject(OpenMode.ForRead) as Alignment;
        }

        /// <summary>
        /// The station of a point the user picks beside the alignment; -1 when no point is picked
        /// or the point lies beyond the alignment's ends.
        /// </summary>
        internal static double PickPointOnAlignment(Alignment aln)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptPointResult result = ed.GetPoint("\n" + LocalizedStrings.GeneralFunctions_Prompt_SelectPointAlignment);
            if (result.Status != PromptStatus.OK)
            {
                return -1;
            }
            double station = 0.0, offset = 0.0;
            try
            {
                aln.StationOffset(result.Value.X, result.Value.Y, ref station, ref offset);
            }
            catch (Exception)
            {
                ed.WriteMessage("\n" + LocalizedStrings.GeneralFunctions_Msg_SelectPointNotOnAlignment);
                return -1;
            }
            return station;
        }
    }
}
