using System;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Keyboard Connection State change event
    /// </summary>
    public class USBKeyboardConnectionStateChanged : EventArgs
    {
        /// <summary>
        /// New state of the Keyboard.
        /// </summary>
        public ConnectionState State;
    }
}
