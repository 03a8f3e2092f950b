/*
 * Static helpers for Civil 3D COGO points, all reading the collections exposed through
 * C3DCOM.AeccDoc and C3DCOM.AeccDb rather than keeping state of their own. Some helpers look up a
 * point or its group by number or name. Others match point names or descriptions against simple
 * asterisk patterns. Others list point user-defined property classifications and their properties,
 * or expand a typed list of point numbers and ranges. The pattern checks share one rule set: every
 * asterisk is stripped, a trailing asterisk means prefix match, a leading one means suffix match,
 * and a middle one splits the pattern into prefix and suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AeccLandLib = Autodesk.AECC.Interop.Land;
using AeccSurveyLib = Autodesk.AECC.Interop.Survey;
using acApp = Autodesk.AutoCAD.ApplicationServices;
using acBlockRef = Autodesk.AutoCAD.DatabaseServices.BlockReference;
using acSurface = Autodesk.AutoCAD.DatabaseServices.Surface;

namespace Autodesk.Civil.Custom.Utilities
{
    public static class PointUtilities
    {
        /// <summary>
        /// Sentinel elevation that IsNullElev tests by exact equality; it is public and not
        /// readonly, so reassigning it changes what IsNullElev reports everywhere.
        /// </summary>
        public static double NullElev = -1E+20;

        #region Private Members

        /// <summary>
        /// Uses exact floating-point equality, so only a value assigned from NullElev itself
        /// matches; a computed value differing by rounding returns false.
        /// </summary>
        internal static bool IsNullElev(double dElev)
        {
            if (dElev == NullElev) return true;
            else return false;
        }

        /// <summary>
        /// Walks the groups in collection order and returns the first one containing the point, so
        /// a point in several groups reports only one; returns an empty string when no group holds
        /// it.
        /// </summary>
        internal static string GetPointGroup(int PtNumber)
        {
            string sReturn = "";
            foreach (AeccLandLib.AeccPointGroup item in C3DCOM.AeccDoc.PointGroups)
            {
                if (item.ContainsPoint(PtNumber))
                {
                    sReturn = item.Name;
                    break;
                }
            }
            return sReturn;
        }

        internal static AeccLandLib.AeccPoint GetPointObjectByNumber(int PtNumber)
        {
            return C3DCOM.AeccDoc.Points.Find(PtNumber);
        }

        /// <summary>
        /// Linear scan with case-sensitive ordinal equality; returns the first point whose name
        /// matches, or null when none does.
        /// </summary>
        internal static AeccLandLib.AeccPoint GetPointObjectByName(string PtName)
        {
            AeccLandLib.AeccPoint oPoint = null;
            foreach (AeccLandLib.AeccPoint item in C3DCOM.AeccDoc.Points)
            {
                if (item.Name == PtName)
                {
                    oPoint = item;
                    break;
                }
            }
            return oPoint;
        }

        /// <summary>
        /// All asterisks are removed before matching and the trailing case is tested first, so
        /// "*AB*" acts as prefix "AB". For example, "CP*" and "*12" both match "CP12", but a
        /// pattern with its only asterisk in the middle, such as "C*2", returns false because this
        /// overload has no split branch. Matching is case-sensitive.
        /// </summary>
        internal static bool PointNameCheck(string pointname, string compare)
        {
            bool bValid = false;
            if (compare.Contains("*"))
            {
                string wc_compare = compare.Replace("*", "");
                if (compare.EndsWith("*", StringComparison.Ordinal))
                {
                    if (pointname.StartsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else if (compare.StartsWith("*", StringComparison.Ordinal))
                {
                    if (pointname.EndsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
            }
            else if (pointname == compare) bValid = true;
            return bValid;
        }

        /// <summary>
        /// A point passes if any one of FullDescription, RawDescription or Description satisfies
        /// the pattern; matching is case-sensitive.
        /// </summary>
        internal static bool PointDescriptionCheck(AeccLandLib.AeccPoint pt, string compare)
        {
            bool bValid = false;
            if (compare.Contains("*"))
            {
                string wc_compare = compare.Replace("*", "");
                if (compare.EndsWith("*", StringComparison.Ordinal))
                {
                    if (pt.FullDescription.StartsWith(wc_compare, StringComparison.Ordinal) ||
                        pt.RawDescription.StartsWith(wc_compare, StringComparison.Ordinal) ||
                        pt.Description.StartsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else if (compare.StartsWith("*", StringComparison.Ordinal))
                {
                    if (pt.FullDescription.EndsWith(wc_compare, StringComparison.Ordinal) ||
                        pt.RawDescription.EndsWith(wc_compare, StringComparison.Ordinal) ||
                        pt.Description.EndsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else
                {
                    string wc_compare_start = "";
                    string wc_compare_end = "";
                    // Only the first two pieces are used, so "A*B*C" tests prefix "A" and suffix
                    // "B". Prefix and suffix may overlap: "AB*BC" matches "ABC".
                    string[] wc_compares = compare.Split('*');
                    wc_compare_start = wc_compares[0];
                    wc_compare_end = wc_compares[1];
                    if ((pt.FullDescription.StartsWith(wc_compare_start, StringComparison.Ordinal) && pt.FullDescription.EndsWith(wc_compare_end, StringComparison.Ordinal)) ||
                        (pt.RawDescription.StartsWith(wc_compare_start, StringComparison.Ordinal) && pt.RawDescription.EndsWith(wc_compare_end, StringComparison.Ordinal)) ||
                        (pt.Description.StartsWith(wc_compare_start, StringComparison.Ordinal) && pt.Description.EndsWith(wc_compare_end, StringComparison.Ordinal))) bValid = true;
                }
            }
            else if (pt.FullDescription == compare || pt.RawDescription == compare || pt.Description == compare) bValid = true;
            return bValid;
        }

        /// <summary>
        /// Same pattern rules as the point overload, applied to the survey point's Description
        /// alone.
        /// </summary>
        internal static bool PointDescriptionCheck(AeccSurveyLib.AeccSurveyPoint pt, string compare)
        {
            bool bValid = false;
            if (compare.Contains("*"))
            {
                string wc_compare = compare.Replace("*", "");
                if (compare.EndsWith("*", StringComparison.Ordinal))
                {
                    if (pt.Description.StartsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else if (compare.StartsWith("*", StringComparison.Ordinal))
                {
                    if (pt.Description.EndsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else
                {
                    string[] wc_compares = compare.Split('*');
                    string wc_compare_start = wc_compares[0];
                    string wc_compare_end = wc_compares[1];
                    if (pt.Description.StartsWith(wc_compare_start, StringComparison.Ordinal) && pt.Description.EndsWith(wc_compare_end, StringComparison.Ordinal)) bValid = true;
                }
            }
            else if (pt.Description == compare) bValid = true;
            return bValid;
        }

        /// <summary>
        /// Both strings are upper-cased first, so this overload ignores case, unlike the two point
        /// overloads. For example, "tr*oak" matches "Tree Oak".
        /// </summary>
        internal static bool PointDescriptionCheck(string sDesc, string sCompare)
        {
            sDesc = sDesc.ToUpper();
            sCompare = sCompare.ToUpper();
            bool bValid = false;
            if (sCompare.Contains("*"))
            {
                string wc_compare = sCompare.Replace("*", "");
                if (sCompare.EndsWith("*", StringComparison.Ordinal))
                {
                    if (sDesc.StartsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else if (sCompare.StartsWith("*", StringComparison.Ordinal))
                {
                    if (sDesc.EndsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else
                {
                    string wc_compare_start = "";
                    string wc_compare_end = "";
                    string[] wc_compares = sCompare.Split('*');
                    wc_compare_start = wc_compares[0];
                    wc_compare_end = wc_compares[1];
                    if (sDesc.StartsWith(wc_compare_start, StringComparison.Ordinal) && sDesc.EndsWith(wc_compare_end, StringComparison.Ordinal)) bValid = true;
                }
            }
            else if (sDesc == sCompare) bValid = true;
            return bValid;
        }

        /// <summary>
        /// Same case-insensitive pattern logic as the string overload of PointDescriptionCheck, for
        /// any string value.
        /// </summary>
        internal static bool StringValueCheck(string sValue, string sCompare)
        {
            sValue = sValue.ToUpper();
            sCompare = sCompare.ToUpper();
            bool bValid = false;
            if (sCompare.Contains("*"))
            {
                string wc_compare = sCompare.Replace("*", "");
                if (sCompare.EndsWith("*", StringComparison.Ordinal))
                {
                    if (sValue.StartsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else if (sCompare.StartsWith("*", StringComparison.Ordinal))
                {
                    if (sValue.EndsWith(wc_compare, StringComparison.Ordinal)) bValid = true;
                }
                else
                {
                    string wc_compare_start = "";
                    string wc_compare_end = "";
                    string[] wc_compares = sCompare.Split('*');
                    wc_compare_start = wc_compares[0];
                    wc_compare_end = wc_compares[1];
                    if (sValue.StartsWith(wc_compare_start, StringComparison.Ordinal) && sValue.EndsWith(wc_compare_end, StringComparison.Ordinal)) bValid = true;
                }
            }
            else if (sValue == sCompare) bValid = true;
            return bValid;
        }

        /// <summary>
        /// Collects only the names of classifications flagged as point classifications from the
        /// database's point classification collection.
        /// </summary>
        internal static List<string> GetPointUDPClasses()
        {
            List<string> lClasses = new List<string>();
            foreach (AeccLandLib.AeccUserDefinedPropertyClassification item in C3DCOM.AeccDb.PointUserDefinedPropertyClassifications)
            {
                if (item.IsPointClassification) lClasses.Add(item.Name.ToString());
            }
            return lClasses;
        }

        /// <summary>
        /// Looks the classification up by name. If it is not flagged as a point classification, the
        /// result is an empty list rather than its properties.
        /// </summary>
        internal static List<AeccLandLib.IAeccUserDefinedProperty> GetPointUserDefinedProperties(string sUDP_Class)
        {
            List<AeccLandLib.IAeccUserDefinedProperty> lProperties = new List<AeccLandLib.IAeccUserDefinedProperty>();
            AeccLandLib.AeccUserDefinedPropertyClassifications pUDP_ClassCollection = C3DCOM.AeccDb.PointUserDefinedPropertyClassifications;
            AeccLandLib.IAeccUserDefinedPropertyClassification pUDP_Class = null;
            pUDP_Class = pUDP_ClassCollection.Item(sUDP_Class);
            if (pUDP_Class.IsPointClassification)
            {
                foreach (AeccLandLib.IAeccUserDefinedProperty item in pUDP_Class.UserDefinedProperties)
                {
                    lProperties.Add(item);
                }
            }
            return lProperties;
        }

        /// <summary>
        /// Expands text such as "1-3, 7" into "1","2","3","7". All spaces are removed, and the text
        /// is split on commas. Tokens containing a hyphen are treated as inclusive ranges. Other
        /// tokens are added unchanged and unvalidated, so "1,,2" yields an empty entry and "A5"
        /// passes through.
        /// </summary>
        internal static List<string> GetPointNumberStringFromTextList(string pointstring)
        {
            List<string> pointList = new List<string>();
            string compactText = pointstring.Trim();
            compactText = compactText.Replace(" ", "");
            string[] rangeArray = compactText.Split(',');
            foreach (string rangeText in rangeArray)
            {
                // Any hyphen makes a token a range, so "-5" splits into "" and "5". Its start
                // stays 0, and the token is dropped.
                if (rangeText.Contains("-"))
                {
                    // Zero doubles as the parse-failure marker, so a range starting or ending at
                    // 0, such as "0-4", is dropped along with unparseable ends.
                    int startPt = 0;
                    int endPt = 0;
                    string[] ptRange = rangeText.Split('-');
                    int.TryParse(ptRange[0].Trim(), out startPt);
                    int.TryParse(ptRange[1].Trim(), out endPt);
                    if (startPt != 0 && endPt != 0)
                    {
                        // Only ascending ranges expand. "5-1" and "3-3" add nothing, and pieces
                        // after a second hyphen, as in "1-2-3", are ignored.
                        if (startPt < endPt)
                        {
                            for (int i = startPt; i <= endPt; i++)
                            {
                                pointList.Add(i.ToString());
                            }
                        }
                    }
                }
                else
                {
                    pointList.Add(rangeText.Trim());
                }
            }
            return pointList;
        }

        /// <summary>
        /// Integer counterpart of GetPointNumberStringFromTextList with the same range rules. The
        /// difference is that single tokens go through Convert.ToInt32, so an empty or non-numeric
        /// token, such as one from "1,,2", throws, while bad range ends are dropped silently.
        /// </summary>
        internal static List<int> GetPointNumbersFromTextList(string pointstring)
        {
            List<int> pointList = new List<int>();
            string compactText = pointstring.Trim();
            compactText = compactText.Replace(" ", "");
            string[] rangeArray = compactText.Split(',');
            foreach (string rangeText in rangeArray)
            {
                if (rangeText.Contains("-"))
                {
                    int startPt = 0;
                    int endPt = 0;
                    string[] ptRange = rangeText.Split('-');
                    int.TryParse(ptRange[0].Trim(), out startPt);
                    int.TryParse(ptRange[1].Trim(), out endPt);
                    // As in the string version, a zero end means either a literal 0 or a failed
                    // parse. Both cases skip the range.
                    if (startPt != 0 && endPt != 0)
                    {
                        if (startPt < endPt)
                        {
                            for (int i = startPt; i <= endPt; i++)
                            {
                                pointList.Add(i);
                            }
                        }
                    }
                }
                else
                {
                    // Throws FormatException for empty or non-numeric text and OverflowException
                    // for numbers beyond int range, aborting the whole list.
                    pointList.Add(Convert.ToInt32(rangeText.Trim()));
                }
            }
            return pointList;
        }

        #endregion

    }
}
