using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Civil.Custom.Controls;
using Xunit;

namespace Tests
{
    public class ProjectInfoTests
    {
        [Fact]
        public void TicksCarryToChildrenAndParents()
        {
            // Set up as Form_FolderSelection's tree: a drive, its folders and their drawings; a
            // folder not read yet holds the placeholder "*".
            TriStateTreeView tv = new TriStateTreeView { CheckBoxes = true, CheckedImageIndex = 2, ImageList = new ImageList() };
            for (int i = 0; i < 3; i++)
                tv.ImageList.Images.Add(new System.Drawing.Bitmap(16, 16));
            tv.UncheckedImageIndex = 1;
            tv.UseCustomImages = true;
            TriStateTreeNode drive = new TriStateTreeNode("C:", 4, 4, true);
            TriStateTreeNode roads = new TriStateTreeNode("Roads", 3, 3, true);
            TriStateTreeNode unread = new TriStateTreeNode("Old", 3, 3, true);
            TriStateTreeNode a = new TriStateTreeNode("a.dwg", 5, 5);
            TriStateTreeNode b = new TriStateTreeNode("b.dwt", 6, 6);
            tv.Nodes.Add(drive);
            drive.Nodes.Add(roads);
            drive.Nodes.Add(unread);
            roads.Nodes.Add(a);
            roads.Nodes.Add(b);
            TreeNode placeholder = unread.Nodes.Add("*");
            List<string> ticked = new List<string>();
            tv.AfterCheck += (s, e) => ticked.Add(e.Node.Text);

            a.Checked = true;
            Assert.Equal(new[] { CheckState.Indeterminate, CheckState.Indeterminate }, new[] { roads.CheckState, drive.CheckState });

            b.Checked = true;
            Assert.Equal(new[] { CheckState.Checked, CheckState.Indeterminate }, new[] { roads.CheckState, drive.CheckState });

            unread.Checked = true;
            Assert.Equal(CheckState.Checked, drive.CheckState);

            // A partly ticked child makes its parent partly ticked, and ticking a partly ticked
            // node ticks everything under it.
            a.Checked = false;
            Assert.Equal(new[] { CheckState.Indeterminate, CheckState.Indeterminate }, new[] { roads.CheckState, drive.CheckState });
            drive.Checked = true;
            Assert.Equal(new[] { CheckState.Checked, CheckState.Checked }, new[] { roads.CheckState, a.CheckState });
            Assert.True(placeholder.Checked);

            drive.Checked = false;
            Assert.Equal(new[] { CheckState.Unchecked, CheckState.Unchecked, CheckState.Unchecked }, new[] { roads.CheckState, a.CheckState, unread.CheckState });
            Assert.False(placeholder.Checked);

            // Only the node ticked raises AfterCheck: the dialog keeps its folder from it.
            Assert.Equal(new[] { "a.dwg", "b.dwt", "Old", "a.dwg", "C:", "C:" }, ticked);
        }
    }
}
