/*
 * Wraps a single ArrayList; in a default instance, Items is null.
 */
using System.Collections;

namespace Autodesk.Civil.Custom
{
	public struct xUserDefinedProperties
	{
		public ArrayList Items;
	}
}
