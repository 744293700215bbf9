/*
 * Extends the shared state names with one key for the export button.
 */
namespace Syravex.Video.Modules.Export.Constants
{
    public class StateNames : Infrastructure.Interface.Constants.StateNames
    {
        public const string ExportButton = "ExportButton";
    }
}
