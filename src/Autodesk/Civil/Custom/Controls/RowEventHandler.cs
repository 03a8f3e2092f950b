/*
 * Handler signature pairing the raising object with its RowEventArgs payload.
 */
namespace Autodesk.Civil.Custom.Controls
{
	public delegate void RowEventHandler(object sender, RowEventArgs e);
}
