/*
 * Loads investigations for the current investigation's site through the multi-site service,
 * filters them, and hands them to the view on the UI thread. It also applies the user's selection
 * to the current investigation. OnViewReady starts the load only when the user holds the
 * management privilege for that site. The completion handler removes circular-reference
 * investigations and existing attachments before filling the view. AddInvestigationAttachments
 * adds the chosen investigations as children, publishes them as tree nodes, and tells the view to
 * drop them from its list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

using Syravex.Video.Modules.InvestigationManagement.Entities;

using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;


namespace Syravex.Video.Modules.InvestigationManagement
{    
    public class InvestigationAttachmentViewPresenter : Presenter<IInvestigationAttachmentView>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
            InvestigationModuleController modulController = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;

            // Without the privilege no request is sent, and the view's list stays empty.
            if (!modulController.ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, modulController.CurrentInvestigation.SiteID, null))
                return;

            LoadInvestigations();
        }

        private void LoadInvestigations()
        {
            ///Get all investigation objects from server with removing circular references and attachments.
            IReviewInvestigation cureInvestigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            // The current investigation for the site ID is read from root work item state here,
            // while OnViewReady uses the controller's CurrentInvestigation.
            IInvestigationManagerService svcInvestigation = WorkItem.RootWorkItem.Services.Get<IInvestigationManagerService>();
            // The context covers one site only, the current investigation's SiteID, so the handler
            // expects at most one result.
            IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { cureInvestigation.SiteID });
            // The handler is attached before the request starts, so completion reaches it whenever
            // the request finishes.
            context.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(context_OnOperationCompleted);

            svcInvestigation.GetAllInvestigations(context);

        }

        void context_OnOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            try
            {
                IMultiSiteOperationContext context = (sender as IMultiSiteOperationContext);
                if (context.ResultsCount > 0)
                {
                    // Only the first result is read, which matches the single site given to the
                    // context.
                    IMultiSiteExecutionResult result = context.GetResult(0);
                    if (result != null)
                    {
                        // On a failed request the error is logged and shown, and nothing is added
                        // to the view.
                        if (result.Exception != null)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading investigations."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            //Investigations List.
                            IList<IReviewInvestigation> investigations = result.Result as IList<IReviewInvestigation>;
                            //Remove circular reference investigations.
                            if (investigations != null)
                            {
                                InvestigationModuleController modulController = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
                                // Circular references are removed first, then investigations that
                                // are already attachments, each step working on the previous
                                // step's output.
                                investigations = modulController.FilterCircularReferenceInvestigations(investigations);
                                investigations = modulController.FilterAttachmentsFromInvestigations(investigations);

                                // Completion may arrive off the UI thread. BeginInvoke then queues
                                // the view update on the UI thread without waiting for it.
                                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                                {
                                    GenericEventHandler<IList<IReviewInvestigation>> del = new GenericEventHandler<IList<IReviewInvestigation>>(base.View.AddInvestigationsToList);
                                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(del, new object[] { investigations });
                                }
                                else
                                {
                                    base.View.AddInvestigationsToList(investigations);
                                }
                            }
                        }
                    }
                }
                // The handler is detached and the context disposed only when no exception occurs
                // above. If one is thrown, the catch only logs it.
                context.OnOperationCompleted -= new MultiSiteOperationCompletedEventHandler(context_OnOperationCompleted);
                context.Dispose();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        
        public void AddInvestigationAttachments(IList<IReviewInvestigation> investigations)
        {
            InvestigationModuleController modulController = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            IReviewInvestigation cureInvestigation = modulController.CurrentInvestigation;
            
            //Adding selected investigation attachments to current investigation.
            IList<InvestigationTreeNode> nodes = new List<InvestigationTreeNode>();
            foreach (IReviewInvestigation investigation in investigations)
            {                    
                // Changes only the in-memory current investigation's children. Nothing here sends
                // the change to the service.
                cureInvestigation.ChildrenInvestigations.Add(investigation);
                InvestigationTreeNode node = new InvestigationTreeNode(investigation, modulController.InvestigationImageIndex, false, true);                    
                nodes.Add(node);                
            }

            // Publishing at WorkItem scope limits delivery of the new nodes to subscribers in this
            // work item.
            WorkItem.EventTopics["InvestigationChildrenAddedEvent"].Fire(this, new EventArgs<IList<InvestigationTreeNode>>(nodes),
                    WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.WorkItem);            
            // Runs after the event fires, so the view drops the same investigations that were just
            // attached.
            View.RemoveInvestigationsFromList(investigations);
        }
        
        public void OnCloseView()
        {
            this.CloseView();
        }
    }
}
