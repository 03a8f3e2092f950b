using System.Collections.Generic;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.Custom;
using Autodesk.Civil.Custom.Utilities;
using Civil = Autodesk.Civil.DatabaseServices;
namespace Report
{
	internal partial class AcAlignment_ExtractData
	{
		// The station range that IsInRange tests against.
		private double m_dStaStart;
		private double m_dStaEnd;

		/// <summary>
		/// The rows ExtractData finds, keyed and sorted by station: station text, northing,
		/// easting, distance and direction from the row before, and the northing and easting as
		/// numbers.
		/// </summary>
		internal static SortedDictionary<double, object[]> AlignDataArr = new SortedDictionary<double, object[]>();

		private static string FormatCoordinate(double coordinate, string sUnit)
		{
			return FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(coordinate) + sUnit;
		}

		private static string FormatDistance(double distance, string sUnit)
		{
			return FormattingUtilities.ConvertDistanceToCurrentAmbientSetting(distance) + sUnit;
		}

		private static string FormatCoordSettings(double coordinate)
		{
			return FormatCoordinate(coordinate, "");
		}

		private static string FormatDistSettings(double distance)
		{
			return FormatDistance(distance, "");
		}

		/// <summary>
		/// A direction given in radians clockwise from north, in the ambient direction settings.
		/// </summary>
		private static string FormatDirSettings(double direction)
		{
			AeccSettingsDirection settings = C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.DirectionSettings;
			return FormattingUtilities.FormatDirection(direction, settings.Unit.Value, settings.Precision.Value, settings.Rounding.Value, settings.Format.Value,
				settings.Direction.Value, settings.Capitalization.Value, settings.Sign.Value, settings.MeasurementType.Value, settings.BearingQuadrant.Value);
		}

		/// <summary>
		/// The alignment stationing report: the begin, PI and end stations of a picked alignment
		/// over its whole length, with the distance and direction from each to the next, as an HTML
		/// table in the file given.
		/// </summary>
		[CommandMethod("AeccReportAlignStationing")]
		public static void cmd_ReportAlignStationing()
		{
			Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
			Civil.Alignment alignment = AlignmentUtilities.SelectAlignment();
			if (alignment == null)
			{
				return;
			}
			PromptSaveFileOptions options = new PromptSaveFileOptions(LocalizedStrings.FileDialog_Title_Html);
			options.Filter = LocalizedStrings.FileDialog_Filter_Html;
			PromptFileNameResult file = ed.GetFileNameForSave(options);
			if (file.Status != PromptStatus.OK)
			{
				return;
			}
			// ExtractData compares stations rounded to the station precision, so the ends of the
			// range are rounded the same way.
			AeccSettingsStation stationSettings = C3DCOM.AeccDb.Settings.AlignmentSettings.AmbientSettings.StationSettings;
			ExtractData((AeccAlignment)alignment.AcadObject,
				FormattingUtilities.RoundDouble(alignment.StartingStation, stationSettings.Precision.Value, stationSettings.Rounding.Value),
				FormattingUtilities.RoundDouble(alignment.EndingStation, stationSettings.Precision.Value, stationSettings.Rounding.Value));

			HTMLReportWriter writer = new HTMLReportWriter(file.StringResult);
			writer.HtmlBegin();
			writer.RenderHeader(LocalizedStrings.AlignSta_Html_Title);
			writer.BodyBegin();
			writer.RenderH(LocalizedStrings.AlignSta_Html_Title, 1, "center");
			writer.TableBegin("1", "100%");
			writer.TrBegin();
			foreach (string sHeader in new string[] { LocalizedStrings.AlignSta_Html_TblTitle_Sta, LocalizedStrings.AlignSta_Html_TblTitle_Northing,
				LocalizedStrings.AlignSta_Html_TblTitle_Easting, LocalizedStrings.AlignSta_Html_TblTitle_Distance, LocalizedStrings.AlignSta_Html_TblTitle_Direction })
			{
				writer.RenderTd(sHeader, true, "center");
			}
			writer.TrEnd();
			foreach (object[] row in AlignDataArr.Values)
			{
				writer.TrBegin();
				for (int i = 0; i < 5; i++)
				{
					writer.RenderTd((string)row[i] ?? "", false, "right");
				}
				writer.TrEnd();
			}
			writer.TableEnd();
			writer.BodyEnd();
			writer.HtmlEnd();
		}
	}
}
