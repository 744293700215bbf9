/*
 * Edits a site group's name: UpdateData stores the group and fills the text box, ValidateData
 * rejects a blank name, and SaveData asks the manager to rename the group when the trimmed text
 * differs from the stored name. The manager arrives through IObserver.Subject. CancelData clears
 * the stored group, so later validate and save calls do nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Site group editor General tab
    /// </summary>
    public partial class SiteGroupGeneralPage : ControlCenterEditorPage, IObserver
    {
        #region fields

        /// <summary>
        /// Set through IObserver.Subject; it stays null when the subject is not a
        /// MultiSitesManager.
        /// </summary>
        private MultiSitesManager m_manager;

        /// <summary>
        /// Null before UpdateData, after CancelData, or when UpdateData received something other
        /// than a SiteGroupEntity; ValidateData and SaveData then return at once.
        /// </summary>
        private SiteGroupEntity m_siteGroup;

        #endregion

        #region constructors

        public SiteGroupGeneralPage()
        {
            InitializeComponent();

            FinalizeInitialization(true);
        }
        #endregion

        #region IObserver Members

        ISubject IObserver.Subject
        {
            set { m_manager = value as MultiSitesManager; }
        }

        #endregion

        #region event handlers

        protected override void InitializeLabels()
        {
        }

        protected override void BindHelpID()
        {
        }
        public override void RegisterToChangedEvents()
        {
            EventHandler changedEventHandler = new EventHandler(Page_Changed);
            // Every edit to the name box reports the page as changed through Page_Changed.
            this.m_siteGroupNameTextBox.TextChanged += changedEventHandler;
        }

        public override void UpdateData(object data)
        {
            // A non-group argument sets the field to null and leaves the text box showing the
            // previous name.
            m_siteGroup = data as SiteGroupEntity;
            
            if (null != m_siteGroup)
            {
                this.m_siteGroupNameTextBox.Text = m_siteGroup.Name;
            }
        }

        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(m_siteGroup == null)
                return;

            // Trimming makes a name of only spaces count as empty, so "   " becomes "" and raises
            // the error.
            string groupName = this.m_siteGroupNameTextBox.Text.Trim();

            if (groupName.Length == 0)
            {
                EditorHelper.DeclareError(this, this.m_siteGroupNameTextBox, AssemblyStrings.Warning.NullGroup, e);
            }
        }

        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_siteGroup == null)
                return;

            string groupName = this.m_siteGroupNameTextBox.Text.Trim();
            // The trimmed text is compared, so " North " against a stored "North" skips Rename,
            // while a change in letter case alone does trigger it.
            if (groupName != m_siteGroup.Name)
            {
                m_manager.Rename(m_siteGroup, groupName);
            }
        }

        public override void CancelData(object sender, EventArgs e)
        {
            // Clearing the group makes later ValidateData and SaveData calls no-ops until
            // UpdateData runs again.
            m_siteGroup = null;
        }

        public override void SyncData(object data)
        {
        }
        #endregion
    }
}
