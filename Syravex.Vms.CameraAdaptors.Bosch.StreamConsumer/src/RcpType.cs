namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// list of supported data types
    /// </summary>
    public enum RcpType
    {
        ///<summary>
        /// F_FLAG
        ///</summary>
        F_FLAG = 0,
        
        ///<summary>
        /// T_OCTET - 1 byte
        ///</summary>
        T_OCTET = 1,

        ///<summary>
        /// T_WORD - 2 bytes
        ///</summary>
        T_WORD,

        ///<summary>
        /// T_INT - 4 bytes
        ///</summary>
        T_INT = 4,

        ///<summary>
        /// T_DWORD - 8 bytes // Note: they interpret 8 as 4
        ///</summary>
        T_DWORD = 8,

        ///<summary>
        /// P_OCTET - n bytes
        ///</summary>
        P_OCTET = 12,

        ///<summary>
        /// P_STRING - n bytes
        ///</summary>
        P_STRING = 16,
        
        ///<summary>
        /// P_UNICODE - n bytes
        ///</summary>
        P_UNICODE = 20
    };

}
