/*
 * Presenter for the new-investigation form. When the view is ready, it builds the list of sites
 * the investigation can be created for and preselects the site when there is exactly one.
 * SaveNewInvestigationRequest creates the investigation for the chosen site from the form values,
 * queues the closing of the view on the UI thread, and saves the investigation with a creation
 * annotation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using System.Linq;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public class AddNewInvestigationViewPresenter : Presenter<IAddNewInvestigationView>
    {
        #region Member Variables
        /// <summary>
        /// Holds the investigation most recently created by SaveNewInvestigationRequest. It is
        /// replaced on each call.
        /// </summary>
        IReviewInvestigation m_inv;
        #endregion

        #region Overridden

        public override void OnViewReady()
        {
            base.OnViewReady();
            this.InitSiteList();
        }
        #endregion
        private void InitSiteList()
        {
            ISitesManagerService siteManager = WorkItem.Services.Get<ISitesManagerService>();
            IList<IReviewSiteInformation> investigationSites = new List<IReviewSiteInformation>();

            // With multi-store support, the connected sites are offered as they are. Otherwise,
            // every known site is filtered by privilege and version.
            if (siteManager.IsMultiStoreSupported)
                investigationSites = siteManager.GetConnectedSites();
            else
            {
                IList<string> authorizedSites = AuthorizationService.GetAllSitesForPrivilege(ReviewPrivilegeTypes.Operations.InvestigationManagement);
                new List<IReviewSiteInformation>(siteManager.GetAllSiteInformations()).ForEach(site =>
                {
                    // A site is kept only when both conditions hold. For example, a site the user
                    // holds the privilege for but whose IsVersionCompatible is false is left out.
                    if (authorizedSites.Contains(site.SiteID) && site.IsVersionCompatible)
                        investigationSites.Add(site);
                });
            }

            View.InitSitesList(investigationSites);
            // If preselecting the single site fails, the failure is only logged as a warning, and
            // the list stays shown without a selection.
            try
            {
                if (investigationSites != null && investigationSites.Count == 1)
                {
                    View.SetSelectedSiteByIndex(0);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Warning, ex.ToString());
            }
        }

        #region Event Handlers
        /// <summary>
        /// The authorization service is looked up from the work item on every access.
        /// </summary>
        private IAuthorizationManagerService AuthorizationService
        {
           get
            {
               return WorkItem.Services.Get<IAuthorizationManagerService>();
            }
        }

        public void OnCloseView()
        {
            CloseView();
        }
        #endregion
        internal void SaveNewInvestigationRequest(string name, string description, bool isReadOnly, bool isSensitive, string siteID)
        {
            IInvestigationManagerService invManager = WorkItem.Services.Get<IInvestigationManagerService>();
            m_inv = invManager.NewInvestigation(siteID);
            m_inv.Name = name;
            m_inv.ReadOnly = isReadOnly;
            m_inv.Sensitive = isSensitive;
            m_inv.Description = description;

            // BeginInvoke queues OnCloseView and returns at once. If this method runs on the UI
            // thread, the view closes only after the method returns, so the save below runs first.
            ReviewHelper.Instance.UISyncContextControl.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.OnCloseView));

            InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            // The revision is used only for its annotation text, which is passed to
            // SaveInvestigation.
            IReviewInvestigationRevision revision = controller.InvService.NewInvestigationRevision();

            revision.Annotation = "Investigation Created";


            IInvestigationManagerService invService = WorkItem.Services.Get<IInvestigationManagerService>();
            invService.SaveInvestigation(m_inv, revision.Annotation);
        }

        internal void HelpRequested()
        {
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch6CreatingNewInvestigation"), WorkItem, PublicationScope.Global);
        }
    }
}
