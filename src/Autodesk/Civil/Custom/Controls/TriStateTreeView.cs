namespace Autodesk.Civil.Custom.Controls
{
	using System.Windows.Forms;

	/// <summary>
	/// A tree of tick boxes of TriStateTreeNodes: ticking or unticking a node does the same to
	/// all the nodes under it, and the three-state nodes above it take the state of their
	/// children. A partly ticked node's box is unticked (Checked is false), so that ticking it
	/// ticks all the nodes under it.
	/// </summary>
	public class TriStateTreeView : TreeView
	{
		private int m_iCheckedImageIndex = -1;
		private int m_iUncheckedImageIndex = -1;
		private bool m_bUseCustomImages;
		// True while a tick is carried to the other nodes, whose own ticks raise no AfterCheck.
		private bool m_bCheckingNodes;

		/// <summary>
		/// The image of ImageList shown for a ticked box when UseCustomImages is set.
		/// </summary>
		public int CheckedImageIndex
		{
			get
			{
				return m_iCheckedImageIndex;
			}
			set
			{
				m_iCheckedImageIndex = value;
				setStateImages();
			}
		}

		public int UncheckedImageIndex
		{
			get
			{
				return m_iUncheckedImageIndex;
			}
			set
			{
				m_iUncheckedImageIndex = value;
				setStateImages();
			}
		}

		/// <summary>
		/// Shows the boxes with the images of ImageList at UncheckedImageIndex and
		/// CheckedImageIndex, in the state images' order (unticked, ticked).
		/// </summary>
		public bool UseCustomImages
		{
			get
			{
				return m_bUseCustomImages;
			}
			set
			{
				m_bUseCustomImages = value;
				setStateImages();
			}
		}

		private void setStateImages()
		{
			// The designer sets the properties one by one; the images are taken once all are set.
			if (!m_bUseCustomImages || ImageList == null || m_iCheckedImageIndex < 0 || m_iUncheckedImageIndex < 0)
			{
				return;
			}
			ImageList il = new ImageList();
			il.ImageSize = ImageList.ImageSize;
			il.Images.Add(ImageList.Images[m_iUncheckedImageIndex]);
			il.Images.Add(ImageList.Images[m_iCheckedImageIndex]);
			StateImageList = il;
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			if (m_bCheckingNodes)
			{
				return;
			}

			m_bCheckingNodes = true;
			try
			{
				CheckState cs = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked;
				setCheckState(e.Node, cs);
				checkChildNodes(e.Node, cs);

				for (TriStateTreeNode tn = e.Node.Parent as TriStateTreeNode; tn != null && tn.ThreeState; tn = tn.Parent as TriStateTreeNode)
				{
					setCheckState(tn, childrenCheckState(tn));
				}
			}
			finally
			{
				m_bCheckingNodes = false;
			}

			base.OnAfterCheck(e);
		}

		private static void setCheckState(TreeNode tn, CheckState cs)
		{
			TriStateTreeNode tsn = tn as TriStateTreeNode;
			if (tsn != null)
			{
				tsn.CheckState = cs;
			}
			tn.Checked = cs == CheckState.Checked;
		}

		/// <summary>
		/// Also reaches plain TreeNodes, such as a folder's placeholder for contents not read yet.
		/// </summary>
		private static void checkChildNodes(TreeNode tn, CheckState cs)
		{
			foreach (TreeNode child in tn.Nodes)
			{
				setCheckState(child, cs);
				checkChildNodes(child, cs);
			}
		}

		private static CheckState childrenCheckState(TreeNode tn)
		{
			bool bChecked = false;
			bool bUnchecked = false;
			foreach (TreeNode child in tn.Nodes)
			{
				TriStateTreeNode tsn = child as TriStateTreeNode;
				CheckState cs = tsn != null ? tsn.CheckState : (child.Checked ? CheckState.Checked : CheckState.Unchecked);
				bChecked |= cs != CheckState.Unchecked;
				bUnchecked |= cs != CheckState.Checked;
			}
			if (bChecked && bUnchecked)
			{
				return CheckState.Indeterminate;
			}
			return bChecked ? CheckState.Checked : CheckState.Unchecked;
		}
	}
}
