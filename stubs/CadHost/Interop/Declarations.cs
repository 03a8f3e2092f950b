// Stand-in for the CAD host's automation (COM-style) API: the types that the first commit's
// embedded declarations name and that they don't declare themselves.
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.Interop
{
    public interface AcadApplication : IAcadApplication
    {
    }

    public interface AcadDocument : IAcadDocument
    {
    }

    public interface AcadPreferences
    {
    }

    public interface AcadSelectionSets
    {
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public interface IAcadDatabase
    {
    }

    public interface AcadDatabase : IAcadDatabase
    {
    }

    public interface AcadModelSpace
    {
    }

    public interface AcadEntity
    {
    }
}

namespace Autodesk.AECC.Interop.UiLand
{
    public interface IAeccApplication
    {
        void Init(AcadApplication AcadApplicationObject);
    }

    public interface IAeccDocument
    {
    }
}

namespace Autodesk.AECC.Interop.Survey
{
    public interface AeccSurveyProjects
    {
    }

    public interface AeccSurveyProject
    {
    }
}
