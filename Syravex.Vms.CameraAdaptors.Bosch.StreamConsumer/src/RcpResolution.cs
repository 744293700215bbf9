namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// Bosch resolution list
    /// </summary>
    public enum RcpResolution
    {
        ///<summary>
        /// QCIF
        ///</summary>
        QCIF = 0,
        
        ///<summary>
        /// CIF
        ///</summary>
        CIF = 1,
        
        ///<summary>
        /// 2CIF
        ///</summary>
        TWOCIF = 2,
        
        ///<summary>
        /// 4CIF
        ///</summary>
        FOURCIF = 3,
        
        ///<summary>
        /// HalfD1
        ///</summary>
        HALFD1 = 4,
        
        ///<summary>
        /// ThirdD1
        ///</summary>
        THIRDD1 = 5
    };
}
