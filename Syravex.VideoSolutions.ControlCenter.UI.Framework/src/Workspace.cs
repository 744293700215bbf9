using System;
using System.Threading;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Framework
{
    /// <summary>
    /// One of the control center's workspaces: a view the main window shows by its caption. Its
    /// jobs (the data it needs loaded) run in the background, in order, the first time it is
    /// activated; commands of the main window reach it through <see cref="DoCommand"/>.
    /// </summary>
    public class Workspace : UserControl
    {
        /// <summary>The workspace's log.</summary>
        protected IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        /// <summary>The caption the main window shows.</summary>
        protected string m_caption = string.Empty;
        /// <summary>The workspace's name (its jobs' owner).</summary>
        protected string m_name = string.Empty;

        private IJob[] m_jobs = new IJob[0];
        private bool m_jobsStarted;

        /// <summary>A workspace, shown by default.</summary>
        public Workspace()
        {
            Display = true;
        }

        /// <summary>Whether the workspace is used (asked of a workspace made only to tell).</summary>
        public bool Use { get; protected set; }

        /// <summary>Whether the main window shows the workspace (false when the user may not see it).</summary>
        public bool Display { get; protected set; }

        /// <summary>The caption the main window shows.</summary>
        public string Caption
        {
            get { return m_caption; }
        }

        /// <summary>The icon the main window shows for the workspace.</summary>
        public System.Drawing.Image WorkspaceIcon { get; set; }

        /// <summary>The help topic of what the workspace shows.</summary>
        public string HelpID { get; set; }

        /// <summary>While true the workspace shows it is busy (wait cursor) and takes no input.</summary>
        public bool Busy
        {
            get { return UseWaitCursor; }
            set
            {
                UseWaitCursor = value;
                Enabled = !value;
            }
        }

        /// <summary>True while the jobs started at the first activation are still running.</summary>
        public bool JobsRunning { get; private set; }

        /// <summary>Sets the jobs run at the first activation.</summary>
        protected void SetJobs(IJob[] jobs)
        {
            m_jobs = jobs ?? new IJob[0];
        }

        /// <summary>
        /// Shows the workspace (or tells it it is hidden). The first activation starts its jobs in
        /// the background; a failed job is logged and the next one runs.
        /// </summary>
        public void Activate(bool isActive)
        {
            if (isActive && !m_jobsStarted)
            {
                m_jobsStarted = true;
                JobsRunning = m_jobs.Length > 0;
                IJob[] jobs = m_jobs;
                ThreadPool.QueueUserWorkItem(delegate
                {
                    foreach (IJob job in jobs)
                    {
                        try
                        {
                            m_logger.Info(string.Format("Running the job '{0}' of the workspace '{1}'.", job.Name, m_name));
                            job.Execute();
                        }
                        catch (Exception ex)
                        {
                            m_logger.Error(string.Format("The job '{0}' of the workspace '{1}' failed.", job.Name, m_name), ex);
                        }
                    }
                    JobsRunning = false;
                });
            }
            OnActivated(isActive);
        }

        /// <summary>Called when the workspace is shown (true) or hidden (false).</summary>
        protected virtual void OnActivated(bool isActive)
        {
        }

        /// <summary>Carries out a command of the main window.</summary>
        public virtual void DoCommand(string command, object args)
        {
        }
    }
}
