/*
 * Two COM enums matched to a shared type library by the scope GUID and name in TypeIdentifier, so
 * only their numeric values reach it.
 */
using System;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Interop.Common
{
	[Guid("D8EA8F07-D390-4F39-A7F2-709874D37D2F")]
	[TypeIdentifier("29FF04E4-EA81-477D-98FD-E1EFE3FA33A5", "Autodesk.AutoCAD.Interop.Common.AcSelect")]
	public enum AcSelect
	{
		/// <summary>
		/// Implicit values count up from 0, so acSelectionSetAll is 5; inserting or reordering
		/// members shifts the codes that are sent.
		/// </summary>
		acSelectionSetWindow,
		acSelectionSetCrossing,
		acSelectionSetFence,
		acSelectionSetPrevious,
		acSelectionSetLast,
		acSelectionSetAll,
		acSelectionSetWindowPolygon,
		acSelectionSetCrossingPolygon
	}
	[Guid("23835A54-C91B-4777-AB7C-A902EE28D49E")]
	[TypeIdentifier("29FF04E4-EA81-477D-98FD-E1EFE3FA33A5", "Autodesk.AutoCAD.Interop.Common.AcAngleUnits")]
	public enum AcAngleUnits
	{
		acDegrees,
		acDegreeMinuteSeconds,
		acGrads,
		acRadians
	}
}
