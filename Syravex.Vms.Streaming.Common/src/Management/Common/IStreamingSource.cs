#region Using directives

using Syravex.Vms.Streaming.Common;

#endregion

namespace Syravex.Vms.Streaming.Management.Common
{
    /// <summary>
    /// A video source that can stream and is told when it is added or removed.
    /// </summary>
    public interface IStreamingSource
    {
        /// <summary>
        /// Returns a description of the current config.
        /// </summary>        
        StreamingConfig GetConfig();

        /// <summary>
        /// Called before removal, while streams on this source can still be stopped.
        /// </summary>
        void NotifySourceIsBeingRemoved();

        void NotifySourceIsAdded();
    }
}
