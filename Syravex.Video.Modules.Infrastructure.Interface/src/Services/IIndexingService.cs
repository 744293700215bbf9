namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface for item finding service
    /// </summary>
    /// <typeparam name="T">Item type</typeparam>
    public interface IIndexingService<T>
    {
        /// <summary>
        /// Gets the item with specified key if exists
        /// </summary>
        T GetItemByKey(string key);

        /// <summary>
        /// Determines whether the specifed key is connected
        /// to an indexed item.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        bool ContainsIndex(string key);
    }    
}
