#region System using section


#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

#endregion

namespace Syravex.Video.Modules.Keyboards.Business_Entities
{
    /// <summary>
    /// USB keyboard class
    /// </summary>
    public partial class ReviewUsbKeyboard : IReviewUsbKeyboard
    {
    }
    
}
