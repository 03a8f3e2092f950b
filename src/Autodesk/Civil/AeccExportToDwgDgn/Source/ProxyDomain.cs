using System;
using System.Reflection;

namespace Autodesk.Civil.AeccExportToDwgDgn.Source
{
    /// <summary>
    /// Loads an assembly into the domain it lives in.
    /// </summary>
    internal class ProxyDomain : MarshalByRefObject
    {
        internal Assembly LoadAssembly(string assemblyPath)
        {
            return Assembly.LoadFrom(assemblyPath);
        }
    }
}
