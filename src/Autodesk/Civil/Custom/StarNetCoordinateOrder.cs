/*
 * Two coordinate orderings; NorthEast holds zero, the enum's default value.
 */
namespace Autodesk.Civil.Custom
{
	internal enum StarNetCoordinateOrder
	{
		NorthEast,
		EastNorth
	}
}
