/*
 * Builds and drives the live content list. Init creates the list view as a smart part, shows it in
 * the centre pane workspace, hands it to the base tree service and sets up ordering,
 * multi-selection, sorting, drag and drop and the site images. User actions on the list (drag
 * over, drop, double click, context menu opening) are not acted on here; each one is republished
 * as a global event topic on the work item, with the node involved as sender or payload. Add keeps
 * the tree sorted after each insertion and moves calls from other threads onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI.Collections;

namespace Syravex.Video.Modules.Live.Services
{
    public class LiveListViewService : BaseTreeViewService, ILiveListViewService
    {
        #region Fields
            /// <summary>
            /// Set only in Init. The drag handlers use it, so they depend on Init having run.
            /// </summary>
            private LiveViewListView m_View = null;
        #endregion        
        
        #region Constructors
            public LiveListViewService()
            {                
            }
        #endregion

        #region Methods
            protected override void Init()
            {
                m_View = m_WorkItem.SmartParts.AddNew<LiveViewListView>();
                this.m_WorkItem.Workspaces["LiveViewPaneCenterWorkspace"].Show(m_View);

                // Hands the new view to the base tree service before the settings below are
                // applied to it.
                base.Init(m_View);

                // Top-level groups are ordered by their localized names: Cameras, then Maps, then
                // Tours.
                m_View.OrderItems(GetLayoutOrder());
                m_View.AllowMouseBasedSelection = true;
                m_View.SelectionMode = TreeSelectionMode.MultiSameLevelDescendants;
                m_View.AllowSelectAllKeyboard = true;
                m_View.ShowRootLines = false;
                m_View.ShowColumnsHeader = false;

                //register drag and drop
                m_View.AllowDrop = true;

                //handle drag / over not read only items
                m_View.DragOver += new DragEventHandler(m_View_DragOver);
                m_View.DragDrop += new DragEventHandler(m_View_DragDrop);


                // Sorting is ascending with a node name comparer, and MaintainSortOrder is set, so
                // Add re-sorts after every insertion.
                this.SortOrder = SortOrder.Ascending;

                m_View.UseBuffer = true;

                this.m_Tree.CustomComparer = new TreeNodeNameComparer();                
                m_Tree.MaintainSortOrder = true;

                this.AddListImages();
            }

            private void m_View_DragOver(object sender, DragEventArgs e)
            {
                // The drop is refused by default. The DragEventArgs object itself travels in the
                // event payload, so a subscriber can set a different Effect.
                e.Effect = DragDropEffects.None;

                // DragEventArgs X and Y are screen coordinates, so they are turned into client
                // coordinates before the hit test. targetNode is null when no NGTreeNode lies
                // under the point.
                Point targetPoint = new Point(e.X, e.Y);
                NGTreeNode targetNode = m_View.PointToNode(m_View.PointToClient(targetPoint)) as NGTreeNode;

                // Fire an event that we are dragging...
                this.WorkItem.EventTopics["LiveListDragOver"].Fire(targetNode, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<DragEventArgs>(e), this.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }

            public override void Add(NGTreeNode parentNode, NGTreeNode[] children, bool addLoadingNode)
            {
                // When called from another thread, the call is queued to the tree's UI thread with
                // the same arguments and returns at once. The caller does not wait for the
                // insertion.
                if (m_Tree.InvokeRequired)
                {
                    GenericEventHandler<NGTreeNode, NGTreeNode[], bool> d = new GenericEventHandler<NGTreeNode, NGTreeNode[], bool>(Add);
                    m_Tree.BeginInvoke(d, new object[] { parentNode, children, addLoadingNode });
                    return;
                }

                base.Add(parentNode, children, addLoadingNode);
                // The whole tree is sorted ascending after each batch of children, so new nodes
                // take their place in name order.
                if (m_Tree.MaintainSortOrder)
                {
                    ((NGCustomTreeList)this.m_Tree).Sort(SortOrder.Ascending);
                }                
            }

            private void m_View_DragDrop(object sender, DragEventArgs e)
            {
                // Exceptions from the hit test or from publishing the drop event are logged as
                // errors instead of leaving the drop handler.
                try
                {
                    Point targetPoint = new Point(e.X, e.Y);
                    NGTreeNode targetNode = m_View.PointToNode(m_View.PointToClient(targetPoint)) as NGTreeNode;

                    // Fire an event that we are dropping...
                    this.WorkItem.EventTopics["LiveListDragDrop"].Fire(targetNode, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<DragEventArgs>(e), this.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }

            private List<string> GetLayoutOrder()
            {
                List<string> order = new List<string>(new string[] { ReviewLocalizationManager.Instance.LocalizeString("Cameras"), 
                                                                     ReviewLocalizationManager.Instance.LocalizeString("Maps"), 
                                                                     ReviewLocalizationManager.Instance.LocalizeString("Tours") } );
                return order;
            }
            
            private void AddListImages()
            {
                // Each AddResource call returns the index of the image it registers. The three
                // indices are kept so nodes can use the connected, disconnected or site group
                // icon.
                Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.SiteImageIndex listImages = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.SiteImageIndex.Empty;

                listImages.ConnectedIndex = AddResource(SkinManager.Instance.GetImage("site.png"), "site.png");
                listImages.DisconnectedIndex = AddResource(SkinManager.Instance.GetImage("siteDisconnected.png"), "siteDisconnected.png");
                listImages.SiteGroupIndex = AddResource(SkinManager.Instance.GetImage("SiteGroup.png"), "SiteGroup.png");

                // The indices go to the controller of the LiveWorkItem found under the root work
                // item, as ListSiteImages, separate from the tree's TreeSiteImages.
                ControlledWorkItem<LiveModuleController> cwi = this.WorkItem.RootWorkItem.WorkItems["LiveWorkItem"] as ControlledWorkItem<LiveModuleController>;
                cwi.Controller.ListSiteImages = listImages;
            }            

            #region Displaying
                protected override void OnDisplayableAdded(IDisplayable item, List<IDisplayable> list)
                {
                    // An item that is both a camera and a digital preset ends up with
                    // DisplayLiveDigitalPreset, because that check runs second.
                    if (item != null && item is IReviewCamera)
                        item.DisplayEventName = "DisplayLiveCamera";

                    if (item != null && item is IReviewDigitalPreset)
                        item.DisplayEventName = "DisplayLiveDigitalPreset";

                    base.OnDisplayableAdded(item, list);
                }
            #endregion

            #region Double Click Handling
                protected override void OnSingleItemDoubleClicked(NGTreeNode node)
                {
                    // The base handling runs first, then the node is published so other parts of
                    // the live module can react.
                    base.OnSingleItemDoubleClicked(node);

                    m_WorkItem.EventTopics["LiveContentListItemDoubleClicked"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>(node), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global); 
                }

                protected override void OnGroupItemDoubleClicked(NGTreeNode node)
                {
                    // A node that is not a ReviewGroupTreeNode is published as null. The base
                    // group handling is not called here.
                    ReviewGroupTreeNode lnode = node as ReviewGroupTreeNode;

                    m_WorkItem.EventTopics["LiveContentListGroupItemDoubleClicked"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<ReviewGroupTreeNode>(lnode), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
            #endregion

            #region Context Menu Handling
                protected override void OnContextMenuOpening(NGTreeNode node)
                {
                    // Only publishes the node the menu opens for; nothing else is done here.
                    m_WorkItem.EventTopics["LiveListContextMenuOpening"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>(node), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
            #endregion
        #endregion
    }
}
