// Stand-in for the CAD host's application services (Autodesk.AutoCAD.ApplicationServices and its
// Core namespace): the open documents, system variables, and what a command sends to the
// command line. The host program (CadHost.CommandLine) runs the commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using CadHost;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>
        /// CMDNAMES is the stack of running commands joined by apostrophes (LINE'GDD); the others
        /// are the active drawing's, with their defaults (DWGTITLED is 0 with none open).
        /// </summary>
        public static object GetSystemVariable(string name)
        {
            if (string.Equals(name, "CMDNAMES", StringComparison.OrdinalIgnoreCase))
                return CommandLine.Current?.CommandNames ?? string.Empty;
            if (string.Equals(name, "DWGTITLED", StringComparison.OrdinalIgnoreCase) && DocumentManager.MdiActiveDocument == null)
                return (short)0;
            return DocumentManager.MdiActiveDocument.Database.GetSystemVariable(name);
        }

        public static void SetSystemVariable(string name, object value)
        {
            DocumentManager.MdiActiveDocument.Database.SetSystemVariable(name, value);
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    /// <summary>The same application as Core.Application, under the name the other files use.</summary>
    public static partial class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);
        public static void SetSystemVariable(string name, object value) => Core.Application.SetSystemVariable(name, value);
    }

    public partial class DocumentCollection : IEnumerable
    {
        private readonly List<Document> m_documents = new List<Document>();

        public Document MdiActiveDocument { get; set; }
        public int Count => m_documents.Count;

        public IEnumerator GetEnumerator() => m_documents.ToList().GetEnumerator();

        /// <summary>Opens a drawing file as a new document and makes it the active one.</summary>
        internal Document Open(string fileName)
        {
            Document doc = new Document(DrawingFile.Read(fileName));
            m_documents.Add(doc);
            MdiActiveDocument = doc;
            return doc;
        }

        internal void CloseAll()
        {
            m_documents.Clear();
            MdiActiveDocument = null;
        }
    }

    public partial class Document
    {
        internal Document(Database database)
        {
            Database = database;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public string Name => Database.Filename;

        public DocumentLock LockDocument() => new DocumentLock();

        /// <summary>
        /// Queues text for the command line: it answers the prompt that is waiting once the running
        /// command ends, a space or a new line ending each answer.
        /// </summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            CommandLine.Current.Send(command);
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
