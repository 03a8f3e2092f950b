/*
 * Two pairings of distance and vertical data; SlopeDistZenith is zero.
 */
namespace Autodesk.Civil.Custom
{
	internal enum StarNetDistVertDataType
	{
		SlopeDistZenith,
		HorizDistElevDiff
	}
}
