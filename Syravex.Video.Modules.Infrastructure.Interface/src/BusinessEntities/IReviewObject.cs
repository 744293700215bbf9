/*
 * Declares the base identity of review entities: site id, integer id, resource id and name.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewObject : IExtensibleObject
    {
        string SiteID { get; }

        int UniquID { get; }

        string ResourceID { get; set; }

        string Name { get; set; }
    }
}
