namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// list of bicom supported directions
    /// </summary>
    public enum RcpBicomDirection
    {
        ///<summary>
        /// get operation
        ///</summary>
        Get = 1,

        ///<summary>
        /// set operation
        ///</summary>
        Set = 2,

        ///<summary>
        /// get and set operation
        ///</summary>
        GetSet = 3
    };
}
