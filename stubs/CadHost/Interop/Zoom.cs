// Stand-in for the civil host's automation API of the view (Autodesk.AECC.Interop.UiLand): zooming
// to a window, and the extents of a COGO point to zoom to. The stand-in draws nothing: the view is
// the drawing's system variables VIEWCTR (its center) and VIEWSIZE (its height; the view is square).
using System;
using Autodesk.AutoCAD.Geometry;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccApplication
    {
        void ZoomWindow(object LowerLeft, object UpperRight);
    }

    public partial class AeccApplication
    {
        /// <summary>Centers the view on the window (two x,y,z arrays) and sizes it to show all of it.</summary>
        public void ZoomWindow(object LowerLeft, object UpperRight)
        {
            double[] a = (double[])LowerLeft, b = (double[])UpperRight;
            Core.Application.SetSystemVariable("VIEWCTR", new Point3d((a[0] + b[0]) / 2, (a[1] + b[1]) / 2, 0));
            Core.Application.SetSystemVariable("VIEWSIZE", Math.Max(Math.Abs(b[0] - a[0]), Math.Abs(b[1] - a[1])));
        }
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public partial class AeccPoint
    {
        /// <summary>A point's extents are its location.</summary>
        public void GetBoundingBox(out object MinPoint, out object MaxPoint)
        {
            MinPoint = new[] { m_point.Easting, m_point.Northing, m_point.Elevation };
            MaxPoint = new[] { m_point.Easting, m_point.Northing, m_point.Elevation };
        }
    }
}
