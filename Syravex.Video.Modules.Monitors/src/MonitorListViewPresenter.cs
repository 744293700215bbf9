/*
 * Drives the monitor selection tree. Once the view is ready, it registers the site and monitor
 * icons with the tree and then calls LoadSites. AddMonitorsToSite sends one asynchronous monitor
 * request per site. Each result is filtered against the site of the current video object and added
 * under the matching site node; on an error or an empty result, a "No data available" node is
 * added instead. Save collects the monitors behind the given nodes and publishes them on the
 * AddCameraToMonitor topic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Monitors.Interfaces;
using Syravex.Video.Modules.Monitors.UIEntities;

namespace Syravex.Video.Modules.Monitors
{
	public partial class MonitorListViewPresenter : Presenter<IMonitorListView>
	{
		/// <summary>
		/// Icon indices for site nodes. They are filled in OnViewReady and handed to the sites tree
		/// builder, so the nodes it builds point at images registered in this tree.
		/// </summary>
		private readonly SiteImageIndex m_SitesImages = SiteImageIndex.Empty;
		private MonitorImagesIndex m_MonitorsImages = MonitorImagesIndex.Empty;

		public override void OnViewReady()
		{
			base.OnViewReady();
			//add images to image index and store image index for use by methods
			m_SitesImages.ConnectedIndex = View.Tree.AddImage("site.png", SkinManager.Instance.GetImage("site.png"));
			m_SitesImages.DisconnectedIndex = View.Tree.AddImage("site.png", SkinManager.Instance.GetImage("site.png"));
			m_SitesImages.SiteGroupIndex = View.Tree.AddImage("SiteGroup.png", SkinManager.Instance.GetImage("SiteGroup.png"));

			m_MonitorsImages.MonitorGroupIndex = View.Tree.AddImage("folder.png", SkinManager.Instance.GetImage("folder.png"));
			m_MonitorsImages.MonitorGroupErrorIndex = View.Tree.AddImage("folderError.png", SkinManager.Instance.GetImage("folderError.png"));
			m_MonitorsImages.MonitorIndex = View.Tree.AddImage("monitor.png", SkinManager.Instance.GetImage("monitor.png"));
			m_MonitorsImages.MonitorUpgradeIndex = View.Tree.AddImage("monitor_upgrade.png", SkinManager.Instance.GetImage("monitor_upgrade.png"));

			LoadSites();
		}

		/// <summary>
		/// Delegate types for loading sites asynchronously; OnSitesLoadedCompleted checks which
		/// type is in AsyncState to tell which call finished.
		/// </summary>
		private delegate IList<IReviewSiteGroup> GetRootSiteGroupsHandler();
		private delegate IList<IReviewSiteInformation> GetConnectedRootSiteGroupsHandler();

		/// <summary>
		/// Completion callback for an asynchronous delegate call whose AsyncState is the delegate
		/// itself, so EndInvoke can be called on it. EndInvoke rethrows any exception from the
		/// call; here that exception is logged and not passed on.
		/// </summary>
		private void OnSitesLoadedCompleted(IAsyncResult res)
		{
			try
			{
				GetRootSiteGroupsHandler handler = res.AsyncState as GetRootSiteGroupsHandler;
				if (handler != null)
				{
					IList<IReviewSiteGroup> rootGroups = handler.EndInvoke(res);

					ISitesTreeBuilderService bld = WorkItem.Services.Get<ISitesTreeBuilderService>();
					// If there are no root site groups, the tree falls back to a single checked
					// node for the site returned by GetSiteInformation.
					if (rootGroups != null && rootGroups.Count > 0)
					{
						NGTreeNode[] nodes = bld.GetSiteGroupNodes(rootGroups, m_SitesImages);
						View.FillSitesTree(nodes);
					}
					else
					{
						IReviewSiteInformation site = SitesService.GetSiteInformation();
						NGTreeNode node = bld.GetSiteNode(site, m_SitesImages);
						node.Checked = true;
						View.FillSitesTree(new[]{node});
					}
				}
				else if (res.AsyncState is GetConnectedRootSiteGroupsHandler)
				{
					GetConnectedRootSiteGroupsHandler connectedHandler = res.AsyncState as GetConnectedRootSiteGroupsHandler;
					// Connected sites are shown only when multi-store is supported; otherwise
					// nothing is added to the tree.
					if (SitesService.IsMultiStoreSupported)
					{
						IList<IReviewSiteInformation> sites = connectedHandler.EndInvoke(res);

						ISitesTreeBuilderService bld = WorkItem.Services.Get<ISitesTreeBuilderService>();
						SiteTreeNode[] nodes = bld.GetSiteNodes(sites, m_SitesImages);
						View.FillSitesTree(nodes);
					}
				}
			}
			catch (Exception exc)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
			}
		}

		/// <summary>
		/// Only result 0 is read, which matches AddMonitorsToSite creating each context for a
		/// single site ID. The handler is detached and the context disposed before the result is
		/// used.
		/// </summary>
		private void GetLightWeightMonitorsOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
		{
			IMultiSiteOperationContext context = sender as IMultiSiteOperationContext;
			if (context != null && context.ResultsCount > 0)
			{
				IMultiSiteExecutionResult result = context.GetResult(0);
				context.OnOperationCompleted -= GetLightWeightMonitorsOperationCompleted;
				context.Dispose();
				if (result != null)
				{
					if (result.Exception != null)
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());
						ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), MessageBoxButtons.OK, MessageBoxIcon.Error);
						AddNoDataAvialableNode(result.SiteID);
					}
					else
					{
						IList<IReviewMonitor> monitors = result.Result as IList<IReviewMonitor>;
						// Filtering uses the site of the video being sent: an IReviewObject gives
						// its own SiteID, and content gives its ContentItem's SiteID. Any other
						// object leaves the list unfiltered.
						if (VideoObject is IReviewObject)
						{
							string siteID = ((IReviewObject)VideoObject).SiteID;
							monitors = RemoveLocalVMDfromRemoteSites(monitors, siteID);
						}
						else if (VideoObject is IReviewContent)
						{
							IReviewContent reviewContent = VideoObject as IReviewContent;
							if (reviewContent.ContentItem != null && reviewContent.ContentItem != null)
							{
								string siteID = reviewContent.ContentItem.SiteID;
								monitors = RemoveLocalVMDfromRemoteSites(monitors, siteID);
							}
						}

						// If no tree node matches the result's site ID, the monitor nodes are
						// dropped. A filtered list is never null, so a null result that went
						// through filtering still ends up as "No data available".
						if (monitors != null && monitors.Count > 0)
						{
							NGTreeNode[] nodes = MonitorTreeBuilderService.GetMonitorNodes(monitors, m_MonitorsImages);
							NGTreeNode parentSiteNode = View.Tree.Find(result.SiteID);
							if (parentSiteNode != null)
							{
								View.Tree.Add(parentSiteNode, nodes);
							}
						}
						else if (monitors != null && monitors.Count == 0)
						{
							AddNoDataAvialableNode(result.SiteID);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a placeholder with no checkbox under the site node; does nothing if that site is
		/// not in the tree.
		/// </summary>
		private void AddNoDataAvialableNode(string siteID)
		{
			NGTreeNode ParentNodeToApendRelatedMonitors = View.Tree.Find(siteID);
			if (ParentNodeToApendRelatedMonitors != null)
			{
				NGDataNATreeNode node = new NGDataNATreeNode("No data available");
				node.ShowCheckBox = false;
				View.Tree.Add(ParentNodeToApendRelatedMonitors, node);
			}
		}

		/// <summary>
		/// This function will remove local VMD Monitors if remote sites camera is selected for sending to monitors.
		/// </summary>
		private IList<IReviewMonitor> RemoveLocalVMDfromRemoteSites(IList<IReviewMonitor> monitors, string cameraSiteID)
		{
			// Keeps a monitor that is on the camera's site, or one on another site that
			// SupportsMultisite. Example: a camera on site A, with A1, B1 (multisite) and B2
			// (not), keeps A1 and B1. Null input returns an empty list, not null.
			int monitorCount = monitors != null ? monitors.Count : 0;
			List<IReviewMonitor> newMonitors = new List<IReviewMonitor>();
			if (monitors != null && monitors.Count > 0)
			{
				for (int i = 0; i < monitorCount; i++)
				{
					if (monitors[i].SiteID == cameraSiteID || (monitors[i].SiteID != cameraSiteID && monitors[i].SupportsMultisite))
					{
						newMonitors.Add(monitors[i]);
					}
				}
			}
			return newMonitors;
		}

		/// <summary>
		/// Takes the data of nodes that wrap an IReviewMonitor and skips all other nodes. The event
		/// fires whenever nodes is non-empty, even if the resulting monitor list is empty.
		/// </summary>
		public void Save(IList<NGTreeNode> nodes)
		{
			List<IReviewMonitor> monitors = new List<IReviewMonitor>();

			if (nodes != null)
				foreach (NGTreeNode node in nodes)
				{
					IReviewItem<IReviewMonitor> item = node as IReviewItem<IReviewMonitor>;
					if (item != null) monitors.Add(item.Data);
				}

			if (nodes != null && nodes.Count > 0)
			{
				WorkItem.EventTopics["AddCameraToMonitor"].Fire(this, new EventArgs<IList<IReviewMonitor>>(monitors), WorkItem, PublicationScope.WorkItem);
			}
		}

		public object VideoObject { get { return View.VideoObject; } }

		/// <summary>
		/// These services are looked up from the WorkItem on every access; none of them is cached.
		/// </summary>
		public IIntelliStreamManagerService IntelliStreamManagerService  { get { return WorkItem.Services.Get<IIntelliStreamManagerService>(); } }
		public IMonitorManagerService MonitorService { get { return WorkItem.Services.Get<IMonitorManagerService>(); } }
		public IMonitorTreeBuilderService MonitorTreeBuilderService { get { return WorkItem.Services.Get<IMonitorTreeBuilderService>(); } }
		public ISitesManagerService SitesService { get { return WorkItem.Services.Get<ISitesManagerService>(); } }
		public IReviewSite LoginSite { get { return WorkItem.RootWorkItem.State["Site"] as IReviewSite; } }

		/// <summary>
		/// Starts one GetAllMonitors request per known site, each with its own context, so that
		/// every completion carries a single site's result. A null site or site ID is logged and
		/// reported in an error box, and the loop moves on to the next site.
		/// </summary>
		internal void AddMonitorsToSite()
		{
			IList<IReviewSiteInformation> siteInformations = SitesService.GetAllSiteInformations();
			foreach (IReviewSiteInformation siteInformation in siteInformations)
			{
				if (siteInformation == null || siteInformation.SiteID == null)
				{
					string message = siteInformation == null ? "Site is null" : "SiteID is null";
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Inside LoadMonitors. " + message);
					ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading monitors."), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { siteInformation.SiteID });
					context.OnOperationCompleted += GetLightWeightMonitorsOperationCompleted;
					MonitorService.GetAllMonitors(context);
				}
			}
		}

		internal void HelpRequested()
		{
			WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch8UsingSendToMonitor"), WorkItem, PublicationScope.Global);
		}
	}
}
