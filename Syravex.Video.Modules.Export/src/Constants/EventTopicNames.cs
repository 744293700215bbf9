/*
 * Event topic names for the export module, adding export and pending-queue topics to the inherited
 * infrastructure set.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Export.Constants
{
    /// <summary>
    /// The base class is fully qualified because this class shares its simple name, and members of
    /// both are reachable through this type.
    /// </summary>
    public class EventTopicNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.EventTopicNames
    {
          /// <summary>
          /// Each topic string equals its constant name, so a subscriber using the literal text
          /// matches the same topic.
          /// </summary>
          public const string ExportEvent = "ExportEvent";
          public const string CloseExportEvent = "CloseExportEvent";
          public const string StartAllPendingExports = "StartAllPendingExports";
          public const string AddExportToPendingExports = "AddExportToPendingExports";
          public const string AllValidationTasksCompleted = "AllValidationTasksCompleted";
          public const string ClearAllPendingExports = "ClearAllPendingExports";
          public const string DeletePendingTask = "DeletePendingTask";
          public const string PendingQueueContextMenuOpening = "PendingQueueContextMenuOpening";
          public const string RemovePendingExport = "RemovePendingExport";
          public const string ExportAllTiles = "ExportAllTiles";
          public const string PendingExportValidationFailed = "PendingExportValidationFailed";
      
    }
}
