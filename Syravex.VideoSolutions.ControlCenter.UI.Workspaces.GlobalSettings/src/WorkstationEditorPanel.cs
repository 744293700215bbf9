/*
 * Editor panel for a workstation entity that hosts a single WorkstationGeneralPage and has no tab
 * control. Edit only sets the panel title, choosing a saved or new template, and the IUserEditor
 * and IObserver members otherwise do little: TabControl is null, SwitchToTab just takes focus, and
 * the Subject setter discards its value.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class WorkstationEditorPanel : UMEditorPanel, IUserEditor, IObserver
    {
        #region Designer

        private WorkstationGeneralPage m_workstationGeneralPage;

        private System.ComponentModel.IContainer components = null;

        #endregion

        public WorkstationEditorPanel()
            : base()
        {
            InitializeComponent();
        }

        #region Override

        /// <summary>
        /// Returns the TabControl property, which is always null, so this override supplies null.
        /// </summary>
        protected override ControlCenterTabControl GetTabControl()
        {
            return TabControl;
        }

        #endregion

        #region Events

        private void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // RefreshActivePage is not defined here, so it comes from the base class.
            RefreshActivePage();
        }

        #endregion

        #region IUserEditor Members

        public void Edit(HierarchicalEntity item)
        {
            // For a persisted item named WS1 the title is the editor template formatted with WS1;
            // an unsaved item uses the new-workstation template instead.
            if (item.Persisted)
                Text = string.Format(m_titleTemplate, item.Name);
            else
                Text = string.Format(m_titleNewTemplate, item.Name);
        }

        public Control Panel
        {
            get { return this; }
        }

        public ControlCenterTabControl TabControl
        {
            get { return null; }
        }

        public void SwitchToTab(int tabIndex)
        {
            // The index is ignored because there is only one page to show.
            Focus();
        }

        #endregion

        #region IObserver Members

        public ISubject Subject
        {
            set
            {
            }
        }

        #endregion

        #region Static

        /// <summary>
        /// Field initializers run before the constructor body, so both templates are set before
        /// Edit can use them.
        /// </summary>
        private string m_titleTemplate = AssemblyStrings.UserInterface.WorkstationEditorTitle;
        private string m_titleNewTemplate = AssemblyStrings.UserInterface.NewWorkstation;

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkstationEditorPanel));
            this.m_workstationGeneralPage = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.WorkstationGeneralPage();
            this.SuspendLayout();
            // 
            // m_workstationGeneralPage
            // 
            resources.ApplyResources(this.m_workstationGeneralPage, "m_workstationGeneralPage");
            this.m_workstationGeneralPage.HelpID = null;
            this.m_workstationGeneralPage.Name = "m_workstationGeneralPage";
            // 
            // WorkstationEditorPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_workstationGeneralPage);
            this.Name = "WorkstationEditorPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion

    }
}
