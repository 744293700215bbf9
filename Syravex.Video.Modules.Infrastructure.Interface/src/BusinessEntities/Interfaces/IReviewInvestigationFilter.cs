using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing review investigation filter. Features defining filtering properties
    /// and sorting critireas
    /// </summary>
    public interface IReviewInvestigationFilter
    {
        /// <summary>
        /// Start date filtering property
        /// </summary>
        DateTime StartDate { get; set; }
        /// <summary>
        /// End date filtering property
        /// </summary>
        DateTime EndDate { get; set; }
        /// <summary>
        /// Maximum number of investigations
        /// </summary>
        int MaximumNumberOfReturnedObjects { get; set; }
        /// <summary>
        /// Sort investigations by users filtering flag
        /// </summary>
        bool SortByUsers { get; set; }
        /// <summary>
        /// Root filtering property
        /// </summary>
        bool RootFiltering { get; }
        /// <summary>
        /// Add a resource to filtering by resource id
        /// </summary>
        /// <param name="_resourceID">Resource Id</param>
        void AddResourceIDToFiltering(string _resourceID);
        /// <summary>
        /// Add user to filtering
        /// </summary>
        /// <param name="user">User</param>
        void AddUserToFiltering(string user);
        /// <summary>
        /// Add keywords to filtering
        /// </summary>
        /// <param name="keywords">investigation keywords</param>
        void AddKeywordsToFiltering(string keywords);
        /// <summary>
        /// Add a Title of Investigation for the filtration
        /// </summary>
        /// <param name="investigationTitle">Investigation Title</param>
        void AddTitleToFiltering(string investigationTitle);
        /// <summary>
        /// Clear conditions by which objects are filtered 
        /// </summary>
        void ClearFiltering();
        /// <summary>
        /// Add filter for root investigations
        /// </summary>
        void AddRootToFiltering();
    }
}
