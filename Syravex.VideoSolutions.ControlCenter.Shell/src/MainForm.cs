using System;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;

namespace Syravex.VideoSolutions.ControlCenter.Shell
{
    /// <summary>
    /// The control center's window: the workspaces the user may see (here the Global Settings
    /// workspace), shown one at a time and activated when shown, and a status bar with the
    /// progress the views report.
    /// </summary>
    public class MainForm : Form
    {
        private readonly Workspace m_workspace;
        private readonly ToolStripStatusLabel m_status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripProgressBar m_progress = new ToolStripProgressBar { Style = ProgressBarStyle.Marquee, Visible = false };

        /// <summary>The window with the Global Settings workspace.</summary>
        public MainForm()
        {
            Text = string.Format("{0} - {1} ({2})", Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.ControlCenter,
                NextivaSDKConnector.ClientSDKSite.Name, NextivaSDKConnector.Username);
            Size = new Size(1200, 800);
            StartPosition = FormStartPosition.CenterScreen;

            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(m_status);
            statusStrip.Items.Add(m_progress);

            m_workspace = new GlobalSettingsWorkspace();
            m_workspace.Dock = DockStyle.Fill;
            if (m_workspace.Display)
            {
                Controls.Add(m_workspace);
            }
            else
            {
                Controls.Add(new Label { Text = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.InsufficientPrivilegesOperation, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            }
            Controls.Add(statusStrip);
            ProgressBarStatus.ProgressBarEvent += OnProgress;
        }

        private void OnProgress(object sender, ProgressBarEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ProgressBarEventArgs>(OnProgress), sender, e);
                return;
            }
            m_status.Text = e.Start ? e.Text : string.Empty;
            m_progress.Visible = e.Start;
        }

        /// <summary>Activates the workspace once the window is shown.</summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_workspace.Display)
            {
                m_workspace.Activate(true);
            }
        }

        /// <summary>Stops listening to the progress.</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ProgressBarStatus.ProgressBarEvent -= OnProgress;
            base.OnFormClosed(e);
        }
    }
}
