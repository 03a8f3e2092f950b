/*
 * Value record for one point's identity, coordinates, descriptions and geographic position; a
 * default instance holds null strings and zeros.
 */
namespace Autodesk.Civil.Custom
{
	public struct xPointProperties
	{
		public string Name;
		public uint Number;
		public double Easting;
		public double Northing;
		public double Elevation;
		public string FullDescription;
		public string RawDescription;
		public double GridEasting;
		public double GridNorthing;
		public double Latitude;
		public double Longitude;
	}
}
