namespace Syravex.Video.Modules.Infrastructure.UI.Controls.emunType
{
    /// <summary>
    /// The outline an XPButton is given by its designer.
    /// </summary>
    public enum BtnShape
    {
        Rectangle,
        Standard
    }

    /// <summary>
    /// The colour scheme an XPButton is given by its designer.
    /// </summary>
    public enum XPStyle
    {
        Default,
        Blue,
        Color,
        Normal,
        Office,
        Office2003
    }
}
