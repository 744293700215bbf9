namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// list of supported compressions
    /// </summary>
    public enum RcpCompression
    {
        ///<summary>
        /// MPEG4
        ///</summary>
        MPEG4 = 1,
        
        ///<summary>
        /// H.264 (AVC)
        ///</summary>
        H264 
    };
}
