/*
 * Declares the log level for each VMD component and for VC diagnostics.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public enum  LogLevels
    {
        /// <summary>
        /// The values run from 0 for OFF to 6 for ALL by declaration order, so reordering members
        /// changes their numbers.
        /// </summary>
        OFF,    //0
        FATAL,  //1
        ERROR,  //2
        WARN,   //3
        INFO,   //4
        DEBUG,  //5
        ALL     //6    
    }

    public interface ILoggingConfiguration
    {
        LogLevels VMDLoaderDebugLogLevel { get; set; }
        LogLevels VMDUpdaterDebugLogLevel { get; set; }
        LogLevels VMDApplicationDebugLogLevel { get; set; }
        LogLevels VCDiagnostics { get; set; }
         
    }
}
