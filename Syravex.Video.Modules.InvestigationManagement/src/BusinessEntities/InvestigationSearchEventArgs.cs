/*
 * Search event data specialised to investigation filters. The constructor passes the filter
 * dictionary, keyed by string arrays, straight to the generic SearchEventArgs base and adds no
 * state of its own.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface;
using VMBEInterface = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using VMBEInterfaceFilters = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement.BusinessEntities
{
        public class InvestigationSearchEventArgs : SearchEventArgs<VMBEInterfaceFilters.IReviewInvestigationFilter>
        {
                public InvestigationSearchEventArgs(Dictionary<string[], VMBEInterfaceFilters.IReviewInvestigationFilter> filters)
                    : base(filters)                { }
        }
}
