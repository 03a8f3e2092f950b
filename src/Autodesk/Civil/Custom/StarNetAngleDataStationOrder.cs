/*
 * Two station orderings for angle data; AtFromTo is zero, the default.
 */
namespace Autodesk.Civil.Custom
{
	internal enum StarNetAngleDataStationOrder
	{
		AtFromTo,
		FromAtTo
	}
}
