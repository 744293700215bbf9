#region System using namespace


#endregion
 
#region Syravex using namespace

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

#endregion


namespace Syravex.Video.Modules.Keyboards.Business_Entities
{
    /// <summary>
    ///  Class that contains PC keyboard's Data
    /// </summary>
    public partial class ReviewPCKeyboard : IReviewPCKeyboard
    {
    }
}
