/*
 * Row filters for a grid of points. Each captures one point value and one criterion when built and
 * answers pass or fail from filter(). DataGridViewRowVisibilityManager gathers the filters for one
 * DataGridViewRow and shows the row only when every filter passes. The name, description and
 * user-defined-property filters hand their text to PointUtilities, and the area filter hands
 * coordinates and a selected object to GeneralFunctions. Because each filter stores its values at
 * construction, a changed criterion needs a new filter object and a new call to manageVisibility.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using Civil = Autodesk.Civil;
using CivilApplication = Autodesk.Civil.ApplicationServices;
using CivilDatabase = Autodesk.Civil.DatabaseServices;
using General = Autodesk.Civil.Settings;
using System.ComponentModel.Design;
using System.Resources;

namespace Autodesk.Civil.Custom.Utilities
{
    public class PointNameFilter : IDataGridViewRowFilter
    {
        private string m_targetName;
        private string m_strFilter;

        public PointNameFilter(string targetName, string strFilter)
        {
            m_targetName = targetName;
            m_strFilter = strFilter;
        }

        public bool filter()
        {
            // The trimmed filter text becomes a list of patterns. The name passes on the first
            // pattern that matches, and an empty list leaves it failing.
            string[] nameList = GeneralFunctions.GetFilter(m_strFilter.Trim());
            bool pointCheck = false;

            foreach (string filter in nameList)
            {
                pointCheck = PointUtilities.PointNameCheck(m_targetName, filter);

                if (pointCheck)
                {
                    break;
                }
            }

            return pointCheck;
        }
    }

    public class PointDescriptionFilter : IDataGridViewRowFilter
    {
        private string m_targetDesc;
        private string m_strFilter;

        public PointDescriptionFilter(string targetDesc, string strFilter)
        {
            m_targetDesc = targetDesc;
            m_strFilter = strFilter;
        }

        public bool filter()
        {
            return PointUtilities.PointDescriptionCheck(m_targetDesc, m_strFilter);
        }
    }

    public class PointElevationFilter : IDataGridViewRowFilter
    {
        private double m_targetElev;
        private double m_lowerBound;
        private double m_upperBound;

        public PointElevationFilter(double targetElev, double lowerBound, double upperBound)
        {
            m_targetElev = targetElev;
            m_lowerBound = lowerBound;
            m_upperBound = upperBound;
        }

        public bool filter()
        {
            bool pointCheck = false;

            // Both bounds are inclusive. With bounds 10 and 20, elevations 10, 15 and 20 pass and
            // 20.01 fails. A lower bound above the upper bound lets nothing pass.
            if (m_targetElev >= m_lowerBound && m_targetElev <= m_upperBound)
            {
                pointCheck = true;
            }

            return pointCheck;
        }
    }

    public class PointUDPFilter : IDataGridViewRowFilter
    {
        private string m_targetUDP;
        private string m_strFilter;

        public PointUDPFilter(string targetUDP, string strFilter)
        {
            m_targetUDP = targetUDP;
            m_strFilter = strFilter;
        }

        public bool filter()
        {
            return PointUtilities.StringValueCheck(m_targetUDP, m_strFilter);
        }
    }

    public class PointAreaFilter : IDataGridViewRowFilter
    {
        private double m_targetNorthing;
        private double m_targetEasting;

        private object m_selectedObjectArea;

        public PointAreaFilter(double targetNorthing, double targetEasting, object selectedObjectArea)
        {
            m_targetNorthing = targetNorthing;
            m_targetEasting = targetEasting;

            m_selectedObjectArea = selectedObjectArea;
        }

        public bool filter()
        {
            bool pointCheck = false;

            // Any exception from the containment test counts as a fail, so the row is hidden
            // instead of the error reaching the grid.
            try
            {
                // Easting is passed before northing, the reverse of the constructor's order.
                pointCheck = GeneralFunctions.PointResidesWithinObject(m_targetEasting, m_targetNorthing, m_selectedObjectArea);
            }
            catch
            {

            }

            return pointCheck;
        }
    }

    #region Row Visibility
    public class DataGridViewRowVisibilityManager
    {
        private DataGridViewRow m_row;

        private List<IDataGridViewRowFilter> m_rowFilters = new List<IDataGridViewRowFilter>();

        public DataGridViewRowVisibilityManager(DataGridViewRow row)
        {
            m_row = row;
        }

        public void addFilter(IDataGridViewRowFilter rowFilter)
        {
            m_rowFilters.Add(rowFilter);
        }

        public void manageVisibility()
        {
            // Starting as visible means a row with no filters stays shown.
            bool visPasses = true;

            // Filters run in the order they were added and stop at the first fail, so later
            // filters are not evaluated for that row.
            foreach (IDataGridViewRowFilter rowFilter in m_rowFilters)
            {
                if (!rowFilter.filter())
                {
                    visPasses = false;
                    break;
                }
            }

            // The row is always assigned, so a row hidden by an earlier pass becomes visible again
            // once all filters pass.
            m_row.Visible = visPasses;
        }
    }

    #endregion
}
