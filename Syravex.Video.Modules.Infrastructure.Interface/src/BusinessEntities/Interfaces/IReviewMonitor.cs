/*
 * A monitor object reporting audio association, with a settable IntelliStreamMonitorNumber and
 * multisite support flag.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewMonitor : IReviewObject, IExtensibleObject
    {
        bool HasAudioAssociated { get; }
        int IntelliStreamMonitorNumber { get; set; }
        bool SupportsMultisite { get; set; }
    }
}
