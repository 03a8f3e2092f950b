// Stand-in for the civil host's managed application services (Autodesk.Civil.ApplicationServices):
// the civil view of the active drawing.
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.Settings;

namespace Autodesk.Civil.ApplicationServices
{
    public static partial class CivilApplication
    {
        public static CivilDocument ActiveDocument => CivilDocument.GetCivilDocument(Application.DocumentManager.MdiActiveDocument.Database);
    }

    public partial class CivilDocument
    {
        private readonly Database m_database;

        private CivilDocument(Database database)
        {
            m_database = database;
        }

        public static CivilDocument GetCivilDocument(Database database) => new CivilDocument(database);

        public SettingsRoot Settings => new SettingsRoot(m_database);
    }
}
