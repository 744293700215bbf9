// Part of the SharpLibrary stand-in (see WinControls/ImageListEx.cs), written from 019's
// ExtendedToolBarStrip, which presses the first of these that it gets as a menu header. It is a
// push button with three looks (normal, hot under the mouse, pressed) that stays pressed (on)
// until it is clicked again: a WinForms check box drawn as a button.
using System.Windows.Forms;

namespace SharpLibrary.Base
{
    /// <summary>
    /// An on/off push button with normal, hot and pressed looks.
    /// </summary>
    public class ThreeStateOnOffButton : CheckBox
    {
        /// <summary>
        /// Creates the button, off.
        /// </summary>
        public ThreeStateOnOffButton()
        {
            Appearance = Appearance.Button;
        }

        /// <summary>
        /// Turns the button on (pressed).
        /// </summary>
        public void Press()
        {
            Checked = true;
        }
    }
}
