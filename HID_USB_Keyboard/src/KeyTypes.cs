namespace HID_USB_Keyboard
{
    /// <summary>
    /// Actions a keyboard button can be mapped to; None leaves the button unmapped. The val values
    /// are the PTZ functions; after them come the keypad's keys, whose sequences the client's USB
    /// keyboard commands read (digits then Camera shows a camera, digits then Enter goes to a
    /// PTZ preset, the keypad's arrows move the selected tile, its period shows the tiles' numbers).
    /// </summary>
    public enum KeyTypes
    {
        None,
        valNone,
        valCenter,
        valCenterOn,
        valFocusFar,
        valFocusNear,
        valIrisClose,
        valIrisOpen,
        valLightOff,
        valLightOn,
        valPresetGo,
        valPresetSet,
        valPresetClear,
        valWashOff,
        valWashOn,
        valWiperOff,
        valWiperOn,
        valZoomIn,
        valZoomOut,
        valRotationLeft,
        valRotationRight,
        valAuxOn,
        valAuxOff,
        valPanLeft,
        valPanRight,
        valTiltUp,
        valTiltDown,
        valPatternGo,
        valPatternSet,
        valTourGo,
        valTourStop,
        valAutoFocus,
        valAutoIris,
        valMenu,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Zero,
        Camera,
        Monitor,
        Site,
        Enter,
        Tag,
        Keypad_4,
        Keypad_6,
        Keypad_PageUp,
        Keypad_PageDown,
        Keypad_Period,
    }

    /// <summary>
    /// Which client the keyboard's data goes to.
    /// </summary>
    public enum ClientType
    {
        /// <summary>This client has the keyboard and receives its data.</summary>
        Review,
        /// <summary>This client could not take the keyboard; its data is left to whichever consumer holds it.</summary>
        Any,
    }

    /// <summary>
    /// Whether the keyboard is attached.
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>The keyboard was attached.</summary>
        Connect,
        /// <summary>The keyboard was removed or can no longer be read.</summary>
        Disconnect,
    }
}
