// Stand-in for the civil host's automation API of surface point files (Autodesk.AECC.Interop.Land):
// a TIN surface's points read from a text file, one point a line, in the columns its format names.
using System;
using System.IO;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.AECC.Interop.Land
{
    public partial class AeccTinSurface
    {
        public AeccSurfacePointFiles PointFiles => new AeccSurfacePointFiles((TinSurface)m_surface);
    }

    public class AeccSurfacePointFiles
    {
        private readonly TinSurface m_surface;

        internal AeccSurfacePointFiles(TinSurface surface)
        {
            m_surface = surface;
        }

        /// <summary>
        /// Adds the file's points to the surface. The format's first word orders the columns: N
        /// northing (y), E easting (x), Z elevation, as in "NEZ (space delimited)"; the values are
        /// separated by spaces. The coordinates are taken as the file gives them (the code asks
        /// for no adjustment or transformation).
        /// </summary>
        public void Add(string FileName, string FileFormat, bool AdjustElevations, bool ExpandCoordinates, bool TransformCoordinates)
        {
            string columns = FileFormat.Split(' ')[0];
            foreach (string line in File.ReadAllLines(FileName))
            {
                string[] values = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length >= columns.Length)
                    m_surface.m_points.Add(new Point3d(double.Parse(values[columns.IndexOf('E')]), double.Parse(values[columns.IndexOf('N')]), double.Parse(values[columns.IndexOf('Z')])));
            }
            m_surface.OutOfDate();
        }
    }
}
