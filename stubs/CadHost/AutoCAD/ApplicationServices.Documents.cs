// Stand-in for the CAD host's document handling (Autodesk.AutoCAD.ApplicationServices): closing a
// document without saving it.
using System.Linq;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class DocumentExtension
    {
        public static void CloseAndDiscard(this Document doc)
        {
            Application.DocumentManager.Close(doc);
        }
    }

    public partial class DocumentCollection
    {
        internal void Close(Document doc)
        {
            m_documents.Remove(doc);
            if (MdiActiveDocument == doc)
                MdiActiveDocument = m_documents.LastOrDefault();
        }
    }
}
