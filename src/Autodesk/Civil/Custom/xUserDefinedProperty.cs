/*
 * Five string fields describing one user property; all default to null.
 */
namespace Autodesk.Civil.Custom
{
	public struct xUserDefinedProperty
	{
		public string Classification;
		public string Name;
		public string Description;
		public string Value;
		public string Type;
	}
}
