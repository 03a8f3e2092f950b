/*
 * Provides the shared static helpers behind exporting Civil 3D drawings to DWG or DGN. They cover
 * a switchable text log, saving a database in a chosen DWG release, binding, detaching or
 * exploding external references, renaming styles with a suffix, collecting drawings from a source
 * folder, and finding, loading and stopping a local MicroStation install. Most helpers act on the
 * active document through AcApi.CurDoc, lock it before writing, and turn exceptions into log
 * entries, so callers get a false, empty or null result instead of an exception. Temporary drawing
 * paths go into one shared list that DeleteTempDwgFiles empties. Folder scanning uses static flags
 * that viewModel_EventBuildLayoutsTree resets first, so the read-only dialog appears at most once
 * per scan and declining the drawing-count prompt empties the result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using DCAP = Autodesk.AutoCAD.ApplicationServices;
using MSDGN = Bentley.Interop.MicroStationDGN;

using System.Windows;
using System.Windows.Controls;

using System.Runtime.InteropServices;

using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.Source;
using AcPl = Autodesk.AutoCAD.PlottingServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.AeccExportToDwgDgn.View;
using System.Windows.Forms;
using System.Threading;
using Autodesk.AeccUi;
using Microsoft.Win32;
using Autodesk.Civil.AeccExportToDwgDgn.Properties;
using System.Diagnostics;
using Autodesk.Windows;
using Autodesk.Civil.AeccExportToDwgDgn.Source.ExportEntities;
using Autodesk.Civil.AeccExportToDwgDgn.ViewModel;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.DatabaseServices;
using System.Security;
using System.Runtime.ExceptionServices;
using System.Linq;
using ACP=Autodesk.AutoCAD.PlottingServices;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;

namespace Autodesk.Civil.AeccExportToDwgDgn.Source
{
    static partial class Utils
    {
        #region Log Functions
        /// <summary>
        /// ShowLog is a readonly false, so WriteLog returns before touching the disk and WriteLog,
        /// WriteExceptionLog and PrintTimeSpanLog produce no output.
        /// </summary>
        private readonly static bool ShowLog = false;
        private readonly static string LogFile = @"c:\temp\c3dExportLog.txt";
        /// <summary>
        /// Appends one timestamped line to LogFile and echoes it to Trace. The folder is created on
        /// first use, and an I/O failure is swallowed so logging cannot stop the caller.
        /// </summary>
        internal static void WriteLog(string str)
        {
            if (!ShowLog)
                return;

            try
            {
                string dir = Path.GetDirectoryName(LogFile);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                // Append mode creates the file when it is absent and keeps earlier lines
                // otherwise. Closing the writer flushes the buffered line before the stream is
                // closed.
                FileStream fs = new FileStream(LogFile, FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                string info = DateTime.Now.ToString() + " " + str;
                Trace.WriteLine(info);
                sw.WriteLine(info);
                sw.Close();
                fs.Close();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// When MSLTSCALE is on, folds the current annotation scale into LTSCALE and then turns
        /// MSLTSCALE off. Example: LTSCALE 2 with a current scale whose DrawingUnits is 50 becomes
        /// 100. Returns true only when this change was made; a null database, MSLTSCALE already off
        /// or any exception returns false.
        /// </summary>
        internal static Boolean HandleLTScale(Database db)
        {
            try
            {
                if (db != null && db.MsLtScale)
                {
                    // Header variables are written from outside a command, so the active document
                    // is locked first.
                    using (AcApi.CurDoc.LockDocument())
                    {
                        // LTSCALE is multiplied before MSLTSCALE is cleared, so the value read
                        // from Cannoscale is the one that was in effect while MSLTSCALE was on.
                        db.Ltscale *= db.Cannoscale.DrawingUnits;
                        db.MsLtScale = false;
                    }
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        internal static void WriteExceptionLog(string exceptionPoint, System.Exception ex)
        {
            WriteLog(string.Format("!Exception here - {0}, {1}", exceptionPoint, ex.Message));
        }

        /// <summary>
        /// Threshold in minutes: 0.5 means only runs longer than 30 seconds are reported.
        /// </summary>
        private const Double MinPrintTimeSpan = 0.5;
        /// <summary>
        /// tsFrom holds a tick count as a TimeSpan, and Duration makes the difference positive
        /// whichever order it was taken in. Example: a start 40 seconds ago gives 0.67 minutes,
        /// above MinPrintTimeSpan, so it is logged; 20 seconds gives 0.33 and nothing is written.
        /// </summary>
        internal static void PrintTimeSpanLog(TimeSpan tsFrom)
        {
            TimeSpan tsNow = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan tdDuration = tsNow.Subtract(tsFrom).Duration();
            if (tdDuration.TotalMinutes > MinPrintTimeSpan)
            {
                Utils.WriteLog(string.Format("[Export time] {0} minutes", tdDuration.TotalMinutes));
            }
        }
        #endregion

        /// <summary>
        /// Explodes one entity into a new collection. ObjectId.GetObject opens through the top
        /// transaction, so the caller must have one running. The pieces Explode yields are not in
        /// any database, so the caller must add or dispose them. On failure the error is logged
        /// with the entity's class and DXF name, and the collection, possibly empty, is still
        /// returned.
        /// </summary>
        internal static DBObjectCollection ExplodeEntityAtCurDB(ObjectId objId)
        {
            string objName = string.Empty;
            DBObjectCollection objC = new DBObjectCollection();
            try
            {
                Entity ent = (Entity)objId.GetObject(OpenMode.ForRead);
                if (ent != null)
                {
                    objName = ent.ObjectId.ObjectClass.Name + " " + ent.ObjectId.ObjectClass.DxfName;
                    ent.Explode(objC);
                }
            }
            catch (System.Exception ex)
            {
                WriteExceptionLog(string.Format(" ExplodeEntityAtCurDB {0}", objName), ex);
            }

            return objC;
        }

        internal const string SlashChar = @"\";
        internal const string DwgFileSuffix = ".dwg";
        internal const string TxtFileSuffix = ".txt";
        private const string standardLower = "standard";
        /// <summary>
        /// Maps the dialog's release choice to a DwgVersion: Current and AutoCAD2013 both save as
        /// AC1027, and AutoCAD2004, for example, saves as AC1800. Any other enum value returns
        /// false without writing. A failing SaveAs is logged and gives false.
        /// </summary>
        internal static bool SaveToDwg(Database db, string sFileName, ViewModelEnum.DwgVersion dwgVersion)
        {
            System.Exception exceptionRet = null;
            try
            {
                switch (dwgVersion)
                {
                    case ViewModelEnum.DwgVersion.Current:
                    case ViewModelEnum.DwgVersion.AutoCAD2013:
                        db.SaveAs(sFileName, DwgVersion.AC1027);
                        break;
                    case ViewModelEnum.DwgVersion.AutoCAD2010:
                        db.SaveAs(sFileName, DwgVersion.AC1024);
                        break;
                    case ViewModelEnum.DwgVersion.AutoCAD2007:
                        db.SaveAs(sFileName, DwgVersion.AC1021);
                        break;
                    case ViewModelEnum.DwgVersion.AutoCAD2004:
                        db.SaveAs(sFileName, DwgVersion.AC1800);
                        break;
                    case ViewModelEnum.DwgVersion.AutoCAD2000:
                        db.SaveAs(sFileName, DwgVersion.AC1015);
                        break;
                    default:
                        return false;
                }
            }
            catch (System.Exception ex)
            {
                exceptionRet = ex;
            }
            // The exception is only captured in the catch and logged here, so every failure path
            // ends in the same log call and a false result.
            if (exceptionRet != null)
            {
                WriteExceptionLog("SaveToDwg", exceptionRet);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads MicroStation's MS_DWGDATA workspace variable and returns it when it names an
        /// existing folder. Otherwise it falls back to the layer-standards folder under the AutoCAD
        /// all-users data folder. When MsApi has no application object the method returns an empty
        /// string at once, without trying that fallback.
        /// </summary>
        internal static string GetDefaultDwsFilePath()
        {
            MsApi msApi = new MsApi();
            if (msApi.pApp == null)
                return string.Empty;

            try
            {
                string wsDataPath = msApi.pApp.ActiveWorkspace.ConfigurationVariableValue("MS_DWGDATA", true);
                // MicroStation is asked to quit before the value is checked, so it is closed
                // whether or not the path turns out usable. The call does not wait for the process
                // to end.
                QuitMicroStation(msApi, false);
                if (!string.IsNullOrEmpty(wsDataPath))
                {
                    if (Directory.Exists(wsDataPath))
                        return wsDataPath;
                }
            }
            catch
            {
                // The same quit runs when reading the variable throws, and then control falls
                // through to the registry fallback.
                QuitMicroStation(msApi, false);
            }

            return GetDefaultDwsFilePath_FromACADEnv();
        }

        /// <summary>
        /// Builds "&lt;AllUsersFolder&gt;\Data\Layer Standards" from the AllUsersFolder value under
        /// the current user's product root key. Example: "D:\Shared\App" becomes
        /// "D:\Shared\App\Data\Layer Standards". Returns an empty string when that folder does not
        /// exist or any step throws.
        /// </summary>
        internal static string GetDefaultDwsFilePath_FromACADEnv()
        {
            try
            {
                string prodRootKey = HostApplicationServices.Current.UserRegistryProductRootKey;
                string keyACAD = @"HKEY_CURRENT_USER\" + prodRootKey;
                string keyValueACAD = string.Empty;
                // Registry.GetValue returns the empty default when the value name is missing but
                // null when the key itself is missing. A null makes the EndsWith call throw, which
                // the catch below logs before an empty string is returned.
                string programDataPath = (string)Microsoft.Win32.Registry.GetValue(keyACAD, "AllUsersFolder", keyValueACAD);

                if (!programDataPath.EndsWith(SlashChar))
                    programDataPath += SlashChar;
                programDataPath += "Data" + SlashChar + "Layer Standards";
                if (Directory.Exists(programDataPath))
                    return programDataPath;
            }
            catch (System.Exception ex)
            {
                WriteExceptionLog("GetDefaultDwsFilePath_FromACADEnv", ex);
            }

            return string.Empty;
        }
        /// <summary>
        /// Paths registered here are removed as a group by DeleteTempDwgFiles.
        /// GetNotExistingTempDwgFile and AddTempDwgFile add to the list.
        /// </summary>
        static List<string> gTempFilesShouldDeleted = new List<string>();
        /// <summary>
        /// Builds an unused temporary drawing path in the source drawing's folder and registers it
        /// for cleanup. Example: "C:\work\site.dwg" gives "C:\work\TBD-site-&lt;random&gt;.dwg".
        /// </summary>
        internal static string GetNotExistingTempDwgFile(string sourceDwgFile)
        {
            string sFolder = Path.GetDirectoryName(sourceDwgFile);
            if (!sFolder.EndsWith(SlashChar))
                sFolder += SlashChar;

            string sFileRandom = "TBD-" + Path.GetFileNameWithoutExtension(sourceDwgFile) + "-" + Path.GetRandomFileName();
            // GetRandomFileName returns a name with its own dot and extension. Stripping that
            // extension leaves only the .dwg suffix added below.
            sFileRandom = Path.GetFileNameWithoutExtension(sFileRandom);
            string sFileWithoutSuffix = sFolder + sFileRandom;
            string sFileWithSuffix = sFileWithoutSuffix + DwgFileSuffix;
            int i = 0;
            // While the name is taken a counter goes before the suffix, giving "<name>0.dwg", then
            // "<name>1.dwg", and so on. Each try rebuilds from sFileWithoutSuffix, so counters do
            // not pile up.
            while (File.Exists(sFileWithSuffix))
            {
                sFileWithSuffix = string.Format("{0}{1}{2}",
                    sFileWithoutSuffix,
                    (i++).ToString(),
                    DwgFileSuffix);
            }
            // The path is registered before any file exists there, so cleanup also covers a save
            // that failed halfway.
            gTempFilesShouldDeleted.Add(sFileWithSuffix);
            return sFileWithSuffix;
        }

        /// <summary>
        /// Same naming scheme as GetNotExistingTempDwgFile but with a .txt suffix. The path is not
        /// registered for cleanup, and the separator is appended without checking for one already
        /// there. HasWriteAccessToFolder uses it to name its probe file.
        /// </summary>
        internal static string GetNotExistingTxtFile(string sourceDwgFile)
        {
            string sFolder = Path.GetDirectoryName(sourceDwgFile) + SlashChar;

            string sFileRandom = "TBD-" + Path.GetFileNameWithoutExtension(sourceDwgFile) + "-" + Path.GetRandomFileName();
            sFileRandom = Path.GetFileNameWithoutExtension(sFileRandom);
            string sFileWithoutSuffix = sFolder + sFileRandom;
            string sFileWithSuffix = sFileWithoutSuffix + TxtFileSuffix;
            int i = 0;
            while (File.Exists(sFileWithSuffix))
            {
                sFileWithSuffix = string.Format("{0}{1}{2}",
                    sFileWithoutSuffix,
                    (i++).ToString(),
                    TxtFileSuffix);
            }
            return sFileWithSuffix;
        }

        internal static void AddTempDwgFile(string tempDwgFile)
        {
            gTempFilesShouldDeleted.Add(tempDwgFile);
        }

        /// <summary>
        /// Deletes every registered drawing together with its side files, then empties the list.
        /// Failures are logged per file inside DeleteTempDwgFile, so one failed delete does not
        /// stop the rest and the list is cleared anyway.
        /// </summary>
        internal static void DeleteTempDwgFiles()
        {
            foreach (string file in gTempFilesShouldDeleted)
            {
                DeleteTempDwgFile(file);
            }
            gTempFilesShouldDeleted.Clear();
        }

        /// <summary>
        /// Deletes a drawing and the .bak, .dwl and .dwl2 files whose paths differ only by the
        /// swapped suffix. Example: "C:\T\A.DWG" is lowered to "c:\t\a.dwg", which also covers
        /// "c:\t\a.bak". Windows paths ignore case, so the lowered path still names the same files.
        /// If one delete throws, the remaining side files of that drawing are skipped and the error
        /// is logged.
        /// </summary>
        internal static void DeleteTempDwgFile(string dwgFilePath)
        {
            // Lowercasing lets an upper-case ".DWG" match DwgFileSuffix in the Replace calls
            // below.
            dwgFilePath = dwgFilePath.ToLower();

            try
            {
                if (File.Exists(dwgFilePath))
                    File.Delete(dwgFilePath);

                string bak = dwgFilePath.Replace(DwgFileSuffix, ".bak");
                if (File.Exists(bak))
                    File.Delete(bak);

                string dwl = dwgFilePath.Replace(DwgFileSuffix, ".dwl");
                if (File.Exists(dwl))
                    File.Delete(dwl);

                string dwl2 = dwgFilePath.Replace(DwgFileSuffix, ".dwl2");
                if (File.Exists(dwl2))
                    File.Delete(dwl2);
            }
            catch (System.Exception ex)
            {
                WriteExceptionLog(string.Format("DeleteTempDwgFile file is {0}", dwgFilePath), ex);
            }
        }

        /// <summary>
        /// A null or empty path is ignored, and a failed delete is logged instead of thrown.
        /// </summary>
        internal static void DeleteFile(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                    return;

                if (File.Exists(filePath))
                    File.Delete(filePath);
            }
            catch (System.Exception ex)
            {
                WriteExceptionLog(string.Format("DeleteFile file is {0}", filePath), ex);
            }
        }

        /// <summary>
        /// For each name, closes the first open document whose Filename matches ignoring case,
        /// discarding unsaved changes. The caller's list is emptied afterwards, so the same list
        /// cannot close documents twice. A failure closing one document is logged and the remaining
        /// names are still handled.
        /// </summary>
        internal static void CloseDocumentsByFileNames(List<string> fileNames)
        {
            try
            {
                if (fileNames == null || fileNames.Count == 0)
                    return;
                foreach (string f in fileNames)
                {
                    string fileName = f.ToLower().Trim();
                    foreach (DCAP.Document doc in DCAP.Core.Application.DocumentManager)
                    {
                        if (string.Compare(doc.Database.Filename, fileName, true) == 0)
                        {
                            try
                            {
                                DCAP.DocumentExtension.CloseAndDiscard(doc);
                            }
                            catch (System.Exception ex)
                            {
                                WriteExceptionLog(string.Format("CloseDocumentsByFileNames file={0}", fileName), ex);
                            }
                            // Leaving the inner loop right after the close means DocumentManager
                            // is not enumerated further once a document has been removed from it.
                            break;
                        }
                    }
                }
                fileNames.Clear();
            }
            catch (System.Exception ex)
            {
                WriteExceptionLog(string.Format("CloseDocumentsByFileNames"), ex);
            }
        }

        /// <summary>
        /// Dispatches the export's xref option on the active document. The four bind variants bind
        /// DWG xrefs, Detach removes them, and Ignore leaves the drawing as it is. Exceptions are
        /// logged.
        /// </summary>
        internal static void HandleXrefs(ViewModelEnum.XREFOption xrefOption)
        {
            try
            {

                // insertBind is true for every bind variant. bExplode is true only for BindExplode
                // and BindInsertExplode.
                bool insertBind = true;
                bool bExplode = (xrefOption == ViewModelEnum.XREFOption.BindInsertExplode ||
                                 xrefOption == ViewModelEnum.XREFOption.BindExplode);
                switch (xrefOption)
                {
                    case ViewModelEnum.XREFOption.Bind:
                    case ViewModelEnum.XREFOption.BindInsert:
                    case ViewModelEnum.XREFOption.BindExplode:
                    case ViewModelEnum.XREFOption.BindInsertExplode:
                        //bind
                        GetXrefNamesAndBind(AcApi.CurDoc, insertBind, bExplode);
                        break;
                    case ViewModelEnum.XREFOption.Detach:
                        DetachXrefs();
                        break;
                    case ViewModelEnum.XREFOption.Ignore:
                        break;
                }

            }
            catch (System.Exception ex)
            {
                WriteExceptionLog("HandleXrefs", ex);
            }
        }

        /// <summary>
        /// Detaches every DWG xref of the active document inside one locked transaction. Errors
        /// here are shown in a message box rather than written to the log.
        /// </summary>
        static void DetachXrefs()
        {
            try
            {
                Autodesk.AutoCAD.ApplicationServices.Document doc = AcApi.CurDoc;
                Database db = doc.Database;
                using (doc.LockDocument())
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // Resolving first lets each node's xref database and file name be read
                        // below. If resolving fails, the message is shown and detaching still goes
                        // ahead.
                        db.ResolveXrefs(true, false);
                    }
                    catch (System.Exception exp)
                    {
                        System.Windows.Forms.MessageBox.Show(exp.ToString());
                    }

                    XrefGraph xg = db.GetHostDwgXrefGraph(true);
                    int numXrefs = xg.NumNodes;
                    int nodeIndex = 1;
                    // Node 0 of the xref graph is the host drawing itself, so the loop runs while
                    // any real xref remains that has not been skipped. The graph is rebuilt after
                    // every pass because detaching changes the node order.
                    while (numXrefs > nodeIndex)
                    {
                        // Only the node at nodeIndex is examined each pass. If that node is not a
                        // .dwg xref it is not detached, and the index moves on to the next node.
                        XrefGraphNode xNode = xg.GetXrefNode(nodeIndex);
                        // The file name is lowercased so ".DWG" matches the suffix. Example: nodes
                        // [host, a.dwg, b.dwg]. a.dwg is detached and the rebuilt graph is [host,
                        // b.dwg]. The index stays at 1, b.dwg is detached, only the host is left
                        // and the loop ends.
                        if (((BlockTableRecord)tr.GetObject(xNode.BlockTableRecordId,
                            OpenMode.ForRead)).GetXrefDatabase(true).Filename.ToLower().EndsWith(Source.Utils.DwgFileSuffix))
                        {
                            db.DetachXref(xNode.BlockTableRecordId);
                        }
                        else
                        {
                            nodeIndex++;
                        }
                        xg = db.GetHostDwgXrefGraph(true);
                        numXrefs = xg.NumNodes;
                    }
                    // The detaches take effect only through this commit, after the whole graph has
                    // been processed.
                    tr.Commit();
                }
            }
            catch (System.Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// True when the active drawing has at least one resolved, top-level DWG xref. It goes
        /// through GetXrefNames, which also detaches xrefs that are not resolved.
        /// </summary>
        internal static bool HasXref(Autodesk.AutoCAD.ApplicationServices.Document docCur)
        {
            return Source.Utils.GetXrefNames(docCur).Count > 0;
        }

        /// <summary>
        /// Returns the names of resolved, non-nested xrefs whose file ends in .dwg, in graph order
        /// from node 1, because node 0 is the host drawing. Resolved nested xrefs are skipped.
        /// Xrefs in any other non-resolved state are detached as they are met.
        /// </summary>
        static internal List<string> GetXrefNames(Autodesk.AutoCAD.ApplicationServices.Document docCur)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = docCur;
            Database db = doc.Database;
            Transaction tr = db.TransactionManager.StartTransaction();
            using (doc.LockDocument())
            using (tr)
            {
                BlockTable bt = (BlockTable)tr.GetObject(
                    db.BlockTableId, OpenMode.ForRead);
                XrefStatus status = ((BlockTableRecord)tr.GetObject(
                    bt[BlockTableRecord.ModelSpace], OpenMode.ForRead)).XrefStatus;

                // Resolving refreshes every node's status before the graph is read. Passing false
                // to GetHostDwgXrefGraph leaves ghost nodes out of it.
                db.ResolveXrefs(true, false);
                XrefGraph xg = db.GetHostDwgXrefGraph(false);
                int numXrefs = xg.NumNodes;
                List<string> xrefNames = new List<string>();
                for (int i = 1; i < numXrefs; i++)
                {
                    XrefGraphNode xNode = xg.GetXrefNode(i);

                    BlockTableRecord xBtr = (BlockTableRecord)tr.GetObject(xNode.BlockTableRecordId, OpenMode.ForRead);
                    string name = xNode.Name;
                    if (xNode.XrefStatus == XrefStatus.Resolved && !xNode.IsNested)
                    {
                        if (xBtr.GetXrefDatabase(true).Filename.ToLower().EndsWith(Source.Utils.DwgFileSuffix))
                        {
                            xrefNames.Add(name);
                        }
                    }
                    else if (xNode.XrefStatus != XrefStatus.NotAnXref &&
                             xNode.XrefStatus != XrefStatus.Resolved)
                    {
                        //detach
                        db.DetachXref(xNode.BlockTableRecordId);
                    }
                }
                return xrefNames;
            }
        }

        /// <summary>
        /// Runs the same scan as GetXrefNames but also collects each matching block table record
        /// id, then binds them all with one BindXrefs call in the same transaction. insertBind true
        /// binds Insert-style, so symbol names keep their own names instead of taking the xref-name
        /// prefix. The names collected are returned even when binding fails, which is logged. An
        /// earlier failure returns the names gathered so far.
        /// </summary>
        internal static List<string> GetXrefNamesAndBind(Autodesk.AutoCAD.ApplicationServices.Document docCur, bool insertBind, bool bExplode)
        {
            List<string> xrefNames = new List<string>();
            try
            {
                Autodesk.AutoCAD.ApplicationServices.Document doc = docCur;
                Database db = doc.Database;

                using (doc.LockDocument())
                {
                    ObjectIdCollection xIDs = new ObjectIdCollection();
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        BlockTable bt = (BlockTable)tr.GetObject(
                            db.BlockTableId, OpenMode.ForRead);

                        // Get the model space

                        BlockTableRecord ms = (BlockTableRecord)tr.GetObject(
                            bt[BlockTableRecord.ModelSpace], OpenMode.ForRead);

                        db.ResolveXrefs(true, false);
                        XrefGraph xg = db.GetHostDwgXrefGraph(false);
                        int numXrefs = xg.NumNodes;

                        // Starting at 1 skips the host drawing, which is node 0 of the graph.
                        for (int i = 1; i < numXrefs; i++)
                        {
                            XrefGraphNode xNode = xg.GetXrefNode(i);

                            BlockTableRecord xBtr = (BlockTableRecord)tr.GetObject(xNode.BlockTableRecordId, OpenMode.ForRead);
                            string name = xNode.Name;
                            if (xNode.XrefStatus == XrefStatus.Resolved && !xNode.IsNested)
                            {
                                if (xBtr.GetXrefDatabase(true).Filename.ToLower().EndsWith(DwgFileSuffix))
                                {
                                    xrefNames.Add(name);
                                    xIDs.Add(xBtr.ObjectId);
                                }
                            }
                            else if (xNode.XrefStatus != XrefStatus.NotAnXref &&
                                     xNode.XrefStatus != XrefStatus.Resolved)
                            {
                                //detach
                                db.DetachXref(xNode.BlockTableRecordId);
                            }
                        }
                        //bind

                        try
                        {
                            // A single call binds every collected xref. A failure is logged and
                            // the transaction is still committed, so the detaches made above stay.
                            db.BindXrefs(xIDs, insertBind);
                        }
                        catch (System.Exception exBind)
                        {
                            WriteExceptionLog("GetXrefNamesAndBind db.BindXrefs", exBind);
                        }

                        tr.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                WriteExceptionLog("GetXrefNamesAndBind", ex);
            }
            return xrefNames;
        }


        /// <summary>
        /// True when the block name, or the part before its last '_', equals one of the xref names.
        /// Example with ["Site"]: "Site" and "Site_2" both match, "Road_2" does not. A name whose
        /// only '_' is its first character is compared whole.
        /// </summary>
        private static bool BlockReferenceExplodeNeeded(string blockName, List<string> _xrefBlockNames)
        {
            int idx = blockName.LastIndexOf('_');
            string nameBeforeSuffix = string.Empty;
            if (idx > 0)
            {
                nameBeforeSuffix = blockName.Substring(0, idx);
            }
            foreach (string xblockName in _xrefBlockNames)
            {
                if (nameBeforeSuffix == xblockName || blockName == xblockName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Collects model-space block references that are visible and on a layer that is not
        /// frozen, off or hidden, keeping those whose name matches an xref name. They are passed to
        /// ExBlockReference.ExplodeBlockReferenceCollection under the document lock. That call
        /// comes after the scanning transaction has ended.
        /// </summary>
        internal static void ExplodeXrefBlockRefernces(List<string> sXrefNames)
        {
            using (AcApi.CurDoc.LockDocument())
            {

                Database db = AcApi.CurDatabase;
                BlockTable bt = null;
                Entity ent = null;
                DBObjectCollection dboc = new DBObjectCollection();

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                    foreach (ObjectId id in (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
                    {
                        ent = (Entity)id.GetObject(OpenMode.ForRead);
                        if (ent != null)
                        {
                            if (ent is Autodesk.AutoCAD.DatabaseServices.BlockReference)
                            {
                                if (ent.Visible)
                                {
                                    // The layer test stops references that would not show in the
                                    // drawing from being exploded into visible geometry.
                                    LayerTableRecord layer = (LayerTableRecord)ent.LayerId.GetObject(OpenMode.ForRead);
                                    if (!layer.IsFrozen && !layer.IsOff && !layer.IsHidden)
                                    {
                                        if (BlockReferenceExplodeNeeded((ent as Autodesk.AutoCAD.DatabaseServices.BlockReference).Name, sXrefNames))
                                            dboc.Add(ent);
                                    }
                                }
                            }
                        }
                    }

                }

                ExBlockReference.ExplodeBlockReferenceCollection(db, null, null, dboc);
            }
        }

        /// <summary>
        /// Appends suffix to the name of every Civil style in the drawing by walking
        /// CivilDocument.Styles. A failure reaching this level is logged.
        /// </summary>
        static internal void RenameStyles(Autodesk.AutoCAD.ApplicationServices.Document docCur, string suffix)
        {

            try
            {
                CivilDocument cDoc = CivilDocument.GetCivilDocument(docCur.Database);
                renameStylesInCollection(cDoc.Styles, suffix);
            }
            catch (System.Exception ex)
            {
                Source.Utils.WriteExceptionLog("RenameStyles", ex);
            }
        }

        /// <summary>
        /// Walks every public property of root by reflection. StyleCollectionBase properties have
        /// their styles renamed, TreeOidWrapper properties are walked recursively, and all other
        /// property types are ignored.
        /// </summary>
        private static void renameStylesInCollection(TreeOidWrapper root, string suffix)
        {
            foreach (PropertyInfo pInfo in root.GetType().GetProperties())
            {
                if (pInfo.PropertyType.IsSubclassOf(typeof(StyleCollectionBase)))
                {
                    StyleCollectionBase childCollection = pInfo.GetGetMethod().Invoke(root, null) as StyleCollectionBase;

                    // Names are read into an array first, so each style can be found by its
                    // current name in the loop below. The clash check then sees every name in the
                    // collection, including ones already renamed.
                    string[] styleNameArray = new string[childCollection.Count];
                    for (int i = 0; i < childCollection.Count; i++)
                    {
                        ObjectId id = childCollection[i];
                        StyleBase style = id.GetObject(OpenMode.ForRead) as StyleBase;
                        styleNameArray[i] = style.Name;
                    }

                    for (int i = 0; i < childCollection.Count; i++)
                    {
                        try
                        {
                            StyleBase style = childCollection[styleNameArray[i]].GetObject(OpenMode.ForWrite) as StyleBase;
                            string newStyleName = style.Name + suffix;
                            // Example with suffix "-X" and styles "Basic" and "Basic-X". "Basic-X"
                            // already exists, so the first style becomes "Basic-X-X". The second
                            // then tries "Basic-X-X", finds it taken in the updated array, and
                            // becomes "Basic-X-X-X".
                            while (HasStyleName(styleNameArray, newStyleName))
                            {
                                newStyleName += suffix;
                            }
                            style.Name = newStyleName;
                            // Storing the new name keeps the array in step with the collection, so
                            // later styles do not take it.
                            styleNameArray[i] = newStyleName;
                        }
                        catch (System.Exception exStyle)
                        {
                            // A style that cannot be opened or renamed is logged and skipped, and
                            // the loop goes on with the next one.
                            WriteLog(exStyle.Message);
                        }
                    }
                }
                else if (pInfo.PropertyType.IsSubclassOf(typeof(TreeOidWrapper)))
                {
                    renameStylesInCollection(pInfo.GetGetMethod().Invoke(root, null) as TreeOidWrapper, suffix);
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match: string == in C# compares ordinally.
        /// </summary>
        private static bool HasStyleName(string[] styleNameArray, string styleName)
        {
            int n = styleNameArray.Length;
            for (int i = 0; i < n; i++)
            {
                if (styleNameArray[i] == styleName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Explodes every model-space block reference that is visible and on a shown layer, with no
        /// name filter. It works on the given database and takes no document lock, so a caller
        /// passing an open document's database has to lock it first.
        /// </summary>
        internal static void ExplodeAllBlockRefernces(Database db)
        {
            Transaction tr = db.TransactionManager.StartTransaction();
            BlockTable bt = null;
            Entity ent = null;
            DBObjectCollection dboc = new DBObjectCollection();

            using (tr)
            {
                bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                foreach (ObjectId id in (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
                {
                    ent = (Entity)id.GetObject(OpenMode.ForRead);
                    if (ent != null)
                    {
                        if (ent is Autodesk.AutoCAD.DatabaseServices.BlockReference)
                        {
                            if (ent.Visible)
                            {
                                LayerTableRecord layer = (LayerTableRecord)ent.LayerId.GetObject(OpenMode.ForRead);
                                if (!layer.IsFrozen && !layer.IsOff && !layer.IsHidden)
                                {
                                    dboc.Add(ent);
                                }
                            }
                        }
                    }
                }
            }

            ExBlockReference.ExplodeBlockReferenceCollection(db, null, null, dboc);
        }

        /// <summary>
        /// TileMode true makes the Model tab current. It is written only when a layout tab is
        /// active, and only under the document lock.
        /// </summary>
        internal static void SwitchCurDocToModelSpace()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApi.CurDoc;
            if (doc != null && !doc.Database.TileMode)
            {
                using (doc.LockDocument())
                {
                    doc.Database.TileMode = true;
                }
            }
        }

        /// <summary>
        /// False when there is no active document or a layout tab is current.
        /// </summary>
        internal static bool IsCurDocModelSpaceActive()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApi.CurDoc;
            return (doc != null && doc.Database.TileMode);
        }

        /// <summary>
        /// DWGTITLED is 0 for a drawing never saved under a name. The message box appears only when
        /// the caller asks for it. If reading the variable throws, the method returns true.
        /// </summary>
        internal static bool IsCurrentDwgReadyForExport(bool showMsgBoxWhenDwgUnnamed)
        {
            bool bIsDwgNamed = true;
            try
            {
                string sCaption = Resources.STRING_EXPORT_CIVIL_3D_DRAWING;
                if (System.Convert.ToInt16(DCAP.Core.Application.GetSystemVariable("DWGTITLED")) == 0)
                {
                    bIsDwgNamed = false;
                }
                if (!bIsDwgNamed && showMsgBoxWhenDwgUnnamed)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.STRING_DWG_NOT_NAMED,
                        sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
            }
            return bIsDwgNamed;
        }

        /// <summary>
        /// DBMOD is nonzero once the drawing has changed since it was last saved. If reading it
        /// throws, the method returns false.
        /// </summary>
        internal static bool IsCurrentDwgUnSaved()
        {
            bool bIsDwgModified = false;
            try
            {
                if (System.Convert.ToInt16(DCAP.Core.Application.GetSystemVariable("DBMOD")) != 0)
                {
                    bIsDwgModified = true;
                }
            }
            catch (System.Exception ex)
            {
            }
            return bIsDwgModified;
        }

        static ExportViewModel _exportViewModel = null;
        /// <summary>
        /// Each call builds a new view model and replaces the static reference. The export and
        /// close commands are bound to that same new instance.
        /// </summary>
        internal static ExportViewModel GetExportViewModel()
        {
            _exportViewModel = new ExportViewModel();
            _exportViewModel.HelpCommand = new HelpCommand();
            _exportViewModel.ExportCommand = new ExportCommand(_exportViewModel);
            _exportViewModel.CloseCommand = new CloseCommand(_exportViewModel);
            return _exportViewModel;
        }
        #region Get layout drawings
        /// <summary>
        /// Returns null when there is no active document. An unnamed drawing yields a view model
        /// whose ExportLayouts is never assigned, with no message shown.
        /// </summary>
        internal static ExportLayoutsViewModel GetCurDocLayouts(ExportViewModel vm, bool includeSheets)
        {
            if (AcApi.CurDoc == null)
                return null;

            ExportLayoutsViewModel ret = new ExportLayoutsViewModel();
            if (Source.Utils.IsCurrentDwgReadyForExport(false /*not popup a messagebox*/))
            {
                ret.ExportLayouts = Source.Utils.GetExportLayoutsCurDB(vm, AcApi.CurDoc.Database, includeSheets);
            }
            return ret;
        }
        /// <summary>
        /// These attributes let the per-drawing catch below also receive corrupted-state
        /// exceptions, such as access violations, from reading a damaged file under .NET Framework,
        /// so one bad drawing does not end the scan.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        internal static ExportLayoutsViewModel viewModel_EventBuildLayoutsTree(ExportViewModel vm, 
            string sourceFolder, bool includeSubFolders, bool includeSheets, ref Boolean selectAnotherSourceFolder)
        {
            // Builds one tree item per drawing found in the source folder. The static folder-scan
            // flags are reset first, so each call can show the read-only dialog again and start a
            // fresh count prompt.
            ExportLayoutsViewModel eLayoutsVM = new ExportLayoutsViewModel();
            List<ExportTreeViewItem> list = new List<ExportTreeViewItem>();
            eLayoutsVM.ExportLayouts = list;

            selectAnotherSourceFolder = false;
            Source.Utils._hasPop_SourceFolderReadOnlyTaskDialog = false;
            Source.Utils._sourceFolderReadOnly_CancelExport = false;
            List<string> drawings = Source.Utils.GetAllDrawingsInFolder(sourceFolder, includeSubFolders, ref selectAnotherSourceFolder);
            // Null means stop: the user chose another folder at the count prompt, the scan
            // returned null, or the user cancelled at the read-only dialog.
            if (selectAnotherSourceFolder || drawings == null || Source.Utils._sourceFolderReadOnly_CancelExport)
                return null;

            foreach (string drawing in drawings)
            {
                try
                {
                    Database db = null;
                    // A drawing that is already open is read through its document's database,
                    // which keeps unsaved edits. Otherwise the file is read from disk.
                    Autodesk.AutoCAD.ApplicationServices.Document doc = AcApi.GetTheOpenedDocument(drawing);
                    if (doc == null)
                    {
                        db = Source.Utils.GetDbByReadDwgFile(drawing);
                    }
                    else
                    {
                        db = doc.Database;
                    }
                    if (db != null)
                    {
                        ExportTreeViewItem item = GetTreeViewItem(vm, db, includeSheets);
                        if (item != null)
                        {
                            list.Add(item);
                        }
                        // Only databases read from disk are disposed; an open document's database
                        // stays with its document.
                        if (doc == null)
                            db.Dispose();
                    }
                }
                catch (System.Exception ex)
                {
                    WriteExceptionLog("viewModel_EventBuildLayoutsTree", ex);
                }
            }
            return eLayoutsVM;
        }
        #endregion

        /// <summary>
        /// Reads a drawing into a database that has no default content and no document. The file is
        /// read with FileShare.Read, no code-page conversion and no password. Returns null when the
        /// file is missing or reading fails. The caller owns the result and must dispose it.
        /// </summary>
        public static Database GetDbByReadDwgFile(string file)
        {
            Database ndb = null;
            try
            {
                if (System.IO.File.Exists(file))
                {
                    ndb = new Database(false, true);
                    ndb.ReadDwgFile(file, FileShare.Read, false, null);
                }
            }
            catch (System.Exception ex)
            {
                if (ndb != null)
                    ndb.Dispose();
                ndb = null;
                WriteExceptionLog(string.Format("GetDbByReadDwg: file is {0}", file), ex);
            }
            return ndb;
        }

        /// <summary>
        /// Returns at most one tree item, for db. When the drawing's folder cannot be written, the
        /// read-only dialog is shown and an empty list comes back; the dialog's choice is not read
        /// here.
        /// </summary>
        internal static List<ExportTreeViewItem> GetExportLayoutsCurDB(ExportViewModel vm, Database db, bool includeSheets)
        {
            List<ExportTreeViewItem> list = new List<ExportTreeViewItem>();

            try
            {
                string sDwgPath = db.Filename;
                // The comparison is case-sensitive, so any Filename whose extension is not exactly
                // ".dwg" makes OriginalFileName choose the folder to check.
                if (System.IO.Path.GetExtension(sDwgPath) != Source.Utils.DwgFileSuffix)
                {
                    sDwgPath = db.OriginalFileName;
                }
                string sDir = System.IO.Path.GetDirectoryName(sDwgPath);
                if (!HasWriteAccessToFolder(sDir))
                {
                    SourceFolderReadOnlyTaskDialog task = new SourceFolderReadOnlyTaskDialog(sDir);
                    task.ShowDialog();

                    return list;
                }
            }
            catch
            {
            }


            // Also reached when the folder check threw, because that catch is empty.
            ExportTreeViewItem item = GetTreeViewItem(vm, db, includeSheets);
            if (item != null)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Tests write access by creating and deleting a probe text file. Example: "D:\in\" is
        /// trimmed to "D:\in", and the probe is named "D:\in\TBD-1-&lt;random&gt;.txt". A missing
        /// folder or a failed create gives false. The finally block deletes the probe on every
        /// path, and when no probe was named DeleteFile returns at once on the empty path.
        /// </summary>
        internal static bool HasWriteAccessToFolder(string folderPath)
        {
            string random_txt_file = string.Empty;
            try
            {
                if (!Directory.Exists(folderPath))
                    return false;

                if (folderPath.EndsWith(@"\"))
                    folderPath = folderPath.Substring(0, folderPath.Length - 1);

                random_txt_file = Source.Utils.GetNotExistingTxtFile(folderPath + @"\" + "1.txt");

                try
                {
                    using (FileStream fs = new FileStream(random_txt_file, FileMode.Create))
                    using (TextWriter tw = new StreamWriter(fs))
                        tw.WriteLine(" ");
                }
                catch
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Source.Utils.DeleteFile(random_txt_file);
            }
        }

        /// <summary>
        /// Null means the registry has not been checked yet. After the first check the result holds
        /// for the rest of the process.
        /// </summary>
        static bool? _bIsMicrostationInstalled = null;
        static bool _loadMicroStationDGNAssembly = false;
        /// <summary>
        /// The first read searches the registry once and caches the result. If MicroStation is
        /// found, the interop assembly is loaded from the "assemblies" folder beside its executable
        /// through ProxyDomain and copied next to the host executable. Later reads only return the
        /// cached value.
        /// </summary>
        internal static bool IsMicroStationInstalled
        {
            get
            {
                if (_bIsMicrostationInstalled == null)
                {
                    string exeFile;
                    _bIsMicrostationInstalled = GetIsMicrostationInstalled(out exeFile);
                    if (_bIsMicrostationInstalled == true && !_loadMicroStationDGNAssembly)
                    {
                        FileInfo fi = new FileInfo(exeFile);
                        string microStationDgnDll = fi.DirectoryName + @"\assemblies\" +
                                                    @"bentley.interop.microstationdgn.dll";
                        if (File.Exists(microStationDgnDll))
                        {
                            ProxyDomain pd = new ProxyDomain();
                            pd.LoadAssembly(microStationDgnDll);
                            CopyFileToExeFolder(microStationDgnDll);
                        }
                        // Set whether or not the assembly file existed, so loading is not tried
                        // again.
                        _loadMicroStationDGNAssembly = true;
                    }
                }

                if (_bIsMicrostationInstalled == true)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Copies the file into the folder of the current process's main executable, overwriting
        /// any copy already there. Failures, such as no write permission there, are logged.
        /// </summary>
        private static void CopyFileToExeFolder(string sourceFile)
        {
            try
            {
                if (!File.Exists(sourceFile))
                    return;
                string fileName = Path.GetFileName(sourceFile);
                String targetFile = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                targetFile = Path.GetDirectoryName(targetFile);
                if (!targetFile.EndsWith(@"\"))
                    targetFile += @"\";
                targetFile += fileName;
                WriteLog("CopyFileToAcadFolder targetFile=" + targetFile);
                File.Copy(sourceFile, targetFile, true);
            }
            catch (System.Exception ex)
            {
                WriteExceptionLog("CopyFileToAcadFolder", ex);
            }
        }
        /// <summary>
        /// Tries two registry sources in turn: uninstall entries, using DisplayName and
        /// InstallLocation, then the 32-bit Bentley MicroStation key, using ProductName and
        /// ProgramPath. The full path of the first ustation.exe found is returned through
        /// sUstationExe, which stays empty when nothing is found.
        /// </summary>
        internal static bool GetIsMicrostationInstalled(out string sUstationExe)
        {
            string microProductKeyName = "DisplayName";
            string microProductKeyValue = "MicroStation";
            string installKeyName = "InstallLocation";
            string exeName = "ustation.exe";
            string regKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            sUstationExe = string.Empty;

            bool isInstalled = FindMicrostationLocation(ref sUstationExe, microProductKeyName,
                    microProductKeyValue, installKeyName, exeName, regKeyName);

            if (!isInstalled)
            {
                microProductKeyName = "ProductName";
                installKeyName = "ProgramPath";
                regKeyName = @"SOFTWARE\Wow6432Node\Bentley\MicroStation";
                isInstalled = FindMicrostationLocation(ref sUstationExe, microProductKeyName,
                    microProductKeyValue, installKeyName, exeName, regKeyName);
            }
            return isInstalled;
        }
        /// <summary>
        /// For each subkey of HKLM\regKeyName whose microProductKeyName value contains
        /// microProductKeyValue (case-sensitive), searches the install folder and all its
        /// subfolders for exeName. The first exact match wins. Returns false when the key is
        /// missing or nothing matches. Exceptions from the folder search are not caught here.
        /// </summary>
        internal static bool FindMicrostationLocation(ref string sUstationExe, string microProductKeyName,
            string microProductKeyValue, string installKeyName, string exeName, string regKeyName)
        {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(regKeyName);
            if (rk != null)
            {
                string[] keyNames = rk.GetSubKeyNames();
                foreach (string sKeyname in keyNames)
                {
                    RegistryKey subKey = rk.OpenSubKey(sKeyname);
                    object obj = subKey.GetValue(microProductKeyName);
                    if (obj != null && obj.ToString().Contains(microProductKeyValue))
                    {
                        // When no install path is recorded, the path is blank and the entry is
                        // skipped.
                        string sMicroInstall = "  ";
                        object objInstallPath = subKey.GetValue(installKeyName);
                        if (objInstallPath != null)
                        {
                            sMicroInstall = objInstallPath.ToString();
                        }
                        if (string.IsNullOrWhiteSpace(sMicroInstall))
                            continue;
                        DirectoryInfo di = new DirectoryInfo(sMicroInstall);
                        FileInfo[] fis = di.GetFiles(exeName, SearchOption.AllDirectories);
                        for (int i = 0; i < fis.Length; i++)
                        {
                            // GetFiles matches its pattern ignoring case, but this equality is
                            // case-sensitive, so only a lowercase "ustation.exe" is accepted.
                            if (fis[i].Name == exeName)
                            {
                                sUstationExe = fis[i].FullName;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when any running process has a main-module path containing both "ustation.exe" and
        /// "microstation", in lower case.
        /// </summary>
        internal static bool IsMicrostationRunning()
        {
            bool bRunning = false;
            Process[] ps = Process.GetProcesses();
            foreach (Process p in ps)
            {
                string modulePath = "";
                try
                {
                    // Reading Modules throws for processes this one cannot inspect, for example
                    // protected ones or ones of another bitness. Their path stays empty and they
                    // fail the test below.
                    modulePath = p.Modules[0].FileName.ToLower();
                }
                catch
                {
                }
                if (modulePath.Contains("ustation.exe") && modulePath.Contains("microstation"))
                {
                    bRunning = true;
                    break;
                }
            }
            return bRunning;
        }

        /// <summary>
        /// Kills processes named "ustation" whose module path also passes the MicroStation check.
        /// Kill does not wait for exit, and every error is swallowed.
        /// </summary>
        internal static void KillMicrostation()
        {
            try
            {
                Process[] ps = Process.GetProcessesByName("ustation");
                foreach (Process p in ps)
                {
                    string modulePath = "";
                    try
                    {
                        modulePath = p.Modules[0].FileName.ToLower();
                    }
                    catch
                    {
                    }
                    if (modulePath.Contains("ustation.exe") && modulePath.Contains("microstation"))
                    {
                        p.Kill();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Accepts a path only when it contains a backslash, the part before the last one is an
        /// existing folder, and FileInfo accepts the whole string. The file itself need not exist.
        /// Example: "C:\out\a.dwg" with C:\out present is valid, while "a.dwg" or a name containing
        /// ':' after the drive is not.
        /// </summary>
        internal static bool IsValidFile(string sFileName)
        {
            bool bValid = false;
            int pos = sFileName.LastIndexOf(@"\");
            if (pos < 0)
                return bValid = false;

            DirectoryInfo di = new DirectoryInfo(sFileName.Substring(0, pos));   //path not exist
            if (!di.Exists)
                return bValid = false;

            try
            {
                FileInfo fi = new FileInfo(sFileName);
                bValid = true;
            }
            catch (ArgumentException) { bValid = false; }
            catch (PathTooLongException) { bValid = false; }
            catch (NotSupportedException) { bValid = false; }
            return bValid;
        }


        #region Get All Drawings From SourceFolder
        #region IsContinueUseCurSourceFolder
        /// <summary>
        /// Shows the many-files task dialog over the main window and returns true unless the button
        /// id checked below is chosen. Without a main window it returns false, which
        /// DrawingsAddRange treats as the user declining and so clears the list.
        /// </summary>
        public static bool IsContinueUseCurSourceFolder()
        {
            if (ExtensionApplication.mainWind == null)
            {
                return false;
            }
            //  Create the TaskDialog object:
            Autodesk.Windows.TaskDialog dialog = Autodesk.Windows.TaskDialog.CreateFromFile(
                //   Define the content.xaml to use:
                new Uri("/AeccUiTaskDialogContent;component/TaskDialogs.xaml",
                    UriKind.Relative),
                //   Specify the key from the content.xaml to load:
                "Export.ManyFilesInSourceFolder"
                );
            System.Windows.Interop.WindowInteropHelper helper =
                new System.Windows.Interop.WindowInteropHelper(ExtensionApplication.mainWind);
            int sOpId = dialog.Show(helper.Handle);
            if (sOpId == 1002/*Select another folder*/)
            {
                return false;
            }
            return true;
        }
        #endregion IsContinueUseCurSourceFolder

        /// <summary>
        /// Delegates the search for Civil 3D entities to HasAeccEntities.
        /// </summary>
        public static bool DbHasCivilEntities(Database db)
        {
            return new HasAeccEntities(db).HasC3DEntities();
        }

        #region Export dwg support for multi AnnoScales
        /// <summary>
        /// Collects every AnnotationScale in the database's annotation-scale context collection.
        /// Any failure returns whatever was gathered, possibly an empty list.
        /// </summary>
        private static List<AnnotationScale> getAnnotationScales(Database db)
        {
            List<AnnotationScale> listRet = new List<AnnotationScale>();
            try
            {
                ObjectContextManager ocm = db.ObjectContextManager;
                if (ocm != null)
                {
                    ObjectContextCollection scaleContextCollection = ocm.GetContextCollection("ACDB_ANNOTATIONSCALES");
                    if (scaleContextCollection != null)
                    {
                        foreach (ObjectContext obj in scaleContextCollection)
                        {
                            if (obj is AnnotationScale)
                            {
                                AnnotationScale objOfscale = (AnnotationScale)obj;
                                listRet.Add(objOfscale);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return listRet;
        }
        /// <summary>
        /// Returns db.Cannoscale when the scale collection is available. Otherwise, or on any
        /// exception, it returns a newly constructed AnnotationScale.
        /// </summary>
        private static AnnotationScale getCurrentAnnotationScale(Database db)
        {
            AnnotationScale aCurScale = new AnnotationScale();
            try
            {
                ObjectContextManager ocm = db.ObjectContextManager;
                if (ocm != null)
                {
                    ObjectContextCollection scaleContextCollection = ocm.GetContextCollection("ACDB_ANNOTATIONSCALES");
                    if (scaleContextCollection != null)
                    {
                        aCurScale = db.Cannoscale;
                    }
                }
            }
            catch (System.Exception)
            {
            }

            return aCurScale;
        }
        /// <summary>
        /// Makes current the scale in db whose Name equals aCurScale's. Matching by name lets a
        /// scale read from one database select its counterpart in another. When no name matches,
        /// CANNOSCALE is left unchanged.
        /// </summary>
        private static void setCurrentAnnotationScale(Database db, AnnotationScale aCurScale)
        {
            try
            {
                ObjectContextManager ocm = db.ObjectContextManager;
                if (ocm != null)
                {
                    ObjectContextCollection scaleContextCollection = ocm.GetContextCollection("ACDB_ANNOTATIONSCALES");
                    if (scaleContextCollection != null)
                    {
                        foreach (ObjectContext obj in scaleContextCollection)
                        {
                            if (obj is AnnotationScale)
                            {
                                AnnotationScale objOfscale = (AnnotationScale)obj;
                                if (objOfscale.Name == aCurScale.Name)
                                {
                                    db.Cannoscale = objOfscale;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Adds a fresh AnnotationScale for each given scale, copying Name, PaperUnits and
        /// DrawingUnits, so the added objects belong to this database. A scale that fails to add is
        /// skipped, and the transaction is committed for the others.
        /// </summary>
        private static void addAnnotationScales(Database db, List<AnnotationScale> listScales)
        {
            try
            {
                Transaction tr = db.TransactionManager.StartTransaction();
                using (tr)
                {
                    ObjectContextManager ocm = db.ObjectContextManager;
                    if (ocm != null)
                    {
                        ObjectContextCollection scaleContextCollection = ocm.GetContextCollection("ACDB_ANNOTATIONSCALES");
                        foreach (AnnotationScale a in listScales)
                        {
                            try
                            {
                                AnnotationScale aCurScaleCopy = new AnnotationScale();
                                aCurScaleCopy.Name = a.Name;
                                aCurScaleCopy.PaperUnits = a.PaperUnits;
                                aCurScaleCopy.DrawingUnits = a.DrawingUnits;
                                scaleContextCollection.AddContext(aCurScaleCopy);
                            }
                            catch
                            {
                            }
                        }
                    }
                    tr.Commit();
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Tries to remove every annotation scale by name, ignoring each failure, so scales that
        /// cannot be removed stay in the collection.
        /// </summary>
        private static void removeAnnotationScales(Database db)
        {
            try
            {
                ObjectContextManager ocm = db.ObjectContextManager;
                if (ocm != null)
                {
                    ObjectContextCollection scaleContextCollection = ocm.GetContextCollection("ACDB_ANNOTATIONSCALES");
                    if (scaleContextCollection != null)
                    {
                        foreach (ObjectContext obj in scaleContextCollection)
                        {
                            if (obj is AnnotationScale)
                            {
                                AnnotationScale objOfscale = (AnnotationScale)obj;
                                try
                                {
                                    scaleContextCollection.RemoveContext(objOfscale.Name);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// LOCALROOTPREFIX, trimmed, with a trailing backslash guaranteed so file and folder names
        /// can be appended directly.
        /// </summary>
        public static string C3DLocalAppPath
        {
            get
            {
                string appPathC3D = Convert.ToString(DCAP.Core.Application.GetSystemVariable("LOCALROOTPREFIX")).Trim();
                if (!appPathC3D.EndsWith(@"\"))
                    appPathC3D += @"\";
                return appPathC3D;
            }
        }

        /// <summary>
        /// null means the count prompt has not been shown, false that the user chose to continue,
        /// and true that the user declined. GetAllDrawingsInFolder resets it at the start of each
        /// scan.
        /// </summary>
        static bool? _canceledByUserOnGettingAllDrawingsInFolder = null;
        static string _currentSourceFolder = string.Empty;
        /// <summary>
        /// Returns the .dwg files in sourceFolder, and in its subfolders when includeSubFolder is
        /// set. Returns null when the user cancels at the read-only dialog.
        /// selectAnotherSourceFolder is set true only when the count prompt was declined, and a
        /// missing folder gives an empty list with it false.
        /// </summary>
        public static List<string> GetAllDrawingsInFolder(string sourceFolder, bool includeSubFolder, 
            ref bool selectAnotherSourceFolder)
        {
            List<string> allDwgInFolder = new List<string>();
            
            _canceledByUserOnGettingAllDrawingsInFolder = null;
            _currentSourceFolder = sourceFolder;
            if (Directory.Exists(sourceFolder))
            {
                //add extra backslash for case of root path. e.g. d:\ or c:\
                if (sourceFolder.EndsWith(":"))
                {
                    // Without the backslash, a bare drive such as "d:" means the current directory
                    // on that drive rather than its root.
                    sourceFolder += @"\";
                }

                // The top folder is scanned first so its write check and dialog come before the
                // subfolder walk. With includeSubFolder that folder is scanned again inside
                // GetAllDrawingsIncludeSubFolders, but _hasPop_SourceFolderReadOnlyTaskDialog
                // keeps the dialog from appearing twice.
                List<string> topDwgInFolder = GetAllDrawingsInTopFolder(sourceFolder);
                if (_sourceFolderReadOnly_CancelExport)
                    return null;

                if (includeSubFolder)
                {
                    allDwgInFolder = GetAllDrawingsIncludeSubFolders(sourceFolder);
                }
                else
                {
                    allDwgInFolder = topDwgInFolder;
                }
            }
            selectAnotherSourceFolder = _canceledByUserOnGettingAllDrawingsInFolder == true;
            return allDwgInFolder;
        }

        /// <summary>
        /// Set once the read-only dialog has been shown, so later folders in the same scan do not
        /// show it again.
        /// </summary>
        internal static bool _hasPop_SourceFolderReadOnlyTaskDialog = false;
        /// <summary>
        /// True when the user chose to cancel the export at the read-only dialog. It stops every
        /// later folder scan in the same run.
        /// </summary>
        internal static bool _sourceFolderReadOnly_CancelExport = false;
        /// <summary>
        /// Returns the drawings directly in sourceFolder. An empty list comes back when the folder
        /// is not writable, when scanning was already cancelled, or when listing files throws.
        /// </summary>
        private static List<string> GetAllDrawingsInTopFolder(string sourceFolder)
        {
            List<string> topDwgInFolder = new List<string>();
            if (_canceledByUserOnGettingAllDrawingsInFolder == true || _sourceFolderReadOnly_CancelExport)
                return topDwgInFolder;

            try
            {
                string[] selectedDirFiles = Directory.GetFiles(sourceFolder, "*" + DwgFileSuffix, SearchOption.TopDirectoryOnly);
                topDwgInFolder.AddRange(selectedDirFiles);

                bool bHasWriteAccess = true;
                // A folder with no drawings skips the write probe and so never triggers the
                // dialog.
                if (topDwgInFolder.Count > 0)
                {
                    bHasWriteAccess = HasWriteAccessToFolder(sourceFolder);
                }
                if (!bHasWriteAccess)
                {
                    topDwgInFolder.Clear();
                    if (!_hasPop_SourceFolderReadOnlyTaskDialog)
                    {
                        _hasPop_SourceFolderReadOnlyTaskDialog = true;

                        SourceFolderReadOnlyTaskDialog task = new SourceFolderReadOnlyTaskDialog(sourceFolder);
                        
                        // The dialog's result is kept so callers can stop the whole scan; any
                        // other choice only drops this folder's drawings.
                        _sourceFolderReadOnly_CancelExport = (task.ShowDialog() ==
                            SourceFolderReadOnlyTaskDialog.FolderReadonlyOption.CancelExport);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (System.Exception)
            {
            }
            return topDwgInFolder;
        }

        /// <summary>
        /// The drawing count above which DrawingsAddRange shows the
        /// continue-or-choose-another-folder prompt.
        /// </summary>
        private const Int32 _drawingCountAlertLimit = 200; 
        /// <summary>
        /// Walks depth-first: the folder's own drawings first, then each subfolder in the order
        /// GetDirectories returns them. Returns null when the user cancels at the read-only dialog.
        /// An access or I/O error keeps what was gathered for this folder before it.
        /// </summary>
        private static List<string> GetAllDrawingsIncludeSubFolders(string sourceFolder)
        {
            //get Drawings Top folder
            List<string> allDwgInDir = new List<string>();
            if (_canceledByUserOnGettingAllDrawingsInFolder == true || _sourceFolderReadOnly_CancelExport)
                return allDwgInDir;

            List<string> topDwgInDir = GetAllDrawingsInTopFolder(sourceFolder);
            if (_sourceFolderReadOnly_CancelExport)
                return null;

            try
            {
                //get Drawings subFolders (recursive)
                string[] selectedSubDirs = Directory.GetDirectories(sourceFolder);
                if (selectedSubDirs.Length > 0)
                {
                    DrawingsAddRange(allDwgInDir, topDwgInDir);
                    foreach (string subFolder in selectedSubDirs)
                    {
                        // A recursive call can return null after a read-only cancel;
                        // DrawingsAddRange ignores null.
                        DrawingsAddRange(allDwgInDir, GetAllDrawingsIncludeSubFolders(subFolder));
                    }
                }
                else
                {
                    DrawingsAddRange(allDwgInDir, topDwgInDir);
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (System.Exception)
            {
            }
            return allDwgInDir;
        }
        /// <summary>
        /// avoid drawings number > _drawingCountAlertLimit for advanced user
        /// </summary>
        private static void DrawingsAddRange(List<string> sourceDrawings, List<string> drawingsTobeAdded)
        {
            // Example with the limit of 200: 150 top-level drawings and then 80 from a subfolder
            // make 230, so the prompt shows once. Continuing sets the flag false and the prompt is
            // not shown again. Declining clears the list and sets it true, so each later call also
            // clears and returns.
            if (_canceledByUserOnGettingAllDrawingsInFolder == true)
            {
                sourceDrawings.Clear();
                return;
            }
            if (drawingsTobeAdded == null)
                return;
            sourceDrawings.AddRange(drawingsTobeAdded);
            if (!_canceledByUserOnGettingAllDrawingsInFolder.HasValue && sourceDrawings.Count > _drawingCountAlertLimit)
            {
                if (Source.Utils.IsContinueUseCurSourceFolder())
                {
                    _canceledByUserOnGettingAllDrawingsInFolder = false;
                }
                else
                {
                    sourceDrawings.Clear();
                    _canceledByUserOnGettingAllDrawingsInFolder = true;
                }
            }
        }
        #endregion Get All Drawings From SourceFolder

        #region Export LayoutS support 
        /// <summary>
        /// Creates the parent folder of destFile when it is missing. Returns false only when
        /// checking or creating the folder throws.
        /// </summary>
        public static bool CreateDirIfNotExists(string destFile)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(destFile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destFile));
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as CreateDirIfNotExists, but for a folder path given directly.
        /// </summary>
        public static bool CreateFolderIfNotExists(string folderName)
        {
            try
            {
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static bool FileNotWriteable(string filePath)
        {
            return !FileWriteable(filePath);
        }
        /// <summary>
        /// Opening with FileShare.None fails while any other handle to the file is open, including
        /// one held by this process, so such files are reported as not writeable. Any unexpected
        /// exception also gives false.
        /// </summary>
        public static bool FileWriteable(string filePath)
        {
            var isWriteable = false;
            try
            {
                var fileInfo = new FileInfo(filePath);

                // If the file doesn't exist, it is writable.
                if (!fileInfo.Exists)
                {
                    isWriteable = true;
                }
                else
                {
                    FileStream stream = null;
                    try
                    {
                        // If the file can be opened for exclusive access it means that the file
                        // is no longer locked by another process.
                        stream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        isWriteable = true;
                    }
                    catch (System.Exception)
                    {

                        isWriteable = false;
                    }
                    finally
                    {
                        if (stream != null)
                            stream.Close();
                    }
                }
            }
            catch (System.Exception)
            {

                // Shouldn"t pop exception
                isWriteable = false;
            }
            return isWriteable;
        }

        /// <summary>
        /// Folder under the local root prefix where the template drawings are looked for.
        /// </summary>
        internal static string GetSeedFilePath()
        {
            return Source.Utils.C3DLocalAppPath + "Template" + @"\" + "AutoCAD Template";
        }

        /// <summary>
        /// Appends the file name to DGNMAPPINGPATH, adding a backslash only when the path lacks
        /// one. Example: "D:\maps" and "D:\maps\" both give "D:\maps\DgnSetups.ini".
        /// </summary>
        internal static string GetDgnMappingFilePath()
        {
            string sys_setVal = Convert.ToString(DCAP.Core.Application.GetSystemVariable("DGNMAPPINGPATH"));
            return sys_setVal + (sys_setVal.EndsWith(@"\") ? "" : @"\") + "DgnSetups.ini";
        }

        /// <summary>
        /// Reads the setup names from the shared GlobalDgnSetupsIniFile. Reset is called first only
        /// when forceReadIniFile is true; otherwise whatever that shared object holds is returned.
        /// </summary>
        internal static void GetDgnMappingSetupsFromIniFile(out List<string> lstNames, bool forceReadIniFile)
        {
            DgnSetupsIniFile dgnSetupsIniFile = DgnSetupsIniFile.GlobalDgnSetupsIniFile;
            if (forceReadIniFile)
                dgnSetupsIniFile.Reset();
            lstNames = dgnSetupsIniFile.ExportMappingSetups;
        }
        #endregion
        
        /// <summary>
        /// Quits MicroStation only when a matching process is running. With waitQuit set, it polls
        /// once a second for up to 100 checks, about 100 seconds, and then waits 3 more seconds.
        /// Example: a process gone after 5 checks gives about 8 seconds in all.
        /// </summary>
        internal static void QuitMicroStation(MsApi msApi, bool waitQuit)
        {
            if (IsMicrostationRunning())
            {
                msApi.pApp.Quit();

                if (waitQuit)
                {
                    int i = 0;
                    while (IsMicrostationRunning() && i < 100)
                    {
                        Thread.Sleep(1000);
                        i++;
                    }
                    Thread.Sleep(3000);
                }
            }
        }
        /// <summary>
        /// Process-wide static state with no synchronization. Values set for one export stay
        /// visible to every later reader until they are reset.
        /// </summary>
        internal static bool ExportingOneLayoutToDwg = false;
        internal static ExportOneLayoutInfo ExportOneLayoutInfo = null;
        internal static Dictionary<string, string> OriginalNameResolvedName_Map = null;
    }
}
