/*
 * Reads corridor data from the active Civil drawing: the names of all its corridors, the names of
 * the alignments behind one corridor's baselines, and a corridor's point codes. The two name
 * readers share one pattern. They lock the active document, open objects for read in a single
 * transaction, collect names, commit, and then sort. Any exception while reading is swallowed, so
 * a caller gets the names collected before the failure. An empty result comes back as a
 * one-element array holding null, not as an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Civil = Autodesk.Civil;
using CivilApplication = Autodesk.Civil.ApplicationServices;
using CivilDatabase = Autodesk.Civil.DatabaseServices;
using CivilGeometry = Autodesk.Civil.Geometry;
using General = Autodesk.Civil.Settings;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.Custom.Utilities
{
    public static class CorridorUtilities
    {
        /// <summary>
        /// Obtains a sorted array of the names of all corridors in the drawing
        /// </summary>
        internal static string[] GetCorridors()
        {
            string[] corridors = null;
            List<string> corrNames = new List<string>();

            CivilApplication.CivilDocument cDoc = CivilApplication.CivilApplication.ActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;

            // The document lock spans the whole transaction, and reading goes through the working
            // database's transaction manager.
            using (DocumentLock dLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                TransactionManager tm = db.TransactionManager;
                using (Transaction tr = tm.StartTransaction())
                {
                    // A failure partway through keeps the names already added and still reaches
                    // the Commit below.
                    try
                    {
                        foreach (ObjectId id in cDoc.CorridorCollection)
                        {
                            // Opened for read; only the name is read.
                            Corridor corr = (Corridor)tr.GetObject(id, OpenMode.ForRead);
                            corrNames.Add(corr.Name.ToString());
                        }
                    }
                    catch
                    {

                    }

                    tr.Commit();
                }
                tm.Dispose();
            }

            if (corrNames.Count > 0)
            {
                // Sorting uses the default string comparer, so names collected as Road B and then
                // Road A come back as Road A, Road B.
                corrNames.Sort();
                corridors = new string[corrNames.Count()];
                corrNames.CopyTo(corridors, 0);
            }
            else
            {
                // No corridors, or a failure on the first read, gives an array of length one whose
                // only element is null, so callers cannot use Length as a count.
                corridors = new string[1];
            }

            return corridors;
        }

        /// <summary>
        /// Obtains a sorted array of the names of the alignments used by the corridor's baselines
        /// </summary>
        internal static string[] GetCorridorAlignments(Corridor corr)
        {
            string[] corridors = null;
            List<string> baselineNames = new List<string>();

            Database db = HostApplicationServices.WorkingDatabase;

            using (DocumentLock dLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                TransactionManager tm = db.TransactionManager;
                using (Transaction tr = tm.StartTransaction())
                {
                    try
                    {
                        CivilDatabase.BaselineCollection corrBaselines = corr.Baselines;
                        // There is one entry per baseline, so two baselines on the same alignment
                        // add its name twice, and the sort keeps both.
                        for (int i = 0; i < corrBaselines.Count; i++)
                        {
                            ObjectId trackedAlignmentId = corrBaselines[i].AlignmentId;
                            CivilDatabase.Alignment alignment = (CivilDatabase.Alignment)tr.GetObject(trackedAlignmentId, OpenMode.ForRead);
                            baselineNames.Add(alignment.Name.ToString());
                        }
                    }
                    catch
                    {

                    }

                    tr.Commit();
                }
                tm.Dispose();
            }

            if (baselineNames.Count > 0)
            {
                baselineNames.Sort();
                corridors = new string[baselineNames.Count()];
                baselineNames.CopyTo(corridors, 0);
            }
            else
            {
                // The same empty-result placeholder as GetCorridors: length one, holding null.
                corridors = new string[1];
            }

            return corridors;
        }

        internal static string[] GetCorridorPointCodes(Corridor corr)
        {
            // Returned as the corridor gives them, unlike the two name readers: no sorting and no
            // placeholder for an empty result.
            return corr.GetPointCodes();
        }
    }
}
