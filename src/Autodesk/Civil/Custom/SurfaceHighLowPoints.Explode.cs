using Autodesk.Civil.ApplicationServices;

namespace Autodesk.Civil.Custom
{
    internal partial class SurfaceHighLowPoints
    {
        /// <summary>
        /// Explodes the volume surface of that name into what its style draws, among it the drain
        /// target points of the watershed style. The surface is erased; the caller erases the pieces.
        /// With no such surface the collection is empty.
        /// </summary>
        private AutoCAD.DatabaseServices.DBObjectCollection ExplodeSurface(string name)
        {
            foreach (AutoCAD.DatabaseServices.ObjectId surfaceId in CivilApplication.ActiveDocument.GetSurfaceIds())
            {
                var surface = (Autodesk.Civil.DatabaseServices.Surface)surfaceId.GetObject(AutoCAD.DatabaseServices.OpenMode.ForRead);
                if (surface.IsVolumeSurface && surface.Name == name)
                    return Utilities.GeneralFunctions.ExplodeObject(surfaceId);
            }
            return new AutoCAD.DatabaseServices.DBObjectCollection();
        }
    }
}
