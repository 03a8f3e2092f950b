/*
 * Two angular unit choices; DMS is zero and so the default.
 */
namespace Autodesk.Civil.Custom
{
	internal enum StarNetAngularUnit
	{
		DMS,
		GONS
	}
}
