namespace Autodesk.Civil.Custom.Controls
{
	/// <summary>
	/// A report column whose header text or display was changed in the ReportSettings grid.
	/// ColumnName is the column's name in the report grid (spaces as underscores).
	/// </summary>
	public class ColumnEventArgs : System.EventArgs
	{
		public ColumnEventArgs(string columnName, string columnHeader, bool displayed)
		{
			ColumnName = columnName;
			ColumnHeader = columnHeader;
			ColumnDisplayed = displayed;
		}

		public string ColumnName { get; }
		public string ColumnHeader { get; }
		public bool ColumnDisplayed { get; }
	}
}
