namespace Syravex.Video.Modules.Infrastructure.Library
{
    /// <summary>
    /// Event topic names as the library's callers name them; each takes its value from the
    /// topics of Infrastructure.Interface, so publishers and subscribers meet on one topic.
    /// </summary>
    public class EventTopicNames
    {
        /// <summary>
        /// The live tree's selection changed; the data is the first selected node (null when none).
        /// </summary>
        public const string LiveTreeNodeSelected = Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames.LiveTreeNodeSelected;
    }
}
