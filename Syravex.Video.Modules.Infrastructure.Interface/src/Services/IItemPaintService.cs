namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface for generic items notification service
    /// </summary>
    public interface IItemPaintService<T>
    {
        /// <summary>
        /// Marks an item by its key
        /// </summary>
        /// <param name="key"></param>
        void MarkItem(string key);

        /// <summary>
        /// Unmarks an item by its key
        /// </summary>
        /// <param name="key"></param>
        void UnMarkItem(string key);
        
        /// <summary>
        /// Marks an item
        /// </summary>
        /// <param name="item"></param>
        void MarkItem(T item);

        /// <summary>
        /// Unmarks an item
        /// </summary>
        /// <param name="item"></param>
        void UnMarkItem(T item);

        /// <summary>
        /// Clears any marked item
        /// </summary>
        void ClearMarkings();
    }    
}
