namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Review tour filter abstraction
    /// </summary>
    public interface IReviewTourFilter : IReviewFilter
    {
        /// <summary>
        /// Add tour name to filtering
        /// </summary>
        /// <param name="_tourName">Tour Name</param>
        void AddTourNameToFiltering(string _tourName);
        /// <summary>
        /// Add tour resource id to filtering
        /// </summary>
        /// <param name="_resourceID">Resource ID</param>
        void AddTourResourceIDToFiltering(string _resourceID);
    }
}
