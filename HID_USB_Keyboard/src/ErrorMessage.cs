using System;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Error message event
    /// </summary>
    public class ErrorMessage : EventArgs
    {
        /// <summary>
        /// Error message.
        /// </summary>
        public string Message;
        /// <summary>
        /// possible Exception
        /// </summary>
        public Exception Exception;
    }
}
