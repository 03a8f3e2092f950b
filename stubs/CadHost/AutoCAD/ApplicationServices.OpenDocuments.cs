// Stand-in for the CAD host's document handling (Autodesk.AutoCAD.ApplicationServices): drawings
// opened from their files and new ones from a template, as documents, and modeless dialogs. The
// host's command line reads its input on the thread that shows the dialogs, so a modeless dialog
// keeps that thread until it is hidden, handling its messages meanwhile.
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using CadHost;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        /// <summary>Shows the form and handles its messages until it is hidden (it may hide and show again in between).</summary>
        public static void ShowModelessDialog(Form formToShow)
        {
            formToShow.Show();
            ApplicationContext context = new ApplicationContext();
            System.EventHandler idle = (s, e) =>
            {
                if (!formToShow.Visible)
                    context.ExitThread();
            };
            System.Windows.Forms.Application.Idle += idle;
            try
            {
                System.Windows.Forms.Application.Run(context);
            }
            finally
            {
                System.Windows.Forms.Application.Idle -= idle;
            }
        }
    }

    public partial class DocumentCollection
    {
        /// <summary>Opens the drawing file as a new, active document; the stand-in saves a document only when asked.</summary>
        public Document Open(string fileName, bool forReadOnly) => Open(fileName);

        /// <summary>A new drawing, a copy of the template's (an empty one without a template), never saved yet, as the active document.</summary>
        public Document Add(string templateFileName)
        {
            Database db = templateFileName.Length > 0 ? DrawingFile.Read(templateFileName) : new Database();
            db.Filename = db.OriginalFileName = string.Empty;
            db.SetSystemVariable("DWGTITLED", (short)0);
            Document doc = new Document(db);
            m_documents.Add(doc);
            MdiActiveDocument = doc;
            return doc;
        }
    }
}
