/*
 * Shows a read-only list of the sites that belong to a site group or to the groups
 * QueryChildGroups(siteGroup, true) returns for it. UpdateData rebuilds the tree only after the
 * manager has been set through IObserver.Subject. The validate, save and cancel steps are empty,
 * so the page never changes data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Editor page listing the sites of a site group
    /// </summary>
    public partial class SiteGroupSitesPage : ControlCenterEditorPage, IObserver
    {
        #region fields

        /// <summary>
        /// While null, UpdateData returns without touching the tree.
        /// </summary>
        private MultiSitesManager m_manager;

        #endregion

        #region constructors

        public SiteGroupSitesPage()
        {
            InitializeComponent();
            
            // the designer adds sample nodes from the resources; remove them
            m_sitesTreeView.Nodes.Clear();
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
        }

        public override void UpdateData(object data)
        {
            // Without a manager the tree keeps whatever it showed before, including nodes from an
            // earlier group.
            if (null == m_manager)
                return;

            // BeginUpdate and EndUpdate batch the additions into one redraw; the tree is cleared
            // even when data is not a group, so it then shows nothing.
            m_sitesTreeView.BeginUpdate();
            m_sitesTreeView.Nodes.Clear();

            SiteGroupEntity siteGroup = data as SiteGroupEntity;
            if (null != siteGroup)
            { 
                AddSitesOfGroup(siteGroup);
            }
            m_sitesTreeView.EndUpdate();
        }
        
        void AddSitesOfGroup(SiteGroupEntity siteGroup)
        {
            List<SiteGroupEntity> allSiteGroups = m_manager.QueryChildGroups(siteGroup, true);
            // The group itself is appended so sites placed directly in it match, not only those in
            // its child groups.
            allSiteGroups.Add(siteGroup);

            List<BasicSiteEntity> allSites = m_manager.QuerySites();
            // Sites appear in QuerySites order. Example: sites A in group 5, B in group 9 and C
            // with no group, against groups {7, 5}, list only A.
            foreach (BasicSiteEntity  site in allSites)
            {
                foreach(SiteGroupEntity spotedGroup in allSiteGroups)
                {
                    // The null check keeps sites without a group out even when a group's Id is
                    // also null.
                    if (site.SiteGroupId == spotedGroup.Id && null != site.SiteGroupId)
                    {
                        TreeNode node = new TreeNode(site.Name);
                        // Tag keeps the site entity so a node can be mapped back to its site.
                        node.Tag = site;

                        // Index 0 is the single image the designer adds to the list.
                        node.SelectedImageIndex
                            = node.ImageIndex
                            = 0;

                        this.m_sitesTreeView.Nodes.Add(node);
                        // Stopping at the first match gives each site at most one node, even when
                        // the group list repeats a group.
                        break;
                    }
                }
            }
        }

        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        public override void CancelData(object sender, EventArgs e)
        {
        }

        public override void SyncData(object data)
        {
        }
        #endregion
    }
}
