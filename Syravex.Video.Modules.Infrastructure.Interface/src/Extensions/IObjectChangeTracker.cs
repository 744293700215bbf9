using System.ComponentModel;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Extensions
{
    /// <summary>
    /// An interface to let to track the changes in an object.
    /// </summary>
    public interface IObjectChangeTracker : INotifyPropertyChanged
    {
        /// <summary>
        /// A switch to turn object change tracking.
        /// </summary>
        bool TrackChanges { get; set; }
        /// <summary>
        /// Accepts changes made to an object and resets it's state.
        /// </summary>
        void AcceptChanges();
        /// <summary>
        /// True if the object has been changed. False if not.
        /// </summary>
        bool HasChanges { get; }
        /// <summary>
        /// Returns the changed state of the object.
        /// </summary>
        RecordState State { get; }
    }
}
