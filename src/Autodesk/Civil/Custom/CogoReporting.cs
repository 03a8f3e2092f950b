/*
 * A form that builds an HTML report of picked COGO points. The pick button fills m_points and
 * m_pointNames and shows them in txtPoints. Create Report refuses an empty selection; otherwise
 * WriteReport calls GetPointInfos to read each point's properties and user-defined values, writes
 * one table per point into m_rs's temporary HTML file, then asks m_rs to generate the report. The
 * property rows the constructor adds to m_rs decide which rows the tables show, and
 * GetPropertyValue maps each row key back to a formatted value. GetPointInfos temporarily changes
 * the All Points group's classification and puts it back before returning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.Custom.Utilities;

namespace Autodesk.Civil.Custom
{
    public partial class CogoReporting : Form
    {
        // The points picked with SelectionUtilities.SelectCOGOPoints: by number, and by name for
        // those that have only a name.
        private List<int> m_points = new List<int>();
        private List<string> m_pointNames = new List<string>();

        /// <summary>
        /// Builds the controls and sets the pick button's 16 by 16 image. It then registers the
        /// eleven property rows, each pairing a PointReport_Property key, which GetPropertyValue
        /// later matches, with its table title.
        /// </summary>
        public CogoReporting()
        {
            InitializeComponent();
            btnSelectCOGOPoints.Image = new Icon(LocalizedStrings.generic_pick_object, 16, 16).ToBitmap();

            // Each property ticked is one row of a point's table, under its column header.
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_PointNumber, LocalizedStrings.PointReport_Html_TblTitle_PointNumber, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_PointName, LocalizedStrings.PointReport_Html_TblTitle_PointName, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Northing, LocalizedStrings.PointReport_Html_TblTitle_Northing, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Easting, LocalizedStrings.PointReport_Html_TblTitle_Easting, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Elevation, LocalizedStrings.PointReport_Html_TblTitle_Elevation, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_RawDescription, LocalizedStrings.PointReport_Html_TblTitle_RawDescription, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Description, LocalizedStrings.PointReport_Html_TblTitle_Description, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Latitude, LocalizedStrings.PointReport_Html_TblTitle_Latitude, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_Longitude, LocalizedStrings.PointReport_Html_TblTitle_Longitude, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_GridNorthing, LocalizedStrings.PointReport_Html_TblTitle_GridNorthing, true, true);
            m_rs.AddPropertyRow(LocalizedStrings.PointReport_Property_GridEasting, LocalizedStrings.PointReport_Html_TblTitle_GridEasting, true, true);
        }

        private void btnSelectCOGOPoints_Click(object sender, EventArgs e)
        {
            // Each pick replaces both lists rather than adding to them; the names come back
            // through the out parameter.
            m_points = SelectionUtilities.SelectCOGOPoints(out m_pointNames);
            List<string> selected = m_points.ConvertAll(n => n.ToString());
            selected.AddRange(m_pointNames);
            // Numbers come first, then names, all joined by commas: points 3 and 7 plus a point
            // named A show as 3,7,A.
            txtPoints.Text = string.Join(",", selected.ToArray());
        }

        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            // With no number and no name picked, only a warning shows and no report is written.
            if (m_points.Count == 0 && m_pointNames.Count == 0)
            {
                MessageBox.Show(LocalizedStrings.CogoReporting_Msg_NoPointObjectsSelected, LocalizedStrings.ReportUtilities_Msg_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            WriteReport();
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// One table of Property Name and Property Value per point: the properties ticked in the
        /// report settings, then the point's user-defined properties.
        /// </summary>
        private void WriteReport()
        {
            // All point data is read before any HTML is written, so the All Points group's
            // classification is already restored by then.
            List<PointInfo> infos = GetPointInfos();

            // The writer fills m_rs.TempHTMLFile. GenerateReport is called last, after HtmlEnd has
            // written the closing part.
            HTMLReportWriter hrw = new HTMLReportWriter(m_rs.TempHTMLFile);
            hrw.HtmlBegin();
            hrw.RenderHeader(LocalizedStrings.CogoPointReport_Html_Title);
            hrw.BodyBegin();
            hrw.RenderH(LocalizedStrings.Str_COGOPointReport, 1, "center");
            hrw.RenderUserSetting();
            hrw.RenderDateInfo();
            foreach (PointInfo info in infos)
            {
                hrw.RenderBr();
                hrw.TableBegin("1", "50%");
                // Each point's table starts with a header row of the two column titles.
                hrw.TrBegin();
                hrw.RenderTd(LocalizedStrings.Str_PropertyName, true, "center");
                hrw.RenderTd(LocalizedStrings.Str_PropertyValue, true, "center");
                hrw.TrEnd();
                // There is one row per entry of the report settings, in their order, and the
                // entry's value is the row label.
                foreach (KeyValuePair<string, string> kvp in m_rs.GetReportSettings())
                {
                    hrw.TrBegin();
                    hrw.RenderTd(kvp.Value, false, "left");
                    // Spaces in the key become underscores before GetPropertyValue compares it
                    // with the PointReport_Property strings.
                    hrw.RenderTd(GetPropertyValue(info.Properties, kvp.Key.Replace(" ", "_")), false, "right");
                    hrw.TrEnd();
                }
                // User-defined property rows follow the ticked ones. Each point carries a value
                // for every property of every class, blank where its value could not be read.
                foreach (xUserDefinedProperty udp in info.pUDPs)
                {
                    hrw.TrBegin();
                    hrw.RenderTd(udp.Name, false, "left");
                    hrw.RenderTd(udp.Value, false, "right");
                    hrw.TrEnd();
                }
                hrw.TableEnd();
            }
            hrw.BodyEnd();
            hrw.HtmlEnd();
            m_rs.GenerateReport();
        }

        /// <summary>
        /// The selected points' properties and user-defined property values. The values show only
        /// where a point group applies the classifications, so the All Points group applies all of
        /// them while they are read, and gets its own classification back after.
        /// </summary>
        private List<PointInfo> GetPointInfos()
        {
            // Numbered points come first, then named ones, and the report's tables follow this
            // order.
            List<AeccPoint> points = m_points.ConvertAll(n => PointUtilities.GetPointObjectByNumber(n));
            points.AddRange(m_pointNames.ConvertAll(n => PointUtilities.GetPointObjectByName(n)));

            List<IAeccUserDefinedProperty> udps = new List<IAeccUserDefinedProperty>();
            // Properties of every point UDP class are gathered, so each point is asked for all of
            // them.
            foreach (string sClass in PointUtilities.GetPointUDPClasses())
            {
                udps.AddRange(PointUtilities.GetPointUserDefinedProperties(sClass));
            }

            AeccPointGroup pg = C3DCOM.AeccDoc.PointGroups.Item(LocalizedStrings.PointSelection_GroupAllPoints);
            // The current apply way and classification are read out first, because the next call
            // overwrites them and only these saved values can restore them.
            AeccUDPClassificationApplyWay sWay;
            IAeccUserDefinedPropertyClassification udpClass = pg.GetUserDefinedPropertyClassification(out sWay);
            pg.SetUserDefinedPropertyClassification(AeccUDPClassificationApplyWay.aeccUDPClassificationApplyAll, null);

            List<PointInfo> infos = new List<PointInfo>();
            foreach (AeccPoint pt in points)
            {
                PointInfo info = new PointInfo();
                // The point number is kept as an unsigned value, which GetPropertyValue prints
                // with ToString.
                info.Properties.Number = (uint)pt.Number;
                info.Properties.Name = pt.Name;
                info.Properties.Northing = pt.Northing;
                info.Properties.Easting = pt.Easting;
                info.Properties.Elevation = pt.Elevation;
                info.Properties.RawDescription = pt.RawDescription;
                info.Properties.FullDescription = pt.FullDescription;
                // A point without geographic or grid values gives none; they stay blank.
                try { info.Properties.Latitude = pt.Latitude; } catch { info.Properties.Latitude = double.NaN; }
                // NaN marks a missing value: GetPropertyValue checks IsNaN on each of these four
                // and prints nothing for them.
                try { info.Properties.Longitude = pt.Longitude; } catch { info.Properties.Longitude = double.NaN; }
                try { info.Properties.GridNorthing = pt.GridNorthing; } catch { info.Properties.GridNorthing = double.NaN; }
                try { info.Properties.GridEasting = pt.GridEasting; } catch { info.Properties.GridEasting = double.NaN; }

                foreach (IAeccUserDefinedProperty udp in udps)
                {
                    string sValue;
                    try
                    {
                        sValue = pt.GetUserDefinedPropertyValue(udp.Name).ToString();
                    }
                    catch
                    {
                        sValue = string.Empty; // For uninitialized values
                    }
                    info.setUDP(udp.Name, sValue);
                }
                infos.Add(info);
            }

            // The restore comes only after the loop, since every value read inside it depends on
            // the ApplyAll setting.
            pg.SetUserDefinedPropertyClassification(sWay, udpClass);
            return infos;
        }

        /// <summary>
        /// Maps a settings key to the point's value, formatted through the FormattingUtilities
        /// helpers. The key must equal a PointReport_Property string exactly.
        /// </summary>
        private string GetPropertyValue(xPointProperties p, string sProperty)
        {
            if (sProperty == LocalizedStrings.PointReport_Property_PointNumber)
            {
                return p.Number.ToString();
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_PointName)
            {
                return p.Name;
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_Northing)
            {
                return FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(p.Northing);
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_Easting)
            {
                return FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(p.Easting);
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_Elevation)
            {
                // An elevation equal to PointUtilities.NullElev counts as none and prints as an
                // empty cell.
                return p.Elevation != PointUtilities.NullElev ? FormattingUtilities.ConvertElevationToCurrentAmbientSetting(p.Elevation) : string.Empty;
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_RawDescription)
            {
                return p.RawDescription;
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_Description)
            {
                return p.FullDescription;
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_Latitude)
            {
                // The stored angle is taken as radians and turned into degrees before formatting,
                // so π/4 is passed as 45. The flag is true here and false for longitude.
                return double.IsNaN(p.Latitude) ? string.Empty : FormattingUtilities.ConvertLatLongToCurrentPointSetting(p.Latitude * 180 / Math.PI, true);
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_Longitude)
            {
                return double.IsNaN(p.Longitude) ? string.Empty : FormattingUtilities.ConvertLatLongToCurrentPointSetting(p.Longitude * 180 / Math.PI, false);
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_GridNorthing)
            {
                return double.IsNaN(p.GridNorthing) ? string.Empty : FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(p.GridNorthing);
            }
            else if (sProperty == LocalizedStrings.PointReport_Property_GridEasting)
            {
                return double.IsNaN(p.GridEasting) ? string.Empty : FormattingUtilities.ConvertCoordinateToCurrentAmbientSetting(p.GridEasting);
            }
            // Any key that matches none of the property strings gives an empty cell rather than an
            // error.
            return string.Empty;
        }
    }
}
