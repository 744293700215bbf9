/*
 * Action condition that gates switches of the application mode. Entering investigation management
 * from another mode is allowed only when the authorization service reports the investigation
 * management privilege. Every other request passes, as does that entry when no authorization
 * service is registered. The current mode is read from the root work item's state on each call, so
 * that state must hold an ApplicationMode under the key ApplicationMode.
 */
using Microsoft.Practices.CompositeUI;
using VMI = Syravex.Video.Modules.Infrastructure.Interface;
using VMIServices = Syravex.Video.Modules.Infrastructure.Interface.Services;
using VMBE=Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.InvestigationManagement.Condition
{
        public class InvestigationApplicationModeChangeActionCondition : Syravex.Video.Modules.Infrastructure.Interface.Services.IActionCondition
        {
                private WorkItem m_WorkItem;
                public InvestigationApplicationModeChangeActionCondition(WorkItem workItem)
                {
                        m_WorkItem = workItem;
                }

                /// <summary>
                /// If the current mode is InvestigationManagement and the target is
                /// InvestigationManagement, this returns true without a privilege check. Any other
                /// current mode with that target returns the result of SitesHasPrivilege. A null or
                /// non-mode target returns true.
                /// </summary>
                public bool CanExecute(string action, WorkItem context, object caller, object target)
                {
                        if (target != null && target is Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ApplicationMode)
                        {
                                Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ApplicationMode currentApplicationMode = (Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ApplicationMode)m_WorkItem.RootWorkItem.State["ApplicationMode"];
                                Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ApplicationMode targetMode = (Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ApplicationMode)target;

                                if (currentApplicationMode != Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ApplicationMode.InvestigationManagement &&
                                        targetMode == Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ApplicationMode.InvestigationManagement)
                                {
                                        VMIServices.IAuthorizationManagerService auth = m_WorkItem.Services.Get<VMIServices.IAuthorizationManagerService>();
                                        // With no authorization service registered, the switch is
                                        // allowed.
                                        if (auth != null)
                                        {
                                                return  auth.SitesHasPrivilege(Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewPrivilegeTypes.Operations.InvestigationManagement); 
                                        }
                                }
                                
                                return true;
                        }
                        return true;
                }

                /// <summary>
                /// Looked up from the work item's services on every read rather than cached.
                /// </summary>
                public Syravex.Video.Modules.Infrastructure.Interface.Services.IActionCatalogService ActionCatalogService
                {
                        get
                        {
                                return m_WorkItem.Services.Get<Syravex.Video.Modules.Infrastructure.Interface.Services.IActionCatalogService>();
                        }
                }
        }
}
