// Stand-in for the CAD host's layer states (Autodesk.AutoCAD.DatabaseServices): the flags a layer
// has in the drawing file, and an entity's layer and visibility.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class LayerTableRecord
    {
        public bool IsFrozen { get; set; }
        public bool IsOff { get; set; }
        public bool IsHidden { get; set; }
    }

    public abstract partial class Entity
    {
        public bool Visible { get; set; } = true;

        /// <summary>The layer the entity's Layer names.</summary>
        public ObjectId LayerId => ((LayerTable)Database.LayerTableId.Object)[Layer];
    }
}
