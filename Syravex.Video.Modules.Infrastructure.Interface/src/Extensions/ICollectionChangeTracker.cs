using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.Extensions
{
    /// <summary>
    /// A list that tracks which of its items were added, deleted or modified.
    /// </summary>
    public interface ICollectionChangeTracker<T> : IList<T>, IObjectChangeTracker
        where T : IObjectChangeTracker
    {
        int AddedCount { get; }

        IEnumerable<T> AddedItems { get; }

        int DeletedCount { get; }

        IEnumerable<T> DeletedItems { get; }

        int ModifiedCount { get; }

        IEnumerable<T> ModifiedItems { get; }
    }
}
