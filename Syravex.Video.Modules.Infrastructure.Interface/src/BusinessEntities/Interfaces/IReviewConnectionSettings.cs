/*
 * Read-only connection mode and bandwidth mode, both enums declared with the other review enums.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewConnectionSettings
    {
        ReviewConnectionModes ConnectionMode { get; }

        ReviewBandwithModes Bandwidth { get; }
    }
}
