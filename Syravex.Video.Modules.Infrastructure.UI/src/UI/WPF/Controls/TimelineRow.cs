using Infrastructure.UI.WPF.Common;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Infrastructure.UI.WPF.Controls
{
    /// <summary>
    /// A row of the timeline, under the selected camera's group. A module derives its row from this
    /// class and hands it to the timeline through <see cref="ITimelineService.AddRow"/>; the row reads
    /// the timeline's ranges from <see cref="ITimelineService.Provider"/>.
    /// </summary>
    public abstract class TimelineRow : ViewModelBase, ITimelineRow
    {
        /// <summary>
        /// Brings the row's data up to the timeline's visible range; called whenever that range
        /// changes.
        /// </summary>
        public abstract void UpdateVisibleRange();

        /// <summary>
        /// Releases what the row holds; called when its group leaves the timeline (another tile is
        /// selected).
        /// </summary>
        public abstract void Close();
    }
}
