/*
 * Two adjustment modes; TwoD holds zero and is the default.
 */
namespace Autodesk.Civil.Custom
{
	internal enum StarNetAdjustmentType
	{
		TwoD,
		ThreeD
	}
}
