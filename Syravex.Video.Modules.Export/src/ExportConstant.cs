/*
 * Compile-time constants for export code. Callers embed these values when they are compiled.
 */
namespace Syravex.Video.Modules.Export
{
    public class ExportConstant
    {
        public const int NUMBER_OF_CHARACTERS = 128;

        public const int MAX_HOURS_TO_EXPORT = 24;
    }
}
