/*
 * Hosts an adaptor browser and an adaptor editor in the two panes of one splitter, and shows or
 * hides that splitter according to the adaptor selection. Setting Subject hands the AdaptorManager
 * to both child panels and subscribes to its tree selection changes. Each change to the ADAPTORS
 * tree shows the splitter when at least one node is selected and hides it when none is.
 * m_currentEditor records what is on screen, so repeated calls that would not change anything do
 * nothing. The splitter starts hidden, so nothing is displayed until a selection arrives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Core;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Provides coordination of the pieces that make up the adaptor workspace
    /// </summary>
    public class AdaptorController : ControlCenterPanel, IObserver
    {
        #region Private Variables

        private AdaptorManager     m_adaptorManager;     // Adaptor tree manager
        /// <summary>
        /// Holds m_adaptorSplitter while it is shown and null otherwise; both display methods
        /// compare against it by reference.
        /// </summary>
        private Control            m_currentEditor;       // Which editor is being displayed
        private IExtendedLog       m_logger = GlobalLogManager.GetClassLogger();

        #endregion

        #region Designer Variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer m_adaptorSplitter;
        private AdaptorBrowserPanel adaptorBrowserPanel1;
        private AdaptorEditorPanel adaptorEditorPanel1;

        #endregion

        #region Constructors

        public AdaptorController()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Hide both editors at startup
            m_adaptorSplitter.Visible = false;

            // Set after InitializeComponent, so this docking comes after the values applied from
            // resources.
            m_adaptorSplitter.Dock = DockStyle.Fill;
        }

        #endregion

        #region Properties

        public ISubject Subject
        {
            set
            {
                m_adaptorManager = value as AdaptorManager;
                // This subscription is what lets selections in the manager's trees drive the
                // visibility of the splitter.
                m_adaptorManager.TreeSelectionChangedEvent += new Syravex.VideoSolutions.ControlCenter.Core.Subject.TreeSelectionChangedEventHandler(m_adaptorManager_TreeSelectionChangedEvent);
                ((AdaptorBrowserPanel)this.m_adaptorSplitter.Panel1.Controls[0]).Subject = m_adaptorManager;
                ((AdaptorEditorPanel)this.m_adaptorSplitter.Panel2.Controls[0]).Subject = m_adaptorManager;
            }
        }

        #endregion
        #region Manager Event Handlers

        private void m_adaptorManager_TreeSelectionChangedEvent(string treeName)
        {
            // Selection changes in any other tree of the manager are ignored.
            if (treeName == AdaptorManager.ADAPTORS)
            {
                // Layout is suspended so the visibility change is laid out once, at ResumeLayout.
                this.SuspendLayout();
                DataNode[] datacontainer = m_adaptorManager.SelectedNodes(treeName);

                if (datacontainer.Length > 0)
                {
                    // With several nodes, e.g. three, the error is logged and the splitter is
                    // still shown; the child panels do the reading.
                    if (datacontainer.Length != 1)
                        m_logger.Error("Multiselection not supported; will use only the first item.");
                    DisplayAdaptorEditor();
                }
                else
                {
                    DisplayNoEditor();
                }
                this.ResumeLayout();
            }

        }

        #endregion

        #region Methods

        private void DisplayNoEditor()
        {
            // Show an empty space

            if (m_currentEditor != null)
            {
                // Hiding the splitter hides the browser and editor panes together.
                this.m_adaptorSplitter.Visible = false;
                this.m_currentEditor = null;
            }
        }

        private void DisplayAdaptorEditor()
        {
            // A second selection while the splitter is already shown leaves it untouched.
            if (this.m_currentEditor != m_adaptorSplitter)
            {
                this.m_adaptorSplitter.Visible = true;
                this.m_currentEditor = this.m_adaptorSplitter;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed by base.Dispose; components holds only the designer's
            // non-control components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdaptorController));
            this.m_adaptorSplitter = new System.Windows.Forms.SplitContainer();
            this.adaptorBrowserPanel1 = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.AdaptorBrowserPanel();
            this.adaptorEditorPanel1 = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.AdaptorEditorPanel();
            this.m_adaptorSplitter.Panel1.SuspendLayout();
            this.m_adaptorSplitter.Panel2.SuspendLayout();
            this.m_adaptorSplitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_adaptorSplitter
            // 
            resources.ApplyResources(this.m_adaptorSplitter, "m_adaptorSplitter");
            this.m_adaptorSplitter.Name = "m_adaptorSplitter";
            // 
            // m_adaptorSplitter.Panel1
            // 
            this.m_adaptorSplitter.Panel1.Controls.Add(this.adaptorBrowserPanel1);
            // 
            // m_adaptorSplitter.Panel2
            // 
            this.m_adaptorSplitter.Panel2.Controls.Add(this.adaptorEditorPanel1);
            // 
            // adaptorBrowserPanel1
            // 
            resources.ApplyResources(this.adaptorBrowserPanel1, "adaptorBrowserPanel1");
            this.adaptorBrowserPanel1.HelpID = null;
            this.adaptorBrowserPanel1.Name = "adaptorBrowserPanel1";
            // 
            // adaptorEditorPanel1
            // 
            resources.ApplyResources(this.adaptorEditorPanel1, "adaptorEditorPanel1");
            this.adaptorEditorPanel1.DataObsolete = false;
            this.adaptorEditorPanel1.EditorDirty = false;
            this.adaptorEditorPanel1.EditorSaving = false;
            this.adaptorEditorPanel1.EditorUpdating = false;
            this.adaptorEditorPanel1.HelpID = null;
            this.adaptorEditorPanel1.Name = "adaptorEditorPanel1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_adaptorSplitter);
            this.Name = "AdaptorController";
            this.m_adaptorSplitter.Panel1.ResumeLayout(false);
            this.m_adaptorSplitter.Panel2.ResumeLayout(false);
            this.m_adaptorSplitter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
