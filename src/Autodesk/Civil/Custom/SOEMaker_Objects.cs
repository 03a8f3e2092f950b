using System;
using System.Collections.Generic;

using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.Custom
{
    #region SOEMaker
    /// <summary>
    /// Point record ordered by CompareTo. Both Sort flags are read from the instance CompareTo is
    /// called on, not from other. All points in one sort should carry the same flag values, or the
    /// order is inconsistent.
    /// </summary>
    internal class PointSOEData : IComparable<PointSOEData>
    {
        #region Init

        private double m_dStation = 0.0;
        private double m_dInternalstation = 0.0;
        private double m_dOffset = 0.0;
        private double m_dElevation = 0.0;
        private double m_dNorthing = 0.0;
        private double m_dEasting = 0.0;
        /// <summary>
        /// Has no initial value, so it is null until set. string.Compare places null before any
        /// text.
        /// </summary>
        private string m_sFullDescription;
        private string m_sRawDescription;
        /// <summary>
        /// With both flags false, points are ordered by Station, then Offset, then Elevation.
        /// </summary>
        private bool m_bSortByInternalStation = false;
        private bool m_bSortByDescription = false;
        #endregion

        #region Properties

        internal double Station
        {
            get { return m_dStation; }
            set { m_dStation = value; }
        }

        internal double InternalStation
        {
            get { return m_dInternalstation; }
            set { m_dInternalstation = value; }
        }
        
        internal double Offset
        {
            get { return m_dOffset; }
            set { m_dOffset = value; }
        }

        internal double Elevation
        {
            get { return m_dElevation; }
            set { m_dElevation = value; }
        }

        internal double Northing
        {
            get { return m_dNorthing; }
            set { m_dNorthing = value; }
        }

        internal double Easting
        {
            get { return m_dEasting; }
            set { m_dEasting = value; }
        }

        internal string FullDescription
        {
            get { return m_sFullDescription; }
            set { m_sFullDescription = value; }
        }

        internal string RawDescription
        {
            get { return m_sRawDescription; }
            set { m_sRawDescription = value; }
        }

        internal bool SortByInternalStation
        {
            get { return m_bSortByInternalStation; }
            set { m_bSortByInternalStation = value; }
        }

        internal bool SortByDescription
        {
            get { return m_bSortByDescription; }
            set { m_bSortByDescription = value; }
        }

        #endregion

        #region IComparable<PointSOEData> Members

        /// <summary>
        /// FullDescription is compared first when sorting by description. This is an ordinal
        /// comparison, so it is case-sensitive and "B" comes before "a". Ties go to InternalStation
        /// or Station, then Offset, then Elevation. Points at station 100.0 with offsets -5 and 3
        /// sort -5 first. A null other throws.
        /// </summary>
        public int CompareTo(PointSOEData other)
        {
            int compare = 0;

            if (m_bSortByDescription)
            {
                compare = string.Compare(FullDescription, other.FullDescription, StringComparison.Ordinal);
            }

            if (compare == 0)
            {
                if (m_bSortByInternalStation)
                {
                    compare = InternalStation.CompareTo(other.InternalStation);
                }
                else
                {
                    // double.CompareTo places NaN before every number and treats two NaNs as
                    // equal, so NaN values sort first.
                    compare = Station.CompareTo(other.Station);
                }

                if (compare == 0)
                {
                    compare = Offset.CompareTo(other.Offset);
                    if (compare == 0)
                    {
                        compare = Elevation.CompareTo(other.Elevation);
                    }
                }
            }

            return compare;
        }

        #endregion
    }

    /// <summary>
    /// Sorts by Northing only.
    /// </summary>
    internal class PointNEData : IComparable<PointNEData>
    {
        #region Init

        private int m_iNumber = 0;
        private string m_sName = string.Empty;
        private string m_sPointGroup = string.Empty;
        private double m_dNorthing = 0.0;
        private double m_dEasting = 0.0;
        private double m_dGridNorthing = 0.0;
        private double m_dGridEasting = 0.0;
        private double m_dLatitude = 0.0;
        private double m_dLongitude = 0.0;
        private double m_dElevation = 0.0;
        private double m_dStation = 0.0;
        private double m_dStationOffset = 0.0;

        /// <summary>
        /// Descriptions start empty rather than null, unlike those in PointSOEData.
        /// </summary>
        private string m_sFullDescription = string.Empty;
        private string m_sRawDescription = string.Empty;

        /// <summary>
        /// Both lists start empty so callers can add without a null check. The setters still accept
        /// null.
        /// </summary>
        private List<UserDefinedProperty> m_UDPs = new List<UserDefinedProperty>();
        private List<SurveyPointXPropertyInfo> m_svXProps = new List<SurveyPointXPropertyInfo>();
        #endregion

        #region Properties

        internal int Number
        {
            get { return m_iNumber; }
            set { m_iNumber = value; }
        }
        internal string PointGroup
        {
            get { return m_sPointGroup; }
            set { m_sPointGroup = value; }
        }

        internal string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        internal double Northing
        {
            get { return m_dNorthing; }
            set { m_dNorthing = value; }
        }
        internal double Easting
        {
            get { return m_dEasting; }
            set { m_dEasting = value; }
        }
        internal double Elevation
        {
            get { return m_dElevation; }
            set { m_dElevation = value; }
        }
        internal double GridNorthing
        {
            get { return m_dGridNorthing; }
            set { m_dGridNorthing = value; }
        }
        internal double GridEasting
        {
            get { return m_dGridEasting; }
            set { m_dGridEasting = value; }
        }
        internal double Latitude
        {
            get { return m_dLatitude; }
            set { m_dLatitude = value; }
        }
        internal double Longitude
        {
            get { return m_dLongitude; }
            set { m_dLongitude = value; }
        }
        internal double Station
        {
            get { return m_dStation; }
            set { m_dStation = value; }
        }
        internal double StationOffset
        {
            get { return m_dStationOffset; }
            set { m_dStationOffset = value; }
        }

        internal string FullDescription
        {
            get { return m_sFullDescription; }
            set { m_sFullDescription = value; }
        }

        internal string RawDescription
        {
            get { return m_sRawDescription; }
            set { m_sRawDescription = value; }
        }

        internal List<UserDefinedProperty> UDPs
        {
            get { return m_UDPs; }
            set { m_UDPs = value; }
        }

        internal List<SurveyPointXPropertyInfo> SvXProps
        {
            get { return m_svXProps; }
            set { m_svXProps = value; }
        }
        #endregion

        #region IComparable<PointNEData> Members

        /// <summary>
        /// Points with equal Northing compare as equal whatever their Easting. List.Sort is
        /// unstable, so their original order is not kept. A null other throws.
        /// </summary>
        public int CompareTo(PointNEData other)
        {
            int compare = 0;

            if (compare == 0)
            {
                compare = Northing.CompareTo(other.Northing);
            }

            return compare;
        }

        #endregion
    }

    /// <summary>
    /// User Defined Property
    /// </summary>
    internal class UserDefinedProperty
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        { get; set; }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        { get; set; }
        /// <summary>
        /// Gets or sets the classification.
        /// </summary>
        /// <value>The classification.</value>
        public string Classification
        { get; set; }

        #endregion
    }

    /// <summary>
    /// Holds a survey XProperty (Custom Property)
    /// </summary>
    public class SurveyPointXPropertyInfo
    {
        /// <summary>
        /// Gets or sets the name of the display.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName
        { get; set; }
        /// <summary>
        /// Gets or sets the name of the XML.
        /// </summary>
        /// <value>The name of the XML.</value>
        public string XmlName
        { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        { get; set; }

        /// <summary>
        /// Gets or sets the Type of SvXProp. 0 = LandXml; 1 = UserDefined.
        /// </summary>
        /// <value>The type.</value>
        public int Type
        { get; set; }
    }

    /// <summary>
    /// Holds a survey Figure XProperty (Custom Property)
    /// </summary>
    public class SurveyFigureXPropertyInfo
    {
        /// <summary>
        /// Gets or sets the name of the display.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName
        { get; set; }
        /// <summary>
        /// Gets or sets the name of the XML.
        /// </summary>
        /// <value>The name of the XML.</value>
        public string XmlName
        { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [Label].
        /// </summary>
        /// <value><c>true</c> if [Label]; otherwise, <c>false</c>.</value>
        public bool Label
        { get; set; }

        /// <summary>
        /// Gets or sets the Type of SvXProp. 0 = LandXml; 1 = UserDefined.
        /// </summary>
        /// <value>The type.</value>
        public int Type
        { get; set; }
    }

    /// <summary>
    /// Survey XProperty type definition
    /// </summary>
    public class SvXPropType
    {
        /// <summary>
        /// Values for the Type property of SurveyPointXPropertyInfo and SurveyFigureXPropertyInfo.
        /// </summary>
        public const int LandXml = 0;
        public const int UserDefined = 1;
    }

    /// <summary>
    /// SvXProps starts as an empty list. NodeCount holds whatever the caller sets and is not
    /// counted from anything here.
    /// </summary>
    public class SurveyFigurePropertyInfo
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        { get; set; }
        /// <summary>
        /// Gets or sets the site.
        /// </summary>
        /// <value>The site.</value>
        public string Site
        { get; set; }
        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        public string Style
        { get; set; }
        /// <summary>
        /// Gets or sets the layer.
        /// </summary>
        /// <value>The layer.</value>
        public string Layer
        { get; set; }
        /// <summary>
        /// Gets or sets the node count.
        /// </summary>
        /// <value>The node count.</value>
        public int NodeCount
        { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is breakline.
        /// </summary>
        /// <value><c>true</c> if this instance is breakline; otherwise, <c>false</c>.</value>
        public bool IsBreakline
        { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is lot line.
        /// </summary>
        /// <value><c>true</c> if this instance is lot line; otherwise, <c>false</c>.</value>
        public bool IsLotLine
        { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is closed.
        /// </summary>
        /// <value><c>true</c> if this instance is closed; otherwise, <c>false</c>.</value>
        public bool IsClosed
        { get; set; }
        /// <summary>
        /// Gets or sets the network.
        /// </summary>
        /// <value>The network.</value>
        public string Network
        { get; set; }
        /// <summary>
        /// Gets or sets the revision.
        /// </summary>
        /// <value>The revision.</value>
        public int Revision
        { get; set; }
        /// <summary>
        /// Gets or sets the sv X props.
        /// </summary>
        /// <value>The sv X props.</value>
        public List<SurveyFigureXPropertyInfo> SvXProps
        {
            get { return m_svXProps; }
            set { m_svXProps = value; }
        }
        private List<SurveyFigureXPropertyInfo> m_svXProps = new List<SurveyFigureXPropertyInfo>();
    }

    public class PointInfo
    {
        public xUserDefinedProperties UDPs;
        public xPointProperties Properties;

        public PointInfo()
        {
            // Each instance gets its own Items list, and every setUDP overload appends to it.
            UDPs.Items = new System.Collections.ArrayList();

            this.Properties.Name = string.Empty;
            this.Properties.Number = 0;
            this.Properties.Easting = 0.0;
            this.Properties.Northing = 0.0;
            this.Properties.Elevation = 0.0;
            this.Properties.FullDescription = string.Empty;
            this.Properties.RawDescription = string.Empty;
            this.Properties.GridEasting = 0.0;
            this.Properties.GridNorthing = 0.0;
            this.Properties.Latitude = 0.0;
            this.Properties.Longitude = 0.0;
        }

        /// <summary>
        /// Compares by Northing only. PointInfo does not implement IComparable, so List.Sort()
        /// without arguments cannot use this. Pass it as a Comparison instead, e.g. list.Sort((a,
        /// b) =&gt; a.CompareTo(b)).
        /// </summary>
        public int CompareTo(PointInfo other)
        {
            int compare = 0;
            if (compare == 0)
            {
                compare = this.Properties.Northing.CompareTo(other.Properties.Northing);
            }

            return compare;
        }
        #region Public Functions

        /// <summary>
        /// Gets the udps.
        /// </summary>
        /// <value>The udps.</value>
        public xUserDefinedProperty[] pUDPs
        {
            // Built anew on each read, so every access costs a copy. Changes to the returned array
            // do not reach UDPs.Items.
            get { return getUDPs(); }
        }

        /// <summary>
        /// Sets the UDP.
        /// </summary>
        /// <param name="sName">Name of the property.</param>
        /// <param name="sValue">The string value.</param>
        /// <param name="sDescription">The description.</param>
        public void setUDP(String sName, String sValue, String sDescription)
        {
            // Appends without checking for an existing name, so setting the same name twice leaves
            // two entries. Type is set to an empty string and Classification is left unset.
            xUserDefinedProperty pUDP;
            pUDP = new xUserDefinedProperty();
            pUDP.Name = sName;
            pUDP.Value = sValue;
            pUDP.Type = "";
            pUDP.Description = sDescription;

            this.UDPs.Items.Add(pUDP);
        }

        /// <summary>
        /// Sets the UDP.
        /// </summary>
        /// <param name="sName">Name of the property.</param>
        /// <param name="sValue">The string value.</param>
        public void setUDP(String sName, String sValue)
        {
            // Same as the three-argument overload, but with an empty description.
            xUserDefinedProperty pUDP;
            pUDP = new xUserDefinedProperty();
            pUDP.Name = sName;
            pUDP.Value = sValue;
            pUDP.Type = "";
            pUDP.Description = "";

            this.UDPs.Items.Add(pUDP);
        }

        /// <summary>
        /// Sets the UDP.
        /// </summary>
        /// <param name="sClassification">The classification.</param>
        /// <param name="sName">Name of the property.</param>
        /// <param name="sType">Type of the property.</param>
        /// <param name="sValue">The string value.</param>
        /// <param name="sDescription">The description.</param>
        public void setUDP(String sClassification, String sName, String sType, String sValue, String sDescription)
        {
            xUserDefinedProperty pUDP;
            pUDP = new xUserDefinedProperty();
            // The only overload that takes Classification and Type from the caller.
            pUDP.Classification = sClassification;
            pUDP.Name = sName;
            pUDP.Type = sType;
            pUDP.Value = sValue;
            pUDP.Description = sDescription;

            this.UDPs.Items.Add(pUDP);
        }

        /// <summary>
        /// Gets the names of the UDPs.
        /// </summary>
        /// <returns></returns>
        public String[] getUDP_Names()
        {
            // Entries line up by index with getUDP_Descriptions and getUDPs. Every item must be an
            // xUserDefinedProperty, or the cast throws.
            String[] names = new String[this.UDPs.Items.Count];

            for (int i = 0; i < this.UDPs.Items.Count; i++)
            {
                xUserDefinedProperty udp = (xUserDefinedProperty)this.UDPs.Items[i];
                names[i] = udp.Name;
            }

            return names;
        }

        /// <summary>
        /// Gets the UDP descriptions.
        /// </summary>
        /// <returns></returns>
        public String[] getUDP_Descriptions()
        {
            String[] descriptions = new String[this.UDPs.Items.Count];

            for (int i = 0; i < this.UDPs.Items.Count; i++)
            {

                xUserDefinedProperty udp = (xUserDefinedProperty)this.UDPs.Items[i];
                descriptions[i] = udp.Description;
            }

            return descriptions;
        }

        /// <summary>
        /// Gets the UDPs.
        /// </summary>
        /// <returns></returns>
        public xUserDefinedProperty[] getUDPs()
        {
            xUserDefinedProperty[] udps = new xUserDefinedProperty[this.UDPs.Items.Count];

            for (int i = 0; i < this.UDPs.Items.Count; i++)
            {

                udps[i] = (xUserDefinedProperty)this.UDPs.Items[i];
            }

            return udps;
        }

        #endregion
    }
    #endregion
}
