using Syravex.MelroVex.Business.Common.Licensing;

namespace Syravex.MelroVex.Business.Common
{
    /// <summary>
    /// Signature for handlers told of connection state changes through
    /// ConnectionStateChangedEventArgs.
    /// </summary>
    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionStateChangedEventArgs e);
}
