using Syravex.Video.Modules.Infrastructure.Interface.Providers;
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing timeline service
    /// </summary>
    public interface ITimelineService
    {
        /// <summary>
        /// Add resource dictionary 
        /// </summary>
        /// <param name="res">Resource dictionary</param>
        void AddResourceDisctionary(object res);
        /// <summary>
        /// Add a new resource
        /// </summary>
        /// <param name="key">Resource key</param>
        /// <param name="value">Resource value</param>
        void AddResource(object key, object value);
        /// <summary>
        /// Add new timelinerow
        /// </summary>
        /// <param name="row"></param>
        void AddRow(ITimelineRow row);
        /// <summary>
        /// Removew timeline row
        /// </summary>
        /// <param name="row"></param>
        void RemoveRow(ITimelineRow row);
        /// <summary>
        /// Data provider
        /// </summary>
        ITimeLineDataProvider Provider { get; }
    }
}
