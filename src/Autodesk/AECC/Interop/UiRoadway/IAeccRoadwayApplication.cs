/*
 * COM interface extending UiLand.IAeccApplication with a read-write ActiveDocument and an Init
 * that takes the host AcadApplication. No member has a managed body, so the runtime forwards each
 * call to the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AECC.Interop.UiRoadway
{
	[ComImport]
	[Guid("E9350002-008B-4186-8DF9-3D5372B7DC57")]
	[TypeIdentifier]
	public interface IAeccRoadwayApplication : UiLand.IAeccApplication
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

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(196608)]
		new void Init([In][MarshalAs(UnmanagedType.Interface)] AcadApplication AcadApplicationObject);
	}
}
