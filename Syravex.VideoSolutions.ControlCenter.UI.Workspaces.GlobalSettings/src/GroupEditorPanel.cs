/*
 * Hosts a tab control with five editor pages for a security group: general, privileges,
 * parameters, assignment and mapping. Edit sets the panel title according to whether the group is
 * already persisted. It then shows or hides the mapping tab to match the current authentication
 * mode. The observed subject is handed to the tab control through EditorHelper, and each tab
 * switch calls RefreshActivePage.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

#endregion


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GroupEditorPanel : UMEditorPanel, IUserEditor, Syravex.VideoSolutions.ControlCenter.UI.Framework.Common.IObserver
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private ControlCenterEditorTabPage tabPageAdv3;
        private ControlCenterEditorTabPage tabPageAdv4;
        private ControlCenterEditorTabPage tabPageAdv5;
        private ControlCenterTabControl m_tabControl;
        private ControlCenterEditorTabPage tabPageAdv1;
        private ControlCenterEditorTabPage tabPageAdv2;
        private GroupEditorGeneralPage groupEditorGeneralPage1;
        private GroupEditorPrivilegesPage groupEditorPrivilegesPage1;
        private GroupEditorParametersPage groupEditorParametersPage1;
        private GroupEditorAssignmentPage groupEditorAssignmentPage1;
        private GroupEditorMappingPage groupEditorMappingPage1;

        private string m_titleTemplate = AssemblyStrings.UserInterface.GroupEditorTitle;
        private string m_titleNewTemplate = AssemblyStrings.UserInterface.NewGroup;

        #endregion

        #region Constructors

        public GroupEditorPanel()
        {
            InitializeComponent();
        }

        #endregion

        protected override ControlCenterTabControl GetTabControl()
        {
            return m_tabControl;
        }

        #region Private Implementation

        /// <summary>
        /// Keeps the mapping tab (tabPageAdv5) in the control only under Windows or custom
        /// authentication. The Contains checks stop it being added twice or removed when it is
        /// absent. The page stays referenced by its field, so a later Edit can append it again.
        /// </summary>
        private void ReflectCurrentAuthenticationMode()
        {
            if (UserManager.IsWindowsAuthentication() || UserManager.IsCustomAuthentication())
            {
                if (!m_tabControl.Controls.Contains(tabPageAdv5))
                {
                    m_tabControl.Controls.Add(tabPageAdv5);
                }
    }
            else if (m_tabControl.Controls.Contains(tabPageAdv5))
            {
                m_tabControl.Controls.Remove(tabPageAdv5);
            }
        }
        
        /// <summary>
        /// Refreshes the active page on every tab switch; this handler is attached in
        /// InitializeComponent.
        /// </summary>
        private void m_tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            RefreshActivePage();
        }

        #endregion

        #region IUserEditor Members

        /// <summary>
        /// Unpersisted groups get the NewGroup template and stored ones the GroupEditorTitle
        /// template, each formatted with item.Name. The mapping tab is re-evaluated on every call,
        /// so a change of authentication mode shows when the next group is opened.
        /// </summary>
        public void Edit(HierarchicalEntity item)
        {
            if (item.Persisted)
            {
                this.Text = string.Format(m_titleTemplate, item.Name);
            }
            else
            {
                this.Text = string.Format(m_titleNewTemplate, item.Name);
            }

            this.ReflectCurrentAuthenticationMode();
        }
        #endregion
       
        #region IDockingEditorPanel Members

        public System.Windows.Forms.Control Panel
        {
            get
            {
                return this;
            }
        }
        #endregion       
        #region Members

        public ControlCenterTabControl TabControl
        {
            get
            {
                return m_tabControl;
            }
        }

        /// <summary>
        /// Indices count only the tabs currently in the control, so index 4 is the mapping tab only
        /// while it is shown.
        /// </summary>
        public void SwitchToTab(int tabIndex)
        {
            m_tabControl.SelectedIndex = tabIndex;
        }

        /// <summary>
        /// Write-only; the subject goes to the tab control via EditorHelper.SetSubject and is not
        /// stored on the panel.
        /// </summary>
        public Syravex.VideoSolutions.ControlCenter.UI.Framework.Common.ISubject Subject
        {
            set
            {
                ControlCenterTabControl tabControl = TabControl;
                EditorHelper.SetSubject(tabControl, value);
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        /// <summary>
        /// All five tabs are added here, so the mapping tab is present until the first Edit call
        /// decides whether to keep it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupEditorPanel));
            this.m_tabControl = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl();
            this.tabPageAdv1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.groupEditorGeneralPage1 = new GroupEditorGeneralPage();
            this.tabPageAdv2 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.groupEditorPrivilegesPage1 = new GroupEditorPrivilegesPage();
            this.tabPageAdv3 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.groupEditorParametersPage1 = new GroupEditorParametersPage();
            this.tabPageAdv4 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.groupEditorAssignmentPage1 = new GroupEditorAssignmentPage();
            this.tabPageAdv5 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.groupEditorMappingPage1 = new GroupEditorMappingPage();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.tabPageAdv1.SuspendLayout();
            this.tabPageAdv2.SuspendLayout();
            this.tabPageAdv3.SuspendLayout();
            this.tabPageAdv4.SuspendLayout();
            this.tabPageAdv5.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.ActiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(183)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.m_tabControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_tabControl.Controls.Add(this.tabPageAdv1);
            this.m_tabControl.Controls.Add(this.tabPageAdv2);
            this.m_tabControl.Controls.Add(this.tabPageAdv3);
            this.m_tabControl.Controls.Add(this.tabPageAdv4);
            this.m_tabControl.Controls.Add(this.tabPageAdv5);
            this.m_tabControl.FixedSingleBorderColor = System.Drawing.Color.Navy;
            this.m_tabControl.FocusOnTabClick = false;
            this.m_tabControl.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.TabPanelBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.m_tabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.m_tabControl.ThemesEnabled = true;
            this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.m_tabControl_SelectedIndexChanged);
            // 
            // tabPageAdv1
            // 
            this.tabPageAdv1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.tabPageAdv1.Controls.Add(this.groupEditorGeneralPage1);
            this.tabPageAdv1.HelpID = null;
            resources.ApplyResources(this.tabPageAdv1, "tabPageAdv1");
            this.tabPageAdv1.Name = "tabPageAdv1";
            this.tabPageAdv1.ThemesEnabled = true;
            // 
            // groupEditorGeneralPage1
            // 
            resources.ApplyResources(this.groupEditorGeneralPage1, "groupEditorGeneralPage1");
            this.groupEditorGeneralPage1.HelpID = null;
            this.groupEditorGeneralPage1.Name = "groupEditorGeneralPage1";
            // 
            // tabPageAdv2
            // 
            this.tabPageAdv2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.tabPageAdv2.Controls.Add(this.groupEditorPrivilegesPage1);
            this.tabPageAdv2.HelpID = null;
            resources.ApplyResources(this.tabPageAdv2, "tabPageAdv2");
            this.tabPageAdv2.Name = "tabPageAdv2";
            this.tabPageAdv2.ThemesEnabled = true;
            // 
            // groupEditorPrivilegesPage1
            // 
            resources.ApplyResources(this.groupEditorPrivilegesPage1, "groupEditorPrivilegesPage1");
            this.groupEditorPrivilegesPage1.HelpID = null;
            this.groupEditorPrivilegesPage1.Name = "groupEditorPrivilegesPage1";
            // 
            // tabPageAdv3
            // 
            this.tabPageAdv3.Controls.Add(this.groupEditorParametersPage1);
            this.tabPageAdv3.HelpID = null;
            resources.ApplyResources(this.tabPageAdv3, "tabPageAdv3");
            this.tabPageAdv3.Name = "tabPageAdv3";
            this.tabPageAdv3.ThemesEnabled = true;
            // 
            // groupEditorParametersPage1
            // 
            resources.ApplyResources(this.groupEditorParametersPage1, "groupEditorParametersPage1");
            this.groupEditorParametersPage1.HelpID = null;
            this.groupEditorParametersPage1.Name = "groupEditorParametersPage1";
            // 
            // tabPageAdv4
            // 
            this.tabPageAdv4.Controls.Add(this.groupEditorAssignmentPage1);
            this.tabPageAdv4.HelpID = null;
            resources.ApplyResources(this.tabPageAdv4, "tabPageAdv4");
            this.tabPageAdv4.Name = "tabPageAdv4";
            this.tabPageAdv4.ThemesEnabled = true;
            // 
            // groupEditorAssignmentPage1
            // 
            resources.ApplyResources(this.groupEditorAssignmentPage1, "groupEditorAssignmentPage1");
            this.groupEditorAssignmentPage1.HelpID = null;
            this.groupEditorAssignmentPage1.Name = "groupEditorAssignmentPage1";
            // 
            // tabPageAdv5
            // 
            this.tabPageAdv5.Controls.Add(this.groupEditorMappingPage1);
            this.tabPageAdv5.HelpID = null;
            resources.ApplyResources(this.tabPageAdv5, "tabPageAdv5");
            this.tabPageAdv5.Name = "tabPageAdv5";
            this.tabPageAdv5.ThemesEnabled = true;
            // 
            // groupEditorMappingPage1
            // 
            resources.ApplyResources(this.groupEditorMappingPage1, "groupEditorMappingPage1");
            this.groupEditorMappingPage1.HelpID = null;
            this.groupEditorMappingPage1.Name = "groupEditorMappingPage1";
            // 
            // GroupEditorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_tabControl);
            this.Name = "GroupEditorPanel";
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.tabPageAdv1.ResumeLayout(false);
            this.tabPageAdv2.ResumeLayout(false);
            this.tabPageAdv2.PerformLayout();
            this.tabPageAdv3.ResumeLayout(false);
            this.tabPageAdv4.ResumeLayout(false);
            this.tabPageAdv5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
