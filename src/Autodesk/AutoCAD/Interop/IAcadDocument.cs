/*
 * COM document interface extending Common.IAcadDatabase with three read-only properties: model
 * space, selection sets and the database. Each getter has no managed body, so the runtime forwards
 * it to the native document.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Interop
{
	[ComImport]
	[Guid("C35C0899-1408-440B-A713-8E0ABB050E1D")]
	[TypeIdentifier]
	public interface IAcadDocument : Common.IAcadDatabase
	{
		[DispId(1)]
		Common.AcadModelSpace ModelSpace
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(32)]
		AcadSelectionSets SelectionSets
		{
			[DispId(32)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(67)]
		Common.AcadDatabase Database
		{
			[DispId(67)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
