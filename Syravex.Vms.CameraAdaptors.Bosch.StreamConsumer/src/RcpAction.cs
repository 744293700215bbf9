namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// list of possible rcp actions
    /// </summary>
    public enum RcpAction
    {
        ///<summary>
        /// REQUEST
        ///</summary>
        REQUEST,

        ///<summary>
        /// REPLY
        ///</summary>
        REPLY,

        ///<summary>
        /// MESSAGE
        ///</summary>
        MESSAGE,

        ///<summary>
        /// ERROR
        ///</summary>
        ERROR,

        ///<summary>
        /// bosch firmware special - use with care !!!!
        ///</summary>
        SPECIFIC 
    };
}
