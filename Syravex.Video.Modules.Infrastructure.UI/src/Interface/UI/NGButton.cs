/*
 * Enumerates the interaction states and outline shapes used for NG buttons, with the states
 * ordered Normal, Hoover, Pressed.
 */
#region Using Directives

using System.Windows.Forms;
using System.Drawing;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Interfaces;

#endregion

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    #region Enums

    public enum NGButtonState
    {
        Normal,
        Hoover,
        Pressed
    }

    public enum NGButtonShape
    {
        Rectangle,
        Trapeze,
        Polygon
    }

    #endregion
}
