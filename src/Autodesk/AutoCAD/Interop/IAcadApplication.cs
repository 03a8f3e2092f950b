/*
 * Minimal COM view of the host application: ActiveDocument can be read or replaced and Preferences
 * only read. With no managed body, the runtime forwards each call to the native object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Interop
{
	[ComImport]
	[Guid("1844A872-AA0D-4B02-8F46-5EC1BF5121B0")]
	[TypeIdentifier]
	public interface IAcadApplication
	{
		[DispId(5)]
		AcadDocument ActiveDocument
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(5)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(14)]
		AcadPreferences Preferences
		{
			[DispId(14)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
