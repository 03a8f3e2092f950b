/*
 * Builds the text rows of an alignment report: a station table of key geometry points with the
 * distance and bearing between them, formatted end points of alignment elements, and detail blocks
 * for spirals. ExtractData walks the COM station list, keeps only beginning, end and PI-type
 * points inside a station window, and stores one row per station in the shared AlignDataArr, and
 * then fills in each row's leg distance and bearing from the row before it. The IsInRange
 * overloads test elements against the m_dStaStart/m_dStaEnd window. The direction helpers return
 * plane angles in radians at an element's start or end. WriteSpiral and WriteSpiral_Html emit the
 * same spiral lines, one to a stream and one to an HTML writer.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Civil = Autodesk.Civil.DatabaseServices;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.Custom.Utilities;
namespace Report
{
	internal partial class AcAlignment_ExtractData
	{
		/// <summary>
		/// Returns the sub-entity's end point as "N northing E easting" (Y goes in the N field, X
		/// in the E field) followed by its station text with equations applied, and passes the end
		/// station out through dSta.
		/// </summary>
		private static string LastAlignmentPoint(Civil.AlignmentSubEntity se, AeccAlignment oAlign, ref double dSta)
		{
			dSta = se.EndStation;
			return "  N " + FormatCoordinate(se.EndPoint.Y, "") + "  E " + FormatCoordinate(se.EndPoint.X, "") + "               " + oAlign.GetStationStringWithEquations(se.EndStation);
		}

		/// <summary>
		/// Late-bound counterpart of the sub-entity overload. Only Arc, Line and Spiral entities
		/// are assigned to oEnt. For any other type oEnt stays null, so the late-bound reads below
		/// throw.
		/// </summary>
		private static string LastAlignmentPoint(Civil.AlignmentEntity entity, AeccAlignment oAlign, ref double dSta)
		{
			object oEnt = null;
			try
			{
				Civil.AlignmentEntityType entityType = entity.EntityType;
				if (entityType == Civil.AlignmentEntityType.Arc)
					oEnt = entity;
				else if (entityType == Civil.AlignmentEntityType.Line)
					oEnt = entity;
				else if (entityType == Civil.AlignmentEntityType.Spiral)
					oEnt = entity;
			}
			catch (Exception ex)
			{
				// Records the exception in the Visual Basic error state and clears it at once, so
				// any error from reading EntityType is swallowed here.
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			// EndStation is read through late binding on the object reference, so the same code
			// serves arcs, lines and spirals.
			dSta = Conversions.ToDouble(NewLateBinding.LateGet(oEnt, null, "EndStation", new object[0], null, null, null));
			return "  N " + FormatCoordinate(Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(oEnt, null, "EndPoint", new object[0], null, null, null), null, "Y", new object[0], null, null, null)), "") + "  E " + FormatCoordinate(Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(oEnt, null, "EndPoint", new object[0], null, null, null), null, "X", new object[0], null, null, null)), "") + "               " + oAlign.GetStationStringWithEquations(Conversions.ToDouble(NewLateBinding.LateGet(oEnt, null, "EndStation", new object[0], null, null, null)));
		}

		/// <summary>
		/// Tests whether the entity overlaps the open window (m_dStaStart, m_dStaEnd). Both
		/// comparisons are strict, so with a window of 100 to 200 an entity running from 50 to 100
		/// is not in range, because its end of 100 is not greater than 100.
		/// </summary>
		private bool IsInRange(Civil.AlignmentEntity entity)
		{
			bool result = false;
			object oEnt = null;
			try
			{
				Civil.AlignmentEntityType entityType = entity.EntityType;
				if (entityType == Civil.AlignmentEntityType.Arc)
					oEnt = entity;
				else if (entityType == Civil.AlignmentEntityType.Line)
					oEnt = entity;
				else if (entityType == Civil.AlignmentEntityType.Spiral)
					oEnt = entity;
				// The late-bound object compare and AndObject both evaluate both sides. If either
				// property read throws, the catch below returns false.
				if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectGreater(NewLateBinding.LateGet(oEnt, null, "EndStation", new object[0], null, null, null), this.m_dStaStart, false), Operators.CompareObjectLess(NewLateBinding.LateGet(oEnt, null, "StartStation", new object[0], null, null, null), this.m_dStaEnd, false))))
				{
					result = true;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Unlike the entity overload, this tests only the sub-entity's end station, and the test
		/// is strictly inside the window. With a window of 100 to 200, a sub-entity ending at 150
		/// is in range, and one ending at 200 is not.
		/// </summary>
		private bool IsInRange(Civil.AlignmentSubEntity se)
		{
			bool result;
			try
			{
				if (se.EndStation > this.m_dStaStart & se.EndStation < this.m_dStaEnd)
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				result = false;
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Rebuilds AlignDataArr from scratch for stations between stationStart and stationEnd
		/// inclusive, comparing rounded values, and returns true on every path that completes. Each
		/// row has seven slots: 0 holds the station text, 1 and 2 the formatted northing and
		/// easting, 3 and 4 the leg distance and bearing, and 5 and 6 the raw northing and easting.
		/// </summary>
		public static bool ExtractData(AeccAlignment oAlignment, double stationStart, double stationEnd)
		{
			// Requests every station type, so the loop below must sift out major stations and
			// points that are not PIs.
			AeccAlignmentStations stations = oAlignment.GetStations(AeccStationType.aeccAll, 0.0, 0.0);
			AeccSettingsStation stationSettings = C3DCOM.AeccDb.Settings.AlignmentSettings.AmbientSettings.StationSettings;
			AlignDataArr.Clear();
			int count = 0;
			double lastStation = 0.0;
			foreach (AeccAlignmentStation aeccAlignmentStation in stations)
			{
				// Stations are rounded using the drawing's station precision and rounding
				// settings, so both the window test and the duplicate test compare values as they
				// would appear in the report.
				double station = FormattingUtilities.RoundDouble(aeccAlignmentStation.Station, stationSettings.Precision.Value, stationSettings.Rounding.Value);
				if (station >= stationStart & station <= stationEnd)
				{
					// Skips a station whose rounded value equals the last kept station, for
					// example a second point at the same station. lastStation changes only when a
					// row is added, so the comparison is always against the most recent kept row.
					if (count > 0 & FormattingUtilities.RoundDouble(lastStation, stationSettings.Precision.Value, stationSettings.Rounding.Value) == station)
					{
						// Each skip branch decrements count so that the increment below cancels
						// it. As a result, count only grows when a row is kept, and the duplicate
						// test cannot fire before the first row exists.
						count--;
					}
					else if (aeccAlignmentStation.Type == AeccStationType.aeccMajor)
					{
						count--;
					}
					else if (aeccAlignmentStation.GeometryPointType == AeccGeometryPointType.aeccBegOfAlign | aeccAlignmentStation.GeometryPointType == AeccGeometryPointType.aeccEndOfAlign | aeccAlignmentStation.GeometryPointType == AeccGeometryPointType.aeccCPI | aeccAlignmentStation.GeometryPointType == AeccGeometryPointType.aeccPI | aeccAlignmentStation.GeometryPointType == AeccGeometryPointType.aeccSPI)
					{
						// Slots 3 and 4 stay empty here and are filled in the second pass, once
						// every kept point is known.
						object[] row = new object[7];
						row[0] = oAlignment.GetStationStringWithEquations(aeccAlignmentStation.Station);
						row[1] = FormatCoordSettings(aeccAlignmentStation.Northing);
						row[2] = FormatCoordSettings(aeccAlignmentStation.Easting);
						row[5] = aeccAlignmentStation.Northing;
						row[6] = aeccAlignmentStation.Easting;
						lastStation = aeccAlignmentStation.Station;
						// Keyed by the unrounded station, so a row already stored under the same
						// key is replaced rather than duplicated.
						AlignDataArr[aeccAlignmentStation.Station] = row;
					}
					else
					{
						count--;
					}
					count++;
				}
			}
			// Leg distances and bearings need at least two points. With zero or one row the table
			// keeps its coordinates but has no legs filled in.
			if (AlignDataArr.Count >= 2)
			{
				bool isFirstRow = true;
				double prevEasting = 0.0;
				double prevNorthing = 0.0;
				// Walks the rows in the collection's enumeration order. Each leg is measured from
				// the row visited just before it.
				foreach (object[] row in AlignDataArr.Values)
				{
					if (isFirstRow)
					{
						prevEasting = Conversions.ToDouble(row[6]);
						prevNorthing = Conversions.ToDouble(row[5]);
						// The first row has no previous point, so its distance and bearing are
						// blank strings.
						row[3] = "";
						row[4] = "";
						isFirstRow = false;
					}
					else
					{
						// Distance is the plan (2D) length from the previous row's raw coordinates
						// to this row's raw coordinates.
						row[3] = FormatDistSettings(CalculationUtilities.Distance2D(Conversions.ToDouble(row[5]), Conversions.ToDouble(row[6]), prevNorthing, prevEasting));
						// GetAngleFromPoints's angle is measured from the east axis; subtracting it from
						// pi/2 turns it into a bearing measured from north. Example: a result of 0
						// (due east) becomes pi/2, and a result of pi/2 (due north) becomes 0.
						row[4] = FormatDirSettings(1.5707963267948966 - CalculationUtilities.GetAngleFromPoints(new Point3d(prevEasting, prevNorthing, 0.0), new Point3d(Conversions.ToDouble(row[6]), Conversions.ToDouble(row[5]), 0.0)));
						prevEasting = Conversions.ToDouble(row[6]);
						prevNorthing = Conversions.ToDouble(row[5]);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the direction of travel in radians, measured from the x axis, by sampling two
		/// alignment points a tiny station step apart. With bStart it samples at the start station.
		/// Otherwise it samples just before the end station, so that the forward sample stays on
		/// the element.
		/// </summary>
		private static double GetDirection(object ent, AeccAlignment align, bool bStart = false)
		{
			double stationStart;
			if (bStart)
			{
				stationStart = Conversions.ToDouble(NewLateBinding.LateGet(ent, null, "StartStation", new object[0], null, null, null));
			}
			else
			{
				// Backing off 1E-06 from EndStation keeps the forward point at or before the end.
				// For an end station of 500, the samples fall at 499.999999 and about
				// 499.9999999999.
				stationStart = Conversions.ToDouble(Operators.SubtractObject(NewLateBinding.LateGet(ent, null, "EndStation", new object[0], null, null, null), 1E-06));
			}
			double x;
			double y;
			align.PointLocation(stationStart, 0.0, out x, out y);
			Point2d pointAtStation = new Point2d(x, y);
			align.PointLocation(stationStart + 9.999999E-07, 0.0, out x, out y);
			Point2d pointAhead = new Point2d(x, y);
			// Vector2d.Angle gives the angle of the chord between the two samples, which at this
			// spacing approximates the tangent direction.
			return pointAtStation.GetVectorTo(pointAhead).Angle;
		}

		/// <summary>
		/// Computes direction from the element's own geometry instead of sampling the alignment.
		/// Entity types other than Line and Arc return 0, and the result is not normalized, so an
		/// arc can give a negative angle.
		/// </summary>
		private static double GetElementDirection(object ent, bool bStart = false)
		{
			double result = 0.0;
			Point2d fromPoint = default(Point2d);
			Point2d toPoint = default(Point2d);
			object entityType = NewLateBinding.LateGet(ent, null, "EntityType", new object[0], null, null, null);
			if (Operators.ConditionalCompareObjectEqual(entityType, Civil.AlignmentEntityType.Line, false))
			{
				Civil.AlignmentLine alignmentLine = (Civil.AlignmentLine)ent;
				// For the start, the line points from start to end. For the end, it points back
				// from end to start, which is the reverse direction.
				if (bStart)
				{
					fromPoint = new Point2d(alignmentLine.StartPoint.X, alignmentLine.StartPoint.Y);
					toPoint = new Point2d(alignmentLine.EndPoint.X, alignmentLine.EndPoint.Y);
				}
				else
				{
					toPoint = new Point2d(alignmentLine.StartPoint.X, alignmentLine.StartPoint.Y);
					fromPoint = new Point2d(alignmentLine.EndPoint.X, alignmentLine.EndPoint.Y);
				}
				result = fromPoint.GetVectorTo(toPoint).Angle;
			}
			else if (Operators.ConditionalCompareObjectEqual(entityType, Civil.AlignmentEntityType.Arc, false))
			{
				Civil.AlignmentArc alignmentArc = (Civil.AlignmentArc)ent;
				if (bStart)
				{
					// On an arc the radius vector from the center to the chosen point is
					// perpendicular to the tangent, so the next step rotates it a quarter turn.
					fromPoint = new Point2d(alignmentArc.CenterPoint.X, alignmentArc.CenterPoint.Y);
					toPoint = new Point2d(alignmentArc.StartPoint.X, alignmentArc.StartPoint.Y);
				}
				else
				{
					fromPoint = new Point2d(alignmentArc.CenterPoint.X, alignmentArc.CenterPoint.Y);
					toPoint = new Point2d(alignmentArc.EndPoint.X, alignmentArc.EndPoint.Y);
				}
				// A quarter turn clockwise (subtract) or counterclockwise (add) matches the arc's
				// direction of travel. For example, a radius at 0 on a counterclockwise arc gives
				// a tangent at pi/2.
				if (alignmentArc.Clockwise)
				{
					result = fromPoint.GetVectorTo(toPoint).Angle - 1.5707963267948966;
				}
				else
				{
					result = fromPoint.GetVectorTo(toPoint).Angle + 1.5707963267948966;
				}
			}
			return result;
		}

		/// <summary>
		/// Samples the alignment at dStation and at dStation plus delta, then returns the angle of
		/// the vector pointing back from the second point to the first, which is opposite to the
		/// direction of travel for a positive delta.
		/// </summary>
		private static double GetReturnDirection(double dStation, double delta, AeccAlignment align)
		{
			Interaction.MsgBox("get", MsgBoxStyle.OkOnly, null);
			double x;
			double y;
			align.PointLocation(dStation, 0.0, out x, out y);
			Point2d pointAtStation = new Point2d(x, y);
			align.PointLocation(dStation + delta, 0.0, out x, out y);
			Point2d pointAtDelta = new Point2d(x, y);
			Interaction.MsgBox("return", MsgBoxStyle.OkOnly, null);
			return pointAtDelta.GetVectorTo(pointAtStation).Angle;
		}

		/// <summary>
		/// Writes a spiral detail block to the stream. Angle formatting uses the drawing's ambient
		/// angle settings, read once at the top. Every spiral value is read through late binding,
		/// so spiral only needs to expose the named properties.
		/// </summary>
		private static void WriteSpiral(object spiral, Civil.Alignment align, System.IO.StreamWriter sw)
		{
			int precision = C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Precision.Value;
			int angleUnit = (int)C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Unit.Value;
			int rounding = (int)C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Rounding.Value;
			int format = (int)C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Format.Value;
			int sign = (int)C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Sign.Value;
			// Any curve type other than InCurve gets the Spiral-Out header.
			if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(spiral, null, "CurveType", new object[0], null, null, null), Civil.SpiralCurveType.InCurve, false))
			{
				sw.WriteLine("************Spiral-In  ****************");
			}
			else
			{
				sw.WriteLine("************Spiral-Out  ***************");
			}
			sw.WriteLine(string.Concat(new string[]
			{
				"        SI  N ",
				FormatCoordinate(Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(spiral, null, "StartPoint", new object[0], null, null, null), null, "Y", new object[0], null, null, null)), ""),
				"  E ",
				FormatCoordinate(Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(spiral, null, "StartPoint", new object[0], null, null, null), null, "X", new object[0], null, null, null)), "")
			}));
			sw.WriteLine("        Long  Tangent     " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "LongTangent", new object[0], null, null, null)), ""));
			sw.WriteLine("        Short Tangent     " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "ShortTangent", new object[0], null, null, null)), ""));
			// The long chord is the straight distance from StartPoint to EndPoint, computed by a
			// late-bound GetDistanceTo call.
			object startPoint = NewLateBinding.LateGet(spiral, null, "StartPoint", new object[0], null, null, null);
			object[] chordArgs = new object[] { NewLateBinding.LateGet(spiral, null, "EndPoint", new object[0], null, null, null) };
			bool[] copyBack = new bool[] { true };
			object chord = NewLateBinding.LateGet(startPoint, null, "GetDistanceTo", chordArgs, null, null, copyBack);
			// Follows Visual Basic by-reference rules: if the binder marks the argument as passed
			// by reference, its value is assigned back to the spiral's EndPoint property.
			if (copyBack[0])
			{
				NewLateBinding.LateSetComplex(spiral, null, "EndPoint", new object[] { chordArgs[0] }, null, null, true, false);
			}
			sw.WriteLine("        Long  Chord       " + FormatDistance(Conversions.ToDouble(chord), ""));
			sw.WriteLine("        Spiral Length     " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "Length", new object[0], null, null, null)), ""));
			// The printed spiral angle is pi minus the SPIAngle property, formatted with the
			// ambient unit, precision, rounding, format and sign settings.
			sw.WriteLine("        Spiral Angle      " + FormattingUtilities.FormatAngle(Conversions.ToDouble(Operators.SubtractObject(Math.PI, NewLateBinding.LateGet(spiral, null, "SPIAngle", new object[0], null, null, null))), (AeccAngleUnitType)angleUnit, precision, (AeccRoundingType)rounding, (AeccFormatType)format, (AeccSignType)sign));
			sw.WriteLine("        Xs                " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "TotalX", new object[0], null, null, null)), ""));
			sw.WriteLine("        Ys                " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "TotalY", new object[0], null, null, null)), ""));
			sw.WriteLine("        p                 " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "P", new object[0], null, null, null)), ""));
			sw.WriteLine("        k                 " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "K", new object[0], null, null, null)), ""));
			sw.WriteLine("        k'                " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "P", new object[0], null, null, null)), ""));
			double station = 0.0;
			double offset = 0.0;
			// Projects the spiral's SPI point onto the alignment, returning its station and offset
			// through the two ref variables.
			align.StationOffset(Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(spiral, null, "SPIPoint", new object[0], null, null, null), null, "X", new object[0], null, null, null)), Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(spiral, null, "SPIPoint", new object[0], null, null, null), null, "Y", new object[0], null, null, null)), ref station, ref offset);
		}

		/// <summary>
		/// Renders the same lines as WriteSpiral, in the same order and with the same values,
		/// through the HTML report writer. Each RenderLine call passes false as its second
		/// argument.
		/// </summary>
		private static void WriteSpiral_Html(object spiral, Civil.Alignment align, HTMLReportWriter rw)
		{
			int precision = C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Precision.Value;
			int angleUnit = (int)C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Unit.Value;
			int rounding = (int)C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Rounding.Value;
			int format = (int)C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Format.Value;
			int sign = (int)C3DCOM.AeccDb.Settings.DrawingSettings.AmbientSettings.AngleSettings.Sign.Value;
			if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(spiral, null, "CurveType", new object[0], null, null, null), Civil.SpiralCurveType.InCurve, false))
			{
				rw.RenderLine("************Spiral-In  ****************", false);
			}
			else
			{
				rw.RenderLine("************Spiral-Out  ***************", false);
			}
			rw.RenderLine(string.Concat(new string[]
			{
				"        SI  N ",
				FormatCoordinate(Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(spiral, null, "StartPoint", new object[0], null, null, null), null, "Y", new object[0], null, null, null)), ""),
				"  E ",
				FormatCoordinate(Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(spiral, null, "StartPoint", new object[0], null, null, null), null, "X", new object[0], null, null, null)), "")
			}), false);
			rw.RenderLine("        Long  Tangent     " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "LongTangent", new object[0], null, null, null)), ""), false);
			rw.RenderLine("        Short Tangent     " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "ShortTangent", new object[0], null, null, null)), ""), false);
			object startPoint = NewLateBinding.LateGet(spiral, null, "StartPoint", new object[0], null, null, null);
			object[] chordArgs = new object[] { NewLateBinding.LateGet(spiral, null, "EndPoint", new object[0], null, null, null) };
			bool[] copyBack = new bool[] { true };
			// Same late-bound chord calculation and EndPoint copy-back as in WriteSpiral.
			object chord = NewLateBinding.LateGet(startPoint, null, "GetDistanceTo", chordArgs, null, null, copyBack);
			if (copyBack[0])
			{
				NewLateBinding.LateSetComplex(spiral, null, "EndPoint", new object[] { chordArgs[0] }, null, null, true, false);
			}
			rw.RenderLine("        Long  Chord       " + FormatDistance(Conversions.ToDouble(chord), ""), false);
			rw.RenderLine("        Spiral Length     " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "Length", new object[0], null, null, null)), ""), false);
			// Uses the same pi minus SPIAngle conversion and the same ambient angle settings as
			// the text version.
			rw.RenderLine("        Spiral Angle      " + FormattingUtilities.FormatAngle(Conversions.ToDouble(Operators.SubtractObject(Math.PI, NewLateBinding.LateGet(spiral, null, "SPIAngle", new object[0], null, null, null))), (AeccAngleUnitType)angleUnit, precision, (AeccRoundingType)rounding, (AeccFormatType)format, (AeccSignType)sign), false);
			rw.RenderLine("        Xs                " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "TotalX", new object[0], null, null, null)), ""), false);
			rw.RenderLine("        Ys                " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "TotalY", new object[0], null, null, null)), ""), false);
			rw.RenderLine("        p                 " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "P", new object[0], null, null, null)), ""), false);
			rw.RenderLine("        k                 " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "K", new object[0], null, null, null)), ""), false);
			rw.RenderLine("        k'                " + FormatDistance(Conversions.ToDouble(NewLateBinding.LateGet(spiral, null, "P", new object[0], null, null, null)), ""), false);
			double station = 0.0;
			double offset = 0.0;
			// Same SPI station and offset projection as in WriteSpiral.
			align.StationOffset(Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(spiral, null, "SPIPoint", new object[0], null, null, null), null, "X", new object[0], null, null, null)), Conversions.ToDouble(NewLateBinding.LateGet(NewLateBinding.LateGet(spiral, null, "SPIPoint", new object[0], null, null, null), null, "Y", new object[0], null, null, null)), ref station, ref offset);
		}
	}
}
