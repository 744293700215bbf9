using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Creates and tracks shared PTZ translator services; every CreateInstance should be paired
    /// with ReleaseInstance so the refcount can reach zero.
    /// </summary>
    public interface IPtzTranslatorFactory : IService
    {
        /// <summary>
        /// Returns a PtzTranslator of the specified type. Those have to be inherited from the base clas PtzTranslatorService.
        /// The class Service defines the PtzTranslatorCreateMethod which has to be implemented by all devices supporting PtzTranslation.
        /// </summary>
        /// <param name="plugInType">The name of the PtzTranslator.</param>
        /// <returns>A PtzTranslator Service.</returns>
        IService CreateInstance(string plugInType, string translatorIdentification, string translatorDestination, string parentId);

        /// <summary>
        /// Releases a service - the service is refcounted and will be destroyed once the refcount reaches 0.
        /// </summary>
        /// <param name="ptzTranslationService">The service to release.</param>
        void ReleaseInstance(IService ptzTranslationService);

        /// <summary>
        /// Forcibly releases a PtzTranslator service - the service is forcibly shutdown
        /// even though the refcount may be non-zero. Existing users of the translator
        /// service are not informed of the forcible release.
        /// </summary>
        /// <param name="ptzTranslatorService">The PtzTranslator service to release.</param>
        void ForceReleaseInstance(IService ptzTranslatorService);

        /// <summary>
        /// Forcibly releases a PtzTranslator service - the service is forcibly shutdown
        /// even though the refcount may be non-zero. Existing users of the translator
        /// service are not informed of the forcible release.
        /// 
        /// The translator is identified by its translatorDestination.
        /// </summary>
        /// <param name="translatorDestination">The destination of the PtzTranslator service to forcibly release.</param>
        void ForceReleaseInstance(string translatorDestination);

        /// <summary>
        /// Gets the filtering frequency for a serial port. This frequency is to be
        /// used by all PTZ translators to discard athe frequency of analog device
        /// signals.
        /// </summary>
        /// <param name="serialPortGuid">The serial port whose filtering frequency to get.</param>
        /// <returns>The filtering frequency of the specified serial port.</returns>
        int GetFilteringFrequency(string serialPortGuid);

        // Sets the filtering frequency for a serial port.
        void SetFilteringFrequency(string serialPortGuid, int value);
    }
}
