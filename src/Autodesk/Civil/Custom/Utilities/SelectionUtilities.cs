/*
 * Wraps AutoCAD and Civil 3D editor prompts, and whole-drawing filtered selections, into static
 * helpers that return object ids, entities, COM entities, points, keyword strings or COGO point
 * numbers and names. Most methods share one pattern: take the working database and the active
 * document's editor, lock the document, open a transaction, prompt or filter, open each selected
 * object for read, and swallow any exception so the caller gets whatever was gathered, often an
 * empty list, null or the origin point. The COM variants instead reuse a named selection set that
 * persists in the active document between calls, so each call clears it before selecting.
 * SelectCOGOPoints calls SelectObjects and treats its one-null-element array as the no-match
 * signal. SelectTinSurface falls back to a surface list dialog when the user presses Enter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using DocumentLockMode = Autodesk.AutoCAD.ApplicationServices.DocumentLockMode;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Has no fields and keeps no state, so its methods can be called in any order; the only thing
    /// they share is the active document and its editor, which each call reads afresh.
    /// </summary>
    public static class SelectionUtilities
    {
        #region AutoCAD Entity Selection Analysis
        /// <summary>
        /// Select an object according to the specified criteria.
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="rejectMsg"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>///
        internal static ObjectId SelectObject(string prompt, string rejectMsg, Type objectType)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            PromptEntityOptions opt = new PromptEntityOptions(prompt);
            // With AllowNone false, pressing Enter alone is not accepted as an answer.
            opt.AllowNone = false;
            // The reject message is set before AddAllowedClass, the order the AutoCAD prompt
            // options require; exactMatch true accepts only objects whose class is exactly
            // objectType, not subclasses.
            opt.SetRejectMessage(rejectMsg);
            opt.AddAllowedClass(objectType, true);

            PromptEntityResult res = ed.GetEntity(opt);
            // Any status other than OK or Cancel prompts the user again.
            while (res.Status != PromptStatus.OK)
            {
                if (res.Status == PromptStatus.Cancel) return ObjectId.Null;
                res = ed.GetEntity(opt);
            }
            // Reached only after an OK result, so the id is a picked entity of the allowed class;
            // a cancel returns ObjectId.Null instead, which callers can test with IsNull.
            return res.ObjectId;
        }

        /// <summary>
        /// Select a specified object in AutoCAD by type name. 
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="objType"></param>
        /// <returns></returns>
        internal static object SelectObject(string prompt, string objType)
        {
            // Stays null unless an entity of the named type is found; the same null is returned
            // for a cancel, an empty pick or any exception caught below.
            object obj = null;
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            // The lock is taken before the transaction, and the final true asks AutoCAD to prompt
            // if locking fails; locking is needed for database access from a modeless context such
            // as a dialog or palette. Most methods below repeat this pattern.
            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        PromptSelectionResult psr = ed.SelectImplied();
                        SelectionSet ss = psr.Value;
                        PromptSelectionOptions pso = new PromptSelectionOptions();
                        pso.MessageForAdding = prompt;
                        psr = ed.GetSelection(pso);
                        ss = psr.Value;
                        // When the selection is cancelled or empty, ss is null and this throws;
                        // the empty catch turns that into a null result.
                        ObjectId[] ids = ss.GetObjectIds();

                        foreach (ObjectId id in ids)
                        {
                            Entity ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                            string type = ent.GetType().Name;
                            // Compares the exact, case-sensitive runtime class name without
                            // namespace, so a subclass with another name does not match; for
                            // example objType "CogoPoint" matches a CogoPoint entity.
                            if (objType == type)
                            {
                                obj = ent;
                                // Only the first match in selection order is kept.
                                break;
                            }
                        }
                    }
                    catch { }
                }
            }
            return obj;
        }

        /// <summary>
        /// Select objects to their heart's desire...
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="objType"></param>
        /// <returns></returns>
        internal static object[] SelectObjects(string prompt, string objType)
        {
            object[] results = null;
            // Matches collect here; if an exception stops the loop partway, the matches found
            // before it are still returned.
            List<object> res = new List<object>();
            object obj = null;
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        PromptSelectionResult psr = ed.SelectImplied();
                        SelectionSet ss = psr.Value;

                        PromptSelectionOptions pso = new PromptSelectionOptions();
                        pso.MessageForAdding = prompt;
                        psr = ed.GetSelection(pso);

                        // A cancelled or empty selection leaves Value null, which skips the loop
                        // and leads to the no-match result below.
                        if (psr.Value != null)
                        {
                            ss = psr.Value;
                            ObjectId[] ids = ss.GetObjectIds();

                            foreach (ObjectId id in ids)
                            {
                                Entity ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                                string type = ent.GetType().Name;
                                // The same exact class-name test as in SelectObject, but every
                                // match is kept, in selection order.
                                if (objType == type)
                                {
                                    obj = ent;
                                    res.Add(obj);
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
            // An empty match list does not become an empty array but a one-element array holding
            // null, so callers test results[0] == null; SelectCOGOPoints depends on this.
            if (res.Count > 0)
            {
                results = new object[res.Count()];
                res.CopyTo(results, 0);
            }
            else
            {
                // This is a string[] typed as object[]; storing a non-string element into it
                // throws ArrayTypeMismatchException, so callers should only read it.
                results = new string[] { null };
            }
            return results;
        }

        /// <summary>
        /// Copy filter selected linework to COM object list
        /// </summary>
        /// <returns></returns>
        internal static List<AcadEntity> SelectAllAutoCADLineworkCOM()
        {
            // Entities come back as COM wrappers taken from a named selection set that remains in
            // the document's SelectionSets collection after the call.
            List<AcadEntity> objSet = new List<AcadEntity>();
            // Create COM objects
            AcadSelectionSet oSS = null;

            // Create the filter type array
            short[] ft = new short[5] { (short)DxfCode.Operator, (short)DxfCode.Start, (short)DxfCode.Start, (short)DxfCode.Start, (short)DxfCode.Operator };

            // Create the filter data values
            object[] fd = new object[5] { "<or", "LINE", "LWPOLYLINE", "POLYLINE", "or>" };

            // Get a handle for the document           
            IAcadDocument oDoc = ((IAcadApplication)Application.AcadApplication).ActiveDocument;

            // Create the selection set
            try { oSS = oDoc.SelectionSets.Item("lw"); } catch { }
            // Item throws when no set named "lw" exists yet; that exception is swallowed and the
            // set is created here, so the first call adds it and later calls reuse it.
            if (oSS == null) { oSS = oDoc.SelectionSets.Add("lw"); }
            // Clearing is needed because the reused set still holds the previous call's entities,
            // and the select would otherwise add to them.
            oSS.Clear();

            // Use the SelectionSet COM object to select all matching linework
            oSS.Select(AcSelect.acSelectionSetAll, null, null, ft, fd);
            // The filter is an OR group of entity types LINE, LWPOLYLINE and POLYLINE applied to
            // the whole drawing. The entities are copied into a separate list, so the caller's
            // list is unaffected when the next call clears the set.
            foreach (AcadEntity ent in oSS)
            { objSet.Add(ent); }
            return objSet;
        }

        /// <summary>
        /// Select all LWPLINE objects in the drawing
        /// </summary>
        /// <returns></returns>
        internal static List<Entity> SelectAllAutoCADCoplanarLinework()
        {
            // Gathers only lightweight polylines (entity type LWPOLYLINE), which are planar by
            // definition.
            List<Entity> lws = new List<Entity>();

            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        TypedValue[] values = new TypedValue[1];
                        values.SetValue(new TypedValue((int)DxfCode.Start, "LWPOLYLINE"), 0);
                        SelectionFilter sf = new SelectionFilter(values);
                        // SelectAll ignores the pickfirst set and user input and scans the whole
                        // drawing with the filter; if nothing matches, Value is null, the loop
                        // throws, and the catch leaves the list empty.
                        PromptSelectionResult psr = ed.SelectAll(sf);
                        foreach (var id in psr.Value.GetObjectIds())
                        {
                            // Opened for read in a transaction that is disposed without Commit on
                            // return; nothing here changes the entities.
                            lws.Add((Entity)tr.GetObject(id, OpenMode.ForRead));
                        }
                    }
                    catch { }
                }
            }
            return lws;
        }

        /// <summary>
        /// Select all linework in the drawing
        /// </summary>
        /// <returns></returns>
        internal static List<Entity> SelectAllAutoCADLinework()
        {
            List<Entity> lws = new List<Entity>();

            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // The <or and or> operator pair makes the filter match LINE or POLYLINE
                        // entities; lightweight polylines have the separate type name LWPOLYLINE
                        // and are gathered by SelectAllAutoCADCoplanarLinework.
                        TypedValue[] values = new TypedValue[] { new TypedValue((int)DxfCode.Operator, "<or"), new TypedValue((int)DxfCode.Start, "LINE"), new TypedValue((int)DxfCode.Start, "POLYLINE"), new TypedValue((int)DxfCode.Operator, "or>") };
                        SelectionFilter sf = new SelectionFilter(values);
                        PromptSelectionResult psr = ed.SelectAll(sf);
                        foreach (var id in psr.Value.GetObjectIds())
                        {
                            lws.Add((Entity)tr.GetObject(id, OpenMode.ForRead));
                        }
                    }
                    catch { }
                }
            }
            return lws;
        }

        /// <summary>
        /// Returns all points in the drawing
        /// </summary>
        /// <returns></returns>
        internal static List<Entity> SelectAllAutoCADPoints()
        {
            List<Entity> points = new List<Entity>();

            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        TypedValue[] values = new TypedValue[1];
                        // POINT is the type name of plain AutoCAD point entities, so Civil 3D COGO
                        // points are not returned here.
                        values.SetValue(new TypedValue((int)DxfCode.Start, "POINT"), 0);
                        SelectionFilter sf = new SelectionFilter(values);
                        PromptSelectionResult psr = ed.SelectAll(sf);
                        foreach (var id in psr.Value.GetObjectIds())
                        {
                            points.Add((Entity)tr.GetObject(id, OpenMode.ForRead));
                        }
                    }
                    catch { }
                }
            }
            // Empty when the drawing has no point entities or when a read fails before the first
            // add.
            return points;
        }

        /// <summary>
        /// Returns all arcs in the drawing
        /// </summary>
        /// <returns></returns>
        internal static List<Entity> SelectAllAutoCADArcs()
        {
            List<Entity> arcs = new List<Entity>();

            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        TypedValue[] values = new TypedValue[1];
                        // Matches only ARC entities; arc segments inside polylines are not
                        // separate entities and are not included.
                        values.SetValue(new TypedValue((int)DxfCode.Start, "ARC"), 0);
                        SelectionFilter sf = new SelectionFilter(values);
                        PromptSelectionResult psr = ed.SelectAll(sf);
                        foreach (var id in psr.Value.GetObjectIds())
                        {
                            arcs.Add((Entity)tr.GetObject(id, OpenMode.ForRead));
                        }
                    }
                    catch { }
                }
            }
            return arcs;
        }

        /// <summary>
        /// Return all Points in the map, for manipulation in COM object space
        /// </summary>
        /// <returns></returns>
        internal static List<AcadEntity> SelectAllAutoCADPointsCOM()
        {
            // Uses the same named-set pattern as SelectAllAutoCADLineworkCOM, with a set named
            // "pts" that persists in the document between calls.
            List<AcadEntity> objSet = new List<AcadEntity>();
            // Create COM objects
            AcadSelectionSet oSS = null;

            // Create the filter type array
            short[] ft = new short[1];

            // Create the filter data values
            object[] fd = new object[] { "POINT" };

            // Get a handle for the document           
            IAcadDocument oDoc = ((IAcadApplication)Application.AcadApplication).ActiveDocument;

            // Create the selection set
            try { oSS = oDoc.SelectionSets.Item("pts"); } catch { }
            if (oSS == null) { oSS = oDoc.SelectionSets.Add("pts"); }
            // Cleared so that a second call does not return points left over from the first.
            oSS.Clear();

            // Use the SelectionSet COM object to select all points
            oSS.Select(AcSelect.acSelectionSetAll, null, null, ft, fd);
            // The select above filters with ft, whose single element keeps its default of zero,
            // the same value as DxfCode.Start, so it matches entities of type POINT.
            foreach (AcadEntity ent in oSS)
            {
                objSet.Add(ent);
            }
            return objSet;
        }

        /// <summary>
        /// Select single object and return
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns></returns>
        internal static object SelectSingleObject(string prompt)
        {
            // Null on a cancel, an empty pick or any exception; otherwise a clone of the picked
            // entity.
            object obj = null;
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        PromptSelectionResult psr = ed.SelectImplied();
                        SelectionSet ss = psr.Value;
                        PromptSelectionOptions pso = new PromptSelectionOptions();
                        // SingleOnly ends the selection prompt after one pick; the loop below
                        // still takes only the first id.
                        pso.SingleOnly = true;
                        pso.MessageForAdding = prompt;
                        psr = ed.GetSelection(pso);
                        ss = psr.Value;
                        // Throws when the prompt is cancelled and Value is null; the catch leaves
                        // obj null.
                        ObjectId[] ids = ss.GetObjectIds();

                        foreach (ObjectId id in ids)
                        {
                            // A copy, so it stays readable after the transaction ends.
                            obj = ((Entity)tr.GetObject(id, OpenMode.ForRead)).Clone();
                            break;
                        }
                    }
                    catch { }
                }
            }
            return obj;
        }

        /// <summary>
        /// Select a point from the screen
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns></returns>
        internal static Point3d SelectPointOnScreen(string prompt)
        {
            // Starts as the origin (0, 0, 0), which is returned if the prompt throws.
            Point3d pt = new Point3d();
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        PromptPointResult ppres = ed.GetPoint(prompt);
                        // The prompt status is not checked, so whatever Value holds is returned
                        // for any status, including a cancel.
                        pt = ppres.Value;
                    }
                    catch { }
                }
            }
            return pt;
        }

        /// <summary>
        /// Select another point from a known point using a rubberband
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        internal static Point3d SelectPointOnScreen(string prompt, Point3d pt)
        {
            Point3d result = new Point3d();
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        PromptPointOptions ppo = new PromptPointOptions(prompt);
                        // With a base point and UseDashedLine set, a dashed rubber-band line runs
                        // from pt to the cursor while the user picks. The returned point is not
                        // offset by pt.
                        ppo.BasePoint = pt; ppo.UseBasePoint = true; ppo.UseDashedLine = true;
                        PromptPointResult ppres = ed.GetPoint(ppo);
                        result = ppres.Value;
                    }
                    catch { }
                }
            }
            // The origin if the prompt throws; otherwise Value, whatever the status.
            return result;
        }

        /// <summary>
        /// Gets two points on-screen to define a direction
        /// </summary>
        /// <param name="sFirstPrompt"></param>
        /// <param name="ptFirst"></param>
        /// <param name="sSecondPrompt"></param>
        /// <param name="ptSecond"></param>
        internal static void PickTwoPointsToDefineDirection(string sFirstPrompt, ref Point3d ptFirst, string sSecondPrompt, ref Point3d ptSecond)
        {
            // Results leave through the ref parameters. If an exception is swallowed, each keeps
            // what it held at that moment, so ptFirst can be new while ptSecond still holds its
            // input value.
            Autodesk.AutoCAD.ApplicationServices.Document doc = null;
            Database db = null;
            Editor ed = null;
            Transaction tr = null;

            try
            {
                doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                ed = doc.Editor;

                // The parameterless overload takes the default write lock on the active document.
                using (doc.LockDocument())
                {
                    db = doc.Database;
                    // The active document's Database is not disposed here, because the document
                    // still uses it.
                    {
                        tr = db.TransactionManager.StartTransaction();
                        using (tr)
                        {
                            PromptPointResult ppr = ed.GetPoint(sFirstPrompt);
                            // Assigned before the second prompt because it serves as that prompt's
                            // base point for the rubber-band line; neither point's prompt status
                            // is checked.
                            ptFirst = ppr.Value;
                            PromptPointOptions ppo = new PromptPointOptions(sSecondPrompt);
                            ppo.BasePoint = ptFirst; ppo.UseBasePoint = true; ppo.UseDashedLine = true;
                            ppr = ed.GetPoint(ppo);
                            ptSecond = ppr.Value;
                            // Commit ends the transaction normally; nothing in it was changed.
                            tr.Commit();
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Allow the user to graphically select points to include in a point match
        /// </summary>
        /// <param name="PointNames"></param>
        /// <returns></returns>
        internal static List<int> SelectCOGOPoints(out List<string> PointNames)
        {
            // Point numbers go into the returned list, and points whose number is above a
            // threshold are reported by name through the out list instead.
            List<int> points = new List<int>();
            List<string> ptNames = new List<string>();
            // PointNames is bound to the same list the branches fill, so the out value holds every
            // name added below, and the final sort applies to it too.
            PointNames = ptNames;
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            // The COM Civil document, used only by the point-group branch to look points up by
            // number.
            Autodesk.AECC.Interop.UiLand.IAeccDocument aeccDoc = C3DCOM.AeccDoc;

            // The five keywords are matched below by comparing StringResult with the same
            // localized strings; Selection is the default.
            PromptKeywordOptions pkos = new PromptKeywordOptions(LocalizedStrings.PointSelection_Prompt);
            pkos.Keywords.Add(LocalizedStrings.PointSelection_Prompt_All);           // Index 0
            pkos.Keywords.Add(LocalizedStrings.PointSelection_Prompt_Numbers);       // Index 1
            pkos.Keywords.Add(LocalizedStrings.PointSelection_Prompt_Names);         // Index 2
            pkos.Keywords.Add(LocalizedStrings.PointSelection_Prompt_Group);         // Index 3
            pkos.Keywords.Add(LocalizedStrings.PointSelection_Prompt_Selection);     // Index 4
            pkos.Keywords.Default = LocalizedStrings.PointSelection_Prompt_Selection;
            pkos.AllowNone = true;

            PromptResult res = ed.GetKeywords(pkos);
            // Any non-OK result skips every branch and returns two empty lists.
            if (res.Status == PromptStatus.OK)
            {
                TransactionManager tm = db.TransactionManager;
                CivilDocument cDoc = CivilApplication.ActiveDocument;

                if (res.StringResult == LocalizedStrings.PointSelection_Prompt_All)
                {
                    using (doc.LockDocument())
                    {
                        using (Transaction tr = tm.StartTransaction())
                        {
                            try
                            {
                                // Every COGO point in the document is read. Numbers above
                                // 100000000 are listed by name and the rest by number; for example
                                // point 42 goes into points and point 100000001 into the names
                                // list.
                                foreach (var id in cDoc.GetAllPointIds())
                                {
                                    // PointNumber is cast to int only when it is at most
                                    // 100000000, which fits in int.
                                    CogoPoint pt = (CogoPoint)tr.GetObject(id, OpenMode.ForRead);
                                    if (pt.PointNumber > 100000000) { ptNames.Add(pt.PointName); }
                                    else { points.Add((int)pt.PointNumber); }
                                }
                            }
                            catch { }
                        }
                    }
                }
                else if (res.StringResult == LocalizedStrings.PointSelection_Prompt_Group)
                {
                    PointGroupSelection pgs = new PointGroupSelection();
                    // The dialog is modal; when no group is chosen, SelectedPointGroups is empty
                    // and nothing is added.
                    pgs.ShowDialog();
                    if (pgs.SelectedPointGroups.Count > 0)
                    {
                        foreach (Autodesk.AECC.Interop.Land.AeccPointGroup aeccPointGroup in pgs.SelectedPointGroups)
                        {
                            // Each group's Points is read as an int array of point numbers;
                            // numbers above 100000000 are looked up to record their name instead.
                            int[] pts = (int[])aeccPointGroup.Points;
                            for (int r = 0; r < pts.Length; r++)
                            {
                                if (pts[r] > 100000000)
                                {
                                    Autodesk.AECC.Interop.Land.AeccPoint pt = aeccDoc.Points.Find(pts[r]);
                                    try
                                    {
                                        ptNames.Add(pt.Name);
                                        // continue skips points.Add below, so a looked-up number
                                        // is never also added as a number; if reading the name
                                        // fails, the point is dropped from both lists.
                                        continue;
                                    }
                                    catch { continue; }
                                }
                                points.Add(pts[r]);
                            }
                        }
                    }
                }
                else if (res.StringResult == LocalizedStrings.PointSelection_Prompt_Names)
                {
                    PromptStringOptions pso = new PromptStringOptions(LocalizedStrings.PointSelection_Prompt_PointNames);
                    pso.AllowSpaces = true;
                    PromptResult namesResult = ed.GetString(pso);
                    // The input is trimmed, stripped of every space and split on commas, keeping
                    // only non-empty parts. For example " A1, B2,,C3 " becomes A1, B2 and C3;
                    // spaces inside a name are removed as well.
                    if (namesResult.StringResult.Length > 0)
                    {
                        string[] names = namesResult.StringResult.Trim().Replace(" ", "").Split(',');
                        for (int n = 0; n < names.Length; n++)
                        {
                            if (names[n].Trim().Length > 0)
                            {
                                ptNames.Add(names[n]);
                            }
                        }
                    }
                }
                else if (res.StringResult == LocalizedStrings.PointSelection_Prompt_Numbers)
                {
                    PromptStringOptions pso = new PromptStringOptions(LocalizedStrings.PointSelection_Prompt_PointNumbers);
                    pso.AllowSpaces = true;
                    PromptResult stRes = ed.GetString(pso);
                    if (stRes.StringResult.Length > 0)
                    {
                        // PointUtilities.GetPointNumbersFromTextList parses the text, and its list
                        // replaces points; an empty result shows a warning box.
                        points = Autodesk.Civil.Custom.Utilities.PointUtilities.GetPointNumbersFromTextList(stRes.StringResult);
                        if (points.Count == 0)
                        {
                            System.Windows.Forms.MessageBox.Show(LocalizedStrings.PointSelection_Msg_NoPoints, LocalizedStrings.ReportUtilities_Msg_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    // Reached for the Selection keyword and any other result. SelectObjects keeps
                    // only entities whose runtime class name is exactly CogoPoint and returns a
                    // single null element when none match.
                    object[] results = SelectObjects(LocalizedStrings.PointSelection_Prompt_SelectCOGOPoints, "CogoPoint");
                    if (results[0] == null)
                    {
                        System.Windows.Forms.MessageBox.Show(LocalizedStrings.PointSelection_Msg_NoPoints, LocalizedStrings.ReportUtilities_Msg_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // In this branch only numbers above 500000000 go to names; the rest,
                        // including those between 100000000 and 500000000, are added as numbers.
                        foreach (CogoPoint pt in results)
                        {
                            if (pt.PointNumber > 500000000) { ptNames.Add(pt.PointName); }
                            else { points.Add((int)pt.PointNumber); }
                        }
                    }
                }
            }

            // Sorted ascending with duplicates kept, so a point that belongs to two chosen groups
            // appears twice.
            points.Sort();
            if (ptNames.Count > 1)
            {
                ptNames.Sort();
            }
            return points;
        }

        /// <summary>
        /// Select any COGO point within a certain radius.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        internal static List<CogoPoint> SelectNearestPoints(CogoPoint pt, double tolerance)
        {
            List<CogoPoint> pts = new List<CogoPoint>();
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // Create first corner of selection window
                        Point3d cor1 = new Point3d((pt.Location.X + (Math.Cos(Math.PI / 4) * tolerance)), (pt.Location.Y + (Math.Sin(Math.PI / 4) * tolerance)), 0.0);
                        // Create second corner of selection window
                        Point3d cor2 = new Point3d((pt.Location.X + (Math.Cos(Math.PI / 4 * 5) * tolerance)), (pt.Location.Y + (Math.Sin(Math.PI / 4 * 5) * tolerance)), 0.0);
                        // The corners lie at 45 and 225 degrees on a circle of radius tolerance
                        // around the point, giving a square of side tolerance times root two
                        // inscribed in that circle, at z = 0. Example: point (100, 200) with
                        // tolerance 10 gives corners near (107.07, 207.07) and (92.93, 192.93).
                        // Points inside the circle but outside the square are not found.
                        TypedValue[] values = new TypedValue[1];
                        // AECC_COGO_POINT is the type name of Civil 3D COGO points, so only those
                        // pass the filter.
                        values.SetValue(new TypedValue((int)DxfCode.Start, "AECC_COGO_POINT"), 0);
                        SelectionFilter sf = new SelectionFilter(values);
                        // A crossing window also takes points whose graphics only partly lie
                        // inside it; the point passed in is included when it falls in the window.
                        PromptSelectionResult psr = ed.SelectCrossingWindow(cor1, cor2, sf);
                        foreach (var id in psr.Value.GetObjectIds())
                        {
                            pts.Add((CogoPoint)tr.GetObject(id, OpenMode.ForRead));
                        }
                    }
                    catch { }
                }
            }
            // Empty when nothing is found, because Value is then null and the catch swallows the
            // failure.
            return pts;
        }

        /// <summary>
        /// Select a keyword within a prompt
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        internal static string SelectKeyword(string prompt, string[] keywords)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // Keywords are added in array order; a null array throws, and the method
                        // returns null.
                        PromptKeywordOptions pko = new PromptKeywordOptions(prompt);
                        foreach (var word in keywords)
                        {
                            pko.Keywords.Add(word);
                        }

                        pko.AllowNone = false;
                        PromptResult pRes = ed.GetKeywords(pko);
                        // A cancel comes back as the literal string "Cancel", and callers compare
                        // with it; a keyword with that same text returns the same string.
                        if (pRes.Status == PromptStatus.Cancel) { return "Cancel"; }
                        else
                        {
                            return pRes.StringResult;
                        }
                    }
                    catch { }
                }
            }
            // Reached only when an exception is caught, since both paths above return.
            return null;
        }

        /// <summary>
        /// Select a keyword within a prompt, where this is a key and a display word
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        internal static string SelectKeyword(string prompt, List<string[]> keywords)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            using (doc.LockDocument(DocumentLockMode.ProtectedAutoWrite, null, null, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        PromptKeywordOptions pko = new PromptKeywordOptions(prompt);
                        foreach (string[] word in keywords)
                        {
                            // Each array supplies global name, local name and display name in that
                            // order, so it needs at least three elements; a shorter one throws,
                            // and the method returns null. For example { "Yes", "Yes", "Yes" }
                            // adds one keyword.
                            pko.Keywords.Add(word[0], word[1], word[2]);
                        }

                        pko.AllowNone = false;
                        PromptResult pRes = ed.GetKeywords(pko);
                        if (pRes.Status == PromptStatus.Cancel) { return "Cancel"; }
                        else
                        {
                            // StringResult holds the global name of the chosen keyword, the first
                            // element of its array.
                            return pRes.StringResult;
                        }
                    }
                    catch { }
                }
            }
            return null;
        }

        /// <summary>
        /// Select TIN surface from map or list
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="rejectMsg"></param>
        /// <returns></returns>
        internal static List<Autodesk.AutoCAD.DatabaseServices.ObjectId> SelectTinSurface(string prompt, string rejectMsg)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor axEd = doc.Editor;

            // The prompt gets a bracketed suffix saying Enter selects from a list, and AllowNone
            // lets that Enter come back as PromptStatus.None.
            PromptEntityOptions opt = new PromptEntityOptions(String.Format("{0} <{1}>", prompt, LocalizedStrings.PRESS_ENTER_TO_SELECT_FROM_LIST));
            opt.AllowNone = true;
            opt.SetRejectMessage(rejectMsg);
            // exactMatch true limits picks to objects whose class is exactly TinSurface.
            opt.AddAllowedClass(typeof(TinSurface), true);

            PromptEntityResult res = axEd.GetEntity(opt);
            // Any other status prompts the user again. Only OK, Cancel and None leave it:
            // Cancel gives an empty list, and None opens the surface list dialog.
            while (res.Status != PromptStatus.OK)
            {
                if (res.Status == PromptStatus.Cancel) { return new List<Autodesk.AutoCAD.DatabaseServices.ObjectId>(); }
                else if (res.Status == PromptStatus.None)
                {
                    // The dialog is modal. After it closes, each chosen COM surface's ObjectID
                    // becomes a managed ObjectId; the list is empty when none was chosen.
                    TinSurfaceSelection tss = new TinSurfaceSelection();
                    tss.ShowDialog();
                    List<Autodesk.AutoCAD.DatabaseServices.ObjectId> ids = new List<Autodesk.AutoCAD.DatabaseServices.ObjectId>();
                    foreach (Autodesk.AECC.Interop.Land.AeccTinSurface surf in tss.SelectedTinSurfaces)
                    {
                        ids.Add(new Autodesk.AutoCAD.DatabaseServices.ObjectId((IntPtr)surf.ObjectID));
                    }
                    return ids;
                }
                res = axEd.GetEntity(opt);
            }
            // A picked surface comes back as a one-element list, so callers handle the pick and
            // the dialog through the same list type.
            return new List<Autodesk.AutoCAD.DatabaseServices.ObjectId> { res.ObjectId };
        }

        #endregion
    }
}
