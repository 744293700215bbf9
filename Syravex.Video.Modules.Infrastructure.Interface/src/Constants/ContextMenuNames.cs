namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Texts of the tile context menu's items, localized where they are shown.
    /// </summary>
    public class ContextMenuNames
    {
        public const string Tools = "Tools";
        public const string QuickQuery = "Quick Query";
        public const string QuickForward = "Quick Forward";
        public const string QuickBackward = "Quick Backward";
    }
}
