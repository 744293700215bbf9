/*
 * Builds and maintains the camera-group part of the live and recorded site trees, their list views
 * and their camera search lists inside a CompositeUI work item. Run looks up the tree services,
 * creates the cameras manager and tree builder services, registers camera and folder images on
 * each view service and adds the search views. Expanding a site adds a "Cameras" root node, and
 * that node's LoadingStatus drives selection handling: NA starts a background fetch, Loading shows
 * a placeholder, Loaded builds children and fills the list, and Error clears the list. Work done
 * on pool threads is passed back to the UI thread through ReviewHelper's UISyncContextControl
 * before any tree service is touched. Search commands keep one multi-site operation context per
 * mode, whose events fill the search list. Camera and group change events update nodes that are
 * already loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Cameras.Services;
using Syravex.Video.Modules.Cameras.Entities;
using Syravex.Video.Modules.Cameras.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using System.Diagnostics;

namespace Syravex.Video.Modules.Cameras
{
    /// <summary>
    /// Every handler reads the services and image index tables that Run assigns, so before Run they
    /// hold null or default values.
    /// </summary>
    public class CamerasModuleController : WorkItemController
    {
        /// <summary>
        /// Delegate signatures: a parameterless loader of camera group lists, a lookup of one
        /// camera by name, and a group list lookup keyed by a group name.
        /// </summary>
        public delegate IList<IReviewCameraGroup> LoadCamerasHandler();
        public delegate IReviewCamera GetCameraByNameHandler(string cameraName);
        public delegate IList<IReviewCameraGroup> LoadCameraGroupsByGroupNameHandler(string groupName);

        /// <summary>
        /// State object passed to BeginInvoke for a single group load, so the completion callback
        /// can finish that same call and update the node whose load ended.
        /// </summary>
        private class CameraLoadingContex
        {
            /// <summary>
            /// The delegate that was started; EndInvoke has to be called on this same instance to
            /// collect the outcome of the background call.
            /// </summary>
            public GenericEventHandler<CameraGroupTreeNode> Handler { get; set; }
            /// <summary>
            /// The group node being loaded; the completion callback sets its LoadingStatus to
            /// Loaded or Error before it re-runs selection handling on it.
            /// </summary>
            public CameraGroupTreeNode TreeNode { get; set; }
        }
        #region Public Functions



        /// <summary>
        /// The order of these calls matters: Initialize fetches the tree services that the null
        /// checks in AddViews depend on, and AddServices creates the builder service that every
        /// later handler uses to build node keys and nodes.
        /// </summary>
        public override void Run()
        {
            Initialize();

            AddServices();

            ExtendMenu();

            // A view whose service is missing from the work item gets no image resources, and its
            // CameraImageIndex field keeps its default value.
            AddViews();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// The tree services are read from this work item, not the root work item; a service that
        /// is not registered leaves its property null, and later handlers check for that.
        /// </summary>
        private void Initialize()
        {
            LiveTreeService = this.WorkItem.Services.Get<ILiveTreeViewService>();
            RecordedTreeService = this.WorkItem.Services.Get<IRecordedTreeViewService>();
        }


        /// <summary>
        /// Both services are created on the root work item, so other modules can resolve them from
        /// there. AddNew with two type arguments builds the concrete class and registers it under
        /// the interface type.
        /// </summary>
        private void AddServices()
        {
            // The concrete instance is kept in CamerasService, because the cache clearing and
            // loaded-group lookups later in this class call it directly.
            CamerasService = this.WorkItem.RootWorkItem.Services.AddNew<CamerasManagerService, ICamerasManagerService>();

            // The builder produces every tree and list node this controller shows, and it also
            // computes the keys used to find those nodes again.
            CameraBuilderService = this.WorkItem.RootWorkItem.Services.AddNew<CameraTreeBuilderService, ICameraTreeBuilderService>();

            // register web service
            this.WorkItem.RootWorkItem.Services.Add<ICameraServiceContract>(this.CamerasService);
        }


        private void ExtendMenu()
        {
        }

        #endregion

        #region Views

        /// <summary>
        /// The live and recorded setup are independent; each one fills only its own image tables
        /// and creates only its own search view.
        /// </summary>
        private void AddViews()
        {
            AddLiveViews();
            AddRecordedViews();
        }



        /// <summary>
        /// For each live view service that exists, all eleven images are registered, and the index
        /// returned for each is kept in a CameraImageIndex. The builder later picks icons from that
        /// table, so each service needs its own table: an index only has meaning in the service
        /// that returned it.
        /// </summary>
        private void AddLiveViews()
        {


            if (LiveTreeService != null)
            {
                // The table starts from Empty, and each assignment below records the resource
                // index this service returned for one image.
                m_LiveTreeCameraImages = CameraImageIndex.Empty;
                m_LiveTreeCameraImages.FixedCameraIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
                m_LiveTreeCameraImages.FixedAudioCameraIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
                m_LiveTreeCameraImages.PtzCameraIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
                m_LiveTreeCameraImages.PtzAudioIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
                m_LiveTreeCameraImages.FixedOfflineCamera = LiveTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
                m_LiveTreeCameraImages.PtzOfflineIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
                m_LiveTreeCameraImages.CameraGroupIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                m_LiveTreeCameraImages.CameraGroupErrorIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                m_LiveTreeCameraImages.FixedImmervisionCameraIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
                m_LiveTreeCameraImages.FixedOfflineImmervisionCamera = LiveTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
                m_LiveTreeCameraImages.FixedAudioImmervisionCameraIndex = LiveTreeService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            }

            // LiveListViewService resolves the service from the work item on every access, so it
            // is read again each time rather than cached.
            if (this.LiveListViewService != null)
            {
                m_LiveListViewCameraImages = CameraImageIndex.Empty;
                m_LiveListViewCameraImages.FixedCameraIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
                m_LiveListViewCameraImages.FixedAudioCameraIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
                m_LiveListViewCameraImages.PtzCameraIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
                m_LiveListViewCameraImages.PtzAudioIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
                m_LiveListViewCameraImages.FixedOfflineCamera = LiveListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
                m_LiveListViewCameraImages.PtzOfflineIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
                m_LiveListViewCameraImages.CameraGroupIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                m_LiveListViewCameraImages.CameraGroupErrorIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                m_LiveListViewCameraImages.FixedImmervisionCameraIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
                m_LiveListViewCameraImages.FixedOfflineImmervisionCamera = LiveListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
                m_LiveListViewCameraImages.FixedAudioImmervisionCameraIndex = LiveListViewService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            }

            // The camera search view is created as a smart part under the id
            // "LiveCameraSearchView" and added to the live search view service under the name
            // "Cameras".
            if (this.LiveSearchViewService != null)
            {
                m_LiveCameraSearchView = WorkItem.SmartParts.AddNew<CameraSearchView>("LiveCameraSearchView");
                LiveSearchViewService.Add("Cameras", m_LiveCameraSearchView);
            }

            // The search list gets its own table, because search results are styled with indexes
            // from this service's image list.
            if (this.LiveSearchListService != null)
            {
                m_LiveSearchListCameraImages = CameraImageIndex.Empty;
                m_LiveSearchListCameraImages.FixedCameraIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
                m_LiveSearchListCameraImages.FixedAudioCameraIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
                m_LiveSearchListCameraImages.PtzCameraIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
                m_LiveSearchListCameraImages.PtzAudioIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
                m_LiveSearchListCameraImages.FixedOfflineCamera = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
                m_LiveSearchListCameraImages.PtzOfflineIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
                m_LiveSearchListCameraImages.CameraGroupIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                m_LiveSearchListCameraImages.CameraGroupErrorIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                m_LiveSearchListCameraImages.FixedImmervisionCameraIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
                m_LiveSearchListCameraImages.FixedOfflineImmervisionCamera = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
                m_LiveSearchListCameraImages.FixedAudioImmervisionCameraIndex = LiveSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            }
        }

        #endregion

        #region Events



        /// <summary>
        /// Runs on the UI thread when a live site is expanded. It adds or resets the site's Cameras
        /// root node. Only the login site starts its camera fetch at once. Other sites start
        /// loading later, when their root is selected or expanded in the NA state.
        /// </summary>
        [EventSubscription("LiveSiteExpaned", ThreadOption = ThreadOption.UserInterface)]
        public void OnLiveSiteExpandingEvent(object sender, EventArgs<string> args)
        {
            string siteId = args.Data;
            // AddCameraGroupNode leaves the root in NA; for the login site, the lines below move
            // it on to Loading straight away.
            AddCameraGroupNode(siteId, LiveTreeService, m_LiveTreeCameraImages);

            // LoginSite comes from the root work item's "Site" state entry; the comparison uses
            // plain string equality of the site ids.
            if (siteId == LoginSite.SiteID)
            {
                string key = m_CameraTreeBuilderService.GetRootCameraGroupNodeKey(siteId);

                // The root is looked up again because AddCameraGroupNode may have created it just
                // now. If the site is disconnected, no root exists and the cast leaves null here.
                CameraGroupTreeNode rootNode = LiveTreeService.GetNodeByKey(key) as CameraGroupTreeNode;
                if (rootNode != null)
                {
                    // Marking the root Loading before the fetch starts means a selection made in
                    // the meantime reaches the Loading case and shows the placeholder, instead of
                    // reaching the NA case and starting a second fetch.
                    rootNode.LoadingStatus = NodeLoadingStatus.Loading;
                }
                LoadLiveCameras(siteId);
            }
        }

        /// <summary>
        /// Recorded counterpart of the live site expansion. It uses the recorded tree service and
        /// the recorded image table, and starts LoadRecordedCameras for the login site.
        /// </summary>
        [EventSubscription("RecordedSiteExpaned", ThreadOption = ThreadOption.UserInterface)]
        public void OnRecordedSiteExpandingEvent(object sender, EventArgs<string> args)
        {
            string siteId = args.Data;
            AddCameraGroupNode(siteId, RecordedTreeService, m_RecordedTreeCameraImages);

            if (siteId == LoginSite.SiteID)
            {
                string key = m_CameraTreeBuilderService.GetRootCameraGroupNodeKey(siteId);
                CameraGroupTreeNode rootNode = RecordedTreeService.GetNodeByKey(key) as CameraGroupTreeNode;
                if (rootNode != null)
                {
                    rootNode.LoadingStatus = NodeLoadingStatus.Loading;
                }
                LoadRecordedCameras(siteId);
            }
        }


        /// <summary>
        /// A double-clicked group in the live list is mapped back to its node in the live tree, and
        /// that node is selected, so the tree's selection handling takes over from there.
        /// </summary>
        [EventSubscription(Constants.EventTopicNames.LiveContentListGroupItemDoubleClicked, ThreadOption = ThreadOption.UserInterface)]
        public void OnLiveContentListGroupItemDoubleClicked(object sendder, EventArgs<ReviewGroupTreeNode> args)
        {
            CameraGroupTreeNode tmpCameraGroupNode = args.Data as CameraGroupTreeNode;

            if (tmpCameraGroupNode != null)
            {
                NGTreeNode selectNode = null;

                // A group in error is sent to its site's root, and the list is cleared first so no
                // stale items remain.
                if (tmpCameraGroupNode.LoadingStatus == NodeLoadingStatus.Error)
                {
                    LiveListViewService.Clear();
                    selectNode = LiveTreeService.GetNodeByKey(CameraBuilderService.GetRootCameraGroupNodeKey(tmpCameraGroupNode.SiteID));
                }
                else if (tmpCameraGroupNode.Text == ReviewLocalizationManager.Instance.LocalizeString("Cameras"))
                {
                    selectNode = LiveTreeService.GetNodeByKey(CameraBuilderService.GetRootCameraGroupNodeKey(tmpCameraGroupNode.SiteID));
                }
                else
                {
                    // Other groups are found by a key built from the group data with
                    // ContentType.Live, so keys from the recorded tree do not match here.
                    selectNode = LiveTreeService.GetNodeByKey(CameraBuilderService.GetCameraGroupNodeKey(tmpCameraGroupNode.Data, ContentType.Live));
                }
                LiveTreeService.Select(selectNode);
            }
        }


        /// <summary>
        /// Handles both expansion and selection in the live tree, and is also called directly by
        /// the loaders and completion callbacks. A camera group node is handled according to its
        /// LoadingStatus. A site node has its camera group children copied into the live list view.
        /// Any exception is logged and swallowed, which leaves the views as they were at that
        /// point.
        /// </summary>
        [EventSubscription("LiveTreeNodeExpandingEvent", ThreadOption = ThreadOption.UserInterface)]
        [EventSubscription(Constants.EventTopicNames.LiveTreeNodeSelected, ThreadOption = ThreadOption.UserInterface)]
        public void OnLiveTreeNodeSelected(object sender, EventArgs<NGTreeNode> args)
        {
			try
			{
			
				CameraGroupTreeNode tmpCameraGroupNode = args.Data as CameraGroupTreeNode;

				if (tmpCameraGroupNode != null)
				{
					switch (tmpCameraGroupNode.LoadingStatus)
					{
						case NodeLoadingStatus.Loaded:

							// Because && binds tighter than ||, the test passes when the first
							// child is a loading placeholder, or when the node has no children
							// although its data reports child groups. Either case means this level
							// of the tree has not been built yet.
							if (tmpCameraGroupNode.Nodes.Count > 0 && tmpCameraGroupNode.Nodes[0] is NGLoadingTreeNode ||
								(tmpCameraGroupNode.Nodes.Count == 0 && tmpCameraGroupNode.Data.ChildGroupCount > 0))
							{
								// A group the builder marked Loaded at once has its sub-groups
								// fetched here (the site's "Cameras" root has them already).
								tmpCameraGroupNode.Data.LoadSubGroupsOnDemand();
								// Child nodes are built from the group's CameraGroups using the
								// live tree image table, after the on-demand sub-group load above
								// has filled them in.
								NGTreeNode[] cameraGroups = CameraBuilderService.GetCameraGroupsTree(tmpCameraGroupNode.Data.CameraGroups, m_LiveTreeCameraImages, ContentType.Live, false, true);

								// When no sub-groups come back, ClearChildren still runs, so the
								// loading placeholder is removed and does not stay under the node.
								if (cameraGroups.Length > 0)
								{
									LiveTreeService.ClearChildren(tmpCameraGroupNode);
									foreach (NGTreeNode groupNode in cameraGroups)
									{
										// ChildGroupCount is passed so that a child with
										// sub-groups can be expanded later. At that point the test
										// above finds a placeholder or no children and builds that
										// level.
										bool hasChildren = ((CameraGroupTreeNode)groupNode).Data.ChildGroupCount > 0;
										LiveTreeService.Add(tmpCameraGroupNode, groupNode, hasChildren);
									}
								}
								else
									LiveTreeService.ClearChildren(tmpCameraGroupNode);
							}

							// This handler also runs on expansion, so the list is only refilled
							// for the selected node; expanding a group that is not selected leaves
							// the current list alone.
							if (tmpCameraGroupNode.IsSelected)
							{
								// The group's contents are built with the list view image table,
								// because these nodes are shown in the list, not in the tree.
								NGTreeNode[] cameras = CameraBuilderService.GetGroupContents(tmpCameraGroupNode.Data, m_LiveListViewCameraImages, ContentType.Live);
								LiveListViewService.Clear();
								LiveListViewService.Add(null, cameras, false);
							}

							break;
						// While loading, only the placeholder is shown. The completion callback
						// calls this handler again once the status has changed.
						case NodeLoadingStatus.Loading:
							StartLoadingList(LiveListViewService);

							break;
						// A failed group shows an empty list; its error icon is set by
						// SetErrorCameraGroupNode or AddRootCameraGroupErrorNode.
						case NodeLoadingStatus.Error:
							LiveListViewService.Clear();
							break;
						// NA means this node's data has not been fetched yet. The site's root
						// restarts the whole root fetch, while any other group loads its own
						// sub-groups and cameras in the background.
						case NodeLoadingStatus.NA:
							// If no site node has this id as its key, the cast yields null and the
							// next line throws; the catch at the end logs it.
							SiteTreeNode siteNode = GetSiteNode(tmpCameraGroupNode.SiteID, LiveTreeService);
							string siteRootNodeKey = CameraBuilderService.GetRootCameraGroupNodeKey(siteNode.Data.SiteID);

							CameraGroupTreeNode siteRootNode = LiveTreeService.GetNodeByKey(siteRootNodeKey) as CameraGroupTreeNode;

							// Reference comparison with the node found by the root key tells the
							// site's Cameras root apart from ordinary groups.
							if (siteRootNode == tmpCameraGroupNode)
							{
								// Selection moves from the root to its site node; the Nodes.Count
								// guard skips this when the tree is empty.
								if (LiveTreeService.Nodes.Count > 0)
								{
									LiveTreeService.Select(siteNode);
								}

								// The root's old children are replaced by a single loading
								// placeholder, which the Loaded case later recognises and
								// replaces.
								LiveTreeService.ClearChildren(siteRootNode);
								LiveTreeService.AddLoadingNode(siteRootNode);

								StartLoadingList(LiveListViewService);
								// args.Data is the root node in this branch, so the root becomes
								// Loading; repeated selections during the fetch then stay in the
								// Loading case.
								args.Data.LoadingStatus = NodeLoadingStatus.Loading;

								LoadLiveCameras(siteNode.Data.SiteID);
							}
							else
							{
								// The status is set to Loading before the background call, so
								// re-entry during the load only shows the placeholder.
								tmpCameraGroupNode.LoadingStatus = NodeLoadingStatus.Loading;
								StartLoadingList(LiveListViewService);
								GenericEventHandler<CameraGroupTreeNode> loadCameraGroupHandler = new GenericEventHandler<CameraGroupTreeNode>(LoadCameraGroupAsync);

								CameraLoadingContex context = new CameraLoadingContex();

								context.Handler = loadCameraGroupHandler;
								context.TreeNode = tmpCameraGroupNode;

								// BeginInvoke runs LoadCameraGroupAsync on a pool thread, and
								// OnLoadLiveCameraGroupCompleted runs on that thread when it
								// finishes, carrying the context as async state.
								loadCameraGroupHandler.BeginInvoke(tmpCameraGroupNode, OnLoadLiveCameraGroupCompleted, context);
							}
							break;
						default:
							break;
					}
				}
				else
				{
					// Site node branch: each Cameras child of the site gets a new node for the
					// live list view, built with the list image table, so the tree and the list
					// never share node objects.
					IReviewItem<IReviewSiteInformation> tmpSiteNode = args.Data as IReviewItem<IReviewSiteInformation>;
					if (tmpSiteNode != null)
					{
						foreach (NGTreeNode tmpNode in args.Data.Nodes)
						{
							CameraGroupTreeNode tmp = tmpNode as CameraGroupTreeNode;
							if (tmp != null)
							{
								CameraGroupTreeNode tmpToFormation = null;
								// A child in error is shown in the list as a freshly built site
								// root, forced into Error and restyled, so it gets the error
								// folder icon.
								if (tmpNode.LoadingStatus == NodeLoadingStatus.Error)
								{
									tmpToFormation = CameraBuilderService.GetRootCameraGroupNode(tmpSiteNode.Data.SiteID, m_LiveListViewCameraImages) as CameraGroupTreeNode;
									tmpToFormation.LoadingStatus = NodeLoadingStatus.Error;

									CameraBuilderService.FormatCameraGroupNodeAppearance(tmpToFormation, m_LiveListViewCameraImages);
								}
								else
								{
									// For the Cameras root, the list node receives the tree root's
									// Data only when that root is Loaded. A double-click or later
									// listing then works from the groups that were already
									// fetched.
									if (tmp.Text == ReviewLocalizationManager.Instance.LocalizeString("Cameras"))
									{
										tmpToFormation = CameraBuilderService.GetRootCameraGroupNode(tmp.SiteID, m_LiveListViewCameraImages) as CameraGroupTreeNode;

										if (tmpNode.LoadingStatus == NodeLoadingStatus.Loaded)
											tmpToFormation.Data = tmp.Data;
									}
									else
									{
										// Ordinary groups are rebuilt from their own data as live
										// content.
										tmpToFormation = CameraBuilderService.GetCameraGroupNode(tmp.Data, m_LiveListViewCameraImages, ContentType.Live) as CameraGroupTreeNode;
									}
								}

								// The list is not cleared in this branch, so the ContainsIndex
								// check on the node key stops the same group from being added
								// twice when the site is selected again.
								if (LiveListViewService != null)
								{
									if (!LiveListViewService.ContainsIndex(tmpToFormation.Key))
										LiveListViewService.Add(null as NGTreeNode, tmpToFormation, false);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
			}
        }

		/// <summary>
		/// Runs on a pool thread and fetches sub-groups before cameras into the group's data
		/// object. No view is touched here; an exception reaches the caller through EndInvoke.
		/// </summary>
		private void LoadCameraGroupAsync(CameraGroupTreeNode group)
		{
			group.Data.LoadSubGroupsOnDemand();
			group.Data.LoadCamerasOnDemand();
		}

		/// <summary>
		/// Runs on the pool thread that did the load. On success the node becomes Loaded. On
		/// failure the error is logged, a message is shown, the node becomes Error, and the error
		/// styling is queued on the UI thread. In both cases OnLiveTreeNodeSelected is then queued
		/// for the node, so the Loaded or Error case rebuilds the views.
		/// </summary>
		private void OnLoadLiveCameraGroupCompleted(IAsyncResult res)
		{
			CameraLoadingContex context = res.AsyncState as CameraLoadingContex;
			GenericEventHandler<CameraGroupTreeNode> getGroupsDelegate = context.Handler;

			try
			{
				// EndInvoke rethrows any exception raised in LoadCameraGroupAsync, which is what
				// sends control into the catch below.
				getGroupsDelegate.EndInvoke(res);

				context.TreeNode.LoadingStatus = NodeLoadingStatus.Loaded;

			}
			catch (Exception ex)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
				ShowErrorMessage();

				context.TreeNode.LoadingStatus = NodeLoadingStatus.Error;

				GenericEventHandler<CameraGroupTreeNode, ITreeViewService, CameraImageIndex> errorHandler = new GenericEventHandler<CameraGroupTreeNode, ITreeViewService, CameraImageIndex>(SetErrorCameraGroupNode);
				// Restyling and clearing children go through the UI control's BeginInvoke, because
				// tree services must only be changed on the UI thread.
				ReviewHelper.Instance.UISyncContextControl.BeginInvoke(errorHandler, context.TreeNode, LiveTreeService, m_LiveTreeCameraImages);

				context.TreeNode.LoadingStatus = NodeLoadingStatus.Error;
			}
			// This re-entry is queued after the status update, so it runs with Loaded or Error
			// already set, and it follows any queued error styling because both go through the
			// same UI control.
			GenericEventHandler<object, EventArgs<NGTreeNode>> handler = new GenericEventHandler<object, EventArgs<NGTreeNode>>(OnLiveTreeNodeSelected);

			ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, this, new EventArgs<NGTreeNode>(context.TreeNode));
		}

        /// <summary>
        /// Shows the localized "Loading..." item through the service's own loading item display.
        /// </summary>
        private void StartLoadingList(ITreeViewService service)
        {
            service.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
        }

        /// <summary>
        /// Adds or resets a site's Cameras root in the given tree, re-posting itself to the UI
        /// thread when called from another thread. A disconnected site gets no root. An existing
        /// root goes back to NA with refreshed styling; otherwise a new NA root is added under the
        /// site, and the site is selected if it was not already. If the site is then selected, the
        /// matching tree's selection handler lists the root in the list view.
        /// </summary>
        private void AddCameraGroupNode(string siteID, ITreeViewService service, CameraImageIndex images)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string, ITreeViewService, CameraImageIndex> handler = new GenericEventHandler<string, ITreeViewService, CameraImageIndex>(AddCameraGroupNode);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, siteID, service, images);

                return;
            }

            // The root key comes from the builder, so it matches what GetRootCameraGroupNode
            // assigns to the node it creates below.
            string key = m_CameraTreeBuilderService.GetRootCameraGroupNodeKey(siteID);
 
            CameraGroupTreeNode cameraRootNode = service.GetNodeByKey(key) as CameraGroupTreeNode;
            SiteTreeNode siteNode = GetSiteNode(siteID, service);

			// If the site node is missing, siteNode is null and this check throws; a disconnected
			// site returns without adding or resetting its root.
			if (siteNode.ConnectionStatus == SiteConnectionStatus.Disconnected)
				return;
			
            if (cameraRootNode != null)
            {
                // Resetting to NA makes the next selection or expansion of this root fetch its
                // data again.
                cameraRootNode.LoadingStatus = NodeLoadingStatus.NA;
				m_CameraTreeBuilderService.FormatCameraGroupNodeAppearance(cameraRootNode, images);				
                service.UpdateNodeImage(cameraRootNode);
            }
            else
            {
                cameraRootNode = m_CameraTreeBuilderService.GetRootCameraGroupNode(siteID, images) as CameraGroupTreeNode;
                cameraRootNode.LoadingStatus = NodeLoadingStatus.NA;

				m_CameraTreeBuilderService.FormatCameraGroupNodeAppearance(cameraRootNode, images);
				NGTreeNode tmpSiteNode = GetSiteNode(siteID, service);

				// The root is added with true as the third argument, unlike
				// AddRootCameraGroupErrorNode, which passes false for a root in error.
				service.Add(tmpSiteNode, cameraRootNode, true);
			
                if (!siteNode.IsSelected)
                {
                    service.Select(tmpSiteNode);
                }
            }
            if (siteNode.IsSelected)
            {
                // The service's interface type picks which selection handler runs, so this one
                // method serves both trees.
                if (service is IRecordedTreeViewService)
                {
                    OnRecordedTreeNodeSelected(this, new EventArgs<NGTreeNode>(siteNode));
                }
                else if (service is ILiveTreeViewService)
                {
                    OnLiveTreeNodeSelected(this, new EventArgs<NGTreeNode>(siteNode));
                }
            }
        }

        /// <summary>
        /// Starts LoadLiveCamerasAsync on a pool thread with no completion callback, so its results
        /// reach the UI only through the calls LoadLiveCamerasAsync makes itself.
        /// </summary>
        public void LoadLiveCameras(string siteID)
        {
            GenericEventHandler<string> handler = new GenericEventHandler<string>(LoadLiveCamerasAsync);
            handler.BeginInvoke(siteID, null, null);
        }

        /// <summary>
        /// Runs on a pool thread. It fetches the root camera groups for one site synchronously and
        /// walks the per-site results. A failed site is logged and, unless it is known to be
        /// disconnected, gets an error message and an error root. A successful result goes to
        /// LoadLiveGroupNodes, which moves itself onto the UI thread.
        /// </summary>
        public void LoadLiveCamerasAsync(string siteID)
        {
            // The call receives a one-element site array, so the dictionary normally holds one
            // entry, keyed by site id.
            IDictionary<string, IMultiSiteExecutionResult> results = CamerasService.GetRootCameraGroupsSync(new string[] { siteID });

            if (results != null)
            {
                foreach (string tmpSiteId in results.Keys)
                {
                    IMultiSiteExecutionResult tmpResult = results[tmpSiteId];

                    if (tmpResult.Exception != null)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, tmpResult.Exception.ToString());
                        SiteTreeNode tmpSiteNode = LiveTreeService.GetNodeByKey(tmpResult.SiteID) as SiteTreeNode;

						// A site that is missing from the tree counts as not disconnected, so the
						// error is still reported; a disconnected site fails without a message
						// box.
						if (tmpSiteNode == null || tmpSiteNode.ConnectionStatus != SiteConnectionStatus.Disconnected)
						{
							ShowErrorMessage();
							GenericEventHandler<string, ITreeViewService, CameraImageIndex> errorHandler = new GenericEventHandler<string, ITreeViewService, CameraImageIndex>(AddRootCameraGroupErrorNode);
							// The error root is built on the UI thread through the control's
							// BeginInvoke, with the live tree service and the live tree image
							// table.
							ReviewHelper.Instance.UISyncContextControl.BeginInvoke(errorHandler, tmpResult.SiteID, LiveTreeService, m_LiveTreeCameraImages);
						}
                    }
                    else
                    {
                        // The as cast yields null if Result is not a list of camera groups; that
                        // null is then passed to the builder.
                        IList<IReviewCameraGroup> cameraGroups = tmpResult.Result as IList<IReviewCameraGroup>;
                        LoadLiveGroupNodes(cameraGroups, tmpResult.SiteID);
                    }
                }
            }
        }

		/// <summary>
		/// UI-thread counterpart of AddCameraGroupNode for a failed root fetch. The root is put
		/// into Error with the error icon and no children, or is created that way under the site. A
		/// disconnected site is left alone. Afterwards, if the site is selected,
		/// OnLiveTreeNodeSelected runs for it, so the list shows the error root.
		/// </summary>
		private void AddRootCameraGroupErrorNode(string siteID, ITreeViewService service, CameraImageIndex images)
		{			
			string key = m_CameraTreeBuilderService.GetRootCameraGroupNodeKey(siteID);

			CameraGroupTreeNode cameraRootNode = service.GetNodeByKey(key) as CameraGroupTreeNode;
			SiteTreeNode siteNode = GetSiteNode(siteID, service);

			if (siteNode.ConnectionStatus == SiteConnectionStatus.Disconnected)
				return;

			if (cameraRootNode != null)
			{
				cameraRootNode.LoadingStatus = NodeLoadingStatus.Error;
				m_CameraTreeBuilderService.FormatCameraGroupNodeAppearance(cameraRootNode, images);				
				// Removing the children drops the loading placeholder, so the root no longer looks
				// as if it is still loading.
				service.ClearChildren(cameraRootNode);
				service.UpdateNodeImage(cameraRootNode);
			}
			else
			{
				cameraRootNode = m_CameraTreeBuilderService.GetRootCameraGroupNode(siteID, images) as CameraGroupTreeNode;
				cameraRootNode.LoadingStatus = NodeLoadingStatus.Error;

				m_CameraTreeBuilderService.FormatCameraGroupNodeAppearance(cameraRootNode, images);

				NGTreeNode tmpSiteNode = GetSiteNode(siteID, service);

				// False is passed here, while AddCameraGroupNode passes true for a new root in NA.
				service.Add(tmpSiteNode, cameraRootNode, false);
			}			
			if (siteNode.IsSelected)
			{
				OnLiveTreeNodeSelected(this, new EventArgs<NGTreeNode>(siteNode));
			}
		}

		/// <summary>
		/// Puts a group node into Error on the UI thread: the error icon comes from the table
		/// passed in, the node's children are removed and the image is refreshed. A null node is
		/// ignored.
		/// </summary>
		private void SetErrorCameraGroupNode(CameraGroupTreeNode node, ITreeViewService service, CameraImageIndex images)
		{
			if (node != null)
			{
				node.LoadingStatus = NodeLoadingStatus.Error;
				m_CameraTreeBuilderService.FormatCameraGroupNodeAppearance(node, images);
				service.ClearChildren(node);
				service.UpdateNodeImage(node);
			}
		}

        /// <summary>
        /// Builds the live tree under a site from the fetched root groups, re-posting itself to the
        /// UI thread when needed. After LoadTree, the list is refreshed through the selection
        /// handler: for the site if the site is selected, otherwise for the root if the root is
        /// selected and is the Cameras node.
        /// </summary>
        private void LoadLiveGroupNodes(IList<IReviewCameraGroup> groups, string siteID)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IList<IReviewCameraGroup>, string> handler = new GenericEventHandler<IList<IReviewCameraGroup>, string>(LoadLiveGroupNodes);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, groups, siteID);

                return;
            }

            // The first element of the returned array is used as the root group, and its child
            // nodes become the top-level groups. LoadTree depends on that shape.
            NGTreeNode[] cameraGroups = CameraBuilderService.GetCameraGroupsTree(groups, m_LiveTreeCameraImages, ContentType.Live, false, true);

            CameraGroupTreeNode cameraRootNode;

            NGTreeNode siteNode = GetSiteNode(siteID, LiveTreeService);

            // LoadTree marks the root Loaded and selects it when it is visible, so the selection
            // checks below see the state after loading.
            LoadTree(siteNode, siteID, LiveTreeService, cameraGroups, m_LiveTreeCameraImages);

            if (siteNode.IsSelected)
            {

                OnLiveTreeNodeSelected(this, new EventArgs<NGTreeNode>(siteNode));
            }
            else
            {
                string key = m_CameraTreeBuilderService.GetRootCameraGroupNodeKey(siteID);

                cameraRootNode = LiveTreeService.GetNodeByKey(key) as CameraGroupTreeNode;
                if (cameraRootNode !=null && cameraRootNode.IsSelected)
                {
                    // The root is only re-run when its text is the localized "Cameras" string, the
                    // same test the double-click and site branches use to recognise the root.
                    if (cameraRootNode.Text == ReviewLocalizationManager.Instance.LocalizeString("Cameras"))
                    {
                        OnLiveTreeNodeSelected(this, new EventArgs<NGTreeNode>(cameraRootNode));
                    }
                    
                }
                
            }
        }

        /// <summary>
        /// Shows a modal error box with localized text. It is reached from pool-thread callbacks as
        /// well as from UI-thread handlers.
        /// </summary>
        private void ShowErrorMessage()
        {
            string caption = ReviewLocalizationManager.Instance.LocalizeString("An error occurred while loading cameras.");
            ExtendedMessageBox.ShowMessage(caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Recorded counterpart of AddLiveViews: it fills the recorded tree, list and search list
        /// image tables and registers the recorded camera search view.
        /// </summary>
        private void AddRecordedViews()
        {


            if (RecordedTreeService != null)
            {
                m_RecordedTreeCameraImages = CameraImageIndex.Empty;
                m_RecordedTreeCameraImages.FixedCameraIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
                m_RecordedTreeCameraImages.FixedAudioCameraIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
                m_RecordedTreeCameraImages.PtzCameraIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
                m_RecordedTreeCameraImages.PtzAudioIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
                m_RecordedTreeCameraImages.FixedOfflineCamera = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
                m_RecordedTreeCameraImages.PtzOfflineIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
                m_RecordedTreeCameraImages.CameraGroupIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                m_RecordedTreeCameraImages.CameraGroupErrorIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                m_RecordedTreeCameraImages.FixedImmervisionCameraIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
                m_RecordedTreeCameraImages.FixedOfflineImmervisionCamera = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
                m_RecordedTreeCameraImages.FixedAudioImmervisionCameraIndex = RecordedTreeService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            }

            if (this.RecordedListViewService != null)
            {
                m_RecordedListViewCameraImages = CameraImageIndex.Empty;
                m_RecordedListViewCameraImages.FixedCameraIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
                m_RecordedListViewCameraImages.FixedAudioCameraIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
                m_RecordedListViewCameraImages.PtzCameraIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
                m_RecordedListViewCameraImages.PtzAudioIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
                m_RecordedListViewCameraImages.FixedOfflineCamera = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
                m_RecordedListViewCameraImages.PtzOfflineIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
                m_RecordedListViewCameraImages.CameraGroupIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                m_RecordedListViewCameraImages.CameraGroupErrorIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                m_RecordedListViewCameraImages.FixedImmervisionCameraIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
                m_RecordedListViewCameraImages.FixedOfflineImmervisionCamera = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
                m_RecordedListViewCameraImages.FixedAudioImmervisionCameraIndex = RecordedListViewService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            }

            if (this.RecordedSearchViewService != null)
            {
                // The recorded search view is a separate smart part instance from the live one,
                // with its own id.
                m_RecordedCameraSearchView = WorkItem.SmartParts.AddNew<CameraSearchView>("RecordedCameraSearchView");
                RecordedSearchViewService.Add("Cameras", m_RecordedCameraSearchView);
            }

            if (RecordedSearchListService != null)
            {
                m_RecordedSearchListCameraImages = CameraImageIndex.Empty;
                m_RecordedSearchListCameraImages.FixedCameraIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("Camera.png"), "Camera.png");
                m_RecordedSearchListCameraImages.FixedAudioCameraIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio.png"), "Camera_WithAudio.png");
                m_RecordedSearchListCameraImages.PtzCameraIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("PTZCamera.png"), "PTZCamera.png");
                m_RecordedSearchListCameraImages.PtzAudioIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("PTZCamera_WithAudio.png"), "PTZCamera_WithAudio.png");
                m_RecordedSearchListCameraImages.FixedOfflineCamera = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_Offline.png"), "Camera_Offline.png");
                m_RecordedSearchListCameraImages.PtzOfflineIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("PTZCamera_Offline.png"), "PTZCamera_Offline.png");
                m_RecordedSearchListCameraImages.CameraGroupIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("folder.png"), "folder.png");
                m_RecordedSearchListCameraImages.CameraGroupErrorIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("folderError.png"), "folderError.png");
                m_RecordedSearchListCameraImages.FixedImmervisionCameraIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision.png"), "Camera_Immervision.png");
                m_RecordedSearchListCameraImages.FixedOfflineImmervisionCamera = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_Immervision_Offline.png"), "Camera_Immervision_Offline.png");
                m_RecordedSearchListCameraImages.FixedAudioImmervisionCameraIndex = RecordedSearchListService.AddResource(SkinManager.Instance.GetImage("Camera_WithAudio_Immervision.png"), "Camera_WithAudio_Immervision.png");
            }
        }

        /// <summary>
        /// Recorded counterpart of the live double-click. Group keys are built with
        /// ContentType.Playback, so they match the keys of recorded tree nodes.
        /// </summary>
        [EventSubscription(Constants.EventTopicNames.RecordedContentListGroupItemDoubleClicked, ThreadOption = ThreadOption.UserInterface)]
        public void OnRecordedContentListGroupItemDoubleClicked(object sender, EventArgs<ReviewGroupTreeNode> args)
        {
            CameraGroupTreeNode tmpCameraGroupNode = args.Data as CameraGroupTreeNode;

            if (tmpCameraGroupNode != null)
            {
                NGTreeNode selectNode = null;

                if (tmpCameraGroupNode.LoadingStatus == NodeLoadingStatus.Error)
                {
                    RecordedListViewService.Clear();
                    selectNode = RecordedTreeService.GetNodeByKey(CameraBuilderService.GetRootCameraGroupNodeKey(tmpCameraGroupNode.SiteID));
                }
                else if (tmpCameraGroupNode.Text == ReviewLocalizationManager.Instance.LocalizeString("Cameras"))
                {
                    selectNode = RecordedTreeService.GetNodeByKey(CameraBuilderService.GetRootCameraGroupNodeKey(tmpCameraGroupNode.SiteID));
                }
                else
                {
                    selectNode = RecordedTreeService.GetNodeByKey(CameraBuilderService.GetCameraGroupNodeKey(tmpCameraGroupNode.Data, ContentType.Playback));
                }
                RecordedTreeService.Select(selectNode);
            }
        }

        /// <summary>
        /// Recorded counterpart of OnLiveTreeNodeSelected, with the same status dispatch. In the
        /// Loaded case, however, the list is refilled whether or not the node is selected, and
        /// child groups are built from CameraGroups without an on-demand sub-group load just before
        /// it.
        /// </summary>
        [EventSubscription("RecordedTreeNodeExpandingEvent", ThreadOption = ThreadOption.UserInterface)]
        [EventSubscription(Constants.EventTopicNames.RecordedTreeNodeSelected, ThreadOption = ThreadOption.UserInterface)]
        public void OnRecordedTreeNodeSelected(object sender, EventArgs<NGTreeNode> args)
        {
			try
			{
				CameraGroupTreeNode tmpCameraGroupNode = args.Data as CameraGroupTreeNode;

				if (tmpCameraGroupNode != null)
				{
					switch (tmpCameraGroupNode.LoadingStatus)
					{
						case NodeLoadingStatus.Loaded:



							// The same check as in the live handler: a placeholder first child, or
							// no children while the data reports sub-groups.
							if (tmpCameraGroupNode.Nodes.Count > 0 && tmpCameraGroupNode.Nodes[0] is NGLoadingTreeNode ||
								(tmpCameraGroupNode.Nodes.Count == 0 && tmpCameraGroupNode.Data.ChildGroupCount > 0))
							{
								NGTreeNode[] cameraGroups = CameraBuilderService.GetCameraGroupsTree(tmpCameraGroupNode.Data.CameraGroups, m_RecordedTreeCameraImages, ContentType.Playback, false, true);

								if (cameraGroups.Length > 0)
								{
									RecordedTreeService.ClearChildren(tmpCameraGroupNode);
									foreach (NGTreeNode groupNode in cameraGroups)
									{
										bool hasChildren = ((CameraGroupTreeNode)groupNode).Data.ChildGroupCount > 0;
										RecordedTreeService.Add(tmpCameraGroupNode, groupNode, hasChildren);
									}
								}
								else
									RecordedTreeService.ClearChildren(tmpCameraGroupNode);
							}

							// The list is replaced on every pass through the Loaded case,
							// including passes caused by expansion.
							NGTreeNode[] cameras = CameraBuilderService.GetGroupContents(tmpCameraGroupNode.Data, m_RecordedListViewCameraImages, ContentType.Playback);
							RecordedListViewService.Clear();
							RecordedListViewService.Add(null, cameras, false);
							break;
						case NodeLoadingStatus.Loading:
							StartLoadingList(RecordedListViewService);
							break;
						case NodeLoadingStatus.Error:
							RecordedListViewService.Clear();
							break;
						// As in the live handler, the site's root refetches everything through
						// LoadRecordedCameras, and any other group loads in the background.
						case NodeLoadingStatus.NA:

							SiteTreeNode siteNode = GetSiteNode(tmpCameraGroupNode.SiteID, RecordedTreeService);
							string siteRootNodeKey = CameraBuilderService.GetRootCameraGroupNodeKey(siteNode.Data.SiteID);

							CameraGroupTreeNode siteRootNode = RecordedTreeService.GetNodeByKey(siteRootNodeKey) as CameraGroupTreeNode;

							if (siteRootNode == tmpCameraGroupNode)
							{
								if (RecordedTreeService.Nodes.Count > 0)
								{
									RecordedTreeService.Select(siteNode);
								}

								RecordedTreeService.ClearChildren(siteRootNode);
								RecordedTreeService.AddLoadingNode(siteRootNode);

								StartLoadingList(RecordedListViewService);
								// args.Data is the recorded root here; marking it Loading stops a
								// second fetch from starting before this one ends.
								args.Data.LoadingStatus = NodeLoadingStatus.Loading;

								LoadRecordedCameras(siteNode.Data.SiteID);
							}
							else
							{
								tmpCameraGroupNode.LoadingStatus = NodeLoadingStatus.Loading;
								StartLoadingList(RecordedListViewService);
								GenericEventHandler<CameraGroupTreeNode> loadCameraGroupHandler = new GenericEventHandler<CameraGroupTreeNode>(LoadCameraGroupAsync);

								CameraLoadingContex context = new CameraLoadingContex();

								context.Handler = loadCameraGroupHandler;
								context.TreeNode = tmpCameraGroupNode;

								// The recorded completion callback receives the same kind of
								// context and re-enters OnRecordedTreeNodeSelected.
								loadCameraGroupHandler.BeginInvoke(tmpCameraGroupNode, OnLoadRecordedCameraGroupCompleted, context);
							}


							break;
						default:
							break;
					}
				}
				else
				{
					// Site node branch: copies the site's Cameras children into the recorded list,
					// skipping keys the list already holds.
					IReviewItem<IReviewSiteInformation> tmpSiteNode = args.Data as IReviewItem<IReviewSiteInformation>;
					if (tmpSiteNode != null)
					{
						foreach (NGTreeNode tmpNode in args.Data.Nodes)
						{
							CameraGroupTreeNode tmp = tmpNode as CameraGroupTreeNode;
							if (tmp != null)
							{
								CameraGroupTreeNode tmpToFormation = null;
								if (tmpNode.LoadingStatus == NodeLoadingStatus.Error)
								{
									tmpToFormation = CameraBuilderService.GetRootCameraGroupNode(tmpSiteNode.Data.SiteID, m_LiveListViewCameraImages) as CameraGroupTreeNode;
									tmpToFormation.LoadingStatus = NodeLoadingStatus.Error;

									CameraBuilderService.FormatCameraGroupNodeAppearance(tmpToFormation, m_LiveListViewCameraImages);
								}
								else
								{
									if (tmp.Text == ReviewLocalizationManager.Instance.LocalizeString("Cameras"))
									{
										// For the root, the recorded list image table is used, and
										// the tree root's Data is shared only once that root is
										// Loaded.
										tmpToFormation = CameraBuilderService.GetRootCameraGroupNode(tmp.SiteID, m_RecordedListViewCameraImages) as CameraGroupTreeNode;

										if (tmpNode.LoadingStatus == NodeLoadingStatus.Loaded)
											tmpToFormation.Data = tmp.Data;
									}
									else
									{
										tmpToFormation = CameraBuilderService.GetCameraGroupNode(tmp.Data, m_RecordedListViewCameraImages, ContentType.Playback) as CameraGroupTreeNode;
									}
								}

								// The node key check keeps repeated site selections from adding
								// duplicate group entries.
								if (!RecordedListViewService.ContainsIndex(tmpToFormation.Key))
									RecordedListViewService.Add(null as NGTreeNode, tmpToFormation, false);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
			}
        }

		/// <summary>
		/// Recorded counterpart of OnLoadLiveCameraGroupCompleted. It runs on the pool thread, then
		/// queues error styling (on failure) and OnRecordedTreeNodeSelected on the UI thread.
		/// </summary>
		private void OnLoadRecordedCameraGroupCompleted(IAsyncResult res)
		{
			CameraLoadingContex context = res.AsyncState as CameraLoadingContex;
			GenericEventHandler<CameraGroupTreeNode> getGroupsDelegate = context.Handler;

			try
			{
				getGroupsDelegate.EndInvoke(res);

				context.TreeNode.LoadingStatus = NodeLoadingStatus.Loaded;

			}
			catch (Exception ex)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());

				ShowErrorMessage();

				context.TreeNode.LoadingStatus = NodeLoadingStatus.Error;

				GenericEventHandler<CameraGroupTreeNode, ITreeViewService, CameraImageIndex> errorHandler = new GenericEventHandler<CameraGroupTreeNode, ITreeViewService, CameraImageIndex>(SetErrorCameraGroupNode);
				ReviewHelper.Instance.UISyncContextControl.BeginInvoke(errorHandler, context.TreeNode, RecordedTreeService, m_RecordedTreeCameraImages);

				context.TreeNode.LoadingStatus = NodeLoadingStatus.Error;
			}
			GenericEventHandler<object, EventArgs<NGTreeNode>> handler = new GenericEventHandler<object, EventArgs<NGTreeNode>>(OnRecordedTreeNodeSelected);

			ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, this, new EventArgs<NGTreeNode>(context.TreeNode));
		}

        /// <summary>
        /// Starts LoadRecordedCamerasAsync on a pool thread without a completion callback.
        /// </summary>
        public void LoadRecordedCameras(string siteID)
        {
            GenericEventHandler<string> handler = new GenericEventHandler<string>(LoadRecordedCamerasAsync);
            handler.BeginInvoke(siteID, null, null);
        }

        /// <summary>
        /// Pool-thread root group fetch for the recorded tree, the same as the live version except
        /// that the tree service and image table are the recorded ones.
        /// </summary>
        public void LoadRecordedCamerasAsync(string siteID)
        {
            IDictionary<string, IMultiSiteExecutionResult> results = CamerasService.GetRootCameraGroupsSync(new string[] { siteID });

            if (results != null)
            {
                foreach (string tmpSiteId in results.Keys)
                {
                    IMultiSiteExecutionResult tmpResult = results[tmpSiteId];

                    if (tmpResult.Exception != null)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, tmpResult.Exception.ToString());
                        
						SiteTreeNode tmpSiteNode = RecordedTreeService.GetNodeByKey(tmpResult.SiteID) as SiteTreeNode;

						// A site absent from the tree is treated as connected, so its failure
						// shows the message box.
						if (tmpSiteNode == null || tmpSiteNode.ConnectionStatus != SiteConnectionStatus.Disconnected)
						{
							ShowErrorMessage();
							GenericEventHandler<string, ITreeViewService, CameraImageIndex> errorHandler = new GenericEventHandler<string, ITreeViewService, CameraImageIndex>(AddRootCameraGroupErrorNode);
							ReviewHelper.Instance.UISyncContextControl.BeginInvoke(errorHandler, tmpResult.SiteID, RecordedTreeService, m_RecordedTreeCameraImages);
						}
                    }
                    else
                    {
                        IList<IReviewCameraGroup> cameraGroups = tmpResult.Result as IList<IReviewCameraGroup>;
                        // This runs on a pool thread, so the InvokeRequired branch is the one
                        // normally taken; LoadRecordedGroupNodes also checks again on entry.
                        if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                        {
                            GenericEventHandler<IList<IReviewCameraGroup>, string> tmpHandler = new GenericEventHandler<IList<IReviewCameraGroup>, string>(LoadRecordedGroupNodes);
                            ReviewHelper.Instance.UISyncContextControl.BeginInvoke(tmpHandler, cameraGroups, tmpResult.SiteID);

                        }
                        else
                        {
                            LoadRecordedGroupNodes(cameraGroups, tmpResult.SiteID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the recorded tree under a site from fetched root groups on the UI thread, then
        /// refreshes the list through OnRecordedTreeNodeSelected for whichever of the site or its
        /// Cameras root is selected.
        /// </summary>
        private void LoadRecordedGroupNodes(IList<IReviewCameraGroup> groups, string siteID)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IList<IReviewCameraGroup>, string> handler = new GenericEventHandler<IList<IReviewCameraGroup>, string>(LoadRecordedGroupNodes);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, groups, siteID);

                return;
            }

            // Nodes are built as Playback content with the recorded tree image table; the first
            // element is taken as the root group.
            NGTreeNode[] cameraGroups = CameraBuilderService.GetCameraGroupsTree(groups, m_RecordedTreeCameraImages, ContentType.Playback, false, true);
            
            NGTreeNode siteNode = GetSiteNode(siteID, RecordedTreeService);

            LoadTree(siteNode, siteID, RecordedTreeService, cameraGroups, m_RecordedTreeCameraImages);

            if (siteNode.IsSelected)
            {
                OnRecordedTreeNodeSelected(this, new EventArgs<NGTreeNode>(siteNode));
            }
            else
            {
                string key = m_CameraTreeBuilderService.GetRootCameraGroupNodeKey(siteID);

                CameraGroupTreeNode cameraRootNode = RecordedTreeService.GetNodeByKey(key) as CameraGroupTreeNode;
                if (cameraRootNode != null && cameraRootNode.IsSelected)
                {
                    if (cameraRootNode.Text == ReviewLocalizationManager.Instance.LocalizeString("Cameras"))
                    {
                        OnRecordedTreeNodeSelected(this, new EventArgs<NGTreeNode>(cameraRootNode));
                    }
                }
            }
        }



        /// <summary>
        /// Sends a camera search to the live or recorded path according to the ApplicationMode kept
        /// in the root work item state. Arguments that are not CameraSearchEventArgs are ignored,
        /// and other modes do nothing.
        /// </summary>
        [CommandHandler(Constants.CommandNames.CameraSearchCommand)]
        public void OnCameraSearchCommand(object sender, EventArgs args)
        {
            CameraSearchEventArgs camerasArgs = args as CameraSearchEventArgs;

            if (camerasArgs != null)
            {
                if ((ApplicationMode)WorkItem.RootWorkItem.State[Constants.StateNames.ApplicationMode] == ApplicationMode.Live)
                {
                    OnLiveSearchRequested(camerasArgs);
                }
                else if ((ApplicationMode)WorkItem.RootWorkItem.State[Constants.StateNames.ApplicationMode] == ApplicationMode.Recorded)
                {
                    OnRecordedSearchRequested(camerasArgs);
                }
            }

        }

        /// <summary>
        /// Sends a cancel request to the search path of the current ApplicationMode; in other modes
        /// nothing happens.
        /// </summary>
        [CommandHandler(Constants.CommandNames.CameraSearchCancelledCommand)]
        public void OnCameraSearchCancaellationRequested(object sender, EventArgs args)
        {
            if ((ApplicationMode)WorkItem.RootWorkItem.State[Constants.StateNames.ApplicationMode] == ApplicationMode.Live)
            {
                OnLiveSearchCancellationRequested();
            }
            else if ((ApplicationMode)WorkItem.RootWorkItem.State[Constants.StateNames.ApplicationMode] == ApplicationMode.Recorded)
            {
                OnRecordedSearchCancellationRequested();
            }
        }

        /// <summary>
        /// Starts a live camera search. The list is cleared and shows "Searching...". A previous
        /// context is unsubscribed before it is disposed, so its late events cannot write into the
        /// new results. A new context is then created for the requested sites and wired to the
        /// result and completion handlers, and the cameras service runs the filtered query in it.
        /// </summary>
        public void OnLiveSearchRequested(CameraSearchEventArgs camerasArgs)
        {
            LiveSearchListService.Clear();
            LiveSearchListService.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Searching..."));

            if (m_LiveCameraSearchContext != null)
            {
                m_LiveCameraSearchContext.OnResultAvailable -= SearchForLiveCamerasResultAvailable;
                m_LiveCameraSearchContext.OnOperationCompleted -= SearchForLiveCamerasOperationCompleted;

                m_LiveCameraSearchContext.Dispose();
                m_LiveCameraSearchContext = null;
            }

            // The context covers camerasArgs.Sites; each site's result arrives separately through
            // OnResultAvailable, and OnOperationCompleted follows once the operation ends.
            m_LiveCameraSearchContext = ReviewMultiSiteHelper.CreateOperationContext(camerasArgs.Sites);
            m_LiveCameraSearchContext.OnResultAvailable += new MultiSiteResultAvailableEventHandler(SearchForLiveCamerasResultAvailable);
            m_LiveCameraSearchContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(SearchForLiveCamerasOperationCompleted);


            CamerasService.GetCameras(m_LiveCameraSearchContext, camerasArgs.Filter);
        }

        /// <summary>
        /// Handles one site's search result. A failed site is logged and shows a message, while
        /// results from other sites keep arriving; a camera list is appended to the live search
        /// list.
        /// </summary>
        private void SearchForLiveCamerasResultAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            if (e.Result.Exception != null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.Result.Exception.ToString());
                ShowErrorMessage();
                return;
            }

            // Results of any other type are ignored, so such a site adds nothing to the list.
            IList<IReviewCamera> tmpList = e.Result.Result as IList<IReviewCamera>;

            if (tmpList != null)
            {
                UpdateSearchResultsList(LiveSearchListService, tmpList, ContentType.Live, m_LiveSearchListCameraImages);
            }
        }

        /// <summary>
        /// Ends a live search: the handlers are detached, "No matching data found" is shown if the
        /// context collected no results, the context is disposed and the field is cleared. The
        /// search view is always told the search completed, even when the context had already been
        /// cleared.
        /// </summary>
        private void SearchForLiveCamerasOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            if (m_LiveCameraSearchContext != null)
            {
                m_LiveCameraSearchContext.OnResultAvailable -= SearchForLiveCamerasResultAvailable;
                m_LiveCameraSearchContext.OnOperationCompleted -= SearchForLiveCamerasOperationCompleted;

                if (!m_LiveCameraSearchContext.HasResults)
                {
                    AddDataNotFound(LiveSearchListService);
                }

                m_LiveCameraSearchContext.Dispose();
                m_LiveCameraSearchContext = null;
            }

            LiveSearchViewService.NotifySearchCompleted();
        }

        /// <summary>
        /// Replaces a list's contents with a single no-data node, re-posting itself to the UI
        /// thread when called from another thread. The Clear also removes the "Searching..."
        /// placeholder.
        /// </summary>
        private void AddDataNotFound(ITreeViewService service)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<ITreeViewService> handler = new GenericEventHandler<ITreeViewService>(AddDataNotFound);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, service);

                return;
            }

            service.Clear();
            NGDataNATreeNode noDataNode = new NGDataNATreeNode("No matching data found");
            service.Add(null as NGTreeNode, noDataNode, false);
        }

        /// <summary>
        /// Cancels the running live search and detaches both handlers, so the completion handler
        /// does not run for it. The context stays in the field until the next search request
        /// disposes it. The loading placeholder is removed, and results that already arrived are
        /// kept.
        /// </summary>
        public void OnLiveSearchCancellationRequested()
        {
            if (m_LiveCameraSearchContext != null)
            {
                m_LiveCameraSearchContext.Cancel();
                m_LiveCameraSearchContext.OnResultAvailable -= SearchForLiveCamerasResultAvailable;
                m_LiveCameraSearchContext.OnOperationCompleted -= SearchForLiveCamerasOperationCompleted;

                LiveSearchViewService.NotifySearchCompleted();

                RemoveLoadingNode(LiveSearchListService);
            }
        }

        /// <summary>
        /// Clears the list only when its first item is a loading placeholder. Example: with
        /// [Loading] the list becomes empty, while with [CamA, CamB] it is left as it is.
        /// </summary>
        private void RemoveLoadingNode(ITreeViewService service)
        {
            if (service.Nodes.Count > 0 && service.Nodes[0] is NGLoadingTreeNode)
            {
                service.Clear();
            }
        }

        /// <summary>
        /// Recorded counterpart of OnLiveSearchRequested, with its own context field and handlers,
        /// so live and recorded searches never share state.
        /// </summary>
        public void OnRecordedSearchRequested(CameraSearchEventArgs camerasArgs)
        {
            RecordedSearchListService.Clear();
            RecordedSearchListService.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Searching..."));

            if (m_RecordedCameraSearchContext != null)
            {
                m_RecordedCameraSearchContext.OnResultAvailable -= SearchForRecordedCamerasResultAvailable;
                m_RecordedCameraSearchContext.OnOperationCompleted -= SearchForRecordedCamerasOperationCompleted;

                m_RecordedCameraSearchContext.Dispose();
                m_RecordedCameraSearchContext = null;
            }

            m_RecordedCameraSearchContext = ReviewMultiSiteHelper.CreateOperationContext(camerasArgs.Sites);
            m_RecordedCameraSearchContext.OnResultAvailable += new MultiSiteResultAvailableEventHandler(SearchForRecordedCamerasResultAvailable);
            m_RecordedCameraSearchContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(SearchForRecordedCamerasOperationCompleted);

            CamerasService.GetCameras(m_RecordedCameraSearchContext, camerasArgs.Filter);
        }

        /// <summary>
        /// Recorded counterpart of the per-site result handler; it appends Playback camera nodes
        /// styled from the recorded search list image table.
        /// </summary>
        private void SearchForRecordedCamerasResultAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            if (e.Result.Exception != null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.Result.Exception.ToString());

                ShowErrorMessage();

                return;
            }

            IList<IReviewCamera> tmpList = e.Result.Result as IList<IReviewCamera>;

            if (tmpList != null)
            {
                UpdateSearchResultsList(RecordedSearchListService, tmpList, ContentType.Playback, m_RecordedSearchListCameraImages);
            }
        }

        /// <summary>
        /// Recorded counterpart of the completion handler: it shows the no-data node when nothing
        /// was found, disposes the context and always notifies the recorded search view.
        /// </summary>
        private void SearchForRecordedCamerasOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            if (m_RecordedCameraSearchContext != null)
            {
                m_RecordedCameraSearchContext.OnResultAvailable -= SearchForRecordedCamerasResultAvailable;
                m_RecordedCameraSearchContext.OnOperationCompleted -= SearchForRecordedCamerasOperationCompleted;

                if (!m_RecordedCameraSearchContext.HasResults)
                {
                    AddDataNotFound(RecordedSearchListService);
                }

                m_RecordedCameraSearchContext.Dispose();
                m_RecordedCameraSearchContext = null;
            }

            RecordedSearchViewService.NotifySearchCompleted();
        }

        /// <summary>
        /// Cancels the recorded search in the same way as the live cancellation, leaving the
        /// context in its field until the next recorded search replaces it.
        /// </summary>
        public void OnRecordedSearchCancellationRequested()
        {
            if (m_RecordedCameraSearchContext != null)
            {
                m_RecordedCameraSearchContext.Cancel();
                m_RecordedCameraSearchContext.OnResultAvailable -= SearchForRecordedCamerasResultAvailable;
                m_RecordedCameraSearchContext.OnOperationCompleted -= SearchForRecordedCamerasOperationCompleted;

                RecordedSearchViewService.NotifySearchCompleted();

                RemoveLoadingNode(RecordedSearchListService);
            }
        }

        /// <summary>
        /// Site nodes are keyed by their site id. The result is null when no node has that key or
        /// when the node found is not a SiteTreeNode.
        /// </summary>
        private SiteTreeNode GetSiteNode(string siteID, ITreeViewService service)
        {
            return service.GetNodeByKey(siteID) as SiteTreeNode;
        }

        /// <summary>
        /// Appends camera nodes for one batch of results; a null or empty list adds nothing.
        /// Example: two sites returning three cameras each add six nodes, in the order their
        /// results arrive.
        /// </summary>
        private void UpdateSearchResultsList(ITreeViewService searchListService, IList<IReviewCamera> cameras, ContentType contentType, CameraImageIndex cameraImages)
        {
            if (cameras != null && cameras.Count > 0)
            {
                NGTreeNode[] cameraNodes = CameraBuilderService.GetCameraColumnNodes(cameras, cameraImages, contentType);

                searchListService.Add(null, cameraNodes, false);
            }
        }


        /// <summary>
        /// Updates every loaded node for a changed group. In the trees, nodes are found by the
        /// group's UniquID string; in the lists, by the builder's group key for Live or Playback.
        /// Each node gets the new group object. A selected tree node also fires its tree's
        /// selection topic globally, so that the list is rebuilt from the new data.
        /// </summary>
        [EventSubscription("CameraGroupChanged", ThreadOption = ThreadOption.UserInterface)]
        public void OnCameraGroupChanged(object sender, PropertiesChangedEventArgs<IReviewCameraGroup> args)
        {
            IReviewCameraGroup cameraGroup = args.Item;

            if (LiveTreeService != null)
            {
                CameraGroupTreeNode node = LiveTreeService.GetNodeByKey(cameraGroup.UniquID.ToString()) as CameraGroupTreeNode;

                if (node != null)
                {
                    node.Data = cameraGroup;

                    if (node.IsSelected)
                        this.WorkItem.EventTopics[Constants.EventTopicNames.LiveTreeNodeSelected].Fire(this, new EventArgs<NGTreeNode>(node), this.WorkItem, PublicationScope.Global);
                }
            }

            if (RecordedTreeService != null)
            {
                CameraGroupTreeNode node = RecordedTreeService.GetNodeByKey(cameraGroup.UniquID.ToString()) as CameraGroupTreeNode;

                if (node != null)
                {
                    node.Data = cameraGroup;
                    if (node.IsSelected)
                        this.WorkItem.EventTopics[Constants.EventTopicNames.RecordedTreeNodeSelected].Fire(this, new EventArgs<NGTreeNode>(node), this.WorkItem, PublicationScope.Global);
                }
            }

            // List nodes only have their Data replaced and are not restyled or re-listed.
            if (LiveListViewService != null)
            {
                CameraGroupTreeNode node = LiveListViewService.GetNodeByKey(CameraBuilderService.GetCameraGroupNodeKey(cameraGroup, ContentType.Live)) as CameraGroupTreeNode;

                if (node != null)
                {
                    node.Data = cameraGroup;
                }
            }
            if (RecordedListViewService != null)
            {
                CameraGroupTreeNode node = RecordedListViewService.GetNodeByKey(CameraBuilderService.GetCameraGroupNodeKey(cameraGroup, ContentType.Playback)) as CameraGroupTreeNode;

                if (node != null)
                {
                    node.Data = cameraGroup;
                }
            }
        }

        [EventSubscription("CameraChanged", ThreadOption = ThreadOption.UserInterface)]
        public void OnCameraChanged(object sender, EventArgs<IReviewCamera> args)
        {
            // Camera edits, connection state changes and PTZ or audio association changes all take
            // the same refresh path.
            UpdateCameraDisplay(args.Data);
        }

        [EventSubscription(Constants.EventTopicNames.CameraConnectionStateChanged, ThreadOption = ThreadOption.UserInterface)]
        public void OnCameraConnectionStateChanged(object sender, EventArgs<IReviewCamera> args)
        {
            UpdateCameraDisplay(args.Data);
        }

        [EventSubscription(Constants.EventTopicNames.CameraPtzStateChanged, ThreadOption = ThreadOption.UserInterface)]
        [EventSubscription(Constants.EventTopicNames.CameraAudioAssociationChanged, ThreadOption = ThreadOption.UserInterface)]
        public void OnCameraPropertiesChanged(object sender, EventArgs<IReviewCamera> args)
        {
            UpdateCameraDisplay(args.Data);
        }

        /// <summary>
        /// Refreshes every loaded copy of a changed camera. In each loaded group that holds it, the
        /// group's camera list gets the new object in the old position, for each view that exists.
        /// The camera's node in each list view is then given the new data and restyled. Exceptions
        /// are logged and swallowed.
        /// </summary>
        private void UpdateCameraDisplay(IReviewCamera camera)
        {
            try
            {
                // Only groups the cameras service has already loaded are returned, so cameras in
                // groups that were never fetched are not touched.
                List<IReviewCameraGroup> cameraGroups = CamerasService.GetLoadedCameraGroupsForCamera(camera);

                foreach (IReviewCameraGroup tmpGroup in cameraGroups)
                {
                    if (LiveTreeService != null)
                        UpdateCameraGroupNode(LiveTreeService, tmpGroup, camera);

                    if (RecordedTreeService != null)
                        UpdateCameraGroupNode(RecordedTreeService, tmpGroup, camera);

                    if (LiveListViewService != null)
                        UpdateCameraGroupNode(LiveListViewService, tmpGroup, camera);

                    if (RecordedListViewService != null)
                        UpdateCameraGroupNode(RecordedListViewService, tmpGroup, camera);
                }

                // Only the list views hold camera nodes, so the icon restyling is done there
                // alone.
                if (LiveListViewService != null)
                    UpdateCameraNode(LiveListViewService, camera, m_LiveListViewCameraImages, ContentType.Live);

                if (RecordedListViewService != null)
                    UpdateCameraNode(RecordedListViewService, camera, m_RecordedListViewCameraImages, ContentType.Playback);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Update the specified camera group node. This camera group is associated with the specified service.
        /// The node is only updated if it exists
        /// </summary>
        /// <param name="service"></param>
        /// <param name="group"></param>
        private void UpdateCameraGroupNode(ITreeViewService service, IReviewCameraGroup group, IReviewCamera camera)
        {
            CameraGroupTreeNode node = service.GetNodeByKey(group.UniquID.ToString()) as CameraGroupTreeNode;

            // Cameras are matched by ResourceID rather than by reference, so a different instance
            // describing the same camera is still found.
            Predicate<IReviewCamera> predicate = c => c.ResourceID == camera.ResourceID;

            if (node != null)
            {
                IReviewCamera oldCamera = node.Data.Cameras.Find(predicate);
                if (oldCamera != null)
                {
                    // Removing the old camera and inserting the new one at the same index keeps
                    // the order. Example: for [A, B, C] with B replaced by B2, the index is 1,
                    // Remove gives [A, C], and Insert(1, B2) gives [A, B2, C].
                    int index = node.Data.Cameras.IndexOf(oldCamera);
                    node.Data.Cameras.Remove(oldCamera);
                    node.Data.Cameras.Insert(index, camera);
                }
            }
            else
            {
                // A view that does not show the group logs this error even though nothing else
                // fails.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error while trying to get group node");
            }
        }

        /// <summary>
        /// Finds a camera's list item by the builder's camera key for the content type, swaps in
        /// the new camera data and lets the builder choose the icon (for example offline, PTZ or
        /// audio) from the given image table. A missing item is ignored.
        /// </summary>
        private void UpdateCameraNode(ITreeViewService service, IReviewCamera camera, CameraImageIndex images, ContentType contentType)
        {
            string key = CameraBuilderService.GetCameraNodeKey(camera, contentType);

            CameraTreeNode node = service.GetItemByKey(key) as CameraTreeNode;

            if (node != null)
            {
                node.Data = camera;
                CameraBuilderService.FormatCameraNodeAppearance(node, camera, images);
            }
        }

        /// <summary>
        /// Places fetched groups under a site's Cameras root. cameraGroups[0] is taken as the root
        /// group, and its child nodes become the root's children. A new root is created with those
        /// children and added under the site, while an existing root has its children replaced. The
        /// root then takes the root group's data, becomes Loaded, is restyled and is selected if it
        /// is visible.
        /// </summary>
        private void LoadTree(NGTreeNode siteNode, string siteID, ITreeViewService service, NGTreeNode[] cameraGroups, CameraImageIndex images)
        {
            try
            {
                string key = m_CameraTreeBuilderService.GetRootCameraGroupNodeKey(siteID);

                CameraGroupTreeNode cameraRootNode = service.GetNodeByKey(key) as CameraGroupTreeNode;

                NGTreeNode[] children = null;

                // With an empty array, children stays null and the read of cameraGroups[0] further
                // down throws. The catch then logs it, and the root is not marked Loaded.
                if (cameraGroups.Length > 0 && cameraGroups[0].Nodes != null)
                {
                    children = new NGTreeNode[cameraGroups[0].Nodes.Count];

                    for (int i = 0; i < cameraGroups[0].Nodes.Count; i++)
                    {
                        children[i] = cameraGroups[0].Nodes[i] as NGTreeNode;
                    }
                }

                if (cameraRootNode == null)
                {
                    cameraRootNode = m_CameraTreeBuilderService.GetRootCameraGroupNode(siteID, images) as CameraGroupTreeNode;
                    // For a new root, the children are attached before the root goes into the
                    // tree, so it is added with its first level already in place.
                    cameraRootNode.Nodes.AddRange(children);

                    service.Add(siteNode, cameraRootNode, false);
                }
                else
                {
                    // For an existing root, the loading placeholder and any old groups are removed
                    // first, and then each group is added with its own sub-group flag.
                    service.ClearChildren(cameraRootNode);

                    foreach (NGTreeNode groupNode in children)
                    {
                        CameraGroupTreeNode tmpgroupNode = (CameraGroupTreeNode)groupNode;
                        bool hasChildren = tmpgroupNode.Data.ChildGroupCount > 0;
                        service.Add(cameraRootNode, tmpgroupNode, hasChildren);
                    }
                }

                // The root's data is replaced by the fetched root group, so later double-clicks
                // and list copies use the loaded data.
                cameraRootNode.Data = ((CameraGroupTreeNode)cameraGroups[0]).Data;
                cameraRootNode.LoadingStatus = NodeLoadingStatus.Loaded;
                m_CameraTreeBuilderService.FormatCameraGroupNodeAppearance(cameraRootNode, images);
                service.UpdateNodeImage(cameraRootNode);

                // Selecting the visible root goes through the tree's selection handling, which now
                // sees the Loaded status.
                if (cameraRootNode.IsVisible)
                    service.Select(cameraRootNode);

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Expands the site's Cameras root and selects it when the node exists; a missing root is
        /// ignored.
        /// </summary>
        private void ExpandCamerasRootGroup(string siteID, ITreeViewService service)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string, ITreeViewService> handler = new GenericEventHandler<string, ITreeViewService>(ExpandCamerasRootGroup);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler);

                return;
            }

            string key = m_CameraTreeBuilderService.GetRootCameraGroupNodeKey(siteID);

            CameraGroupTreeNode cameraRootNode = service.GetNodeByKey(key) as CameraGroupTreeNode;

            if (cameraRootNode != null)
            {
                cameraRootNode.Expanded = true;
                service.Select(cameraRootNode);
            }
        }



        /// <summary>
        /// When the live tree's context menu opens on a site's Cameras root, a Refresh item is
        /// added whose EventName is "RefreshCameras", the topic OnRefreshCamerasCommand subscribes
        /// to. Other nodes get no item.
        /// </summary>
        [EventSubscription("LiveTreeContextMenuOpening", ThreadOption = ThreadOption.UserInterface)]
        public void OnLiveTreeContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            CameraGroupTreeNode node = args.Data as CameraGroupTreeNode;

            if (node != null)
            {
                string rootgroupkey = CameraBuilderService.GetRootCameraGroupNodeKey(node.SiteID);
                // The root is recognised by comparing its key with the builder's root key for the
                // node's site.
                if (node.Key == rootgroupkey)
                {
                    ExtendedToolStripMenuItem RefreshMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    RefreshMenuItem.CheckOnClick = true;
                    RefreshMenuItem.EventName = "RefreshCameras";
                    RefreshMenuItem.Image = SkinManager.Instance.GetImage("Refresh.png");
                    LiveTreeService.ContextMenu.Items.Add(RefreshMenuItem);
                }
            }
        }

        /// <summary>
        /// Same Refresh item for the live list view, added when the right-clicked item is a site's
        /// Cameras root.
        /// </summary>
        [EventSubscription("LiveListContextMenuOpening", ThreadOption = ThreadOption.UserInterface)]
        public void OnLiveListContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            CameraGroupTreeNode node = args.Data as CameraGroupTreeNode;

            if (node != null)
            {
                string rootgroupkey = CameraBuilderService.GetRootCameraGroupNodeKey(node.SiteID);
                if (node.Key == rootgroupkey)
                {
                    ExtendedToolStripMenuItem RefreshMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    RefreshMenuItem.CheckOnClick = true;
                    RefreshMenuItem.EventName = "RefreshCameras";
                    RefreshMenuItem.Image = SkinManager.Instance.GetImage("Refresh.png");
                    LiveListViewService.ContextMenu.Items.Add(RefreshMenuItem);
                }
            }
        }

        /// <summary>
        /// Same Refresh item for the recorded tree's Cameras root.
        /// </summary>
        [EventSubscription("RecordedTreeContextMenuOpening", ThreadOption = ThreadOption.UserInterface)]
        public void OnRecordedTreeContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            CameraGroupTreeNode node = args.Data as CameraGroupTreeNode;

            if (node != null)
            {
                string rootgroupkey = CameraBuilderService.GetRootCameraGroupNodeKey(node.SiteID);
                if (node.Key == rootgroupkey)
                {
                    ExtendedToolStripMenuItem RefreshMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    RefreshMenuItem.CheckOnClick = true;
                    RefreshMenuItem.EventName = "RefreshCameras";
                    RefreshMenuItem.Image = SkinManager.Instance.GetImage("Refresh.png");
                    RecordedTreeService.ContextMenu.Items.Add(RefreshMenuItem);
                }
            }
        }

        /// <summary>
        /// Same Refresh item for the recorded list view's Cameras root.
        /// </summary>
        [EventSubscription("RecordedListContextMenuOpening", ThreadOption = ThreadOption.UserInterface)]
        public void OnRecordedListContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            CameraGroupTreeNode node = args.Data as CameraGroupTreeNode;

            if (node != null)
            {
                string rootgroupkey = CameraBuilderService.GetRootCameraGroupNodeKey(node.SiteID);
                if (node.Key == rootgroupkey)
                {
                    ExtendedToolStripMenuItem RefreshMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    RefreshMenuItem.CheckOnClick = true;
                    RefreshMenuItem.EventName = "RefreshCameras";
                    RefreshMenuItem.Image = SkinManager.Instance.GetImage("Refresh.png");
                    RecordedListViewService.ContextMenu.Items.Add(RefreshMenuItem);
                }
            }
        }

        /// <summary>
        /// Clears the cameras cache for every known site with a non-empty id and fires
        /// OnSitesRefreshed globally for each site, including sites with an empty id. It re-posts
        /// itself to the UI thread when needed.
        /// </summary>
        [EventSubscription("ShowKeyboardShortcutsChanged", ThreadOption = ThreadOption.UserInterface)]
        public void OnShowKeyboardShortcuts(object sender, EventArgs args)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<object, EventArgs> handler = new GenericEventHandler<object, EventArgs>(OnShowKeyboardShortcuts);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, sender, args);
                return;
            }
            ISitesManagerService sitesService = this.WorkItem.Services.Get<ISitesManagerService>();

            IList<IReviewSiteInformation> sites = sitesService.GetAllSiteInformations();

            foreach (IReviewSiteInformation tmpSite in sites)
            {
                string siteId = tmpSite.ResourceID;

                if (!string.IsNullOrEmpty(siteId))
                {
                    m_CamerasService.ClearCache(siteId);
                }
                // The topic is fired per site with that site's id, so subscribers can reload one
                // site at a time.
                WorkItem.EventTopics[Constants.EventTopicNames.OnSitesRefreshed].Fire(this, new EventArgs<string>(siteId), WorkItem, PublicationScope.Global);
            }

        }

        /// <summary>
        /// Drops the cached cameras of the given site, so its next fetch goes back to the source; a
        /// null or empty id does nothing.
        /// </summary>
        [EventSubscription("OnInitSiteRefresh", ThreadOption = ThreadOption.UserInterface)]
        public void OnInitSiteRefreshed(object sender, EventArgs<string> args)
        {
            string siteId = args.Data;

            if (!string.IsNullOrEmpty(siteId))
            {
                m_CamerasService.ClearCache(siteId);
            }
        }

        /// <summary>
        /// Drops the cached cameras of a removed site; a null or empty id is ignored.
        /// </summary>
        [EventSubscription("SiteRemoved", ThreadOption = ThreadOption.UserInterface)]
        public void OnSiteRemoved(object sender, EventArgs<string> args)
        {
            string siteId = args.Data;

            if (!string.IsNullOrEmpty(siteId))
            {
                m_CamerasService.ClearCache(siteId);
            }
        }

        /// <summary>
        /// Reloads a site's cameras in both trees, whichever view raised the command. For each tree
        /// that holds the site's Cameras root, the cache is cleared, the root is set back to NA and
        /// the selection handler is run, whose NA root branch starts a fresh root fetch.
        /// </summary>
        [EventSubscription("RefreshCameras", ThreadOption = ThreadOption.UserInterface)]
        public void OnRefreshCamerasCommand(object sender, EventArgs<NGTreeNode> args)
        {
            ApplicationMode mode = (ApplicationMode)this.WorkItem.RootWorkItem.State[Constants.StateNames.ApplicationMode];

            CameraGroupTreeNode node = args.Data as CameraGroupTreeNode;

            if (node != null)
            {
                string rootgroupkey = CameraBuilderService.GetRootCameraGroupNodeKey(node.SiteID);
                if (LiveTreeService != null)
                {
                    CameraGroupTreeNode rootnode = LiveTreeService.GetNodeByKey(rootgroupkey) as CameraGroupTreeNode;
                    if (rootnode != null)
                    {

                        m_CamerasService.ClearCache(rootnode.SiteID);
                        // Setting NA before the handler runs is what sends it into the refetch
                        // branch; a Loaded root would only be rebuilt from the data it already
                        // has.
                        rootnode.LoadingStatus = NodeLoadingStatus.NA;
                        OnLiveTreeNodeSelected(this, new EventArgs<NGTreeNode>(rootnode));
                    }
                }
                if (RecordedTreeService != null)
                {
                    CameraGroupTreeNode rootnode = RecordedTreeService.GetNodeByKey(rootgroupkey) as CameraGroupTreeNode;
                    if (rootnode != null)
                    {
                        m_CamerasService.ClearCache(rootnode.SiteID);
                        rootnode.LoadingStatus = NodeLoadingStatus.NA;
                        OnRecordedTreeNodeSelected(this, new EventArgs<NGTreeNode>(rootnode));
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The login site is read from the root work item's "Site" state entry; it is null when the
        /// entry is missing or of another type.
        /// </summary>
        public IReviewSite LoginSite
        {
            get
            {
                return WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            }
        }

        /// <summary>
        /// Set once in Initialize from this work item's services; null when no live tree service is
        /// registered.
        /// </summary>
        public ILiveTreeViewService LiveTreeService
        {
            get
            {
                return m_LiveTreeService;
            }
            set
            {
                m_LiveTreeService = value;
            }
        }



        /// <summary>
        /// Set once in Initialize; null when no recorded tree service is registered.
        /// </summary>
        public IRecordedTreeViewService RecordedTreeService
        {
            get
            {
                return m_RecordedTreeService;
            }
            set
            {
                m_RecordedTreeService = value;
            }
        }

        /// <summary>
        /// The list and search services below are looked up in this work item on every access, and
        /// they are null whenever no service is registered.
        /// </summary>
        private ILiveListViewService LiveListViewService
        {
            get
            {
                return this.WorkItem.Services.Get<ILiveListViewService>();
            }
        }

        private ILiveListSearchService LiveSearchListService
        {
            get
            {
                return this.WorkItem.Services.Get<ILiveListSearchService>();
            }
        }


        private ILiveSearchViewService LiveSearchViewService
        {
            get
            {
                return this.WorkItem.Services.Get<ILiveSearchViewService>();
            }
        }

        private IRecordedSearchViewService RecordedSearchViewService
        {
            get
            {
                return this.WorkItem.Services.Get<IRecordedSearchViewService>();
            }
        }

        private IRecordedListSearchService RecordedSearchListService
        {
            get
            {
                return this.WorkItem.Services.Get<IRecordedListSearchService>();
            }
        }

        private IRecordedListViewService RecordedListViewService
        {
            get
            {
                return this.WorkItem.Services.Get<IRecordedListViewService>();
            }
        }


        /// <summary>
        /// Holds the concrete manager created in AddServices, which is also registered as
        /// ICamerasManagerService and ICameraServiceContract.
        /// </summary>
        private CamerasManagerService CamerasService
        {
            get
            {
                return m_CamerasService;
            }
            set
            {
                m_CamerasService = value;
            }
        }

        /// <summary>
        /// The tree builder created in AddServices. Every node key used to find nodes in the trees
        /// and lists is computed by this service.
        /// </summary>
        public ICameraTreeBuilderService CameraBuilderService
        {
            get
            {
                return m_CameraTreeBuilderService;
            }
            set
            {
                m_CameraTreeBuilderService = value;
            }
        }

        #endregion

        #region Global variables

        // Live Tree
        private ILiveTreeViewService m_LiveTreeService;

        /// <summary>
        /// Image index tables for the live tree and the live list. Each holds indexes returned by
        /// its own service and is passed to the builder whenever nodes for that view are built or
        /// restyled.
        /// </summary>
        CameraImageIndex m_LiveTreeCameraImages;
        CameraImageIndex m_LiveListViewCameraImages;

        // Search List

        CameraImageIndex m_LiveSearchListCameraImages;

        /// <summary>
        /// The live camera search smart part, created in AddLiveViews when a live search view
        /// service exists.
        /// </summary>
        CameraSearchView m_LiveCameraSearchView;
        /// <summary>
        /// The running live search operation. It is replaced on each new search, disposed and set
        /// to null on completion, and left in place after a cancellation.
        /// </summary>
        IMultiSiteOperationContext m_LiveCameraSearchContext;

        // Recorded Tree
        private IRecordedTreeViewService m_RecordedTreeService;

        /// <summary>
        /// Image index tables for the recorded tree and list, filled in AddRecordedViews.
        /// </summary>
        CameraImageIndex m_RecordedTreeCameraImages;
        CameraImageIndex m_RecordedListViewCameraImages;

        // Search List
        CameraImageIndex m_RecordedSearchListCameraImages;

        /// <summary>
        /// The recorded search smart part, together with the context of the running recorded
        /// search, which has the same lifetime rules as the live one.
        /// </summary>
        CameraSearchView m_RecordedCameraSearchView;
        IMultiSiteOperationContext m_RecordedCameraSearchContext;

        /// <summary>
        /// Backing field of CamerasService; the cache clearing handlers call it directly.
        /// </summary>
        private CamerasManagerService m_CamerasService;

        // builder service
        private ICameraTreeBuilderService m_CameraTreeBuilderService;

        #endregion
    }
}
