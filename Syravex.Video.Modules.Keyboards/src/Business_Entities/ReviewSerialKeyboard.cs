#region Syravex using section


using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
#endregion

#region System using section


#endregion

namespace Syravex.Video.Modules.Keyboards.Business_Entities
{
    /// <summary>
    ///  Class that contain Serial keyboard data
    /// </summary>
    public partial class ReviewSerialKeyboard : IReviewSerialKeyboard
    {
    }
}
