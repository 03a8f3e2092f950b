/*
 * Helpers for a Civil 3D add-in: turn checked list items and comma-separated text into sorted name
 * arrays, run point-in-boundary and point-on-line tests, create or fetch layers, explode entities,
 * and rebuild a polyline as a COM 3D polyline. The formatting methods read precision, unit and
 * direction settings from the drawing's ambient settings through C3DCOM and turn decimal-degree
 * angles, azimuths and distances into display strings. The methods share no state. The database
 * methods lock the active document and do their work inside their own transaction, so they need no
 * transaction from the caller.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;
using System.Linq;
using autoApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.Custom.Utilities
{
    static public class GeneralFunctions
    {
        #region - Point Code Point collection selection
        /// <summary>
        /// Collects the text of every checked item and sorts it ordinally by the current culture.
        /// If nothing is checked, the result is a one-element array whose only entry is null, not
        /// an empty array, so callers always get at least one element.
        /// </summary>
        static internal string[] RetrieveSelectedPointCode(System.Windows.Forms.CheckedListBox listBox)
        {
            string[] str = null;
            // Items are gathered in checked order here and sorted afterwards, so the order of the
            // result does not depend on where the items sit in the list box.
            List<string> SelectedNames = new List<string>();
            var thisDrawing = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                if (listBox.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked)
                {
                    SelectedNames.Add(listBox.Items[i].ToString());
                }
            }

            if (SelectedNames.Count > 0)
            {
                SelectedNames.Sort();
                str = new string[SelectedNames.Count()];
                SelectedNames.CopyTo(str, 0);
            }
            else
            {
                str = new string[1];
            }

            return str;
        }

        #endregion

        #region -Filter Selected Objects
        /// <summary>
        /// Splits the text on commas, trims each part and returns the parts sorted. Example: "b, a
        /// ,c" gives ["a", "b", "c"]. Empty parts survive the split, so "a,,b" gives ["", "a", "b"]
        /// because the empty string sorts first.
        /// </summary>
        static internal string[] GetFilter(string FilterText)
        {
            string[] str = null;
            List<string> FilterForName = new List<string>();

            string[] parts = FilterText.Split(',');
            foreach (string s in parts)
            {
                FilterForName.Add(s.Trim());
            }

            if (FilterForName.Count > 0)
            {
                FilterForName.Sort();
                str = new string[FilterForName.Count()];
                FilterForName.CopyTo(str, 0);
            }
            else
            {
                str = new string[1];
            }

            return str;


        }
        #endregion

        #region - Determine if point resides inside a polyline
        /// <summary>
        /// Parity test: a vertical ray up from (x, y) is intersected with the boundary, and an odd
        /// number of intersection points means inside. Only Polyline, SurveyFigure and
        /// ParcelSegment are tried, in that order. Any other type, or a throwing intersection,
        /// leaves no points and returns false. Z plays no part.
        /// </summary>
        static internal bool PointResidesWithinObject(double xValue, double yValue, object Obj)
        {
            Boolean retVal = false;
            Point3d Pt1 = new Point3d(xValue, yValue, 0);
            // The ray is a finite segment 1,000,000 units long. A boundary lying entirely farther
            // above the point than that is never crossed, so the point counts as outside it.
            Point3d Pt2 = new Point3d(xValue, yValue + 1000000, 0);
            Line locationLine = new Line(Pt1, Pt2);
            IntPtr intPtrRes = new IntPtr(0);
            Point3dCollection oPoints = new Point3dCollection();
            try
            {
                // A failed cast throws InvalidCastException, and that exception moves control to
                // the next type in the fallback chain. Example: a 10×10 square polyline at the
                // origin and the point (5, 5) meet once at (5, 10). One crossing is odd, so the
                // point is inside.
                Polyline poly = (Polyline)Obj;

                locationLine.IntersectWith(poly, Intersect.OnBothOperands, oPoints, intPtrRes, intPtrRes);
            }
            catch
            {
                try
                {
                    Autodesk.Civil.DatabaseServices.SurveyFigure poly = (Autodesk.Civil.DatabaseServices.SurveyFigure)Obj;

                    locationLine.IntersectWith(poly, Intersect.OnBothOperands, oPoints, intPtrRes, intPtrRes);
                }
                catch
                {
                    try
                    {
                        Autodesk.Civil.DatabaseServices.ParcelSegment poly = (Autodesk.Civil.DatabaseServices.ParcelSegment)Obj;

                        locationLine.IntersectWith(poly, Intersect.OnBothOperands, oPoints, intPtrRes, intPtrRes);
                    }
                    catch { }
                }
            }
            try
            {
                // The result depends on the crossings that IntersectWith reports. If the ray
                // passes exactly through a vertex, that vertex decides the count.
                if (oPoints.Count % 2 != 0)
                {
                    retVal = true;
                }
            }
            catch { }

            return retVal;
        }
        #endregion

        #region - CreateLayer
        /// <summary>
        /// Returns the record for the named layer and creates the layer if it is missing. The
        /// special name "*Current*" returns the drawing's current layer. Any exception makes the
        /// method return null.
        /// </summary>
        public static LayerTableRecord CreateLayer(String layername)
        {
            Autodesk.AutoCAD.EditorInput.Editor ed = autoApp.DocumentManager.MdiActiveDocument.Editor;
            Database db = autoApp.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (autoApp.DocumentManager.MdiActiveDocument.LockDocument())
            using (Transaction myT = tm.StartTransaction())
            {
                try
                {
                    LayerTable lt = (LayerTable)tm.GetObject(db.LayerTableId, OpenMode.ForWrite);
                    // The first two branches return without calling Commit. They only read
                    // records, so nothing has to be kept when the transaction is disposed on
                    // leaving the using block.
                    if (layername == "*Current*")
                        return (LayerTableRecord)myT.GetObject(db.Clayer,
                                                OpenMode.ForRead);
                    else if (lt.Has(layername))
                        return (LayerTableRecord)myT.GetObject(lt[layername],
                                                OpenMode.ForRead, true);
                    else
                    {
                        lt.UpgradeOpen();
                        LayerTableRecord ltr = new LayerTableRecord();
                        // The name must be set before Add, because the layer table keys its
                        // records by name.
                        ltr.Name = layername;
                        // Add puts the record in the table, and AddNewlyCreatedDBObject then makes
                        // the transaction own the new object. Commit makes both steps permanent,
                        // so this is the only branch that changes the drawing.
                        lt.Add(ltr);
                        myT.AddNewlyCreatedDBObject(ltr, true);
                        myT.Commit();
                        return ltr;
                    }
                }
                catch
                {
                    myT.Dispose();
                }
            }
            return null;
        }
        #endregion

        #region - Explode
        /// <summary>
        /// Replaces an entity with its exploded pieces in the current space and returns those
        /// pieces. The document lock and a private transaction make the method callable from any
        /// command context.
        /// </summary>
        static public DBObjectCollection ExplodeObject(ObjectId objectId)
        {
            
            DBObjectCollection explodedObjects = new DBObjectCollection();
            Autodesk.AutoCAD.EditorInput.Editor ed = autoApp.DocumentManager.MdiActiveDocument.Editor;
            Database db = autoApp.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (autoApp.DocumentManager.MdiActiveDocument.LockDocument())
            using (Transaction myT = tm.StartTransaction())
            {
                try
                {
                    BlockTableRecord btr = (BlockTableRecord)myT.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    Entity entity = (Entity)myT.GetObject(objectId, OpenMode.ForWrite);

                    // Explode reads the entity, so it has to run before Erase. The pieces it
                    // produces are not yet in the database.
                    entity.Explode(explodedObjects);
                    entity.Erase(); //delete the original

                    foreach (Object o in explodedObjects)
                    {
                        entity = (Entity)o;
                        // Each piece is appended to the current space record and then registered
                        // with the transaction. Without AddNewlyCreatedDBObject, the pieces would
                        // not be kept when the transaction ends.
                        btr.AppendEntity(entity);
                        myT.AddNewlyCreatedDBObject(entity, true);
                    }
                }
                catch
                {
                }
                finally
                {
                    // Commit runs in finally, so an exception partway through still commits
                    // whatever was done up to that point. The returned collection may then be
                    // empty or only partly appended.
                    myT.Commit();
                }
            }
            return explodedObjects;
        }
        #endregion

        #region - PolylineToAcad3dPolyline
        /// <summary>
        /// Builds a COM 3D polyline in the model space of the active AECC document from the
        /// vertices of a lightweight polyline. Only the vertex positions are copied, so each
        /// segment of the result is a straight line.
        /// </summary>
        static public Autodesk.AutoCAD.Interop.Common.Acad3DPolyline PolylineToAcad3dPolyline(Autodesk.AutoCAD.DatabaseServices.Polyline oPolyline)
        {
            Autodesk.AECC.Interop.UiLand.IAeccApplication oAeccApp = C3DCOM.AeccApp;
            // The array holds flat x, y, z triples. Three vertices give 9 doubles, and vertex 2
            // fills indices 6, 7 and 8.
            double[] vertices = new double[oPolyline.NumberOfVertices * 3];
            for (int vertexNum = 0; vertexNum <= (oPolyline.NumberOfVertices - 1); vertexNum++)
            {
                Autodesk.AutoCAD.Geometry.Point2d vertex = oPolyline.GetPoint2dAt(vertexNum);
                vertices[vertexNum * 3] = vertex.X;
                vertices[vertexNum * 3 + 1] = vertex.Y;
                // Z is always 0, whatever the source polyline's elevation is.
                vertices[vertexNum * 3 + 2] = 0.0;
            }

            return oAeccApp.ActiveDocument.ModelSpace.Add3DPoly(vertices);
        }
        #endregion

        #region - Point On Line
        /// <summary>
        /// Tests whether the point lies on the infinite line through (x1, y1) and (x2, y2) to three
        /// decimal places. A point beyond either end still counts as on the line. Example: the line
        /// (0,0)–(2,2) and the point (5,5) give true.
        /// </summary>
        public static bool PointOnLine(double x1, double y1, double x2, double y2, double pointCoordX, double pointCoordY)
        {
            // Moving all three points by the same offset leaves their collinearity unchanged. The
            // test then works on smaller values relative to their common centre.
            double meanX = (x1 + x2 + pointCoordX) / 3;
            double meanY = (y1 + y2 + pointCoordY) / 3;

            x1 = x1 - meanX;
            x2 = x2 - meanX;
            pointCoordX = pointCoordX - meanX;

            y1 = y1 - meanY;
            y2 = y2 - meanY;
            pointCoordY = pointCoordY - meanY;



            // The vertical-line case is checked first because the slope formula below divides by
            // x2 − x1. The line must be exactly vertical, while the point only has to match to
            // three decimals.
            if ((x1 == x2) && (System.Math.Round(x1, 3) == System.Math.Round(pointCoordX, 3)))
            {
                return true;
            }
            if ((y1 == y2) && (System.Math.Round(y1, 3) == System.Math.Round(pointCoordY, 3)))
            {
                return true;
            }
            // m and b give y = m·x + b in the shifted coordinates. The point counts as on the line
            // when the predicted y and the actual y agree after rounding to three decimals, so
            // they must differ by less than about 0.001.
            double m = (y2 - y1) / (x2 - x1);
            double b = y1 - ((y2 - y1) / (x2 - x1)) * x1;
            if (System.Math.Round(m * pointCoordX + b, 3) == System.Math.Round(pointCoordY, 3))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region -  Angle or Bearing
        /// <summary>
        /// Formats an angle given in decimal degrees according to the drawing's ambient angle unit,
        /// format and precision. For degrees in decimal format, 45 at precision 2 gives "45.00°";
        /// other degree formats go to DDtoDMS. For grads and radians the value is converted first,
        /// so 180 gives "200.00" and "3.14" at precision 2. An unmatched unit returns an empty
        /// string.
        /// </summary>
        internal static string ConvertAngleToCurrentCivil3DSettings(double angle)
        {
            {
                string returnString = "";
                Autodesk.AECC.Interop.Land.IAeccDatabase oSurveyDB = C3DCOM.AeccSurveyDb;
                Autodesk.AECC.Interop.Land.AeccFormatType format = oSurveyDB.Settings.DrawingSettings.AmbientSettings.AngleSettings.Format.Value;
                Autodesk.AECC.Interop.Land.AeccAngleUnitType angleunit = oSurveyDB.Settings.DrawingSettings.AmbientSettings.AngleSettings.Unit.Value;

                int precision = oSurveyDB.Settings.DrawingSettings.AmbientSettings.AngleSettings.Precision.Value;
                switch (angleunit)
                {
                    case Autodesk.AECC.Interop.Land.AeccAngleUnitType.aeccAngleUnitDegree:
                        if (format == Autodesk.AECC.Interop.Land.AeccFormatType.aeccFormatDecimal)
                        {
                            // The "N" format inserts group separators for the current culture. In
                            // en-US, 1234.5 at precision 2 gives "1,234.50°".
                            returnString = angle.ToString("N" + precision.ToString());
                            returnString = returnString + "°";
                        }
                        else
                        {
                            returnString = CalculationUtilities.DDtoDMS(angle, precision, format);
                        }
                        break;
                    case Autodesk.AECC.Interop.Land.AeccAngleUnitType.aeccAngleUnitGrad:
                        // Grads and radians are converted from degrees but get no unit suffix. The
                        // ambient format is used only in the degree branch.
                        angle = (angle * 200.0 / 180.0);
                        returnString = angle.ToString("N" + precision.ToString());
                        break;
                    case Autodesk.AECC.Interop.Land.AeccAngleUnitType.aeccAngleUnitRadian:
                        angle = (angle * System.Math.PI / 180.0);
                        returnString = angle.ToString("N" + precision.ToString());
                        break;
                }
                return returnString;
            }
        }

        /// <summary>
        /// Turns an azimuth in decimal degrees into a quadrant bearing string using the direction
        /// settings of C3DCOM.AeccDb. The angle method reads the survey database instead. A
        /// direction style that matches no case leaves both letters empty.
        /// </summary>
        internal static string ConvertBearingToCurrentCivil3DSettings(double bearing)
        {
            string bearingString = "";
            string directionBefore = "";
            string directionAfter = "";
            Autodesk.AECC.Interop.Land.IAeccDatabase oAeccDB = C3DCOM.AeccDb;
            Autodesk.AECC.Interop.Land.AeccFormatType format = oAeccDB.Settings.DrawingSettings.AmbientSettings.DirectionSettings.Format.Value;
            Autodesk.AECC.Interop.Land.AeccDirectionCapitalType capital = oAeccDB.Settings.DrawingSettings.AmbientSettings.DirectionSettings.Capitalization.Value;
            Autodesk.AECC.Interop.Land.AeccDirectionType directionformat = oAeccDB.Settings.DrawingSettings.AmbientSettings.DirectionSettings.Direction.Value;
            int precision = oAeccDB.Settings.DrawingSettings.AmbientSettings.DirectionSettings.Precision.Value;
            Autodesk.AECC.Interop.Land.AeccMeasurementType type = oAeccDB.Settings.DrawingSettings.AmbientSettings.DirectionSettings.MeasurementType.Value;

            // The angle is an azimuth from north, clockwise. Quadrants: [0, 90] is N..E,
            // unchanged. (270, 360] is N..W, 360 minus it. (180, 270] is S..W, minus 180.
            // Everything else, (90, 180] as well as negatives and values above 360, is S..E, the
            // absolute value of minus 180. Example: 200 with short names, decimal format and
            // precision 2 gives "S20.00W".
            if (bearing >= 0 && bearing <= 90)
            {
                switch (directionformat)
                {
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionLongName:
                        directionBefore = "NORTH";
                        directionAfter = "EAST";
                        break;
                    // In the spaced styles only this N..E branch puts the space before the second
                    // letter. The other three branches put it after. Example: 45 in long spaced
                    // style at precision 2 gives "NORTH 45.00 EAST", while 300 gives "NORTH
                    // 60.00WEST ".
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionLongNameSpaced:
                        directionBefore = "NORTH ";
                        directionAfter = " EAST";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionShortName:
                        directionBefore = "N";
                        directionAfter = "E";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionShortNameSpaced:
                        directionBefore = "N ";
                        directionAfter = " E";
                        break;
                };
            }
            else if (bearing > 270 && bearing <= 360)
            {
                bearing = System.Math.Abs(bearing - 360);
                switch (directionformat)
                {
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionLongName:
                        directionBefore = "NORTH";
                        directionAfter = "WEST";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionLongNameSpaced:
                        directionBefore = "NORTH ";
                        directionAfter = "WEST ";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionShortName:
                        directionBefore = "N";
                        directionAfter = "W";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionShortNameSpaced:
                        directionBefore = "N ";
                        directionAfter = "W ";
                        break;
                };
            }
            else if (bearing > 180 && bearing <= 270)
            {
                bearing = System.Math.Abs(bearing - 180);
                switch (directionformat)
                {
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionLongName:
                        directionBefore = "SOUTH";
                        directionAfter = "WEST";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionLongNameSpaced:
                        directionBefore = "SOUTH ";
                        directionAfter = "WEST ";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionShortName:
                        directionBefore = "S";
                        directionAfter = "W";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionShortNameSpaced:
                        directionBefore = "S ";
                        directionAfter = "W ";
                        break;
                };
            }
            else
            {
                bearing = System.Math.Abs(bearing - 180);
                switch (directionformat)
                {
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionLongName:
                        directionBefore = "SOUTH";
                        directionAfter = "EAST";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionLongNameSpaced:
                        directionBefore = "SOUTH ";
                        directionAfter = "EAST ";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionShortName:
                        directionBefore = "S";
                        directionAfter = "E";
                        break;
                    case Autodesk.AECC.Interop.Land.AeccDirectionType.aeccDirectionShortNameSpaced:
                        directionBefore = "S ";
                        directionAfter = "E ";
                        break;
                };
            }
            // Only the bearings measurement type produces a number. For north or south azimuth,
            // bearingString stays empty and the result is just the letters, for example "NE" in
            // short style.
            switch (type)
            {
                case Autodesk.AECC.Interop.Land.AeccMeasurementType.aeccMeasurementBearings:
                    switch (format)
                    {
                        // DDtoDMS also receives the format, so it can tell the
                        // degree-minute-second styles apart. A format that matches no case leaves
                        // the number empty.
                        case Autodesk.AECC.Interop.Land.AeccFormatType.aeccFormatDecimal:
                            bearingString = bearing.ToString("N" + precision.ToString());
                            break;

                        case Autodesk.AECC.Interop.Land.AeccFormatType.aeccFormatDecimalDegreeMinuteSecond:
                            bearingString = CalculationUtilities.DDtoDMS(bearing, precision, format);
                            break;

                        case Autodesk.AECC.Interop.Land.AeccFormatType.aeccFormatDegreeMinuteSecond:
                            bearingString = CalculationUtilities.DDtoDMS(bearing, precision, format);
                            break;

                        case Autodesk.AECC.Interop.Land.AeccFormatType.aeccFormatDegreeMinuteSecondSpaced:
                            bearingString = CalculationUtilities.DDtoDMS(bearing, precision, format);
                            break;
                    }
                    break;
                case Autodesk.AECC.Interop.Land.AeccMeasurementType.aeccMeasurementNorthAzimuth:
                    break;
                case Autodesk.AECC.Interop.Land.AeccMeasurementType.aeccMeasurementSouthAzimuth:
                    break;
            }
            return directionBefore + bearingString + directionAfter;
        }

        #endregion
        
        #region - Ambient Settings
        /// <summary>
        /// Formats a distance to the ambient distance precision of the survey database, with no
        /// unit suffix. Example: 1234.5678 at precision 2 gives "1,234.57" in en-US.
        /// </summary>
        internal static string ConvertDistancetoCurrentAmbientSetting(double distance)
        {
            Autodesk.AECC.Interop.Land.IAeccDatabase oSurveyDB = C3DCOM.AeccSurveyDb;
            int precision = oSurveyDB.Settings.DrawingSettings.AmbientSettings.DistanceSettings.Precision.Value;
            return distance.ToString("N" + precision.ToString());
        }
        #endregion
    }


}
