using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Tells the civil host's own point clouds from other point cloud entities of the drawing.
    /// </summary>
    public static class PointCloudUtility
    {
        public static bool IsCivilPointCloud(ObjectId id)
        {
            return id.GetObject(OpenMode.ForRead) is PointCloudEntity;
        }

        public static string GetCivilPointCloudName(ObjectId id)
        {
            return ((PointCloudEntity)id.GetObject(OpenMode.ForRead)).Name;
        }
    }
}
