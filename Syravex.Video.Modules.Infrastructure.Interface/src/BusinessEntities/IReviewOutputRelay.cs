/*
 * Declares an output relay as a displayable review object with its own id, an on/off State and an
 * SDK object.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface IReviewOutputRelay : IReviewObject, IExtensibleObject, IDisplayable
    {
        string Name { get; set; }

        string ID { get; set; }

        bool State { get; set; }

        object SDKObject { get; set; }
    }
}
