using System;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Client Connection State Changed event handling.
    /// </summary>
    public class ClientReceivingDataChanged : EventArgs
    {
        /// <summary>
        /// Client, which changed.
        /// </summary>
        public ClientType Client;
    }
}
