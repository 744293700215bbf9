/*
 * Extends the shared smart part names with a key for the pending queue tree view.
 */
namespace Syravex.Video.Modules.Export.Constants
{
    public class SmartPartsNames : Infrastructure.Interface.Constants.SmartPartsNames
    {
        public const string PendingQueueTreeView = "PendingQueueTreeView";
    }
}
