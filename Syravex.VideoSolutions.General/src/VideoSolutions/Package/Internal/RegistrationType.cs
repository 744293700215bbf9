namespace Syravex.VideoSolutions.Package.Internal
{
    /// <summary>Type of dll registration</summary>
    public enum RegistrationType
    {
        /// <summary>No registration</summary>
        None,
        /// <summary>Register with RegAsm tool</summary>
        RegAsm,
        /// <summary>Register with Regsvr32 tool</summary>
        Regsvr32
    }
}
