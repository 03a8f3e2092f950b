namespace Autodesk.Civil.Custom.Controls
{
	/// <summary>
	/// A report column moved in the ReportSettings grid from row oldIndex to newIndex, which is
	/// the column's new display index in the report grid.
	/// </summary>
	public class RowEventArgs : System.EventArgs
	{
		public RowEventArgs(string columnName, int oldIndex, int newIndex)
		{
			ColumnName = columnName;
			NewDisplayIndex = newIndex;
		}

		public string ColumnName { get; }
		public int NewDisplayIndex { get; }
	}
}
