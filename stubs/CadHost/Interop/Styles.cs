// Stand-in for the civil host's automation API of styles (Autodesk.AECC.Interop.Land): the drawing's
// surface styles (added and erased here, with their display settings as plain values, of which a
// surface drawn or exploded reads the watershed part), point styles and point label styles, by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccSurfaceStyles SurfaceStyles { get; }
        AeccPointStyles PointStyles { get; }
        AeccLabelStyles PointLabelStyles { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocument
    {
        public AeccSurfaceStyles SurfaceStyles => new AeccSurfaceStyles(Document.Database);
        public AeccPointStyles PointStyles => new AeccPointStyles(Document.Database);
        public AeccLabelStyles PointLabelStyles => new AeccLabelStyles(Document.Database);
    }
}

namespace Autodesk.AECC.Interop.Land
{
    public class AeccSurfaceStyles : IEnumerable
    {
        private readonly Database m_database;

        internal AeccSurfaceStyles(Database database)
        {
            m_database = database;
        }

        public AeccSurfaceStyle Add(string Name)
        {
            SurfaceStyle style = new SurfaceStyle { Name = Name };
            m_database.AddObject(style, ObjectId.Null);
            return (AeccSurfaceStyle)style.AcadObject;
        }

        public IEnumerator GetEnumerator() => m_database.m_objects.OfType<SurfaceStyle>().Where(s => !s.IsErased).Select(s => s.AcadObject).ToList().GetEnumerator();
    }

    /// <summary>A style of the drawing, by name.</summary>
    public abstract class AeccStyle
    {
        internal readonly StyleBase m_style;

        private protected AeccStyle(StyleBase style)
        {
            m_style = style;
        }

        public string Name => m_style.Name;
    }

    /// <summary>A surface style: how each part of a surface shows, in plan and in model.</summary>
    public class AeccSurfaceStyle : AeccStyle
    {
        internal AeccSurfaceStyle(SurfaceStyle style) : base(style)
        {
        }

        /// <summary>
        /// Each part's settings are plain values held by this wrapper. They start visible, with
        /// both kinds of boundary shown and no drain target points. Nothing here stores them in the
        /// SurfaceStyle, unlike the host, where these settings belong to the style and are kept
        /// with the drawing.
        /// </summary>
        public AeccSurfaceStylePart TriangleStyle { get; } = new AeccSurfaceStylePart();
        public AeccSurfaceBoundaryStyle BoundaryStyle { get; } = new AeccSurfaceBoundaryStyle();
        public AeccSurfaceContourStyle ContourStyle { get; } = new AeccSurfaceContourStyle();
        public AeccSurfaceStylePart PointStyle { get; } = new AeccSurfaceStylePart();
        public AeccSurfaceStylePart GridStyle { get; } = new AeccSurfaceStylePart();
        public AeccSurfaceStylePart DirectionStyle { get; } = new AeccSurfaceStylePart();
        public AeccSurfaceStylePart ElevationStyle { get; } = new AeccSurfaceStylePart();
        public AeccSurfaceStylePart SlopeStyle { get; } = new AeccSurfaceStylePart();
        public AeccSurfaceStylePart SlopeArrowStyle { get; } = new AeccSurfaceStylePart();
        public AeccSurfaceWatershedStyle WatershedStyle { get; } = new AeccSurfaceWatershedStyle();

        public void Erase() => m_style.Erase();
    }

    public class AeccDisplayStyle
    {
        public bool Visible { get; set; } = true;
    }

    public class AeccSurfaceStylePart
    {
        public AeccDisplayStyle DisplayStylePlan { get; } = new AeccDisplayStyle();
        public AeccDisplayStyle DisplayStyleModel { get; } = new AeccDisplayStyle();
    }

    public class AeccSurfaceBoundaryStyle : AeccSurfaceStylePart
    {
        public bool DisplayExteriorBoundaries { get; set; } = true;
        public bool DisplayInteriorBoundaries { get; set; } = true;
    }

    public class AeccSurfaceContourStyle
    {
        public AeccDisplayStyle MajorContourDisplayStylePlan { get; } = new AeccDisplayStyle();
        public AeccDisplayStyle MajorContourDisplayStyleModel { get; } = new AeccDisplayStyle();
        public AeccDisplayStyle MinorContourDisplayStylePlan { get; } = new AeccDisplayStyle();
        public AeccDisplayStyle MinorContourDisplayStyleModel { get; } = new AeccDisplayStyle();
        public AeccDisplayStyle UserContourDisplayStylePlan { get; } = new AeccDisplayStyle();
        public AeccDisplayStyle UserContourDisplayStyleModel { get; } = new AeccDisplayStyle();
    }

    /// <summary>The watersheds' display, and which kinds of watershed draw their drain target point.</summary>
    public class AeccSurfaceWatershedStyle : AeccSurfaceStylePart
    {
        public AeccWatershedDrainStyle BoundaryPointStyle { get; } = new AeccWatershedDrainStyle();
        public AeccWatershedDrainStyle DepressionStyle { get; } = new AeccWatershedDrainStyle();
        public AeccWatershedDrainStyle MultiDrainStyle { get; } = new AeccWatershedDrainStyle();
    }

    public class AeccWatershedDrainStyle
    {
        public bool DrawDrainTargetPoint { get; set; }
        public int DrainTargetPointDisplayType { get; set; }
    }

    public class AeccPointStyles
    {
        private readonly Database m_database;

        internal AeccPointStyles(Database database)
        {
            m_database = database;
        }

        /// <summary>The point style of that name, or at that place; there is none, an error.</summary>
        public AeccPointStyle this[object Index] => new AeccPointStyle(Find(new PointStyleCollection(m_database), Index));

        internal static StyleBase Find(StyleCollectionBase styles, object index) =>
            (StyleBase)(index is string ? styles[(string)index] : styles[Convert.ToInt32(index)]).GetObject(OpenMode.ForRead);
    }

    public class AeccPointStyle : AeccStyle
    {
        internal AeccPointStyle(StyleBase style) : base(style)
        {
        }
    }

    public class AeccLabelStyles
    {
        private readonly Database m_database;

        internal AeccLabelStyles(Database database)
        {
            m_database = database;
        }

        /// <summary>The label style of that name, or at that place; there is none, an error.</summary>
        public AeccLabelStyle this[object Index] => new AeccLabelStyle(AeccPointStyles.Find(new LabelStyleCollection(m_database), Index));
    }

    public class AeccLabelStyle : AeccStyle
    {
        internal AeccLabelStyle(StyleBase style) : base(style)
        {
        }
    }
}
