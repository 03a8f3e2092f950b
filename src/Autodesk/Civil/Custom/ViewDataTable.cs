using System.Data;
using System.Windows.Forms;

namespace Autodesk.Civil.Custom
{
    /// <summary>
    /// Shows a DAT or FBK table of the StarNet converter in a read-only grid.
    /// </summary>
    public partial class ViewDataTable : Form
    {
        public ViewDataTable()
        {
            InitializeComponent();
        }

        public DataTable dataTable
        {
            get { return (DataTable)m_dgv.DataSource; }
            set { m_dgv.DataSource = value; }
        }
    }
}
