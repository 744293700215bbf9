using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// The date/time picker the client's views place on their forms; it is a plain WinForms
    /// DateTimePicker (Format, ShowUpDown, Value, ValueChanged as the designers set them).
    /// </summary>
    public class CustomDateTimePicker : DateTimePicker
    {
    }
}
