/*
 * Read-only GPS coordinates held as two doubles.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewGpsPosition
    {
        double Longtituse { get; }
        double Latitude { get; }
    }
}
