using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AECC.Interop.Survey;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Filters a figure list by area, site, style, name, breakline, lot-line and closed state. A
    /// figure is kept only if it passes every enabled filter.
    /// </summary>
    public class SurveyFiguresFilter
    {
        bool filterByArea;
        bool filterBySite;
        bool filterByStyle;
        bool filterByBreakline;
        bool filterByLotline;
        bool filterByClosed;
        bool filterByName;

        object areaObject;

        string filterSites;
        List<string> filterSitesParsed;
        string filterStyles;
        List<string> filterStylesParsed;
        string filterNames;
        List<string> filterNamesParsed;

        bool isBreakline;
        bool isLotline;
        bool isClosed;

        List<AeccSurveyFigure> figureListFiltered;

        internal bool FilterByArea
        {
            get { return filterByArea; }
            set { filterByArea = value; }
        }

        internal object AreaObject
        {
            get { return areaObject; }
            set { areaObject = value; }
        }

        /// <summary>
        /// Asks the user for a boundary entity. It is accepted only if it is closed; otherwise
        /// AreaObject is reset to null and false is returned.
        /// </summary>
        internal bool SetAreaObject()
        {
            bool returnIfSelected = false;

            AreaObject = SelectAreaEntity();

            if (AreaObject != null)
            {
                if (!CheckIsClosed(areaObject))
                {
                    AreaObject = null;
                }
                else
                {
                    returnIfSelected = true;
                }
            }

            return returnIfSelected;
        }

        internal bool FilterBySite
        {
            get { return filterBySite; }
            set { filterBySite = value; }
        }

        internal string FilterSites
        {
            get { return filterSites; }
            // Setting the text also rebuilds the parsed list of comma-separated patterns. The same
            // holds for the styles and names setters.
            set
            {
                filterSites = value;
                filterSitesParsed = ParseFigureProperties(filterSites);
            }
        }

        internal bool FilterByStyle
        {
            get { return filterByStyle; }
            set { filterByStyle = value; }
        }

        internal string FilterStyles
        {
            get { return filterStyles; }
            set
            {
                filterStyles = value;
                filterStylesParsed = ParseFigureProperties(filterStyles);
            }
        }

        internal bool FilterByName
        {
            get { return filterByName; }
            set { filterByName = value; }
        }

        internal string FilterNames
        {
            get { return filterNames; }
            set
            {
                filterNames = value;
                filterNamesParsed = ParseFigureProperties(filterNames);
            }
        }

        internal bool FilterByBreakline
        {
            get { return filterByBreakline; }
            set { filterByBreakline = value; }
        }

        internal bool IsBreakline
        {
            get { return isBreakline; }
            set { isBreakline = value; }
        }

        internal bool FilterByLotline
        {
            get { return filterByLotline; }
            set { filterByLotline = value; }
        }

        internal bool IsLotline
        {
            get { return isLotline; }
            set { isLotline = value; }
        }

        internal bool FilterByClosed
        {
            get { return filterByClosed; }
            set { filterByClosed = value; }
        }

        internal bool IsClosed
        {
            get { return isClosed; }
            set { isClosed = value; }
        }

        internal List<AeccSurveyFigure> FigureListFiltered
        {
            get { return figureListFiltered; }
        }

        internal SurveyFiguresFilter()
        {
            figureListFiltered = new List<AeccSurveyFigure>();

            FilterByArea = false;
            AreaObject = null;
            FilterBySite = false;
            // Assigning empty strings through the setters means each parsed list starts as one
            // empty pattern, never null.
            FilterSites = "";
            FilterByStyle = false;
            FilterStyles = "";
            FilterByName = false;
            FilterNames = "";
            FilterByBreakline = false;
            // Breakline filtering defaults to keeping breaklines once enabled. Lot-line and closed
            // filtering default to excluding them.
            IsBreakline = true;
            FilterByLotline = false;
            IsLotline = false;
            FilterByClosed = false;
            IsClosed = false;
        }

        /// <summary>
        /// Rebuilds FigureListFiltered from the given list. With an empty input, the result is left
        /// empty.
        /// </summary>
        internal void ApplyFilters(List<AeccSurveyFigure> figureListUnfiltered)
        {
            Editor ed = acadApp.DocumentManager.MdiActiveDocument.Editor;

            figureListFiltered.Clear();
            figureListFiltered.TrimExcess();

            if (figureListUnfiltered.Count == 0)
            {
                return;
            }

            // Apply filters
            bool skipFigure;
            foreach (AeccSurveyFigure figure in figureListUnfiltered)
            {
                skipFigure = false;
                // AREA
                if (FilterByArea && AreaObject != null)
                {
                    foreach (AeccSurveyFigureNode node in figure.FigureNodes)
                    {
                        if (!GeneralFunctions.PointResidesWithinObject(ScaleFigureCoordinate(node.X), ScaleFigureCoordinate(node.Y), areaObject))
                        {
                            skipFigure = true;
                            break;
                        }
                    }
                }
                // SITE
                if (FilterBySite && !MatchFigureProperty(filterSitesParsed, figure.Site))
                {
                    skipFigure = true;
                }
                // STYLE
                if (FilterByStyle && !MatchFigureProperty(filterStylesParsed, figure.Style))
                {
                    skipFigure = true;
                }
                // NAME
                if (FilterByName && !MatchFigureProperty(filterNamesParsed, figure.Name))
                {
                    skipFigure = true;
                }
                // BREAKLINE
                if (FilterByBreakline)
                {
                    if (IsBreakline)
                    {
                        if (!figure.IsBreakline)
                        {
                            skipFigure = true;
                        }
                    }
                    else
                    {
                        if (figure.IsBreakline)
                        {
                            skipFigure = true;
                        }
                    }
                }
                // LOTLINE
                if (FilterByLotline)
                {
                    if (IsLotline)
                    {
                        if (!figure.IsLotLine)
                        {
                            skipFigure = true;
                        }
                    }
                    else
                    {
                        if (figure.IsLotLine)
                        {
                            skipFigure = true;
                        }
                    }
                }
                // CLOSED
                if (FilterByClosed)
                {
                    if (IsClosed)
                    {
                        if (!figure.IsClosed)
                        {
                            skipFigure = true;
                        }
                    }
                    else
                    {
                        if (figure.IsClosed)
                        {
                            skipFigure = true;
                        }
                    }
                }
                
                try
                {
                    if (!skipFigure)
                    {
                        figureListFiltered.Add(figure);
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    ed.WriteMessage("\n" + ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Converts a figure coordinate, which this code treats as metres, into feet when the
        /// drawing uses feet units. For example, 100 m becomes about 328.0833 US survey ft (100 ×
        /// 3937/1200), or about 328.0840 international ft (100 / 0.3048). Otherwise the value is
        /// returned unchanged.
        /// </summary>
        internal double ScaleFigureCoordinate(double unscaledFigureCoordinate)
        {
            Autodesk.AECC.Interop.Land.AeccSettingsUnitZone settingsUnitZone = C3DCOM.AeccDoc.Settings.DrawingSettings.UnitZoneSettings;
            if (settingsUnitZone.DrawingUnits == Autodesk.AECC.Interop.Land.AeccDrawingUnitType.aeccDrawingUnitFeet)
            {
                switch (settingsUnitZone.FootToMeterConversionFlag)
                {
                    case Autodesk.AECC.Interop.Land.AeccFootToMeterConversionFlag.aeccUseUsSurveyFoot:
                        {
                            return unscaledFigureCoordinate * 3937.0 / 1200.0;
                        }
                    default:
                        {
                            return unscaledFigureCoordinate / 0.3048;
                        }
                }
            }
            else
            {
                return unscaledFigureCoordinate;
            }
        }

        /// <summary>
        /// Splits on commas and trims each piece. Empty input gives one empty pattern, and "A, B*"
        /// gives ["A", "B*"].
        /// </summary>
        private List<string> ParseFigureProperties(string figureProperties)
        {
            List<string> retVal = new List<string>();

            string[] parsedFigureProperties = figureProperties.Split(',');

            foreach (string parsedFigureProperty in parsedFigureProperties)
            {
                retVal.Add(parsedFigureProperty.Trim());
            }

            return retVal;
        }

        /// <summary>
        /// Patterns are "*" for all, "*x*" for contains, "*x" for ends-with, "x*" for starts-with,
        /// and anything else for an exact match, all case-insensitive. Returns true on the first
        /// match.
        /// </summary>
        private bool MatchFigureProperty(List<string> parsedFigureProperties, string figureProperty)
        {
            string propToken = "*";
            _ = Application.DocumentManager.MdiActiveDocument.Editor;

            // Loop through each criterion and see if there has been a match
            foreach (string parsedFigureProperty in parsedFigureProperties)
            {
                // CHECK FOR "ALL" AND RETURN TRUE THIS IS A QUICK CHECK
                if (parsedFigureProperty == "*")
                {
                    return true;
                }

                // STARTS AND ENDS WITH
                if (parsedFigureProperty.StartsWith(propToken, System.StringComparison.Ordinal))
                {
                    if (parsedFigureProperty.EndsWith(propToken, System.StringComparison.Ordinal))
                    {
                        // A bare "**" gives an empty substring, which IndexOf finds in every
                        // value, so it matches everything.
                        if (figureProperty.IndexOf(parsedFigureProperty.Substring(1, parsedFigureProperty.Length - 2), StringComparison.CurrentCultureIgnoreCase) > -1)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (figureProperty.EndsWith(parsedFigureProperty.Substring(1), StringComparison.CurrentCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                    continue;
                }
                // STARTS WITH
                if (parsedFigureProperty.EndsWith(propToken, System.StringComparison.Ordinal))
                {
                    if (figureProperty.StartsWith(parsedFigureProperty.Substring(0, parsedFigureProperty.Length - 1), StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                    continue;
                }
                // EQUALS
                if (figureProperty.ToUpper() == parsedFigureProperty.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Prompts for one polyline, survey figure or parcel segment. Returns null if the prompt
        /// was cancelled or failed. A copy of the entity is returned, so it stays readable after
        /// its transaction has ended.
        /// </summary>
        private object SelectAreaEntity()
        {
            Editor ed = acadApp.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = acadApp.DocumentManager.MdiActiveDocument.Database.TransactionManager;
            Document doc = acadApp.DocumentManager.MdiActiveDocument;
            object returnObj = null;

            using (doc.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    try
                    {
                        PromptEntityOptions areaPrompt = new PromptEntityOptions("\nSelect Object (Polyline, Parcel, or Survey Figure): ");
                        areaPrompt.SetRejectMessage("\nYou must select a Polyline, Parcel, or Survey Figure.");
                        areaPrompt.AddAllowedClass(typeof(Polyline), false);
                        areaPrompt.AddAllowedClass(typeof(SurveyFigure), false);
                        areaPrompt.AddAllowedClass(typeof(ParcelSegment), false);
                        PromptEntityResult entOutRes = ed.GetEntity(areaPrompt);

                        if (entOutRes.Status != PromptStatus.OK)
                        {
                            ed.WriteMessage("\nNo Polyline, Parcel, or Survey Figure Selected.");
                        }
                        else
                        {
                            returnObj = ((Autodesk.AutoCAD.DatabaseServices.Entity)tr.GetObject(entOutRes.ObjectId, OpenMode.ForRead, false)).Clone();
                        }

                        tr.Commit();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        tr.Abort();
                        ed.WriteMessage("\n" + ex.Message.ToString());
                    }
                }
            }

            return returnObj;
        }

        private bool CheckIsClosed(object obj)
        {
            Autodesk.AutoCAD.DatabaseServices.Entity objEnt = (Autodesk.AutoCAD.DatabaseServices.Entity)obj;
            bool isClosed = false;

            // Matching is on the exact runtime type name, so subclasses of these types count as
            // not closed.
            switch (objEnt.GetType().Name)
            {
                case "Polyline":
                    isClosed = ((Polyline)objEnt).Closed;
                    break;
                case "SurveyFigure":
                    isClosed = ((SurveyFigure)objEnt).Closed;
                    break;
                case "ParcelSegment":
                    isClosed = ((ParcelSegment)objEnt).Closed;
                    break;
            }

            return isClosed;
        }
    }
}
