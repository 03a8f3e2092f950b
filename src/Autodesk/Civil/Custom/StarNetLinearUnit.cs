/*
 * Three linear units valued 0 to 2; FeetUS is the default.
 */
namespace Autodesk.Civil.Custom
{
	internal enum StarNetLinearUnit
	{
		FeetUS,
		FeetInt,
		Meters
	}
}
