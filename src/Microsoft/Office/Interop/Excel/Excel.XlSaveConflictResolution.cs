/*
 * Conflict-resolution choices valued 1 to 3; the default of 0 matches none of them.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveConflictResolution")]
	public enum XlSaveConflictResolution
	{
		xlLocalSessionChanges = 2,
		xlOtherSessionChanges = 3,
		xlUserResolution = 1
	}
}
