namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing review monitor filter. Features defining filtering properties
    /// and sorting critireas
    /// </summary>
    public interface IReviewMonitorFilter : IReviewFilter
    {
        /// <summary>
        /// Add monitor name to filtering by monitor name
        /// </summary>
        /// <param name="_monitorName">Monitor Name</param>
        void AddMonitorNameToFiltering(string _monitorName);
        /// <summary>
        /// Add monitor resource id to filtering
        /// </summary>
        /// <param name="_resourceID">Resource Id</param>
        void AddMonitorResourceIDToFiltering(string _resourceID);
    }
}
