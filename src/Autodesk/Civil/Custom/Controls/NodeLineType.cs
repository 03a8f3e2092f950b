/*
 * Three node line styles; None, value zero, is the default.
 */
namespace Autodesk.Civil.Custom.Controls
{
	internal enum NodeLineType
	{
		None,
		Straight,
		WithChildren
	}
}
