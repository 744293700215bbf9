/*
 * Declares four ballon states, a struct pairing status text with caption text, and a parameterless
 * delegate type for showing the ballon.
 */
#region Using Directives

using System.Windows.Forms;

#endregion

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    #region Enums

    public enum BallonState
    {
        Showing,
        Hiding,
        InVisible,
        Visible
    }

    #endregion

    #region Structs

    public struct BallonText
    {
        public string statusText;
        public string captionText;
    }

    #endregion

    #region Delegates

    public delegate void ShowBallonHandler();

    #endregion
}
