using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A modeless progress window for long report runs: a main bar, an optional sub-task bar and a
/// Cancel button. The increments let the window repaint and take the Cancel click, which the
/// caller reads through IsCancelled.
/// </summary>
public partial class ProgressDlg : Form
{
    public enum progressTypes
    {
        MAIN,
        MAINSUB
    }

    private progressTypes m_progressType = progressTypes.MAIN;

    public ProgressDlg()
    {
        InitializeComponent();
    }

    public bool IsCancelled { get; set; }

    public void setCaption(string sCaption)
    {
        this.Text = sCaption;
    }

    public void setMainTaskText(string sText)
    {
        this.lblMainTask.Text = sText;
    }

    public void setSubTaskText(string sText)
    {
        this.lblSubTask.Text = sText;
    }

    public void showCancel(bool bShow)
    {
        this.btnCancel.Visible = bShow;
    }

    public void hideSubTask()
    {
        this.lblSubTask.Visible = false;
        this.pbSub.Visible = false;
    }

    public void showSubTask()
    {
        this.lblSubTask.Visible = true;
        this.pbSub.Visible = true;
    }

    /// <summary>
    /// With MAINSUB, each step of the main bar starts the sub-task bar again.
    /// </summary>
    public void setProgressType(progressTypes type)
    {
        m_progressType = type;
    }

    public void setMinMain(int iMin)
    {
        this.pbMain.Minimum = iMin;
        this.pbMain.Value = iMin;
    }

    public void setMaxMain(int iMax)
    {
        this.pbMain.Maximum = iMax;
    }

    public void setMinSub(int iMin)
    {
        this.pbSub.Minimum = iMin;
        this.pbSub.Value = iMin;
    }

    public void setMaxSub(int iMax)
    {
        this.pbSub.Maximum = iMax;
    }

    public void setParent(Form parent)
    {
        this.Owner = parent;
    }

    /// <summary>
    /// Centres the window over the form.
    /// </summary>
    public void setLocation(Form parent)
    {
        this.StartPosition = FormStartPosition.Manual;
        this.Location = new Point(parent.Left + (parent.Width - this.Width) / 2, parent.Top + (parent.Height - this.Height) / 2);
    }

    public void start()
    {
        IsCancelled = false;
        this.Show();
        Application.DoEvents();
    }

    public void stop()
    {
        this.Hide();
    }

    public void incrementMain()
    {
        incrementMain(1);
    }

    public void incrementMain(int iStep)
    {
        this.pbMain.Value = Math.Min(this.pbMain.Maximum, this.pbMain.Value + iStep);
        if (m_progressType == progressTypes.MAINSUB)
        {
            this.pbSub.Value = this.pbSub.Minimum;
        }
        Application.DoEvents();
    }

    public void incrementSub(int iStep)
    {
        this.pbSub.Value = Math.Min(this.pbSub.Maximum, this.pbSub.Value + iStep);
        Application.DoEvents();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        IsCancelled = true;
    }

    /// <summary>
    /// Closing the window cancels the run and only hides it, so it can be started again.
    /// </summary>
    private void ProgressDlg_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            IsCancelled = true;
            e.Cancel = true;
            this.Hide();
        }
    }
}
