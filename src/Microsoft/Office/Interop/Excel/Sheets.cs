/*
 * COM sheet collection with a single indexer, exposed to COM as _Default at DispId 0. The index
 * travels as a VARIANT, and the result comes back as a late-bound IDispatch object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport]
	[Guid("000208D7-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	public interface Sheets : IEnumerable
	{
		[IndexerName("_Default")]
		[DispId(0)]
		object this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
