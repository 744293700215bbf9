namespace Syravex.Vms.Streaming.Common
{
    using System;

    /// <summary>
    /// What a client hands to IStreamController.Connect for a controller that captures from a pin
    /// (RequiresConnect); no caller sets any value on it yet.
    /// </summary>
    [Serializable]
    public class StreamControllerConnectParams
    {
    }
}
