/*
 * Saves and restores a dialog's bounds through the host's user profile. Assigning Parent hooks the
 * form's Load and FormClosing events, so it must be set before the form loads; on closing the
 * normal-state rectangle is written as text, and on load it is read back and applied only when it
 * splits into four parts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// Keeps a dialog's size and place: saved in the user's profile (Dialogs\form name, Bounds)
    /// when the dialog closes, and given back when it loads.
    /// </summary>
    public class CtrlWindowState : Component
    {
        private const string BoundsKey = "Bounds";
        private Form m_parent;

        public Form Parent
        {
            get { return m_parent; }
            set
            {
                m_parent = value;
                m_parent.Load += new EventHandler(this.OnLoad);
                m_parent.FormClosing += new FormClosingEventHandler(this.OnClosing);
            }
        }

        private string Section
        {
            // Keyed by the form's Name, so two forms with the same Name share one saved rectangle.
            get { return @"Dialogs\" + m_parent.Name; }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            using (IConfigurationSection oCfgSettings = Application.UserConfigurationManager.OpenCurrentProfile())
            {
                if (!oCfgSettings.ContainsSubsection(Section))
                {
                    return;
                }
                using (IConfigurationSection oDlgcs = oCfgSettings.OpenSubsection(Section))
                {
                    // Stored as "X,Y,Width,Height", for example "100,50,640,480"; the empty
                    // default splits into one part, so a missing value leaves the form's own
                    // placement.
                    string[] bounds = oDlgcs.ReadProperty(BoundsKey, "").ToString().Split(',');
                    if (bounds.Length == 4)
                    {
                        // Without Manual the form places itself by its designed start position and
                        // the restored location does not hold.
                        m_parent.StartPosition = FormStartPosition.Manual;
                        m_parent.Bounds = new Rectangle(int.Parse(bounds[0]), int.Parse(bounds[1]), int.Parse(bounds[2]), int.Parse(bounds[3]));
                    }
                }
            }
        }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            using (IConfigurationSection oCfgSettings = Application.UserConfigurationManager.OpenCurrentProfile())
            {
                using (IConfigurationSection oDlgcs = oCfgSettings.CreateSubsection(Section))
                {
                    // A maximized or minimized form's Bounds are not its normal size, so
                    // RestoreBounds is saved and the dialog reopens at its normal size and place.
                    Rectangle r = m_parent.WindowState == FormWindowState.Normal ? m_parent.Bounds : m_parent.RestoreBounds;
                    oDlgcs.WriteProperty(BoundsKey, r.X + "," + r.Y + "," + r.Width + "," + r.Height);
                }
            }
        }
    }
}
