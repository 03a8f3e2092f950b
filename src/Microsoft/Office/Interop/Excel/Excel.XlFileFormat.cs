/*
 * Excel file-format codes matched by TypeIdentifier to the Excel type library. The values are
 * explicit and not sequential, so each member must keep the exact number the library expects.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlFileFormat")]
	public enum XlFileFormat
	{
		xlAddIn = 18,
		xlCSV = 6,
		xlCSVMac = 22,
		xlCSVMSDOS = 24,
		xlCSVWindows = 23,
		xlDBF2 = 7,
		xlDBF3 = 8,
		xlDBF4 = 11,
		xlDIF = 9,
		xlExcel2 = 16,
		xlExcel2FarEast = 27,
		xlExcel3 = 29,
		xlExcel4 = 33,
		xlExcel5 = 39,
		/// <summary>
		/// xlExcel7 shares 39 with xlExcel5, so the two compare equal and formatting 39 may print
		/// either name.
		/// </summary>
		xlExcel7 = 39,
		xlExcel9795 = 43,
		xlExcel4Workbook = 35,
		xlIntlAddIn = 26,
		xlIntlMacro = 25,
		xlWorkbookNormal = -4143,
		xlSYLK = 2,
		xlTemplate = 17,
		xlCurrentPlatformText = -4158,
		xlTextMac = 19,
		xlTextMSDOS = 21,
		xlTextPrinter = 36,
		xlTextWindows = 20,
		xlWJ2WD1 = 14,
		xlWK1 = 5,
		xlWK1ALL = 31,
		xlWK1FMT = 30,
		xlWK3 = 15,
		xlWK4 = 38,
		xlWK3FM3 = 32,
		xlWKS = 4,
		xlWorks2FarEast = 28,
		xlWQ1 = 34,
		xlWJ3 = 40,
		xlWJ3FJ3 = 41,
		xlUnicodeText = 42,
		xlHtml = 44,
		xlWebArchive = 45,
		xlXMLSpreadsheet = 46
	}
}
