/*
 * Exposes a group's members as an untyped sequence of objects.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System.Collections.Generic;

    public interface IReviewBaseGroupItem
    {
        IEnumerable<object> GroupData { get; }
    }
}
