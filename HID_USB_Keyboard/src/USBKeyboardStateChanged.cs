using System;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Keyboard State Change event.
    /// </summary>
    public class USBKeyboardStateChanged : EventArgs
    {
        /// <summary>
        /// New keyboard state.
        /// </summary>
        public USBKeyboardState KeyboardState;
    }
}
