namespace Autodesk.Civil.Custom.Controls
{
	using System.Windows.Forms;

	/// <summary>
	/// A node of a TriStateTreeView. Its CheckState is kept by the view as ticks are carried
	/// through the tree, so it stays as it was when the node's children are replaced.
	/// </summary>
	public class TriStateTreeNode : TreeNode
	{
		private CheckState m_checkState = CheckState.Unchecked;
		private bool m_bThreeState;

		/// <summary>
		/// A node that is ticked or not, such as a file.
		/// </summary>
		public TriStateTreeNode(string text, int imageIndex, int selectedImageIndex)
			: base(text, imageIndex, selectedImageIndex)
		{
		}

		/// <summary>
		/// With bThreeState, a node whose state follows its children's, such as a folder: ticked
		/// when all are, unticked when none is, partly ticked (Indeterminate) otherwise.
		/// </summary>
		public TriStateTreeNode(string text, int imageIndex, int selectedImageIndex, bool bThreeState)
			: base(text, imageIndex, selectedImageIndex)
		{
			m_bThreeState = bThreeState;
		}

		public CheckState CheckState
		{
			get
			{
				return m_checkState;
			}
			internal set
			{
				m_checkState = value;
			}
		}

		internal bool ThreeState
		{
			get
			{
				return m_bThreeState;
			}
		}
	}
}
