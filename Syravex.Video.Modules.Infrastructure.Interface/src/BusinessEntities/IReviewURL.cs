/*
 * Declares a displayable review object that carries one settable URL string.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface IReviewURL : IReviewObject, IExtensibleObject, IDisplayable
    {
        string URL { get; set; }
    }
}
