/*
 * Action condition that blocks removing a site while that site has an unsaved investigation. It
 * asks the investigation module controller of the work item it was built with.
 */
using Microsoft.Practices.CompositeUI;
using VMBEInterface = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using VMBEInterfaceFilters = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using VMIAction = Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.InvestigationManagement.Condition
{
        public class RemoveSiteRequestedUnSavedInvestigationActionCondition : VMIAction.IActionCondition
        {
                private Microsoft.Practices.CompositeUI.WorkItem m_WorkItem;
                public RemoveSiteRequestedUnSavedInvestigationActionCondition(Microsoft.Practices.CompositeUI.WorkItem workItem)
                {
                        m_WorkItem = workItem;
                }
                #region IActionCondition Members

                /// <summary>
                /// Precondition: target must be non-null, since its ToString() is taken as the site
                /// name. The stored work item must also be a
                /// ControlledWorkItem&lt;InvestigationModuleController&gt;, because the as-cast
                /// result is used without a check. Returns false when the controller reports
                /// unsaved work for the site, and true otherwise.
                /// </summary>
                public bool CanExecute(string action, Microsoft.Practices.CompositeUI.WorkItem context, object caller, object target)
                {
                        // the target is only sites names
                        string site = target.ToString();

                        ControlledWorkItem<InvestigationModuleController> _controlledWorkItem = m_WorkItem as ControlledWorkItem<InvestigationModuleController>;

                        return !(_controlledWorkItem.Controller.UnSavedInvestigationForSite(site));
                }
                #endregion IActionCondition Members
                /// <summary>
                /// Fetched fresh from the work item's services each time.
                /// </summary>
                public Syravex.Video.Modules.Infrastructure.Interface.Services.IActionCatalogService ActionCatalogService
                {
                        get
                        {
                                return this.m_WorkItem.Services.Get<Syravex.Video.Modules.Infrastructure.Interface.Services.IActionCatalogService>();
                        }
                }
        }
}
