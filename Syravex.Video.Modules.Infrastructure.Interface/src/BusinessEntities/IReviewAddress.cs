/*
 * Read-only postal address parts; SiteTreeNode's tooltip checks each one for null or empty.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewAddress
    {
        string City { get; }
        string Country { get; }
        string StateProvince { get; }
        string Street { get; }
        string ZipPostalCode { get; }
    }
}
