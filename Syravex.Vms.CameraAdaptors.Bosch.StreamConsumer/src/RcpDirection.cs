namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// lsit of rcp direictions
    /// </summary>
    public enum RcpDirection
    {
        /// <summary>
        /// READ - get info
        /// </summary>
        READ=0,
        
        /// <summary>
        /// WRITE - set info
        /// </summary>
        WRITE         
    };
}
