/*
 * COM selection set with Clear, an Item lookup by VARIANT index, enumeration through the native
 * enumerator, and a Select that takes an AcSelect mode plus optional VARIANT points and filters.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop
{
	[ComImport]
	[Guid("FFE16430-0501-44F7-ABC0-CFD5FDB7006F")]
	[TypeIdentifier]
	[DefaultMember("Item")]
	public interface IAcadSelectionSet : IEnumerable
	{
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		AcadEntity Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		/// <summary>
		/// DispId -4 is the standard new-enumerator id, and the custom marshaler wraps the returned
		/// IEnumVARIANT as an IEnumerator so foreach works.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new IEnumerator GetEnumerator();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Clear();

		/// <summary>
		/// Each omitted optional argument is sent as a missing VARIANT rather than as null.
		/// </summary>
		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Select([In] AcSelect Mode, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Point1, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Point2, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterType, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FilterData);
	}
}
