/*
 * Handler signature pairing the raising object with its ColumnEventArgs payload.
 */
namespace Autodesk.Civil.Custom.Controls
{
	public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
}
