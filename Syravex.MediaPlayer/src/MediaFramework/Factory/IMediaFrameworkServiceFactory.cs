
namespace Syravex.MediaPlayer.MediaFramework.Factory
{
    /// <summary>
    /// Hands out the services for one media source; Create must run before GetService returns
    /// anything useful.
    /// </summary>
    public interface IMediaFrameworkServiceFactory
    {
        /// <summary>
        /// Get service of type T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        T GetService<T>() where T : class;
        /// <summary>
        /// Builds the services from the creation data given.
        /// </summary>
        void Create(MediaSourceCreationData creationData);
        /// <summary>
        /// Callers check this before choosing this factory for a source.
        /// </summary>
        bool IsTechnologySupported { get; }
    }
}
