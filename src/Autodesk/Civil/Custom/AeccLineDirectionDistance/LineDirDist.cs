/*
 * Registers a command that draws a chain of connected lines in model space from a picked start
 * point, each segment set by a direction and a distance. The direction comes as a quadrant
 * bearing, an azimuth, or two picked points, and the user switches among these by keyword at any
 * prompt. Bearing and azimuth values are read in the drawing's ambient Civil direction unit and
 * format, passed through ConvertAngle into packed DDD.MMSS form, and then turned into a radian
 * angle measured counterclockwise from +X. Each segment is committed in its own transaction, and
 * its end point becomes the next start. When input ends, the total length, the closure gap back to
 * the first point and their ratio are reported.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.Custom.AeccLineDirectionDistance
{

    /// <summary>
    /// Holds no fields; run keeps all its state in locals, so each command invocation starts fresh.
    /// </summary>
    class LineDirDist
    {

    // method entry point
    public void run()
    {

        // get the current document, database and editor
        Document acDoc = Application.DocumentManager.MdiActiveDocument;
        Database acCurDb = HostApplicationServices.WorkingDatabase;
        Editor ed = acDoc.Editor;

        // get the ambient units for direction
        CivilDocument civDoc = CivilApplication.ActiveDocument;
        // The ambient direction format and unit decide which prompt wording is shown and which
        // conversion path the entered numbers take.
        AngleFormatType angFormat = (AngleFormatType)civDoc.Settings.DrawingSettings.AmbientSettings.Direction.Format.Value;
        AngleUnitType angUnit = (AngleUnitType)civDoc.Settings.DrawingSettings.AmbientSettings.Direction.Unit.Value;

        // initialize variables
        int quad = 0;
        // dms_b holds the raw bearing entry and dms_a the azimuth entry; after the conversion
        // block, dms_a holds the final radian direction. In Points mode dms_a is filled in radians
        // directly.
        double dms_b = 0, dms_a = 0, dist = 0, totalLength = 0;
        Point2d ptS_2d;
        Point3d ptS, ptE;
        // Starts at the origin so the closure report has a value, but that report runs only once
        // totalLength is above zero.
        ptE = new Point3d();
        angleType curType;
        Line ln;

        // define an XY plane
        Plane plXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
        
        // setup objects used to interface with the editor
        PromptIntegerOptions pintOptsQuad = new PromptIntegerOptions(LocalizedStrings.Str_Prompt_Bearing_Quad, LocalizedStrings.Str_Keywords_Azimuth_Points);
        pintOptsQuad.LowerLimit = 1;
        pintOptsQuad.UpperLimit = 4;
        // With AllowNone, pressing Enter returns a status other than OK, which ends the drawing
        // loop like Escape does.
        pintOptsQuad.AllowNone = true;

        // Key values are 0 radian, 1 decimal degree, 2 packed DMS and 3 grad. A degree unit in any
        // format other than decimal or spaced DMS keeps key 2 and the DMS prompts set on the next
        // two lines.
        uint angTypeKey = 2;
        PromptDoubleOptions pdOptAngBearing = new PromptDoubleOptions(LocalizedStrings.Str_Prompt_Bearing_Dms, LocalizedStrings.Str_Keywords_Azimuth_Points);
        PromptDoubleOptions pdOptAngAzimuth = new PromptDoubleOptions(LocalizedStrings.Str_Prompt_Az_Dms, LocalizedStrings.Str_Keywords_Bearing_Points);
        switch (angUnit)
        {
            case AngleUnitType.Degree:                
                if (angFormat == AngleFormatType.Decimal)
                {
                    angTypeKey = 1;
                    pdOptAngBearing.SetMessageAndKeywords(LocalizedStrings.Str_Prompt_Bearing_DecDeg, LocalizedStrings.Str_Keywords_Azimuth_Points);
                    pdOptAngAzimuth.SetMessageAndKeywords(LocalizedStrings.Str_Prompt_Az_DecDeg, LocalizedStrings.Str_Keywords_Bearing_Points);
                }
                else if (angFormat == AngleFormatType.DegreeMinuteSecondSpaced)
                {
                    angTypeKey = 2;
                    pdOptAngBearing.SetMessageAndKeywords (LocalizedStrings.Str_Prompt_Bearing_Dms, LocalizedStrings.Str_Keywords_Azimuth_Points);
                    pdOptAngAzimuth.SetMessageAndKeywords(LocalizedStrings.Str_Prompt_Az_Dms, LocalizedStrings.Str_Keywords_Bearing_Points);
                }
                break;
            case AngleUnitType.Grad:
                angTypeKey = 3;
                pdOptAngBearing.SetMessageAndKeywords(LocalizedStrings.Str_Prompt_Bearing_Grad, LocalizedStrings.Str_Keywords_Azimuth_Points);
                pdOptAngAzimuth.SetMessageAndKeywords(LocalizedStrings.Str_Prompt_Az_Grad, LocalizedStrings.Str_Keywords_Bearing_Points);
                break;
            case AngleUnitType.Radian:
                angTypeKey = 0;
                pdOptAngBearing.SetMessageAndKeywords(LocalizedStrings.Str_Prompt_Bearing_Rad, LocalizedStrings.Str_Keywords_Azimuth_Points);
                pdOptAngAzimuth.SetMessageAndKeywords(LocalizedStrings.Str_Prompt_Az_Rad, LocalizedStrings.Str_Keywords_Bearing_Points);
                break;
        }
        pdOptAngBearing.AllowNone = true;
        pdOptAngAzimuth.AllowNone = true;

        PromptDistanceOptions pdOptDist = new PromptDistanceOptions(LocalizedStrings.Str_Prompt_Dist);
        pdOptDist.AllowNone = true;

        PromptPointOptions pointOptBegin = new PromptPointOptions(LocalizedStrings.Str_Prompt_BeginPoint);
        pointOptBegin.AllowNone = true;

        PromptPointOptions pointOptAngle1 = new PromptPointOptions(LocalizedStrings.Str_Prompt_Points_FirstPoint, LocalizedStrings.Str_Keywords_Azimuth_Bearing);
        pointOptAngle1.AllowNone = true;

        PromptPointOptions pointOptAngle2 = new PromptPointOptions(LocalizedStrings.Str_Prompt_Points_SecondPoint);
        pointOptAngle2.AllowNone = true;
        // UseBasePoint makes the second pick rubber-band from the first, and the base point is
        // reset on every Points pass.
        pointOptAngle2.UseBasePoint = true;

        PromptIntegerResult pintResQuad;
        PromptDoubleResult pdResAngle;

        // get start point
        PromptPointResult pointResBegin = ed.GetPoint(pointOptBegin);
        // An Escape or an Enter at the first prompt exits before anything is drawn.
        if (pointResBegin.Status != PromptStatus.OK)
            return;
        else
            ptS = pointResBegin.Value;

        // Kept as the fixed origin of the traverse for the closure distance, while ptS advances
        // with each segment.
        ptS_2d = new Point2d(ptS.X, ptS.Y);

        // specify the default type selection
        curType = angleType.Bearing;

        // loop through until user escapes
        while (true)
        {
            // Keyword replies are tested before the status check, so a recognised keyword switches
            // modes with continue and draws nothing. Any other non-OK reply falls through to
            // break.
            if (curType == angleType.Azimuth)

            {//---------------------------------------AZIMUTH LOOP -----------------------------------------//
                // get direction angle
                pdResAngle = ed.GetDouble(pdOptAngAzimuth);

                // check for new method
                if (pdResAngle.StringResult == LocalizedStrings.Str_Bearing)
                {
                    curType = angleType.Bearing;
                    continue;
                }
                else if (pdResAngle.StringResult == LocalizedStrings.Str_Points)
                {
                    curType = angleType.Points;
                    continue;
                }

                // check status
                if (pdResAngle.Status != PromptStatus.OK) break;
                else
                    dms_a = pdResAngle.Value;

                // get distance
                pdResAngle = ed.GetDistance(pdOptDist);
                // A cancelled distance prompt ends the whole command, and the angle just entered
                // is discarded.
                if (pdResAngle.Status != PromptStatus.OK) break;
                else
                    dist = pdResAngle.Value;
            }

            else if (curType == angleType.Bearing)

            {//---------------------------------------BEARING LOOP -----------------------------------------//
                // get quadrant
                pintResQuad = ed.GetInteger(pintOptsQuad);

                // check for new method
                if (pintResQuad.Status == PromptStatus.Keyword)
                {
                    // Only keyword replies are compared here; an unrecognised keyword still fails
                    // the OK test below and ends the loop.
                    if (pintResQuad.StringResult == LocalizedStrings.Str_Azimuth)
                    {
                        curType = angleType.Azimuth;
                        continue;
                    }
                    else if (pintResQuad.StringResult == LocalizedStrings.Str_Points)
                    {
                        curType = angleType.Points;
                        continue;
                    }
                }
                // check status
                if (pintResQuad.Status != PromptStatus.OK) break;
                else
                    quad = pintResQuad.Value;

                // get direction angle
                pdResAngle = ed.GetDouble(pdOptAngBearing);

                // check for new method
                if (pdResAngle.StringResult == LocalizedStrings.Str_Azimuth)
                {
                    curType = angleType.Azimuth;
                    continue;
                }
                else if (pdResAngle.StringResult == LocalizedStrings.Str_Points)
                {
                    curType = angleType.Points;
                    continue;
                }

                // check status
                if (pdResAngle.Status != PromptStatus.OK) break;
                else
                    dms_b = pdResAngle.Value;

                // validate bearing, as packed DDD.MMSSss whatever the unit it was entered in
                if (!bearingCheck(angTypeKey == 2 ? dms_b : ConvertAngle.toDegreesMinutesSeconds(dms_b, (int)angTypeKey)))
                {
                    // An invalid bearing (over 90, or minutes or seconds of 60 or more) silently
                    // returns to the quadrant prompt with no message.
                    continue;
                }

                // get distance
                pdResAngle = ed.GetDistance(pdOptDist);
                if (pdResAngle.Status != PromptStatus.OK) break;
                else
                    dist = pdResAngle.Value;
            }

            else if (curType == angleType.Points)

            {//---------------------------------------POINTS LOOP -----------------------------------------//
                // get base point
                pointResBegin = ed.GetPoint(pointOptAngle1);

                // check for new method
                if (pointResBegin.StringResult == LocalizedStrings.Str_Azimuth)
                {
                    curType = angleType.Azimuth;
                    continue;
                }
                else if (pointResBegin.StringResult == LocalizedStrings.Str_Bearing)
                {
                    curType = angleType.Bearing;
                    continue;
                }

                // Only holds the first pick so that the second prompt can rubber-band from it and
                // the direction vector can be measured.
                Point3d basePt2 = new Point3d();
                // check status
                if (pointResBegin.Status != PromptStatus.OK) break;
                else
                    basePt2 = pointResBegin.Value;

                // set the base point for the next point
                pointOptAngle2.BasePoint = basePt2;

                // get second point
                pointResBegin = ed.GetPoint(pointOptAngle2);
                if (pointResBegin.Status != PromptStatus.OK) break;
                    // AngleOnPlane gives radians counterclockwise from the plane's X axis, which
                    // is already the form getPointAD needs, so the conversion block below skips
                    // Points mode.
                    dms_a = basePt2.GetVectorTo(pointResBegin.Value).AngleOnPlane(plXY);

                // get distance
                pdResAngle = ed.GetDistance(pdOptDist);
                if (pdResAngle.Status != PromptStatus.OK) break;
                else
                    dist = pdResAngle.Value;
            }

            //---------------------------------------COMMON CODE -----------------------------------------//

            // convert to radians

            if (curType == angleType.Bearing)
            {
                // Key 2 values are already packed DMS; every other key is first converted to that
                // form. For example, quadrant 2 with 30.1500 becomes 30.25 degrees, then 270 +
                // 30.25 = 300.25 degrees, then about 5.240 radians.
                switch (angTypeKey)
                {
                    case 1: // dec deg
                        dms_b = ConvertAngle.toDegreesMinutesSeconds(dms_b, 1);
                        dms_a = Degree2Radian(bearing2Degree(quad, DMS2Degrees(dms_b)));
                        break;
                    case 2: // dms
                        dms_a = Degree2Radian(bearing2Degree(quad, DMS2Degrees(dms_b)));
                        break;
                    case 3: // grad
                        dms_b = ConvertAngle.toDegreesMinutesSeconds(dms_b, 3);
                        dms_a = Degree2Radian(bearing2Degree(quad, DMS2Degrees(dms_b)));
                        break;
                    case 0: // rad
                        dms_b = ConvertAngle.toDegreesMinutesSeconds(dms_b, 0);
                        dms_a = Degree2Radian(bearing2Degree(quad, DMS2Degrees(dms_b)));
                        break;
                    default: break;  // should never hit here
                }
            }
            else if (curType == angleType.Azimuth)
            {
                switch (angTypeKey)
                {
                    case 1: // dec deg
                        dms_a = ConvertAngle.toDegreesMinutesSeconds(dms_a, 1);
                        // Azimuth turns clockwise from +Y and the polar angle turns
                        // counterclockwise from +X, so polar = 90 − azimuth. An azimuth of 30
                        // gives 60 degrees, and an azimuth of 0 points along +Y.
                        dms_a = Degree2Radian(90.0 - DMS2Degrees(dms_a));
                        break;
                    case 2: // dms
                        dms_a = Degree2Radian(90.0 - DMS2Degrees(dms_a));
                        break;
                    case 3: // grad
                        dms_a = ConvertAngle.toDegreesMinutesSeconds(dms_a, 3);
                        dms_a = Degree2Radian(90.0 - DMS2Degrees(dms_a));
                        break;
                    case 0: // rad
                        dms_a = ConvertAngle.toDegreesMinutesSeconds(dms_a, 0);
                        dms_a = Degree2Radian(90.0 - DMS2Degrees(dms_a));
                        break;
                    default: break;  // should never hit here
                }
            }

            // determine end point
            ptE = new Point3d(plXY, getPointAD(ptS.Convert2d(plXY), dist, dms_a));

            // create transaction
            using (Transaction ts = acCurDb.TransactionManager.StartTransaction())
            {
                // create the line
                BlockTable acBlkTbl = (BlockTable)ts.GetObject(acCurDb.BlockTableId, OpenMode.ForRead);
                // Model space is opened for write on every pass because each segment uses its own
                // transaction.
                BlockTableRecord acBlkTblRec = (BlockTableRecord)ts.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                // add the first point line
                ln = new Line(ptS, ptE);
                acBlkTblRec.AppendEntity(ln);
                ts.AddNewlyCreatedDBObject(ln, true);
                // Committing per segment keeps the lines already drawn when the user later
                // cancels.
                ts.Commit();

                // update points
                totalLength += dist;
                // Chains the traverse, so the next segment starts exactly where this one ended.
                ptS = new Point3d(ptE.X, ptE.Y, ptE.Z);
            }
        }

        if (totalLength > 0.0)
        {
            Point2d ptE1 = new Point2d(ptE.X, ptE.Y);
            double closureDistance = ptE1.GetDistanceTo(ptS_2d);
            // The ratio divides the traversed length by the straight-line gap between the last end
            // point and the first start, measured in XY only.
            ed.WriteMessage(LocalizedStrings.Str_ClosureInfo, totalLength.ToString("F4"), closureDistance, (totalLength / closureDistance).ToString("F4"));
        }
    }

    // degrees minutes seconds to decimal degrees
    private double DMS2Degrees(double ddms)
    {
        // converts deg min sec to decimal degrees
        // format is DDD.MMSSss
        decimal d = (decimal)ddms;
        // Decimal keeps the scaled digits exact for the value entered, so truncating the minutes
        // does not drop a unit the way binary rounding of a value like 45.30 times 100 could.
        decimal degrees;
        decimal minutes;
        decimal seconds;
        bool neg = false;

        // The sign is stripped before splitting and restored afterwards, so -45.3025 gives
        // -45.5069 rather than mixing signs across the parts.
        if (d < 0) {
            neg = true;
            d = Math.Abs(d);
        }

        // For 45.3025 the degrees are 45 and the minutes 30, with 25 left over as seconds.
        degrees = Math.Truncate(d);
        minutes = Math.Truncate((d * 100) - (degrees * 100));
        seconds = (d * 10000) - ((degrees * 10000) + minutes * 100);

        // For 45.3025 this gives 45 + 30/60 + 25/3600 ≈ 45.5069 degrees.
        decimal retVal = degrees + (minutes / 60) + (seconds / 3600);
        if (neg)
        {
            retVal = -retVal;
        }

        return Decimal.ToDouble(retVal);
    }

    private bool bearingCheck(double ddms)
    {
        // checks a bearing given as deg min sec
        // format is DDD.MMSSss
        decimal d = (decimal)ddms;
        // The range test runs on the packed value, so 90.0000 passes while 90.3000 fails.
        if (ddms < 0 || ddms > 90)
        {
            return false;
        }

        // Here degrees holds the whole degrees, MM the minutes and SS the seconds with their fraction;
        // any minutes or seconds value of 60 or more fails the bearing.
        decimal degrees = Math.Truncate(d);
        decimal MM = Math.Truncate((d * 100) - (degrees * 100));
        decimal SS = (d * 10000) - ((degrees * 10000) + (MM * 100));
        // For example, 45.6000 fails on the minutes and 45.3075 fails on the seconds, while
        // 89.5959 passes.
        if (MM >= 60 || SS >= 60)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Quadrants run 1 NE, 2 SE, 3 SW and 4 NW. With a bearing of 30, they give 60, 300, 240 and
    /// 120 degrees. A quadrant outside 1–4 or a bearing over 90 returns -1.
    /// </summary>
    private double bearing2Degree(int quadrant, double bearing)
    {
        // convert from bearing to a polar angle in degrees
        double retVal = -2;
        if (quadrant < 1 || quadrant > 4 || bearing > 90) retVal = -1;
        else if (quadrant == 1) retVal = 90 - bearing;
        else if (quadrant == 2) retVal = 270 + bearing;
        else if (quadrant == 3) retVal = 270 - bearing;
        else if (quadrant == 4) retVal = 90 + bearing;
        return retVal;
    }

    /// <summary>
    /// For example, 180 gives π.
    /// </summary>
    private double Degree2Radian(double angle)
    {
        // convert from degrees to radians
        return angle * Math.PI / 180;
    }

    /// <summary>
    /// Steps dist along angle ang in radians from fromPt. For example, dist 10 at π/2 moves +10 in
    /// Y.
    /// </summary>
    private Point2d getPointAD(Point2d fromPt, double dist, double ang)
    {
        // convert from polar to rectangular coordinates in AutoCAD
        return new Point2d(fromPt.X + dist * Math.Cos(ang), fromPt.Y + dist * Math.Sin(ang));
    }

    }

    /// <summary>
    /// Selects which input branch run uses on its next pass; Bearing is the starting mode.
    /// </summary>
    enum angleType
    {
        Azimuth,
        Bearing,
        Points
    }


    /// <summary>
    /// CommandMethod exposes the method as the AutoCAD command AeccCreateLineByDirectionDistance.
    /// </summary>
    internal class Commands
    {
        [CommandMethod("AeccCreateLineByDirectionDistance")]
        public void cmd_LineDirectionDistance()
        {
            // A new instance per invocation means nothing carries over between runs.
            LineDirDist lineDirDist = new LineDirDist();
            lineDirDist.run();
        }
    }

}
