namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing review map filter. Features defining filtering properties
    /// and sorting critireas
    /// </summary>
    public interface IReviewMapFilter: IReviewFilter
    {
        /// <summary>
        /// Adds map name to filtering
        /// </summary>
        /// <param name="_mapName"></param>
        void AddMapNameToFiltering(string _mapName);
        /// <summary>
        /// Adds map resource id to filtering
        /// </summary>
        /// <param name="_resourceID"></param>
        void AddMapResourceIDToFiltering(string _resourceID);
    }
}
