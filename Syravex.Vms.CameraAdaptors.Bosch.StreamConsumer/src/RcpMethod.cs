namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// list of supported rcp connection methods
    /// </summary>
    public enum RcpMethod
    {
        ///<summary>
        /// HTTP
        ///</summary>
        HTTP = 1,
        
        ///<summary>
        /// TUNNEL
        ///</summary>
        TUNNEL 
    };
}
