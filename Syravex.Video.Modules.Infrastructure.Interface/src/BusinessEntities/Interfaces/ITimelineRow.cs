namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// A row a module adds to the timeline through ITimelineService.
    /// </summary>
    public interface ITimelineRow
    {
    }
}
