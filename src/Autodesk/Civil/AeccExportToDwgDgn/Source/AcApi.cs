using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.AeccExportToDwgDgn.Source
{
    /// <summary>
    /// The host's documents as the export sees them.
    /// </summary>
    internal static class AcApi
    {
        internal static Document CurDoc
        {
            get { return Application.DocumentManager.MdiActiveDocument; }
        }

        internal static Database CurDatabase
        {
            get { return CurDoc.Database; }
        }

        /// <summary>
        /// The open document of the drawing file, or null when it isn't open.
        /// </summary>
        internal static Document GetTheOpenedDocument(string fileName)
        {
            foreach (Document doc in Application.DocumentManager)
            {
                if (string.Compare(doc.Database.Filename, fileName, StringComparison.OrdinalIgnoreCase) == 0)
                    return doc;
            }
            return null;
        }
    }
}
