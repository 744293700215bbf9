/*
 * Base filter contract: a result cap plus resets for filtering and sorting criteria.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewFilter
    {
        int MaximumNumberOfReturnedObjects { get; set; }
        void ClearFiltering();
        void ClearSorting();
    }
}
