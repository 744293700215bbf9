/*
 * Builds the tree nodes that show a site's monitors: one group node per site and one node per
 * monitor, either with a single label or with two columns holding the monitor name and the site
 * name. Node keys come from GetMonitorGroupID and GetMonitorID, so the same key can be rebuilt
 * later to find a node again. Each monitor node takes its icon from the supplied
 * MonitorImagesIndex and gets the context menu last handed to MonitorGroupContextMenu, so that
 * menu has to be set before the nodes are built. WorkItem is injected and supplies the property
 * and site services at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Monitors.Interfaces;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Monitors.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Monitors;

namespace Syravex.Video.Modules.Monitors.Services
{
    public class MonitorTreeBuilderService: IMonitorTreeBuilderService
    {
        /// <summary>
        /// Set through the WorkItem property by dependency injection; PropertyService and
        /// GetMonitorColumnNode read services from it, so both need it set first.
        /// </summary>
        private WorkItem m_WorkItem = null;
        /// <summary>
        /// Attached by reference to monitor nodes as they are formatted; setting a new menu later
        /// does not reach nodes that were already built.
        /// </summary>
        private ContextMenuStrip m_MonitorGroupContextMenu = null;

        /// <summary>
        /// The group key is the site ID plus a fixed suffix, e.g. site "S1" gives "S1Monitors";
        /// keys stay distinct across sites as long as the site IDs are distinct.
        /// </summary>
        public string GetMonitorGroupID(string siteID)
        {
            return siteID + "Monitors";
        }

        public NGTreeNode GetMonitorGroupNode(string siteID, MonitorImagesIndex idx)
        {
            MonitorGroupTreeNode monitorGroupTreeNode = new MonitorGroupTreeNode(GetMonitorGroupID(siteID), ReviewLocalizationManager.Instance.LocalizeString("Monitors"));
            monitorGroupTreeNode.SiteID = siteID;
            // The icon is chosen from the node's current LoadingStatus;
            // FormatMonitorGroupNodeAppearance can be called again after loading changes that
            // status.
            FormatMonitorGroupNodeAppearance(monitorGroupTreeNode, idx);

            return monitorGroupTreeNode;
        }

        /// <summary>
        /// Replaces the whole image array with a single index: the group error image when loading
        /// failed, and the normal group image for any other status.
        /// </summary>
        public void FormatMonitorGroupNodeAppearance(MonitorGroupTreeNode group, MonitorImagesIndex idx)
        {
            if (group.LoadingStatus == NodeLoadingStatus.LoadingError)
            {
                group.LeftImageIndices = new int[] { idx.MonitorGroupErrorIndex };

            }
            else
            {
                group.LeftImageIndices = new int[] { idx.MonitorGroupIndex };
            }
        }

        public string GetMonitorID(IReviewMonitor monitor)
        {
            // The monitor node key is the monitor's unique ID as text, so it does not depend on
            // the monitor's name or site.
            return monitor.UniquID.ToString();
        }

        public NGTreeNode GetMonitorNode(IReviewMonitor monitor, MonitorImagesIndex monitorImages)
        {
            MonitorTreeNode item;

            // The shortcut number is appended only when the property exists, equals "On" exactly
            // (the string comparison is case-sensitive) and the monitor has a number other than
            // -1; e.g. name "Lobby" with number 3 shows "Lobby (3)". The indexer is read only
            // after Contains has confirmed the key.
            if (PropertyService.Contains("Show keyboard shortcuts") == true && PropertyService["Show keyboard shortcuts"] == "On" && monitor.IntelliStreamMonitorNumber != -1)
            {
                string nameWithOrder = string.Format("{0} ({1})", monitor.Name, monitor.IntelliStreamMonitorNumber);
                item = new MonitorTreeNode(this.GetMonitorID(monitor), monitor, nameWithOrder);

            }
            else
            {
                item = new MonitorTreeNode(this.GetMonitorID(monitor), monitor, monitor.Name);
            }

            // SupportsMultisite selects the upgrade icon in place of the plain monitor icon.
            FormatMonitorNodeAppearance(item, monitorImages, monitor.SupportsMultisite);

            return item;
        }

        /// <summary>
        /// A null list yields an empty array instead of an exception; the nodes keep the order of
        /// the input list.
        /// </summary>
        public NGTreeNode[] GetMonitorNodes(IList<IReviewMonitor> monitors, MonitorImagesIndex monitorImages)
        {
            List<NGTreeNode> nodes = new List<NGTreeNode>();
            if (monitors != null)
            {
                foreach (IReviewMonitor mon in monitors)
                {
                    NGTreeNode item = GetMonitorNode(mon, monitorImages);
                    nodes.Add(item);

                    
                }
                            
            }
            return nodes.ToArray();
        }

        public NGTreeNode GetMonitorColumnNode(IReviewMonitor monitor, MonitorImagesIndex monitorImages)
        {
            // Looks up the monitor's site by SiteID to fill the second column; this needs WorkItem
            // to be set.
            ISitesManagerService ism = WorkItem.Services.Get<ISitesManagerService>();
            IReviewSiteInformation site = ism.GetSiteInformationByResourceID(monitor.SiteID);
            // Two sub-items: the first column is the monitor name and the second is the site name.
            MonitorTreeNode item = new MonitorTreeNode(this.GetMonitorID(monitor), monitor, new string[] { monitor.Name, site.Name } );
            FormatMonitorNodeAppearance(item, monitorImages, monitor.SupportsMultisite);

            return item;
        }

        public NGTreeNode[] GetMonitorColumnNodes(IList<IReviewMonitor> monitors, MonitorImagesIndex monitorImages)
        {
            List<NGTreeNode> nodes = new List<NGTreeNode>();
            // The nodes keep the order of the input list.
            foreach (IReviewMonitor mon in monitors)
            {
                           
                NGTreeNode item = GetMonitorColumnNode(mon, monitorImages);
                nodes.Add(item);

            }
            return nodes.ToArray();
        }

        public void FormatMonitorNodeAppearance(MonitorTreeNode item, MonitorImagesIndex monitorImages, bool isVMD)
        {
            // Both callers in this class pass SupportsMultisite here: true picks
            // MonitorUpgradeIndex and false picks MonitorIndex.
            if (isVMD == true)
            {
                item.LeftImageIndices = new int[] { monitorImages.MonitorUpgradeIndex };
            }
            else
            {
                item.LeftImageIndices = new int[] { monitorImages.MonitorIndex };
            }

            item.ContextMenuStrip = m_MonitorGroupContextMenu;
        }

        public IPropertyService PropertyService
        {
            // Resolved from the WorkItem on every read rather than cached.
            get { return WorkItem.Services.Get<IPropertyService>(); }
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { m_WorkItem = value; }
            get { return m_WorkItem; }
        }

        /// <summary>
        /// Write-only; the stored menu is attached to monitor nodes that
        /// FormatMonitorNodeAppearance formats after this point.
        /// </summary>
        public ContextMenuStrip MonitorGroupContextMenu
        {
            set { m_MonitorGroupContextMenu = value; }
        }
    }
}
