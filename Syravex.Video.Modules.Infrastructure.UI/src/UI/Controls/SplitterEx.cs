/*
 * Declares two callback signatures that pass the sending control and an input string, plus the two
 * splitter modes.
 */
namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    #region Delegates

    public delegate void OnCancelChangesDelegate(System.Windows.Forms.Control sender, string input);
    public delegate void OnEditableControlShowDelegate(System.Windows.Forms.Control sender, string input);

    #endregion

    #region Enums

    public enum SplitterMode
    {
        Expanded,
        Collapsed
    };

    #endregion
}
