/*
 * Write-only contract through which the presenter hands the toolbar view the output relays it
 * should list.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.OutputRelays
{
    public interface IToggleOutputRelaysToolbarView
    {
        #region Public Methods
        List<IReviewOutputRelay> OutputRelays
        {
            set;
        }
 
        #endregion
    }
}
