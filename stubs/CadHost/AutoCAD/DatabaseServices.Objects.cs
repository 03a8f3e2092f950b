// Stand-in for the CAD host's object access (Autodesk.AutoCAD.DatabaseServices and Runtime): an
// object by its id outside a transaction, its class, and the host's registry key.
using System;
using AcRx = Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial struct ObjectId
    {
        public AcRx.RXClass ObjectClass => new AcRx.RXClass(Object.GetType());

        public DBObject GetObject(OpenMode mode)
        {
            if (Object == null || Object.IsErased)
                throw new AcRx.Exception(Object == null ? AcRx.ErrorStatus.NullObjectId : AcRx.ErrorStatus.WasErased);
            return Object;
        }
    }

    public partial class HostApplicationServices
    {
        private HostApplicationServices()
        {
        }

        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        /// <summary>The host's key under the current user's registry hive.</summary>
        public string UserRegistryProductRootKey => @"Software\CadHost";
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>The class of a drawing object: the stand-in's class name, and its DXF name (the name in capitals unless the class gives one).</summary>
    public class RXClass
    {
        internal RXClass(Type type)
        {
            Name = type.Name;
            DxfName = ((DatabaseServices.DxfNameAttribute)Attribute.GetCustomAttribute(type, typeof(DatabaseServices.DxfNameAttribute)))?.Name ?? type.Name.ToUpperInvariant();
        }

        public string Name { get; }
        public string DxfName { get; }
    }
}
