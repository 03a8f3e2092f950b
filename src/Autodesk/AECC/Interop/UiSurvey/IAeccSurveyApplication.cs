/*
 * Declares two COM interfaces. The first is an application interface extending
 * UiLand.IAeccApplication with a read-write ActiveDocument and an Init. The second is a document
 * interface extending UiLand.IAeccDocument with read-only Projects and CurrentProject. Nothing
 * runs in managed code, and the runtime routes every call to the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AECC.Interop.UiSurvey
{
	[ComImport]
	[Guid("E9390002-008B-4186-8DF9-3D5372B7DC57")]
	[TypeIdentifier]
	public interface IAeccSurveyApplication : UiLand.IAeccApplication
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
	[ComImport]
	[Guid("E9390004-008B-4186-8DF9-3D5372B7DC57")]
	[TypeIdentifier]
	public interface IAeccSurveyDocument : UiLand.IAeccDocument
	{
		[DispId(50000100)]
		Survey.AeccSurveyProjects Projects
		{
			[DispId(50000100)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Read-only like Projects: the current project can be fetched through this interface but
		/// not replaced.
		/// </summary>
		[DispId(50000102)]
		Survey.AeccSurveyProject CurrentProject
		{
			[DispId(50000102)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
