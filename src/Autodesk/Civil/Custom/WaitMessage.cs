using System.Windows.Forms;

namespace Autodesk.Civil.Custom
{
    /// <summary>
    /// A small window that tells the user what a long job is doing; the job sets the prompt and
    /// refreshes it as it goes.
    /// </summary>
    public partial class WaitMessage : Form
    {
        public WaitMessage()
        {
            InitializeComponent();
        }

        public string prompt
        {
            get { return m_lblPrompt.Text; }
            set { m_lblPrompt.Text = value; }
        }
    }
}
