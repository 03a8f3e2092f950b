/*
 * Single-method contract: implementers answer filter() with true or false.
 */
namespace Autodesk.Civil.Custom.Utilities
{
	public interface IDataGridViewRowFilter
	{
		bool filter();
	}
}
