// Stand-in for the civil host's automation API of section styles (Autodesk.AECC.Interop.Land): the
// drawing's section styles, section view styles and section view band style sets, by name
// (Civil/Sections.cs holds them).
using System.Collections;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.AECC.Interop.UiLand
{
    public partial interface IAeccDocument
    {
        AeccSectionStyles SectionStyles { get; }
        AeccSectionViewStyles SectionViewStyles { get; }
        AeccSectionViewBandStyleSets SectionViewBandStyleSets { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocument
    {
        public AeccSectionStyles SectionStyles => new AeccSectionStyles(Document.Database);
        public AeccSectionViewStyles SectionViewStyles => new AeccSectionViewStyles(Document.Database);
        public AeccSectionViewBandStyleSets SectionViewBandStyleSets => new AeccSectionViewBandStyleSets(Document.Database);
    }
}

namespace Autodesk.AECC.Interop.Land
{
    /// <summary>The drawing's styles of one kind, as automation objects, in the order they were made.</summary>
    public abstract class AeccSectionStyleList<T> : IEnumerable where T : StyleBase
    {
        private readonly Database m_database;

        private protected AeccSectionStyleList(Database database)
        {
            m_database = database;
        }

        public IEnumerator GetEnumerator() => m_database.m_objects.OfType<T>().Where(s => !s.IsErased).Select(s => s.AcadObject).ToList().GetEnumerator();
    }

    public class AeccSectionStyles : AeccSectionStyleList<SectionStyle>
    {
        internal AeccSectionStyles(Database database) : base(database)
        {
        }
    }

    public class AeccSectionViewStyles : AeccSectionStyleList<SectionViewStyle>
    {
        internal AeccSectionViewStyles(Database database) : base(database)
        {
        }
    }

    public class AeccSectionViewBandStyleSets : AeccSectionStyleList<SectionViewBandSetStyle>
    {
        internal AeccSectionViewBandStyleSets(Database database) : base(database)
        {
        }
    }

    public class AeccSectionStyle : AeccStyle
    {
        internal AeccSectionStyle(StyleBase style) : base(style)
        {
        }
    }

    public class AeccSectionViewStyle : AeccStyle
    {
        internal AeccSectionViewStyle(StyleBase style) : base(style)
        {
        }
    }

    public class AeccSectionViewBandStyleSet : AeccStyle
    {
        internal AeccSectionViewBandStyleSet(StyleBase style) : base(style)
        {
        }
    }
}
