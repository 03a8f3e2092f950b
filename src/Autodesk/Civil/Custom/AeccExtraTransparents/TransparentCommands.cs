/*
 * Registers two transparent commands. GDD builds a relative polar point from a direction and a
 * distance and sends it as "@distance<angle " to the command line, where the prompt of the
 * interrupted command reads it. The direction comes from two picked points. The distance is either
 * typed or picked as two points. INVERT swaps the pick-first selection for everything SelectAll
 * returns minus what was already picked. A Transparents instance carries the angle, distance and
 * angle format in fields, so getDirection, getDistance and sendToCommandLine must run in that
 * order on the same instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.Civil.Custom.AeccExtraTransparents
{
    public class ExtraTransparentCommands
    {
        #region private members

        private static string _sCulture = String.Empty;

        #endregion
        #region commands
        /// <summary>
        /// GetDirectionDistance
        /// </summary> 
        [CommandMethod("AeccExtraTransparents", "GDD", CommandFlags.Transparent)]
        public static void cmd_GetDirectionDistance()
        {
            // CMDNAMES lists the active command names. When it equals GDD's own id, no other
            // command is waiting for a point, so a message is written instead of prompting.
            if (Application.GetSystemVariable("CMDNAMES").ToString() == LocalizedStrings.Str_Cmd_ID_Gdd)
            {
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(LocalizedStrings.Str_Editor_Msg_GDD);
            }
            else
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                Editor ed = doc.Editor;

                // The three calls share state through fields: direction first, then distance, then
                // the composed input is sent; a cancelled prompt sends nothing.
                Transparents transparents = new Transparents(ref doc, ref ed);
                // Because of &&, the distance is not asked for when getDirection returns false.
                if (transparents.getDirection() && transparents.getDistance())
                    transparents.sendToCommandLine();
            }
        }

        /// <summary>
        /// Command "InvertSelection" inverts the current selection.
        /// </summary>
        [CommandMethod("AeccExtraTransparents", "INVERT", CommandFlags.Transparent | CommandFlags.UsePickSet | CommandFlags.Redraw)]
        public static void cmd_InvertSelection()
        {
            // The parameterless constructor leaves the document and editor fields null.
            // invertSelection gets its own editor, so only that method may run on this instance.
            Transparents transparents = new Transparents();
            transparents.invertSelection();
        }

    }
    #endregion

    class Transparents
    {
        #region private members
        /// <summary>
        /// Angle in radians in the WCS XY plane, written only when getDirection succeeds.
        /// </summary>
        private double _dAngle;
        /// <summary>
        /// Written only when getDistance returns true; sendToCommandLine formats it as is.
        /// </summary>
        private double _dDistance;
        private string _sCmd = String.Empty;
        private Document _doc;
        private Editor _ed;
        /// <summary>
        /// Starts at Current and changes only through the unit keywords in getDirection.
        /// sendToCommandLine uses it to format the angle.
        /// </summary>
        private AngularUnitFormat _angleUnit = AngularUnitFormat.Current;
        #endregion

        #region constructors
        public Transparents()
        {
        }

        /// <summary>
        /// Stores the document and editor that the prompts and SendStringToExecute use.
        /// getDirection, getDistance and sendToCommandLine need this constructor.
        /// </summary>
        public Transparents(ref Document doc, ref Editor ed)
        {
            this._doc = doc;
            this._ed = ed;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Invert selection
        /// </summary> 
        public void invertSelection()
        {
            // Uses the active document's editor directly, not _ed, so this works on an instance
            // built without arguments.
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            // SelectImplied returns the pick-first set, which the UsePickSet flag on INVERT makes
            // available.
            PromptSelectionResult psr = ed.SelectImplied();

            // With no pick-first set, or an empty one, nothing changes, so INVERT never selects
            // the whole drawing from nothing.
            if (psr.Status == PromptStatus.OK && psr.Value.Count > 0)
            {
                List<ObjectId> objIdsPre = new List<ObjectId>(psr.Value.GetObjectIds());
                PromptSelectionResult allpsr = ed.SelectAll();
                if (allpsr.Status == PromptStatus.OK)
                {
                    List<ObjectId> objIdsToSelect = new List<ObjectId>(allpsr.Value.GetObjectIds());
                    // Removing an id that is not in the list does nothing. Example: all objects
                    // are A, B, C and D, with B and D preselected, which leaves A and C.
                    foreach (ObjectId objId in objIdsPre)
                    {
                        objIdsToSelect.Remove(objId);
                    }
                    // If every object was preselected, the array is empty and the selection ends
                    // up empty.
                    ed.SetImpliedSelection(objIdsToSelect.ToArray());
                }
            }
        }

        /// <summary>
        /// Get Direction as first part of distance-angle.
        /// </summary>
        public bool getDirection()
        {
            // Get the first point
            _ed.WriteMessage(LocalizedStrings.Str_Editor_Msg_GetDirection);
            // A new options object is built on each pass of the outer loop, so keywords added on
            // one pass do not pile up on the next.
            PromptPointOptions ppo;
            List<Point3d> p3dCol = new List<Point3d>();
            PromptPointResult ppr;

            // Repeats only after the Points keyword, which restarts from the first point. Cancel
            // at either prompt returns false without setting _dAngle.
            while (true)
            {
                ppo = new PromptPointOptions(LocalizedStrings.Str_Prompt_SelectFirstPoint);
                // Cleared on each pass, so after Points the earlier first point is dropped and the
                // count check below sees only the points of this pass.
                p3dCol = new List<Point3d>();

                ppr = _ed.GetPoint(ppo);
                if (ppr.Status == PromptStatus.OK)
                    p3dCol.Add(ppr.Value);
                else
                    return false;

                // Keywords are added only after the first point, so the first prompt accepts only
                // a point.
                ppo.Keywords.Add(LocalizedStrings.Str_Keyword_CurrentUnits);
                ppo.Keywords.Add(LocalizedStrings.Str_Keyword_SurveyorsUnits);
                ppo.Keywords.Add(LocalizedStrings.Str_Keyword_DecimalDegrees);
                ppo.Keywords.Add(LocalizedStrings.Str_Keyword_DegMinSec);
                ppo.Keywords.Add(LocalizedStrings.Str_Keyword_Gradians);
                ppo.Keywords.Add(LocalizedStrings.Str_Keyword_Radians);
                ppo.Keywords.Add(LocalizedStrings.Str_Keyword_Points);
                ppo.Keywords.Default = LocalizedStrings.Str_Keyword_CurrentUnits;
                ppo.Message = LocalizedStrings.Str_Prompt_SelectSecondPointOr_Msg;
                // With UseBasePoint, a rubber-band line runs from the first point while the second
                // is picked.
                ppo.BasePoint = p3dCol[0];
                ppo.UseBasePoint = true;

                // A unit keyword, or Enter for the default one, sets the unit and asks for the
                // second point again; Points leaves this loop to start from the first point.
                do
                {
                    ppr = _ed.GetPoint(ppo);
                    if (ppr.Status == PromptStatus.OK)
                    {
                        p3dCol.Add(ppr.Value);
                        break;
                    }
                    // Any status other than OK or Keyword, such as Cancel, returns false with
                    // _dAngle unchanged.
                    if (ppr.Status != PromptStatus.Keyword)
                        return false;
                    if (ppr.StringResult == LocalizedStrings.Str_Keyword_CurrentUnits)
                    {
                        // Making the chosen keyword the default means Enter at the next prompt
                        // repeats the last choice.
                        ppo.Keywords.Default = LocalizedStrings.Str_Keyword_CurrentUnits;
                        _angleUnit = AngularUnitFormat.Current;
                    }
                    else if (ppr.StringResult == LocalizedStrings.Str_Keyword_SurveyorsUnits)
                    {
                        ppo.Keywords.Default = LocalizedStrings.Str_Keyword_SurveyorsUnits;
                        _angleUnit = AngularUnitFormat.Surveyor;
                    }
                    else if (ppr.StringResult == LocalizedStrings.Str_Keyword_DecimalDegrees)
                    {
                        ppo.Keywords.Default = LocalizedStrings.Str_Keyword_DecimalDegrees;
                        _angleUnit = AngularUnitFormat.Degrees;
                    }
                    else if (ppr.StringResult == LocalizedStrings.Str_Keyword_DegMinSec)
                    {
                        ppo.Keywords.Default = LocalizedStrings.Str_Keyword_DegMinSec;
                        _angleUnit = AngularUnitFormat.DegreesMinutesSeconds;
                    }
                    else if (ppr.StringResult == LocalizedStrings.Str_Keyword_Gradians)
                    {
                        ppo.Keywords.Default = LocalizedStrings.Str_Keyword_Gradians;
                        _angleUnit = AngularUnitFormat.Gradians;
                    }
                    else if (ppr.StringResult == LocalizedStrings.Str_Keyword_Radians)
                    {
                        ppo.Keywords.Default = LocalizedStrings.Str_Keyword_Radians;
                        _angleUnit = AngularUnitFormat.Radians;
                    }
                    else if (ppr.StringResult == LocalizedStrings.Str_Keyword_Points)
                    {
                        ppo.Keywords.Default = LocalizedStrings.Str_Keyword_Points;
                    }
                } while (ppr.StringResult != LocalizedStrings.Str_Keyword_Points);
                // After Points, only the first point is held, so the outer loop starts over. Two
                // points mean the second point was picked.
                if (p3dCol.Count == 2)
                    break;
            }

            Vector3d vector = p3dCol[0].GetVectorTo(p3dCol[1]);
            // AngleOnPlane measures from the plane's X axis about Z and ignores any height
            // difference. Example: from (0,0,0) to (1,1,0) gives π/4.
            _dAngle = vector.AngleOnPlane(new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis));
            return true;
        }

        public bool getDistance()
        {
            // Get the distance
            _ed.WriteMessage(LocalizedStrings.Str_Editor_Msg_GetDistance);

            // Repeats after the EnterDistance keyword, and after a pick-points attempt that does
            // not return a distance.
            while (true)
            {
                PromptDoubleOptions pdo = new PromptDoubleOptions(LocalizedStrings.Str_Prompt_SpecifyDistance_Msg);
                pdo.Keywords.Add(LocalizedStrings.Str_Keyword_Points);
                pdo.Keywords.Add(LocalizedStrings.Str_Keyword_EnterDistance);
                // Enter returns the default EnterDistance keyword, which only asks for the
                // distance again.
                pdo.Keywords.Default = LocalizedStrings.Str_Keyword_EnterDistance;

                // Cancel here returns false with _dDistance unchanged.
                PromptDoubleResult pdr = _ed.GetDouble(pdo);
                if (pdr.Status == PromptStatus.OK)
                {
                    _dDistance = pdr.Value;
                    break;
                }
                // Cancel or any other status that is neither OK nor Keyword returns false here.
                if (pdr.Status != PromptStatus.Keyword)
                    return false;
                if (pdr.StringResult == LocalizedStrings.Str_Keyword_Points)
                {
                    // GetDistance measures the distance between two picked points and offers the
                    // same two keywords.
                    PromptDistanceOptions pro = new PromptDistanceOptions(LocalizedStrings.Str_Prompt_PickPointsOr);
                    pro.Keywords.Add(LocalizedStrings.Str_Keyword_EnterDistance);
                    pro.Keywords.Add(LocalizedStrings.Str_Keyword_Points);
                    pro.Keywords.Default = LocalizedStrings.Str_Keyword_Points;

                    // Any result other than OK falls out of this branch, including Cancel or
                    // either keyword. The outer loop then asks for a typed distance again instead
                    // of returning false.
                    pdr = _ed.GetDistance(pro);
                    if (pdr.Status == PromptStatus.OK)
                    {
                        _dDistance = pdr.Value;
                        break;
                    }
                }
                else if (pdr.StringResult == LocalizedStrings.Str_Keyword_EnterDistance) continue;
            }
            // Reached only through a break after _dDistance has been stored.
            return true;
        }

        public void sendToCommandLine()
        {
            string sAngle = String.Empty;
            // _angleUnit only ever holds one of these six values, so a case always matches and
            // sAngle is always set. Each case passes its own format, with a precision of 8.
            switch (_angleUnit)
            {
                case AngularUnitFormat.Current:
                    sAngle = Converter.AngleToString(_dAngle, AngularUnitFormat.Current, 8);
                    break;
                case AngularUnitFormat.Degrees:
                    sAngle = Converter.AngleToString(_dAngle, AngularUnitFormat.Degrees, 8);
                    break;
                case AngularUnitFormat.DegreesMinutesSeconds:
                    sAngle = Converter.AngleToString(_dAngle, AngularUnitFormat.DegreesMinutesSeconds, 8);
                    break;
                case AngularUnitFormat.Gradians:
                    sAngle = Converter.AngleToString(_dAngle, AngularUnitFormat.Gradians, 8);
                    break;
                case AngularUnitFormat.Radians:
                    sAngle = Converter.AngleToString(_dAngle, AngularUnitFormat.Radians, 8);
                    break;
                case AngularUnitFormat.Surveyor:
                    sAngle = Converter.AngleToString(_dAngle, AngularUnitFormat.Surveyor, 8);
                    break;
            }
            // A space on the command line acts like Enter, so a space inside the formatted angle
            // would cut the input short.
            sAngle = sAngle.Replace(" ", String.Empty);
            // The command line reads a decimal point whatever the culture.
            string sDist = _dDistance.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The trailing space ends the input. With a distance of 10, the string is "@10<", then
            // the angle text, then a space.
            String sCLstring = "@" + sDist + "<" + sAngle + " ";

            // The string is queued and echoed. The prompt of the command that GDD interrupted
            // reads it once GDD returns.
            _doc.SendStringToExecute(sCLstring, true, false, true);
        }

        #endregion
    }
}
