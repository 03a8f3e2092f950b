// Stand-in for the CAD host's link between its two APIs (Autodesk.AutoCAD.DatabaseServices): a
// drawing object's automation object, which wraps the same object.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject
    {
        public object AcadObject => CreateAcadObject();

        /// <summary>The automation object of this kind of drawing object; none for the others.</summary>
        internal virtual object CreateAcadObject() => null;
    }
}
