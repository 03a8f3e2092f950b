// Stand-in helper for the CAD host's automation API.
// The plug-in's embedded automation declarations (src/Autodesk/*/Interop) are compiled
// here, as the host's own interop types. They carry [TypeIdentifier], which marks a type
// as a compiler's local copy and hides it from every assembly that references this one. This
// attribute takes the place of the framework's while they compile here, so that they are the
// plain, canonical types that the plug-in uses and that the stand-in's classes implement.
namespace System.Runtime.InteropServices
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Delegate)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute(params string[] scopeAndIdentifier)
        {
        }
    }
}
