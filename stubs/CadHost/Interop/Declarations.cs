// Stand-in for the CAD host's automation (COM-style) API: the application, document and database
// objects, and the types that the plug-in's embedded declarations name without declaring.
// One document object answers as the CAD, civil and survey document, as a COM object answers to
// each of its interfaces.
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Survey;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiRoadway;
using Autodesk.AECC.Interop.UiSurvey;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static object AcadApplication => Core.Application.AcadApplication;
    }

    public partial class Document
    {
        private AcadDocument m_acadDocument;

        internal AcadDocument AcadDocument => m_acadDocument ?? (m_acadDocument = new AcadDocument(this));
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        public static object AcadApplication { get; } = new AcadApplication();
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadApplication : IAcadApplication
    {
        private readonly AeccApplication m_civil;

        internal AcadApplication()
        {
            m_civil = new AeccApplication(this);
        }

        public AcadDocument ActiveDocument
        {
            get { return Core.Application.DocumentManager.MdiActiveDocument?.AcadDocument; }
            set { Core.Application.DocumentManager.MdiActiveDocument = value.Document; }
        }

        public AcadPreferences Preferences { get; } = new AcadPreferences();

        /// <summary>The civil application, whichever of its programmatic ids is asked for.</summary>
        public object GetInterfaceObject(string ProgID) => m_civil;
    }

    public partial class AcadDocument : IAcadDocument, IAeccSurveyDocument
    {
        internal AcadDocument(Document document)
        {
            Document = document;
            CivilDatabase = new AeccDatabase(document.Database);
            Database = new AcadDatabase(document.Database);
        }

        internal Document Document { get; }
        internal AeccDatabase CivilDatabase { get; }

        /// <summary>
        /// Model space here is not tied to this document: its Add3DPoly appends to the active
        /// document's model space. In AutoCAD, a document's model space adds to that same document.
        /// </summary>
        public AcadModelSpace ModelSpace { get; } = new AcadModelSpace();
        /// <summary>
        /// Selection sets likewise select from the active document's editor, whichever document
        /// they were taken from, unlike AutoCAD, where they select in their own document.
        /// </summary>
        public AcadSelectionSets SelectionSets { get; } = new AcadSelectionSets();
        public AcadDatabase Database { get; }
        IAeccDatabase IAeccDocument.Database => CivilDatabase;
    }

    public partial class AcadPreferences
    {
    }

    public partial class AcadSelectionSets
    {
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public partial interface IAcadDatabase
    {
    }

    public partial class AcadDatabase : IAcadDatabase
    {
    }

    public partial class AcadModelSpace
    {
    }

    public partial class AcadEntity
    {
    }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccApplication
    {
        AcadDocument ActiveDocument { get; }

        void Init(AcadApplication AcadApplicationObject);
    }

    public partial interface IAeccDocument
    {
        IAeccDatabase Database { get; }
    }

    /// <summary>The civil application: the land, survey and roadway applications in one.</summary>
    public partial class AeccApplication : IAeccSurveyApplication, IAeccRoadwayApplication
    {
        private AcadApplication m_acad;

        internal AeccApplication(AcadApplication acad)
        {
            m_acad = acad;
        }

        public AcadDocument ActiveDocument
        {
            get { return m_acad.ActiveDocument; }
            set { m_acad.ActiveDocument = value; }
        }

        public void Init(AcadApplication AcadApplicationObject)
        {
            m_acad = AcadApplicationObject;
        }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial interface IAeccDatabase
    {
        AeccSettingsRoot Settings { get; }
    }

    public partial class AeccDatabase : IAeccSurveyDatabase
    {
        internal readonly AutoCAD.DatabaseServices.Database m_database;

        internal AeccDatabase(AutoCAD.DatabaseServices.Database database)
        {
            m_database = database;
            Settings = new AeccSettingsRoot(database);
        }

        public AeccSettingsRoot Settings { get; }
    }
}

namespace Autodesk.AECC.Interop.Survey
{
    /// <summary>The survey view of the civil database.</summary>
    public partial interface IAeccSurveyDatabase : IAeccDatabase
    {
    }

    public partial class AeccSurveyProjects
    {
    }

    public partial class AeccSurveyProject
    {
    }
}
