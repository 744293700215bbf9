namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// This interface describs a reference-counted context from an IPin.  
    /// Using an interface allows the IPin implementation to store the context
    /// in a efficient manner.
    ///</summary>
    ///<remarks>
    /// This interface describs a reference-counted context from an IPin.  
    /// Using an interface allows the IPin implementation to store the context
    /// in a efficient manner
    ///</remarks>
    public interface IPinCaptureObject
    {
        /// <summary>
        /// Each AddRef must be balanced by one Release or the buffer is never freed.
        /// </summary>
        void AddRef() ;

        void Release();

        object Imp { get ;}
        /// <summary>
        /// Number of samples the captured context holds.
        /// </summary>
        long SampleCount { get ;}
    }
    ///<summary>
    /// use this to define a capture object container
    ///</summary>
    public interface IPinCaptureObjectContainer
    {
        /// <summary>
        /// Lets a container hand out the capture object it wraps.
        /// </summary>
        IPinCaptureObject CaptureObject{get;}
    }
}
